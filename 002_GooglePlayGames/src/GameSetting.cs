/*
 * Holds tuning values set in the inspector, along with the persisted state of play. Music, sound,
 * last style and last mode are typed storages made by HF.GS.CreateStorage in Awake. LevelData is
 * the storage for the chosen style and mode and stays null until ChangeCurrentData or
 * ChangeCurrentDataToLastChange runs, so IsTimingMode, UpdateBestScore and RestoreLevelData need
 * one of those first. Each StartGame event copies LevelData into a snapshot that RestoreLevelData
 * later writes back.
 */
using UnityEngine;

/// <summary>
/// The game's rules and the saved progress of the chosen style and mode. Kept across scenes.
/// </summary>
public class GameSetting : MonoBehaviour {
    public int maxTurn = 2;
    public int scoreSize = 10;
    public float scorePerEat = 5f;
    public float scorePerSecond = 10f;
    public int maxSwap = 5;
    public int maxRemind = 5;
    public float timeToRemind = 5f;
    // Seconds given back and the seconds to wait for the next combo step, one entry a step.
    public int[] bonusTime = { 1, 2, 3, 5 };
    public float[] waitTimeToNextBonus = { 3f, 2.5f, 2f, 1.5f };
    public int levelPerExt = 5;
    public string savedDataKey = "a";
    public float MaxSoundVolume = 1f;
    public float MaxMusicVolume = 0.5f;
    public bool IsKeepLevelData = true;

    private ISettingStorage<int> _lastStyle;
    private ISettingStorage<int> _lastMode;
    // The values LevelData had when the level started.
    private LevelInfoStorage _levelStartData;

    public ISettingStorage<bool> MusicState { get; private set; }
    public ISettingStorage<bool> SoundState { get; private set; }
    public LevelInfoStorage LevelData { get; private set; }

    public bool IsTimingMode {
        get {
            return LevelData.Style == GameStyle.Timing;
        }
    }

    void Awake () {
        // Attaching with true keeps this object across scene loads, so scene 1's scripts can use
        // the settings made in scene 0.
        HF.GC.Attach(this, true);
        MusicState = HF.GS.CreateStorage("__musicState", true);
        SoundState = HF.GS.CreateStorage("__soundState", true);
        // Style and mode are stored as ints, so the enums are cast on the way in here and cast
        // back in ChangeCurrentDataToLastChange.
        _lastStyle = HF.GS.CreateStorage("__lastStyle", (int) GameStyle.PCClassic);
        _lastMode = HF.GS.CreateStorage("__lastMode", (int) GameMode.Easy);
        _levelStartData = LevelInfoStorage.Create();
        HF.GE.AttachEvent("StartGame", OnStartGame);
    }

    void OnStartGame (IEventArg arg) {
        // LevelData must already be set when StartGame is raised, or there is nothing to copy
        // from.
        _levelStartData.UpdateDataFrom(LevelData);
    }

    public void ChangeCurrentData (GameStyle style, GameMode mode) {
        // Replaces LevelData with storage made from savedDataKey, style and mode, and records the
        // pair so that ChangeCurrentDataToLastChange can pick it again, even after a restart.
        LevelData = LevelInfoStorage.Create(savedDataKey, style, mode);
        _lastStyle.Value = (int) style;
        _lastMode.Value = (int) mode;
    }

    public void ChangeCurrentDataToLastChange () {
        ChangeCurrentData((GameStyle) _lastStyle.Value, (GameMode) _lastMode.Value);
    }

    public void UpdateBestScore () {
        // Only a strictly higher score replaces the best, so a tie leaves BestScore untouched.
        if (LevelData.Score.Value > LevelData.BestScore.Value) {
            LevelData.BestScore.Value = LevelData.Score.Value;
        }
    }

    public void RestoreLevelData () {
        // Writes the snapshot taken at the last StartGame back into LevelData, undoing the
        // progress made since then.
        LevelData.UpdateDataFrom(_levelStartData);
    }
}
