/*
 * Checks play-time control around a running game: pausing, resuming and quitting by button and by
 * Escape, a saved board coming back after the scenes are rebuilt, retry after game over depending
 * on IsKeepLevelData, the order of ad calls in each orientation, and the board refitting its
 * container when the screen size changes. Open starts the play scene and waits for the dialog. Tap
 * waits after every tap, and AdCalls collects the ad log lines written to Console.Error while an
 * action runs.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests.Play {
  public class PauseAdsScreenTests {
    static Host Open(bool keepSavedData = false) {
      var host = PlayFixture.Start(keepSavedData);
      EngineHost.Step();
      host.Execute("wait 1");
      return host;
    }

    /// <summary>
    /// Every tap is followed by a wait (1 s unless given), so animations and delayed events finish
    /// before the next check.
    /// </summary>
    static void Tap(Host host, string name, string wait = "wait 1") => host.Tap(name, wait);

    static void RemovePair(Host host) {
      // Removes the first linked pair, leaving 0.2 s between the two taps.
      foreach (var c in GridData.Instance.FindPathInMatrix()) Tap(host, "Cell " + c.X + "x" + c.Y, "wait 0.2");
      host.Execute("wait 1");
    }

    /// <summary>
    /// Console.Error is swapped for a StringWriter only while act runs, and finally restores it
    /// even if act throws.
    /// </summary>
    static string[] AdCalls(Action act) {
      var log = new StringWriter();
      var err = Console.Error;
      Console.SetError(log);
      try { act(); } finally { Console.SetError(err); }
      // Keeps only lines that start with "[ads" and drops everything up to and including the space
      // after "]", so "[ads] load banner" becomes "load banner".
      return log.ToString().Split('\n').Where(l => l.StartsWith("[ads")).Select(l => l.Substring(l.IndexOf(']') + 2).Trim()).ToArray();
    }

    // The board fills its centred container exactly: its corner cells half a cell inside, columns along x (landscape) or y (portrait).
    static float AssertFitted(bool portrait) {
      var cells = GridData.Instance.Cells;
      var c = GridData.Instance.cellSize;
      var size = HF.GC.Find<PlayBoardUILayout>().GridContainer.rect.size;
      // w counts columns (the first index) and h counts rows.
      int w = cells.GetLength(0), h = cells.GetLength(1);
      // In portrait the board is turned, so the container is h cells wide and w cells tall.
      Assert.Equal(Vector2.Scale(c, portrait ? new Vector2(h, w) : new Vector2(w, h)), size);
      // Positions are measured from the container's centre, so with 50 × 50 cells in an 800 × 450
      // container the first cell sits at (-375, -200).
      Assert.Equal((c - size) / 2, cells[0, 0].RectTran.anchoredPosition);
      Assert.Equal((size - c) / 2, cells[w - 1, h - 1].RectTran.anchoredPosition);
      // The next column is one cell further along x in landscape and along y in portrait.
      Assert.Equal(portrait ? new Vector2(0, c.y) : new Vector2(c.x, 0), cells[1, 0].RectTran.anchoredPosition - cells[0, 0].RectTran.anchoredPosition);
      Assert.Equal(c, cells[w - 1, h - 1].RectTran.sizeDelta);
      // The cell width is returned so the caller can compare the two orientations.
      return c.x;
    }

    [Fact]
    public void PauseResumeAndQuit_ByButtonsAndTheEscapeKey() {
      var host = Open();
      Tap(host, "NewGame", "wait 2");
      var time = HF.GC.Find<PlaySceneUIObject>().timeImage;
      Tap(host, "Pause");
      // The fill is read right after pausing, and 2 s of waiting must leave it unchanged.
      var fill = time.fillAmount;
      host.Execute("wait 2");

      Assert.True(GridData.Instance.IsPaused);
      Assert.Equal(fill, time.fillAmount);
      Assert.True(GameData.GameSetting.LevelData.TimePlayed.Value > 0);
      // Cells are hidden during a pause, so the tap is refused with this message.
      Assert.Equal("Cell 0x0 is not shown", host.Execute("tap Cell 0x0"));
      Assert.Contains("buttons: Resume Exit", host.Execute("show"));

      Tap(host, "Resume");

      Assert.False(GridData.Instance.IsPaused);
      // The time bar starts draining again after resuming.
      Assert.True(time.fillAmount < fill);
      Assert.DoesNotContain("Resume", host.Execute("show"));

      // One press pauses; a second press within half a second is not taken as a quit.
      host.Execute("key Escape");
      host.Execute("key Escape");
      Assert.True(GridData.Instance.IsPaused);
      Assert.Contains("buttons: Resume Exit", host.Execute("show"));

      // Past the half second, Escape during a pause quits to the menu instead of resuming.
      host.Execute("wait 0.6");
      host.Execute("key Escape");
      host.Execute("wait 1");
      Assert.False(GridData.Instance.IsPaused);
      Assert.Contains("NewGame", host.Execute("show"));
      Assert.False(Application.quitRequested);

      // Escape at the menu asks the application to quit.
      host.Execute("key Escape");
      Assert.True(Application.quitRequested);
    }

    [Fact]
    public void SavedBoard_ComesBackAfterTheScenesAreBuiltAgain_AndPlayGoesOn() {
      var host = Open();
      Tap(host, "NewGame", "wait 2");
      RemovePair(host);
      // The board is copied after one pair is gone, so its restored form can be compared later.
      var board = (int[,])GridData.Instance.MatrixData.Data.Clone();

      // The scenes are rebuilt over the kept saved data, and Play continues the game.
      host = Open(keepSavedData: true);
      Tap(host, "Play", "wait 2");

      Assert.Equal(board, GridData.Instance.MatrixData.Data);
      Assert.All(GridData.Instance.Cells.Cast<CellObject>(), c => Assert.Equal(GridData.Instance.GetSprite(c.Coordinate), c.icon.enabled ? c.icon.sprite : null));
      RemovePair(host);
      // The second pair adds to the first pair's score restored from the save, giving two pairs'
      // worth.
      Assert.Equal(2 * GameData.GameSetting.scoreSize, GameData.GameSetting.LevelData.Score.Value);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void GameOver_OffersRetryFromTheLevelStart_OnlyWhenLevelDataIsKept(bool keep) {
      var host = PlayFixture.Start();
      EngineHost.Step();
      // The progress a previous session left: level 3, score 50.
      var data = GameData.GameSetting.LevelData;
      data.LevelIndex.Value = 2;
      data.Score.Value = 50;
      // This is set before Play is tapped, so the game over path sees it.
      GameData.GameSetting.IsKeepLevelData = keep;
      host.Execute("wait 1");
      Tap(host, "Play", "wait 2");
      RemovePair(host);

      // A single step as long as the level's play time runs out the clock.
      EngineHost.Step(GameData.LevelConfig.TimeToPlay);
      host.Execute("wait 1");

      // When kept, level index 2 and score 50 from the level start remain. Otherwise both go back
      // to 0.
      Assert.Equal(keep ? 2 : 0, data.LevelIndex.Value);
      Assert.Equal(keep ? 50 : 0, data.Score.Value);
      if (!keep) {
        Assert.Equal("Retry is not shown", host.Execute("tap Retry"));
        return;
      }
      Tap(host, "Retry", "wait 2");
      // Level index 2 is shown as 03 again.
      Assert.Contains("Level: 03 / 01", host.Execute("show"));
      RemovePair(host);
      // 50 from the level start plus one pair's 10.
      Assert.Equal(60, data.Score.Value);
      // Out of time again, then continued after quitting: the level starts again from its start too.
      EngineHost.Step(GameData.LevelConfig.TimeToPlay);
      host.Execute("wait 1");
      Tap(host, "Exit");
      Tap(host, "Play", "wait 2");
      RemovePair(host);
      // Continuing after Exit starts again from 50, so one pair again gives 60.
      Assert.Equal(60, data.Score.Value);
    }

    [Fact]
    public void Ads_BannerOnlyOffPlayInPortrait_WithItsStripKept_InterstitialOnNewGameAndQuit() {
      var host = PlayFixture.Start();
      // A portrait screen, where the banner is used.
      host.Execute("screen 720 1280");

      // Expected startup order: both ads load, the banner shows, the interstitial shows, and the
      // banner shows again.
      Assert.Equal(new[] { "load banner", "load interstitial", "show banner", "show interstitial", "show banner" }, AdCalls(() => { EngineHost.Step(); host.Execute("wait 1"); }));
      var layout = HF.GC.Find<PlayBoardUILayout>();
      // The banner strip is twice bottomSpaceWithAd high, and the board's container starts above
      // it.
      Assert.Equal(2 * layout.bottomSpaceWithAd, layout.gridLayout.bootomAd.sizeDelta.y);
      Assert.True(layout.GridContainer.offsetMin.y > layout.gridLayout.bootomAd.sizeDelta.y);

      // The startup scene showed the loaded interstitial, so a new game loads the next one.
      Assert.Equal(new[] { "load interstitial", "hide banner" }, AdCalls(() => Tap(host, "NewGame", "wait 2")));
      // During play the banner is hidden; a pause shows it and resuming hides it again.
      Assert.Equal(new[] { "show banner" }, AdCalls(() => Tap(host, "Pause")));
      Assert.Equal(new[] { "hide banner" }, AdCalls(() => Tap(host, "Resume")));
      Tap(host, "Pause");
      // Quitting to the menu shows an interstitial.
      Assert.Equal(new[] { "show interstitial" }, AdCalls(() => Tap(host, "Exit")));
      Assert.Contains("NewGame", host.Execute("show"));

      // In landscape the banner is hidden and a pause does not show it.
      var landscape = AdCalls(() => { host.Execute("screen 1280 720"); host.Execute("wait 1"); Tap(host, "NewGame", "wait 2"); Tap(host, "Pause"); });
      Assert.Equal("hide banner", landscape[0]);
      Assert.DoesNotContain("show banner", landscape);
    }

    [Fact]
    public void ScreenSizeChange_RefitsTheBoard_TurnedInPortrait() {
      var host = Open();
      Tap(host, "NewGame", "wait 2");
      var landscape = AssertFitted(false);

      // After turning to portrait, the half-second wait lets the layout refit the board.
      host.Execute("screen 720 1280");
      host.Execute("wait 0.5");

      // The cell size changes along with the orientation.
      Assert.NotEqual(landscape, AssertFitted(true));
    }
  }
}
