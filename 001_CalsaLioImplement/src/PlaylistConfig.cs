using System;
using UnityEngine;

namespace CalsaLio.Implement
{
    /// <summary>
    /// One playlist of MediaConfig: its name and its songs, in playing order.
    /// </summary>
    [Serializable]
    internal class PlaylistConfig
    {
        public string name;

        public AudioClip[] songs = new AudioClip[0];
    }
}
