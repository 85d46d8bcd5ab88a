/*
 * Songs and their mixer groups live in two parallel lists and play one at a time on the
 * AudioSource held in Source, which must be set before any call that touches the source. Play,
 * Pause, UnPause and Stop keep _playing and IsPaused in step with the source. Update, run by the
 * engine each frame, treats a source that went quiet while playing and unpaused as the end of a
 * song and moves on.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

namespace CalsaLio.Implement
{
    /// <summary>
    /// Sits on the AudioSource it plays its songs on, in order; a song that ends starts the next
    /// and the list wraps.
    /// </summary>
    internal class Playlist : MonoBehaviour
    {
        /// <summary>
        /// Index i of both lists is one song, its clip and the group it plays through; AddSong is
        /// the only writer, so the two lists stay the same length.
        /// </summary>
        List<AudioClip> _songs = new List<AudioClip>();
        List<AudioMixerGroup> _mixerGroups = new List<AudioMixerGroup>();
        int _current;
        /// <summary>
        /// True from Play until Stop; Update advances only while it is set, so a stopped list stays
        /// silent.
        /// </summary>
        bool _playing;

        public AudioSource Source { get; set; }

        public bool IsPaused { get; private set; }

        public bool Muted
        {
            get { return Source.mute; }
            set { Source.mute = value; }
        }

        public float Volume
        {
            get { return Source.volume; }
            set { Source.volume = value; }
        }

        public void AddSong(AudioClip clip, AudioMixerGroup mixerGroup)
        {
            _songs.Add(clip);
            _mixerGroups.Add(mixerGroup);
        }

        /// <summary>
        /// Starts the current song from its beginning; an empty list plays nothing.
        /// </summary>
        public void Play()
        {
            if(_songs.Count == 0)
                return;

            _playing = true;
            IsPaused = false;
            // _current is not reset here, so Play after Stop restarts the song that was last
            // playing.
            Source.clip = _songs[_current];
            Source.outputAudioMixerGroup = _mixerGroups[_current];
            Source.Play();
        }

        public void Stop()
        {
            _playing = false;
            IsPaused = false;
            Source.Stop();
        }

        public void Pause()
        {
            // Pausing a list that is not playing does nothing, so IsPaused can only become true
            // while _playing is.
            if(!_playing)
                return;

            IsPaused = true;
            Source.Pause();
        }

        public void UnPause()
        {
            if(!IsPaused)
                return;

            IsPaused = false;
            Source.UnPause();
        }

        public void NextSong()
        {
            Skip(1);
        }

        public void PrevSong()
        {
            Skip(-1);
        }

        void Skip(int step)
        {
            if(_songs.Count == 0)
                return;

            // Adding Count before the modulo keeps a step back from 0 in range: with 3 songs, (0 -
            // 1 + 3) % 3 = 2, the last song, and a step forward from 2 gives (2 + 1 + 3) % 3 = 0.
            _current = (_current + step + _songs.Count) % _songs.Count;
            Play();
        }

        void Update()
        {
            // isPlaying is also false during a pause, so without the IsPaused check a paused song
            // would be skipped.
            if(_playing && !IsPaused && !Source.isPlaying)
                NextSong();
        }
    }
}
