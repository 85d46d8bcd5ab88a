using UnityEngine;

namespace CalsaLio.Implement
{
    /// <summary>
    /// The data asset "HFMediaConfig": sound effects, found by clip name, and named playlists.
    /// </summary>
    internal class MediaConfig : ScriptableObject
    {
        public AudioClip[] soundFXs = new AudioClip[0];

        public PlaylistConfig[] playlists = new PlaylistConfig[0];
    }
}
