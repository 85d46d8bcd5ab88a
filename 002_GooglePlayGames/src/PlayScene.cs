/*
 * Drives the play scene. Start applies the saved sound and music settings, starts the background
 * playlist and loads the grid prefab from Resources a frame later. PlayGame, PauseGame,
 * ResumeGame, QuitGame and RemindGame mostly raise events and forward to GridData. CalExtend works
 * out how many extra sprite sets the level uses from overall progress, capped by the sprites
 * available. Play, pause and quit also start a one-shot coroutine that forces a garbage collection
 * and sets a 60 fps target.
 */
using UnityEngine;
using System.Collections;

public class PlayScene : MonoBehaviour {
    public string gridComponetPath = "GridComponents";
    public string playPlaylistOnStart = "bg";
    private bool _isTargetFrameRate;

    void Awake () {
        HF.GE.AttachEvent("DidMutedSound", OnMutedSound);
        HF.GE.AttachEvent("DidMutedMusic", OnMutedMusic);
    }

    void Start () {
        UpdateMediaState();
        HF.MA.PlayPlaylist(playPlaylistOnStart);
        CalExtend();
        // The grid is created one frame later, after the scene's other Start calls have run.
        StartCoroutine(InitGridComponent());
    }

    IEnumerator InitGridComponent () {
        yield return null;
        Instantiate(Resources.Load(gridComponetPath));
    }

    void OnMutedSound (IEventArg arg) {
        HF.MA.MuteSound(!GameData.GameSetting.SoundState.Value);
    }

    void OnMutedMusic (IEventArg arg) {
        HF.MA.MutePlaylist(!GameData.GameSetting.MusicState.Value);
    }

    private void UpdateMediaState () {
        HF.MA.SoundVolume = GameData.GameSetting.MaxSoundVolume;
        HF.MA.PlaylistVolume = GameData.GameSetting.MaxMusicVolume;
        HF.MA.MutePlaylist(!GameData.GameSetting.MusicState.Value);
        HF.MA.MuteSound(!GameData.GameSetting.SoundState.Value);
    }

    /// <summary>
    /// A new game recreates the level config before CalExtend, so the extension is worked out from
    /// the refreshed progress before "StartGame" is raised; the header shows level and turn as
    /// one-based two-digit numbers, such as "03 / 01  PCClassic - Easy".
    /// </summary>
    public void PlayGame (bool isNewGame) {
        if (isNewGame) {
            GameData.LevelConfig.CreateNew();
        }
        CalExtend();
        HF.GE.RaiseEvent("StartGame");

        var gui = HF.GC.Find<PlaySceneUIObject>();
        gui.levelText.text = string.Format("{0:00} / {1:00}  {2} - {3}",
            GameData.GameSetting.LevelData.LevelIndex.Value + 1,
            GameData.GameSetting.LevelData.Turn.Value + 1,
            GameData.GameSetting.LevelData.Style,
            GameData.GameSetting.LevelData.Mode
        );

        // _isTargetFrameRate stops a second coroutine from starting while one is still in its
        // one-second wait.
        if (!_isTargetFrameRate) {
            StartCoroutine("TargetFrameRate");
        }
    }

    private IEnumerator TargetFrameRate () {
        _isTargetFrameRate = true;
        yield return new WaitForSeconds(1f);
        System.GC.Collect();
        yield return null;
        Application.targetFrameRate = 60;
        _isTargetFrameRate = false;
    }

    public void PauseGame () {
        if (!_isTargetFrameRate) {
            StartCoroutine("TargetFrameRate");
        }
        GridData.Instance.Pause();
        HF.GE.RaiseEvent("PauseGame");
    }

    public void ResumeGame () {
        GridData.Instance.Resume();
        HF.GE.RaiseEvent("ResumeGame");
    }

    public void QuitGame () {
        if (!_isTargetFrameRate) {
            StartCoroutine("TargetFrameRate");
        }
        // GridData is resumed before "QuitGame" is raised, so quitting from the pause menu leaves
        // the grid out of the paused state.
        GridData.Instance.Resume();
        HF.GE.RaiseEvent("QuitGame");
    }

    public void RemindGame () {
        HF.GE.RaiseEvent("SearchPath");
    }

    /// <summary>
    /// Counts levels across turns: with levelPerExt 10 and 20 levels per turn, index 4 on turn 1
    /// gives level 25 and ext 2. ext is stored only if the base sprites plus ext plus one still fit
    /// in listSprites; otherwise the old value stays.
    /// </summary>
    private void CalExtend () {
        int level = GameData.GameSetting.LevelData.LevelIndex.Value + 1;
        level += GameData.GameSetting.LevelData.Turn.Value * GameData.LevelConfig.levels.Length;
        if (level >= GameData.GameSetting.levelPerExt) {
            int ext = (level - level % GameData.GameSetting.levelPerExt) / GameData.GameSetting.levelPerExt;
            int nextExtSpriteLen = GameData.SpriteAsset.baseNumberSprites + ext + 1;
            if (nextExtSpriteLen <= GameData.SpriteAsset.listSprites.Count) {
                GameData.GameSetting.LevelData.Extends.Value = ext;
            }
        }
    }
}
