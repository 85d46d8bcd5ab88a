/*
 * Checks the media manager HF.MA: playlists, song order, pause, mute and volume, and sound effects
 * read from a config file. The constructor resets the framework and builds the playlist test from
 * three clips of one second each. Each playlist is expected to own a scene object named after it
 * whose AudioSource plays the current song; Source and Song read that source. Time only moves
 * through EngineHost.Run, and played clips are checked in the text FrameworkFixture.Err captures.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests.Framework
{
    public class MediaTests
    {
        public MediaTests()
        {
            FrameworkFixture.Reset();
            // The true replaces any playlist already named test, as
            // ExistingPlaylistIsKeptUnlessOverwritten shows.
            HF.MA.CreatePlaylist("test", true);
            foreach(var name in new[] { "one", "two", "three" })
                HF.MA.AddSongToPlaylist("test", new AudioClip { name = name, length = 1 }, null);
        }

        static AudioSource Source(string name)
        {
            // First throws if no scene object has that name.
            return EngineHost.SceneObjects.First(o => o.name == name).GetComponent<AudioSource>();
        }

        static string Song { get { return Source("test").clip.name; } }

        [Fact]
        public void PlaylistPlaysItsSongsInOrderAndWraps()
        {
            var log = FrameworkFixture.Err(() =>
            {
                HF.MA.PlayPlaylist("test");
                EngineHost.Run(3.5f);
            });
            // Trace: with 1-second songs, 3.5 seconds starts one at 0, two at 1, three at 2 and
            // one again at 3. The 13 characters cut off are "[audio] play " with its space,
            // leaving the clip name.
            Assert.Equal("one two three one", string.Join(" ", log.Split('\n').Where(l => l.StartsWith("[audio] play")).Select(l => l.Substring(13).Trim())));
            HF.MA.StopPlaylist("test");
            // After a stop the source is expected to go back to the first song and stay silent
            // however long the engine runs.
            EngineHost.Run(2);
            Assert.Equal("one", Song);
            Assert.False(Source("test").isPlaying);
        }

        [Fact]
        public void NextAndPreviousSongWrapAround()
        {
            HF.MA.PlayPlaylist("test");
            // Going back from the first song wraps to the last, three; two steps forward then pass
            // one and end at two.
            HF.MA.PrevSong("test");
            Assert.Equal("three", Song);
            HF.MA.NextSong("test");
            HF.MA.NextSong("test");
            Assert.Equal("two", Song);
            Assert.True(Source("test").isPlaying);
        }

        [Fact]
        public void PausedPlaylistHoldsItsSongAndMuteAndVolumeReachTheSource()
        {
            HF.MA.PlayPlaylist("test");
            HF.MA.PausePlaylist("test");
            // Two seconds would take a playing source into the second song, so still seeing one
            // shows the pause holds.
            EngineHost.Run(2);
            Assert.True(HF.MA.IsPausedPlaylist("test"));
            Assert.Equal("one", Song);
            HF.MA.UnPausePlaylist("test");
            EngineHost.Run(0.5f);
            Assert.False(HF.MA.IsPausedPlaylist("test"));
            // Half a second after unpausing, the play time is 0.5, checked to two decimals.
            Assert.Equal(0.5f, Source("test").time, 2);

            HF.MA.MutePlaylist("test", true);
            // The volume set on the manager must show on this playlist's source.
            HF.MA.PlaylistVolume = 0.25f;
            Assert.True(Source("test").mute);
            Assert.Equal(0.25f, Source("test").volume);
            // The overload without a name must still unmute this playlist's source.
            HF.MA.MutePlaylist(false);
            Assert.False(Source("test").mute);
        }

        [Fact]
        public void ExistingPlaylistIsKeptUnlessOverwritten()
        {
            // Without the overwrite flag the existing playlist keeps its three songs, so one
            // plays.
            HF.MA.CreatePlaylist("test");
            HF.MA.PlayPlaylist("test");
            Assert.Equal("one", Song);
            HF.MA.CreatePlaylist("test", true);
            HF.MA.PlayPlaylist("test");
            // Overwriting left an empty playlist, so its source has no clip.
            Assert.Null(Source("test").clip);
            HF.MA.RemovePlaylist("test");
            Assert.DoesNotContain(EngineHost.SceneObjects, o => o.name == "test");
        }

        [Fact]
        public void EffectsFromTheConfigPlayByNameAndMute()
        {
            var folder = EngineHost.ResourcesFolder;
            // The config file is written into a fresh folder, and the finally block puts the old
            // folder back even when an assert fails.
            EngineHost.ResourcesFolder = FrameworkFixture.TempDir();
            try
            {
                File.WriteAllText(Path.Combine(EngineHost.ResourcesFolder, "HFMediaConfig.json"),
                    "{\"soundFXs\": [{\"name\": \"pop\", \"length\": 1}, \"tick\"], \"playlists\": [{\"name\": \"menu\", \"songs\": [\"tune\"]}]}");
                // A new instance of the manager's own type is made after the file exists, so it is
                // the one expected to know pop, tick and the playlist menu; the bare string tick
                // names a clip given by name alone.
                var media = (IMediaManager)Activator.CreateInstance(HF.MA.GetType());
                Assert.Contains("play tune", FrameworkFixture.Err(() => media.PlayPlaylist("menu")));
                // An effect name not in the config plays nothing and writes nothing.
                Assert.Equal("", FrameworkFixture.Err(() => media.Play("nope")));

                media.MuteSound(true);
                media.SoundVolume = 0.5f;
                Assert.Contains("play pop", FrameworkFixture.Err(() => media.Play("pop")));
                media.Play("pop", new Vector3(1, 1, 0));
                var sources = EngineHost.SceneObjects.Select(o => o.GetComponent<AudioSource>()).Where(s => s && s.clip && s.clip.name == "pop").ToArray();
                // Each Play of pop is expected to get its own source, so two exist; mute and
                // volume, set before the plays, must apply to both, and the second sits where it
                // was played.
                Assert.Equal(2, sources.Length);
                Assert.All(sources, s => Assert.True(s.isPlaying && s.mute && s.volume == 0.5f));
                Assert.Equal(new Vector3(1, 1, 0), sources[1].transform.position);
                media.Play("tick");
                // Stopping pop must stop only the pop sources and leave tick playing.
                media.StopSoundFX("pop");
                Assert.All(sources, s => Assert.False(s.isPlaying));
                Assert.Contains(EngineHost.SceneObjects.Select(o => o.GetComponent<AudioSource>()), s => s && s.clip && s.clip.name == "tick" && s.isPlaying);
            }
            finally
            {
                EngineHost.ResourcesFolder = folder;
            }
        }
    }
}
