/*
 * Signs in through Unity's Social API at Start. One handler serves all three game-over events and
 * reports the current LevelData's best score. After a successful sign-in or report, the high-score
 * rows are reloaded.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Signs in, reports the best score of the current style when a game ends, and fills the dialog's
/// high-score rows from that style's leaderboard.
/// </summary>
public class GameSocial : MonoBehaviour {

    void Awake () {
        HF.GC.Attach(this);
        HF.GE.AttachEvent("GameOverVictory", OnGameOver);
        HF.GE.AttachEvent("GameOverOutOfSwap", OnGameOver);
        HF.GE.AttachEvent("GameOverTimeOut", OnGameOver);
    }

    void Start () {
        Social.localUser.Authenticate(OnAuthenticated);
    }

    void OnAuthenticated (bool success) {
        if (success) {
            UpdateLeaderboarChanged();
        }
    }

    void OnGameOver (IEventArg arg) {
        // Reports the stored best score rather than the score just reached, to the board picked by
        // the current style.
        Social.ReportScore(GameData.GameSetting.LevelData.BestScore.Value, LeaderboardId, OnReported);
    }

    void OnReported (bool success) {
        if (success) {
            UpdateLeaderboarChanged();
        }
    }

    string LeaderboardId {
        get {
            // Timing and Quest have boards of their own; every other style, PCClassic included,
            // goes to the classic board.
            switch (GameData.GameSetting.LevelData.Style) {
                case GameStyle.Timing:
                    return LeaderboardIds.leaderboard_timing;
                case GameStyle.Quest:
                    return LeaderboardIds.leaderboard_quest;
                default:
                    return LeaderboardIds.leaderboard_pc_classic;
            }
        }
    }

    public void UpdateLeaderboarChanged () {
        DialogUI dialog = HF.GC.Find<DialogUI>();
        // The rows are cleared at once but filled only when the scores arrive, in the callback,
        // using the dialog found before the request.
        dialog.ClearHighScore();
        Social.LoadScores(LeaderboardId, scores => {
            foreach (IScore score in scores) {
                dialog.UpdateHighScore(score.rank, score.userID, score.value);
            }
        });
    }
}
