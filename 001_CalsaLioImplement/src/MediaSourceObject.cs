using UnityEngine;

namespace CalsaLio.Implement
{
    /// <summary>
    /// Makes the AudioSources of playlists and sound effects: copies of the prefabs when set, else
    /// plain ones; either way kept across scene loads.
    /// </summary>
    internal static class MediaSourceObject
    {
        public static AudioSource PlaylistSourcePrefab { get; set; }

        public static AudioSource SoundSourcePrefab { get; set; }

        public static void LoadSoundSource(string path)
        {
            SoundSourcePrefab = Resources.Load<AudioSource>(path);
        }

        public static void LoadPlaylistSource(string path)
        {
            PlaylistSourcePrefab = Resources.Load<AudioSource>(path);
        }

        public static AudioSource CreatePlaylistSource(string name)
        {
            return Create(PlaylistSourcePrefab, name);
        }

        public static AudioSource CreateSoundSource()
        {
            return Create(SoundSourcePrefab, "SoundFX");
        }

        static AudioSource Create(AudioSource prefab, string name)
        {
            var source = prefab ? Object.Instantiate(prefab) : new GameObject(name).AddComponent<AudioSource>();
            Object.DontDestroyOnLoad(source.gameObject);
            return source;
        }
    }
}
