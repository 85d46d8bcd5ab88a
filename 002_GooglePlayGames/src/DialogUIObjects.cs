/*
 * Drives a second dialog made of new-game, finished and pause boxes, shown over a black backdrop.
 * Each Show*Dialog method chooses which boxes and buttons are active, then calls Show to turn on
 * the backdrop and this object; Hide turns both off. UpdateInfo writes score, level and mode from
 * GameData.GameSetting.LevelData into child Text components. ShowLeaderboard switches between the
 * login button and the logged-in buttons.
 */
using CalsaLio;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class GameUIButton
{
    public Button newGame;
    public Button playGame;
    public Button continuteGame;
    public Button retryGame;
    public Button nextGame;
    public Button quitGame;
    public Button back;
    public Button resume;
    public Button toggleSound;
    public Button toggleMusic;
    public Button loginLeaderboard;
    public Button logoutLeaderboard;
    public Button showAchievements;
    public Button showLeaderboard;
    public Button quest;
    public Button classic;
    public Button timing;
    public Button easy;
    public Button normal;
    public Button hard;
    public Button hardcore;
}

[System.Serializable]
public class GameUIText
{
    /// <summary>
    /// UpdateInfo writes into child Text components of these references, not into the references
    /// themselves.
    /// </summary>
    public Text gameTitle;
    public Text noticeState;
    public Text score;
    public Text bestScore;
    public Text level;
    public Text mode;
}

public class DialogUIObjects : MonoBehaviour
{
    public GameObject pauseGameBox;
    public GameObject finishedGameBox;
    public GameObject newGameBox;
    public Image blackBG;
    public RectTransform gridLayoutGroup;

    public GameUIButton gameUIButtons;
    public GameUIText gameUITexts;

    private void Awake()
    {
        HF.GC.Attach(this, false);
    }

    /// <summary>
    /// Reuses the finished box with a "Last play" notice and offers Continue and New Game.
    /// </summary>
    public void ShowContinuteDialog()
    {
        newGameBox.SetActive(false);
        pauseGameBox.SetActive(false);
        gameUITexts.noticeState.text = "Last play";
        UpdateInfo();

        gameUIButtons.retryGame.gameObject.SetActive(false);
        gameUIButtons.nextGame.gameObject.SetActive(false);
        gameUIButtons.back.gameObject.SetActive(false);
        gameUIButtons.resume.gameObject.SetActive(false);
        gameUIButtons.quitGame.gameObject.SetActive(false);

        gameUIButtons.continuteGame.gameObject.SetActive(true);
        gameUIButtons.newGame.gameObject.SetActive(true);
        gameUIButtons.playGame.gameObject.SetActive(false);
        finishedGameBox.SetActive(true);
        Show();
    }

    /// <summary>
    /// Only the new-game box is active, with Back and Play as the choices.
    /// </summary>
    public void ShowNewDialog()
    {
        finishedGameBox.SetActive(false);
        pauseGameBox.SetActive(false);
        gameUIButtons.continuteGame.gameObject.SetActive(false);
        gameUIButtons.newGame.gameObject.SetActive(false);
        gameUIButtons.retryGame.gameObject.SetActive(false);
        gameUIButtons.nextGame.gameObject.SetActive(false);

        gameUIButtons.back.gameObject.SetActive(true);
        gameUIButtons.resume.gameObject.SetActive(false);
        gameUIButtons.quitGame.gameObject.SetActive(false);

        gameUIButtons.playGame.gameObject.SetActive(true);
        newGameBox.SetActive(true);
        Show();
    }

    /// <summary>
    /// A win offers Next, a loss offers New Game; Retry is always hidden here and Quit is always
    /// shown.
    /// </summary>
    public void ShowFinishedDialog(bool isWin)
    {
        newGameBox.SetActive(false);
        pauseGameBox.SetActive(false);
        gameUIButtons.continuteGame.gameObject.SetActive(false);
        gameUIButtons.playGame.gameObject.SetActive(false);
        gameUIButtons.continuteGame.gameObject.SetActive(false);
        gameUIButtons.back.gameObject.SetActive(false);
        gameUIButtons.resume.gameObject.SetActive(false);
        gameUIButtons.retryGame.gameObject.SetActive(false);
        gameUIButtons.quitGame.gameObject.SetActive(true);
        UpdateInfo();
        if (isWin)
        {
            gameUITexts.noticeState.text = "Victory!!";
            gameUIButtons.nextGame.gameObject.SetActive(true);
            gameUIButtons.newGame.gameObject.SetActive(false);
        }
        else
        {
            gameUITexts.noticeState.text = "Loose!!!";
            gameUIButtons.nextGame.gameObject.SetActive(false);
            gameUIButtons.newGame.gameObject.SetActive(true);
        }
        finishedGameBox.SetActive(true);
        Show();
    }

    public void ShowPauseDialog()
    {
        // The finished box stays active together with the pause box, and Quit and Resume are the
        // only action buttons turned on.
        finishedGameBox.SetActive(true);
        newGameBox.SetActive(false);
        gameUIButtons.continuteGame.gameObject.SetActive(false);
        gameUIButtons.newGame.gameObject.SetActive(false);
        gameUIButtons.back.gameObject.SetActive(false);
        gameUIButtons.retryGame.gameObject.SetActive(false);
        gameUIButtons.playGame.gameObject.SetActive(false);
        gameUIButtons.nextGame.gameObject.SetActive(false);

        gameUIButtons.quitGame.gameObject.SetActive(true);
        gameUIButtons.resume.gameObject.SetActive(true);
        pauseGameBox.SetActive(true);
        Show();
    }

    public void ShowLeaderboard(bool isAuthenticated)
    {
        // Login is shown only when not authenticated; logout, achievements and leaderboard are
        // shown only when authenticated.
        gameUIButtons.loginLeaderboard.gameObject.SetActive(!isAuthenticated);
        gameUIButtons.logoutLeaderboard.gameObject.SetActive(isAuthenticated);
        gameUIButtons.showAchievements.gameObject.SetActive(isAuthenticated);
        gameUIButtons.showLeaderboard.gameObject.SetActive(isAuthenticated);
    }

    private void Show()
    {
        blackBG.gameObject.SetActive(true);
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        blackBG.gameObject.SetActive(false);
        gameObject.SetActive(false);
    }

    public void UpdateInfo()
    {
        LevelInfoStorage levelData = GameData.GameSetting.LevelData;
        gameUITexts.bestScore.transform.GetChild(0).GetComponent<Text>().text = levelData.BestScore.Value.ToString("n0");
        // One-based round over maxTurn + 1 total; LevelIndex 2 with maxTurn 4 gives "3 / 5
        // Rounds".
        gameUITexts.level.transform.GetChild(0).GetComponent<Text>().text = string.Format("{0} / {1} Rounds", levelData.LevelIndex.Value + 1, GameData.GameSetting.maxTurn + 1);
        gameUITexts.score.transform.GetChild(0).GetComponent<Text>().text = levelData.Score.Value.ToString("n0");
        // "New" appears only for a positive score at or above the best: score 1200 with best 1200
        // shows it, while score 0 never does.
        gameUITexts.score.transform.GetChild(1).GetComponent<Text>().text = (levelData.Score.Value > 0 && levelData.Score.Value >= levelData.BestScore.Value) ? "New" : string.Empty;
        // Joins the Style and Mode values as text, separated by " / ".
        gameUITexts.mode.transform.GetChild(0).GetComponent<Text>().text = levelData.Style + " / " + levelData.Mode;
    }
}
