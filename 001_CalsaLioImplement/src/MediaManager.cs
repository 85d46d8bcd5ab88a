/*
 * Fronts two audio subsystems behind one interface: named music playlists handled by
 * PlaylistManager and sound effects handled by SoundFXManager, both built from one shared
 * MediaConfig. Playlist calls either target one playlist by name or loop over every playlist,
 * while sound calls forward straight to the effects manager. Audio source prefabs and load paths
 * go to static members of MediaSourceObject, so they are shared rather than held per instance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

namespace CalsaLio.Implement
{
    internal class MediaManager : IMediaManager
    {
        PlaylistManager _playlistManager;
        SoundFXManager _soundFXManager;

        public MediaManager()
        {
            // Loaded by name from a Resources folder; when it is missing, a default instance is
            // created so both managers get a config.
            var mediaConfig = Resources.Load<MediaConfig>("HFMediaConfig");
            // The second test uses Unity's object check, which is false for a destroyed asset as
            // well as for null.
            if(null == mediaConfig || !mediaConfig)
                mediaConfig = ScriptableObject.CreateInstance<MediaConfig>();
            _playlistManager = new PlaylistManager(mediaConfig);
            _soundFXManager = new SoundFXManager(mediaConfig);
        }

        /// <summary>
        /// Write-only; sets a static prefab that every MediaManager shares.
        /// </summary>
        public AudioSource AudioSourcePlaylistPrefab
        {
            set { MediaSourceObject.PlaylistSourcePrefab = value; }
        }

        public AudioSource AudioSourceSoundFXPrefab
        {
            set { MediaSourceObject.SoundSourcePrefab = value; }
        }

        public void LoadSoundAudioSource(string path)
        {
            MediaSourceObject.LoadSoundSource(path);
        }

        public void LoadPlaylistSource(string path)
        {
            MediaSourceObject.LoadPlaylistSource(path);
        }

        /// <summary>
        /// overwriteIfExists is passed on to PlaylistManager, which decides what happens to an
        /// existing playlist.
        /// </summary>
        public void CreatePlaylist(string playlist, bool overwriteIfExists = false)
        {
            _playlistManager.CreatePlaylist(playlist, overwriteIfExists);
        }

        public void AddSongToPlaylist(string playlist, AudioClip clip, AudioMixerGroup mixerGroup)
        {
            _playlistManager.AddSong(playlist, clip, mixerGroup);
        }

        public void RemovePlaylist(string playlist)
        {
            _playlistManager.Remove(playlist);
        }

        public void MutePlaylist(bool muted)
        {
            // Applies only to playlists that already exist; one created afterward keeps its own
            // mute state.
            foreach(var i in _playlistManager.AllPlaylist)
                i.Value.Muted = muted;
        }

        /// <summary>
        /// Each by-name method does nothing for an unknown playlist name.
        /// </summary>
        public void MutePlaylist(string playlistName, bool muted)
        {
            Playlist playlist;
            if(_playlistManager.GetPlaylist(playlistName, out playlist))
                playlist.Muted = muted;
        }

        public void PlayPlaylist(string playlistName)
        {
            Playlist playlist;
            if(_playlistManager.GetPlaylist(playlistName, out playlist))
                playlist.Play();
        }

        /// <summary>
        /// Logs each playlist's name before starting it.
        /// </summary>
        public void PlayPlaylist()
        {
            foreach(var i in _playlistManager.AllPlaylist)
            {
                UnityEngine.Debug.Log("Play playlist:" + i.Key);
                i.Value.Play();
            }
        }

        public float PlaylistVolume
        {
            // Touches only existing playlists; no value is kept for later ones, and there is no
            // getter.
            set
            {
                foreach(var i in _playlistManager.AllPlaylist)
                    i.Value.Volume = value;
            }
        }

        public void StopPlaylist(string playlistName)
        {
            Playlist playlist;
            if(_playlistManager.GetPlaylist(playlistName, out playlist))
                playlist.Stop();
        }

        public void StopPlaylist()
        {
            foreach(var i in _playlistManager.AllPlaylist)
                i.Value.Stop();
        }

        public void PausePlaylist(string playlistName)
        {
            Playlist playlist;
            if(_playlistManager.GetPlaylist(playlistName, out playlist))
                playlist.Pause();
        }

        public void UnPausePlaylist(string playlistName)
        {
            Playlist playlist;
            if(_playlistManager.GetPlaylist(playlistName, out playlist))
                playlist.UnPause();
        }

        public void PausePlaylist()
        {
            foreach(var i in _playlistManager.AllPlaylist)
                i.Value.Pause();
        }

        public void UnPausePlaylist()
        {
            foreach(var i in _playlistManager.AllPlaylist)
                i.Value.UnPause();
        }

        /// <summary>
        /// An unknown playlist reads as not paused.
        /// </summary>
        public bool IsPausedPlaylist(string playlistName)
        {
            Playlist playlist;
            if(_playlistManager.GetPlaylist(playlistName, out playlist))
                return playlist.IsPaused;

            return false;
        }

        public void NextSong(string playlistName)
        {
            Playlist playlist;
            if(_playlistManager.GetPlaylist(playlistName, out playlist))
                playlist.NextSong();
        }

        public void PrevSong(string playlistName)
        {
            Playlist playlist;
            if(_playlistManager.GetPlaylist(playlistName, out playlist))
                playlist.PrevSong();
        }

        /// <summary>
        /// The sound methods forward to SoundFXManager with no checks of their own.
        /// </summary>
        public void MuteSound(bool muted)
        {
            _soundFXManager.Mute(muted);
        }

        public void Play(string soundName)
        {
            _soundFXManager.Play(soundName);
        }

        public void Play(string soundName, Vector3 position)
        {
            _soundFXManager.Play(soundName, position);
        }

        public float SoundVolume
        {
            set { _soundFXManager.SetVolume(value); }
        }

        public void StopSoundFX(string soundName)
        {
            _soundFXManager.Stop(soundName);
        }
    }
}
