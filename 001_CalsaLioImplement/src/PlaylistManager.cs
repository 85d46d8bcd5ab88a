/*
 * Owns every playlist by name: each gets its own source from MediaSourceObject with a Playlist
 * component added beside it, and removing one stops it, destroys that object and forgets the name.
 * The constructor builds the playlists named in the MediaConfig and adds their songs with no mixer
 * group.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

namespace CalsaLio.Implement
{
    internal class PlaylistManager
    {
        public IDictionary<string, Playlist> AllPlaylist { get; private set; }

        public PlaylistManager(MediaConfig config)
        {
            AllPlaylist = new Dictionary<string, Playlist>();

            foreach(var i in config.playlists)
            {
                // Passing false means a name listed twice in the config keeps its first playlist,
                // and the second entry's songs are appended to it.
                CreatePlaylist(i.name, false);
                foreach(var song in i.songs)
                    AddSong(i.name, song, null);
            }
        }

        public void CreatePlaylist(string name, bool overwriteIfExists)
        {
            // An existing playlist is kept unless told to overwrite it.
            if(AllPlaylist.ContainsKey(name))
            {
                if(!overwriteIfExists)
                    return;
                Remove(name);
            }

            // The new Playlist is given its source at once, since every one of its calls reads
            // Source.
            var source = MediaSourceObject.CreatePlaylistSource(name);
            var playlist = source.gameObject.AddComponent<Playlist>();
            playlist.Source = source;
            AllPlaylist.Add(name, playlist);
        }

        public void AddSong(string name, AudioClip clip, AudioMixerGroup mixerGroup)
        {
            Playlist playlist;
            // A name with no playlist is ignored, so songs added before CreatePlaylist are
            // dropped.
            if(GetPlaylist(name, out playlist))
                playlist.AddSong(clip, mixerGroup);
        }

        public void Remove(string name)
        {
            Playlist playlist;
            if(GetPlaylist(name, out playlist))
            {
                // Object.Destroy takes effect later in the frame, so Stop is what silences the
                // source right away.
                playlist.Stop();
                Object.Destroy(playlist.gameObject);
                AllPlaylist.Remove(name);
            }
        }

        public bool GetPlaylist(string name, out Playlist playlist)
        {
            return AllPlaylist.TryGetValue(name, out playlist);
        }
    }
}
