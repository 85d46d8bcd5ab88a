/*
 * Drives the startup dialog through the Host command driver, mainly by matching the text of
 * "show". The tests check that choosing a style and mode shows that pair's saved progress, buttons
 * and leaderboard rows, that the tab, music and sound sprites survive a restart, that the
 * background board keeps animating its tiles except during a game, and that game over reports the
 * best score only to the played style's leaderboard. The last test builds DialogUIObjects by hand
 * and checks which parts each layout activates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.Play {
  public class MenuTests {
    // The play scene with its dialog up, as the startup scene leaves it.
    static Host Enter(bool keepSavedData = false) {
      // With keepSavedData the scene starts over the settings left by the earlier run in the same
      // test.
      var host = PlayFixture.Start(keepSavedData);
      EngineHost.Step();
      host.Execute("wait 0.5");
      return host;
    }

    // Taps each button in turn (its event comes 0.1 s later), then what the screen shows.
    static string Tap(Host host, params string[] names) {
      foreach (var name in names) host.Tap(name);
      return host.Execute("show");
    }

    [Fact]
    public void StyleAndMode_ShowTheirSavedProgressAndBoard_TogglesKeptAcrossRuns() {
      var host = Enter();
      // Quest / Hard progress is written straight into storage under the game's key before its
      // tabs are tapped, so the dialog must read it back from there.
      var saved = LevelInfoStorage.Create(GameData.GameSetting.savedDataKey, GameStyle.Quest, GameMode.Hard);
      saved.Score.Value = 450;
      saved.LevelIndex.Value = 2;
      // A Quest leaderboard score of 700 should appear as the first high-score row.
      Social.ReportScore(700, LeaderboardIds.leaderboard_quest, ok => { });
      var dialog = HF.GC.Find<DialogUI>();

      // Music and Sound are switched off here, and the restart below checks that they stay off.
      var shown = Tap(host, "Quest", "Hard", "Music", "Sound");

      Assert.Contains("DialogScore: 450", shown);
      // Level index 2 is shown one-based as 03.
      Assert.Contains("Levels: 03/015", shown);
      Assert.Matches(@"buttons:.* Play NewGame", shown);
      // Hard is the current mode, so its button cannot be pressed again.
      Assert.Matches(@"cannot press:.* Hard\b", shown);
      // The selected Quest tab shows TabOff and the other two show TabOn.
      Assert.Equal("TabOn TabOn TabOff", string.Join(" ", new[] { dialog.classicTab, dialog.timingTab, dialog.questTab }.Select(s => s.state.sprite.name)));
      Assert.Contains("HighScore1/Score: 700", shown);

      // Classic has no saved progress: score 0, no Play button and no leaderboard rows.
      shown = Tap(host, "Classic");
      Assert.Contains("DialogScore: 0", shown);
      Assert.DoesNotMatch(@"buttons:.* Play ", shown);
      Assert.DoesNotContain("HighScore1", shown);

      // The scene is rebuilt over the kept data, so the dialog is looked up again below.
      shown = Enter(keepSavedData: true).Execute("show");
      dialog = HF.GC.Find<DialogUI>();
      // Classic, the last style tapped, is still selected and both toggles are still off.
      Assert.Equal("MusicOff SoundOff TabOff", dialog.music.state.sprite.name + " " + dialog.sound.state.sprite.name + " " + dialog.classicTab.state.sprite.name);
      Assert.Matches(@"cannot press:.* Hard\b", shown);
    }

    // Tiles shown each frame, at a quarter second a frame (a tile comes in each quarter second).
    static List<int> WatchTiles(int frames) {
      var counts = new List<int>();
      for (int i = 0; i < frames; i++) {
        // Each step of 0.25 s covers one tile's interval, so the count can rise by about one per
        // frame.
        EngineHost.Step(0.25f);
        counts.Add(GridData.Instance.Cells.Cast<CellObject>().Count(c => c.icon.enabled));
      }
      return counts;
    }

    // The background board: its tiles come in one by one until all are shown, then all hide, then they come in again.
    static void AssertShowsAndHides(List<int> counts) {
      // full is the first frame with every cell shown, and hidden is the first empty frame after
      // it. Math.Max keeps the start index at 0 when full is -1, because IndexOf throws on a
      // negative start index.
      int full = counts.IndexOf(GridData.Instance.Cells.Length), hidden = counts.IndexOf(0, Math.Max(full, 0));
      // Fewer than 5 tiles at first, all shown only after 100 frames (25 s), hidden later, and
      // some shown again at the end. The counts are printed if the check fails.
      Assert.True(counts[0] < 5 && full > 100 && hidden > full && counts.Last() > 0, string.Join(",", counts));
    }

    [Fact]
    public void BackgroundBoard_ShowsAndHidesItsTilesUntilAGameStarts_AndAgainAfterQuitting() {
      var host = Enter();
      AssertShowsAndHides(WatchTiles(200));
      // The background board's cells stay locked while it animates.
      Assert.True(GridData.Instance.Cells[0, 0].IsLocked);

      Tap(host, "NewGame");
      // During a game the whole board stays shown for all 40 s.
      Assert.All(WatchTiles(160), count => Assert.Equal(GridData.Instance.Cells.Length, count));

      // Quitting from the pause menu must restart the background animation.
      Tap(host, "Pause", "Exit");
      AssertShowsAndHides(WatchTiles(200));
    }

    [Fact]
    public void GameOver_ReportsTheBestScoreToTheStylesBoard_ShownInTheRows() {
      var host = Enter();
      Tap(host, "Timing", "NewGame");
      host.Execute("wait 1");
      // A linked pair is removed by tapping both cells, which scores 10 points.
      var pair = GridData.Instance.FindPathInMatrix();
      Tap(host, "Cell " + pair[0].X + "x" + pair[0].Y, "Cell " + pair[1].X + "x" + pair[1].Y);

      // The level's whole play time is run in 1 s steps, so time runs out.
      EngineHost.Run(GameData.LevelConfig.TimeToPlay, 1f);
      var shown = host.Execute("show");

      Assert.Contains("buttons: Retry Exit", shown);
      Assert.Contains("BestScore: 10", shown);
      // The row is named after the local user.
      Assert.Contains("HighScore1/Name: " + Social.localUser.userName, shown);
      Assert.Contains("HighScore1/Score: 10", shown);
      // The PCClassic board stays empty, so the score went only to the Timing board.
      Social.LoadScores(LeaderboardIds.leaderboard_pc_classic, scores => Assert.Empty(scores));
    }

    // Nothing in the game calls DialogUIObjects; built as the engine would (fields set, then Awake), its layouts are called in a game's order.
    [Fact]
    public void DialogUIObjects_SwitchesBetweenItsContinueNewFinishedPauseAndLeaderboardLayouts() {
      PlayFixture.Start();
      EngineHost.Step();
      GameData.GameSetting.LevelData.Score.Value = GameData.GameSetting.LevelData.BestScore.Value = 30;
      DialogUIObjects d = null;
      var parts = new List<GameObject>();
      // Fields are set inside Build so that Awake sees them already filled.
      EngineHost.Build(() => {
        d = new GameObject("Dialog", typeof(DialogUIObjects)).GetComponent<DialogUIObjects>();
        GameObject Part(string name, Transform parent, params Type[] types) {
          var go = new GameObject(name, types);
          go.transform.SetParent(parent);
          // Only direct children of the dialog start inactive and are recorded, so shown() lists
          // exactly the active layout pieces, in creation order.
          if (parent == d.transform) {
            go.SetActive(false);
            parts.Add(go);
          }
          return go;
        }
        d.blackBG = new GameObject("BG", typeof(Image)).GetComponent<Image>();
        d.pauseGameBox = Part("Pause", d.transform);
        d.finishedGameBox = Part("Finished", d.transform);
        d.newGameBox = Part("New", d.transform);
        d.gameUIButtons = new GameUIButton();
        // Each GameUIButton field gets a Button object named after the field, which is why shown()
        // reports names such as continuteGame.
        foreach (var f in typeof(GameUIButton).GetFields()) f.SetValue(d.gameUIButtons, Part(f.Name, d.transform, typeof(Button)).GetComponent<Button>());
        d.gameUITexts = new GameUIText();
        foreach (var f in typeof(GameUIText).GetFields()) {
          var text = new GameObject(f.Name, typeof(Text)).GetComponent<Text>();
          // Value is child 0 and Badge is child 1, the indexes that value() reads.
          Part("Value", text.transform, typeof(Text));
          Part("Badge", text.transform, typeof(Text));
          f.SetValue(d.gameUITexts, text);
        }
      });
      Func<string> shown = () => string.Join(" ", parts.Where(p => p.activeSelf).Select(p => p.name));
      Func<Text, int, string> value = (text, child) => text.transform.GetChild(child).GetComponent<Text>().text;
      var t = d.gameUITexts;

      d.ShowContinuteDialog();
      Assert.Equal("Finished newGame continuteGame", shown());
      // With score and best both 30, the score value reads 30 and its badge reads New.
      Assert.Equal("Last play|30|New|1 / 3 Rounds|PCClassic / Easy", string.Join("|", t.noticeState.text, value(t.score, 0), value(t.score, 1), value(t.level, 0), value(t.mode, 0)));
      Assert.True(d.gameObject.activeSelf && d.blackBG.gameObject.activeSelf);
      d.ShowFinishedDialog(true);
      Assert.Equal("Finished nextGame quitGame", shown());
      Assert.Equal("Victory!!", t.noticeState.text);
      d.ShowNewDialog();
      Assert.Equal("New playGame back", shown());
      // Hide deactivates both the dialog and the black background.
      d.Hide();
      Assert.False(d.gameObject.activeSelf || d.blackBG.gameObject.activeSelf);
      d.ShowFinishedDialog(true);
      // The pause layout keeps the Finished box from the earlier call active beside Pause.
      d.ShowPauseDialog();
      Assert.Equal("Pause Finished quitGame resume", shown());
      d.ShowFinishedDialog(false);
      Assert.Equal("Finished newGame quitGame", shown());
      Assert.Equal("Loose!!!", t.noticeState.text);
      // false adds only the login button, and true adds the logout, achievements and leaderboard
      // buttons.
      d.ShowLeaderboard(false);
      Assert.Equal("Finished newGame quitGame loginLeaderboard", shown());
      d.ShowLeaderboard(true);
      Assert.Equal("Finished newGame quitGame logoutLeaderboard showAchievements showLeaderboard", shown());
    }
  }
}
