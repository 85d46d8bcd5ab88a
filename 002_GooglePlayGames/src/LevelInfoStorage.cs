/// <summary>
/// Groups the persisted values of one saved game, each a storage slot created through HF.GS with a
/// default value. The keyed constructor adds a style-mode-key suffix to every slot name, so each
/// combination of style, mode and key keeps its own progress. The parameterless one uses bare slot
/// names and is fixed to PCClassic and Easy. UpdateDataFrom copies the values of the game in
/// progress from another instance.
/// </summary>
public class LevelInfoStorage {

    public readonly ISettingStorage<string> MatrixSavedData;
    public readonly ISettingStorage<int> Score;
    public readonly ISettingStorage<int> Swap;
    public readonly ISettingStorage<int> LevelIndex;
    public readonly ISettingStorage<int> Turn;
    public readonly ISettingStorage<float> TimePlayed;
    public readonly ISettingStorage<int> Remind;

    public readonly ISettingStorage<int> BestScore;
    public readonly ISettingStorage<int> BestTurn;

    public readonly ISettingStorage<int> Extends;

    private LevelInfoStorage (string key, GameStyle style, GameMode mode) {
        Key = key;
        Style = style;
        Mode = mode;
        // Example: style PCClassic, mode Easy and key "a" give "PCClassic-Easy-a", so the score
        // slot becomes "__scoreSavedData_PCClassic-Easy-a".
        SavedKey = string.Format("{0}-{1}-{2}", Style.ToString(), mode.ToString(), Key);
        MatrixSavedData = HF.GS.CreateStorage("__matrixSavedData_" + SavedKey, string.Empty);
        Score = HF.GS.CreateStorage("__scoreSavedData_" + SavedKey, 0);
        Swap = HF.GS.CreateStorage("__maxSwap" + SavedKey, 0);
        LevelIndex = HF.GS.CreateStorage("__levelIndexSavedData_" + SavedKey, 0);
        Turn = HF.GS.CreateStorage("__turnSavedData_" + SavedKey, 0);
        TimePlayed = HF.GS.CreateStorage("__timeRemaining_" + SavedKey, 0f);
        Remind = HF.GS.CreateStorage("__numberOfRemind_" + SavedKey, 0);

        BestScore = HF.GS.CreateStorage("__bestScoreSavedData_" + SavedKey, 0);
        BestTurn = HF.GS.CreateStorage("__bestTurnSavedData_" + SavedKey, 0);
        Extends = HF.GS.CreateStorage("__extendSavedData_" + SavedKey, 0);
    }

    /// <summary>
    /// Key and SavedKey stay null here, and the slot names have no suffix.
    /// </summary>
    private LevelInfoStorage () {
        Style = GameStyle.PCClassic;
        Mode = GameMode.Easy;
        MatrixSavedData = HF.GS.CreateStorage("__matrixSavedData", string.Empty);
        Score = HF.GS.CreateStorage("__scoreSavedData", 0);
        Swap = HF.GS.CreateStorage("__maxSwap", 0);
        LevelIndex = HF.GS.CreateStorage("__levelIndexSavedData", 0);
        Turn = HF.GS.CreateStorage("__turnSavedData", 0);
        TimePlayed = HF.GS.CreateStorage("__timeRemaining", 0f);
        Remind = HF.GS.CreateStorage("__numberOfRemind", 0);

        BestScore = HF.GS.CreateStorage("__bestScoreSavedData", 0);
        BestTurn = HF.GS.CreateStorage("__bestTurnSavedData", 0);
        Extends = HF.GS.CreateStorage("__extendSavedData", 0);
    }

    public string Key { get; private set; }
    public string SavedKey { get; private set; }
    public GameStyle Style { get; private set; }
    public GameMode Mode { get; private set; }

    /// <summary>
    /// Copies only the values of the game in progress; BestScore, BestTurn and Extends keep this
    /// instance's own values.
    /// </summary>
    public void UpdateDataFrom (LevelInfoStorage data) {
        MatrixSavedData.Value = data.MatrixSavedData.Value;
        Score.Value = data.Score.Value;
        Swap.Value = data.Swap.Value;
        LevelIndex.Value = data.LevelIndex.Value;
        Turn.Value = data.Turn.Value;
        TimePlayed.Value = data.TimePlayed.Value;
        Remind.Value = data.Remind.Value;
    }

    /// <summary>
    /// Logs the values of the game in progress; the best values and Extends are not printed.
    /// </summary>
    public void Print () {
        HF.LG.W("-------- Setting Data Value --------");
        HF.LG.I("Level: {0}", LevelIndex.Value);
        HF.LG.I("Score: {0}", Score.Value);
        HF.LG.I("Swap: {0}", Swap.Value);
        HF.LG.I("Turn: {0}", Turn.Value);
        HF.LG.I("Time played: {0}", TimePlayed.Value);
        HF.LG.I("Remind: {0}", Remind.Value);
        HF.LG.I("Matrix: {0}", MatrixSavedData.Value);
        HF.LG.W("-------- / Setting Data Value ------");
    }

    /// <summary>
    /// Both constructors are private, so these factories are the only way to build an instance.
    /// </summary>
    public static LevelInfoStorage Create (string key, GameStyle style, GameMode mode) {
        return new LevelInfoStorage(key, style, mode);
    }

    public static LevelInfoStorage Create () {
        return new LevelInfoStorage();
    }
}
