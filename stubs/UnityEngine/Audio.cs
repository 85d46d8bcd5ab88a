// Stands in for the engine's audio (AudioSource, AudioClip, AudioMixerGroup): silent; a playing source's time advances with the frames, and starting a clip writes one line to standard error.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        // Seconds; set by the host (or by Resources.Load from a data asset).
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool mute;
        public bool loop;
        public Audio.AudioMixerGroup outputAudioMixerGroup;
        public float time { get; set; }
        public bool isPlaying { get; private set; }
        bool _paused;

        public void Play()
        {
            if (clip == null) return;
            time = 0;
            isPlaying = true;
            _paused = false;
            Console.Error.WriteLine("[audio] play " + clip.name);
        }

        public void Stop() { isPlaying = _paused = false; time = 0; }
        public void Pause() { _paused |= isPlaying; isPlaying = false; }
        public void UnPause() { if (_paused) isPlaying = true; _paused = false; }

        void Update()
        {
            if (!isPlaying) return;
            time += Time.deltaTime;
            if (time < clip.length) return;
            if (loop) time -= clip.length;
            else Stop();
        }

        void OnDisable() { Stop(); }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object { }
}
