/*
 * Music and sound effects: named playlists of clips, each clip with its mixer group, are played,
 * paused, stopped, skipped or muted one at a time or all together, while effects play by name,
 * optionally at a world position. The two prefab properties and both volumes can only be set,
 * never read.
 */
using UnityEngine;
using UnityEngine.Audio;

public interface IMediaManager
{
    AudioSource AudioSourcePlaylistPrefab { set; }
    AudioSource AudioSourceSoundFXPrefab { set; }
    void LoadSoundAudioSource(string path);
    void LoadPlaylistSource(string path);
    void CreatePlaylist(string playlist, bool overwriteIfExists = false);
    void AddSongToPlaylist(string playlist, AudioClip clip, AudioMixerGroup mixerGroup);
    void RemovePlaylist(string playlist);
    void MutePlaylist(bool muted);
    void MutePlaylist(string playlistName, bool muted);
    void PlayPlaylist(string playlistName);
    void PlayPlaylist();
    float PlaylistVolume { set; }
    void StopPlaylist(string playlistName);
    void StopPlaylist();
    void PausePlaylist(string playlistName);
    void UnPausePlaylist(string playlistName);
    void PausePlaylist();
    void UnPausePlaylist();
    bool IsPausedPlaylist(string playlistName);
    void NextSong(string playlistName);
    void PrevSong(string playlistName);
    void MuteSound(bool muted);
    void Play(string soundName);
    void Play(string soundName, Vector3 position);
    float SoundVolume { set; }
    void StopSoundFX(string soundName);
}
