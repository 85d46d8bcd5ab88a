/*
 * Indexes the config's sound-effect clips by name and plays them on a list of sources made by
 * MediaSourceObject. A source is reused once its clip ends, so the list grows only to the most
 * effects heard at once. Mute and volume are kept in fields so that a reused or new source gets
 * them on each Play, and they are also pushed to every existing source.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CalsaLio.Implement
{
    /// <summary>
    /// Plays each effect once on a free source of its own, making a new source when all are busy.
    /// </summary>
    internal class SoundFXManager
    {
        IDictionary<string, AudioClip> _clips = new Dictionary<string, AudioClip>();
        List<AudioSource> _sources = new List<AudioSource>();
        bool _muted;
        float _volume = 1f;

        public SoundFXManager(MediaConfig config)
        {
            foreach(var clip in config.soundFXs)
                _clips[clip.name] = clip;
        }

        public void Play(string name)
        {
            // With no position given, the effect plays at the world origin.
            Play(name, Vector3.zero);
        }

        public void Play(string name, Vector3 position)
        {
            AudioClip clip;
            // An unknown name plays nothing.
            if(!_clips.TryGetValue(name, out clip))
                return;

            var source = FreeSource();
            source.transform.position = position;
            source.clip = clip;
            // Mute and volume are set on every Play, because a source made after the last Mute or
            // SetVolume call would otherwise keep its own values.
            source.mute = _muted;
            source.volume = _volume;
            source.Play();
        }

        public void Mute(bool muted)
        {
            _muted = muted;
            foreach(var i in _sources)
                i.mute = muted;
        }

        public void SetVolume(float volume)
        {
            _volume = volume;
            foreach(var i in _sources)
                i.volume = volume;
        }

        public void Stop(string name)
        {
            foreach(var i in _sources)
                if(i.clip.name == name)
                    i.Stop();
        }

        AudioSource FreeSource()
        {
            foreach(var i in _sources)
            {
                // The truth test skips sources the engine has destroyed; only an existing, idle
                // source is reused.
                if(i && !i.isPlaying)
                    return i;
            }

            var source = MediaSourceObject.CreateSoundSource();
            _sources.Add(source);
            return source;
        }
    }
}
