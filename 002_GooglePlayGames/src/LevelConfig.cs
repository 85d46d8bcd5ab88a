using UnityEngine;

/// <summary>
/// The levels, played in order; each turn plays them all again, up to GameSetting.maxTurn.
/// </summary>
public class LevelConfig : ScriptableObject {
    public Level[] levels;

    public Level CurrentLevel {
        get {
            return levels[GameData.GameSetting.LevelData.LevelIndex.Value];
        }
    }

    public int TimeToPlay {
        get {
            return GameData.GameSetting.IsTimingMode ? CurrentLevel.playInTimingMode : CurrentLevel.timeToPlay;
        }
    }

    /// <summary>
    /// Best score, best turn and extends are kept.
    /// </summary>
    public void CreateNew () {
        LevelInfoStorage data = GameData.GameSetting.LevelData;
        data.LevelIndex.Value = 0;
        data.Turn.Value = 0;
        data.Score.Value = 0;
        data.TimePlayed.Value = 0f;
        data.MatrixSavedData.Value = string.Empty;
        data.Swap.Value = GameData.GameSetting.maxSwap;
        data.Remind.Value = GameData.GameSetting.maxRemind;
    }

    /// <summary>
    /// After the last level comes level 0 of the next turn; after the last turn, a new game.
    /// </summary>
    public void CreateNextLevel () {
        LevelInfoStorage data = GameData.GameSetting.LevelData;
        data.MatrixSavedData.Value = string.Empty;
        data.TimePlayed.Value = 0f;
        if (data.LevelIndex.Value + 1 < levels.Length) {
            data.LevelIndex.Value++;
        } else if (data.Turn.Value < GameData.GameSetting.maxTurn) {
            data.LevelIndex.Value = 0;
            data.Turn.Value++;
        } else {
            CreateNew();
        }
    }
}
