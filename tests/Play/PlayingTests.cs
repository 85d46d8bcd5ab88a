/*
 * Plays real games through the Host driver and checks GridData's board. The matrix has a one-slot
 * border, so tile (x, y) is stored at Data[x + 1, y + 1], and -1 marks an empty slot. The helpers
 * list the tiles, find equal pairs that Grid.Path does or does not link, find the cells whose hint
 * animation is playing, and check that every cell's sprite matches the data. The tests cover
 * scoring, sliding levels, hints, shuffles, running out of pairs or time, combos and clearing a
 * level.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests.Play {
  public class PlayingTests {
    /// <summary>
    /// Read on every use, so each call sees the current scene's instance.
    /// </summary>
    static GridData Grid => GridData.Instance;
    static LevelInfoStorage Data => GameData.GameSetting.LevelData;

    // Taps the dialog's buttons (a style or mode, then NewGame or Play); setup runs once the config is loaded.
    static Host Begin(System.Action setup, params string[] taps) {
      var host = PlayFixture.Start();
      EngineHost.Step();
      setup?.Invoke();
      host.Execute("wait 0.5");
      foreach (var name in taps) host.Tap(name);
      host.Execute("wait 1");
      return host;
    }

    static List<Coord> Tiles() {
      var m = Grid.MatrixData.Data;
      // Only the inner w - 2 by h - 2 slots are tiles, and -1 marks an empty one.
      return (from x in Enumerable.Range(0, m.GetLength(0) - 2) from y in Enumerable.Range(0, m.GetLength(1) - 2)
              where m[x + 1, y + 1] != -1 select new Coord(x, y)).ToList();
    }

    // Pairs of equal tiles that a path links (or not).
    static IEnumerable<Coord[]> Pairs(bool linked) {
      var tiles = Tiles();
      // Ordering a before b lists each pair once.
      return from a in tiles from b in tiles
             where (a.X < b.X || a.X == b.X && a.Y < b.Y) && Grid.GetIndex(a) == Grid.GetIndex(b) && Grid.Path.FindPath(a, b, out _) == linked
             select new[] { a, b };
    }

    /// <summary>
    /// First throws when no such pair exists, which fails the test.
    /// </summary>
    static Coord[] Pair(bool linked) => Pairs(linked).First();

    /// <summary>
    /// A hinted cell is one whose DOTweenAnimation is playing.
    /// </summary>
    static Coord[] Hinted() => Grid.Cells.Cast<CellObject>().Where(c => c.GetComponent<DG.Tweening.DOTweenAnimation>().isPlaying).Select(c => c.Coordinate).ToArray();

    static void AssertLinked(Coord[] pair) {
      Assert.Equal(2, pair.Length);
      Assert.Equal(Grid.GetIndex(pair[0]), Grid.GetIndex(pair[1]));
      Assert.True(Grid.Path.FindPath(pair[0], pair[1], out _));
    }

    static void TapPair(Host host, Coord[] pair) {
      // An empty reply means each tap was accepted.
      foreach (var c in pair) Assert.Equal("", host.Execute($"tap Cell {c.X}x{c.Y}"));
      // The wait lets a removal and any slide finish before checking.
      host.Execute("wait 0.6");
    }

    // Every cell shows its tile's sprite, and hides when its slot is empty.
    static void AssertBoardShown() {
      foreach (var cell in Grid.Cells) {
        // An empty slot has no sprite, which must match a hidden icon.
        Assert.Equal(Grid.GetSprite(cell.Coordinate), cell.icon.enabled ? cell.icon.sprite : null);
      }
    }

    [Fact]
    public void NewGame_FillsTheBoardWithPairs_RemovesAndScoresALinkedPair_LetsAnUnlinkedPairGo() {
      var host = Begin(null, "NewGame");

      // 16 × 9 = 144 tiles, and every kind appears an even number of times.
      Assert.Equal(16 * 9, Tiles().Count);
      Assert.All(Tiles().GroupBy(Grid.GetIndex), g => Assert.Equal(0, g.Count() % 2));
      AssertBoardShown();

      var unlinked = Pair(false);
      // An unlinked pair changes nothing and leaves no cell locked.
      TapPair(host, unlinked);
      Assert.Equal(16 * 9, Tiles().Count);
      Assert.Equal(0, Data.Score.Value);
      Assert.False(Grid.IsLocked);
      Assert.All(unlinked, c => Assert.False(Grid.Cells[c.X, c.Y].IsLocked));

      var linked = Pair(true);
      TapPair(host, linked);
      Assert.Equal(16 * 9 - 2, Tiles().Count);
      Assert.Empty(Tiles().Intersect(linked));
      // One linked pair scores 10.
      Assert.Equal(10, Data.Score.Value);
      Assert.Contains("Score: 10", host.Execute("show"));
      AssertBoardShown();
    }

    // The padded board after the tiles of each line slide toward (dx, dy) over the empty slots.
    static int[,] Slide(int[,] m, int dx, int dy) {
      // w and h are the inner size, without the border.
      int w = m.GetLength(0) - 2, h = m.GetLength(1) - 2;
      var slid = (int[,])m.Clone();
      // A horizontal move slides each of the h rows, and a vertical move slides each of the w
      // columns.
      for (var line = 0; line < (dx != 0 ? h : w); line++) {
        var cells = Enumerable.Range(0, dx != 0 ? w : h).Select(i => dx != 0 ? new Coord(i, line) : new Coord(line, i)).ToList();
        // For a positive direction the line is walked from its far end, so the tiles pack toward
        // that end.
        if (dx + dy > 0) cells.Reverse();
        var tiles = cells.Select(c => m[c.X + 1, c.Y + 1]).Where(v => v != -1).ToList();
        // Tiles are written first and -1 after them. With dx = 1, the line [5, -1, 7] becomes [-1,
        // 5, 7].
        for (var i = 0; i < cells.Count; i++) slid[cells[i].X + 1, cells[i].Y + 1] = i < tiles.Count ? tiles[i] : -1;
      }
      return slid;
    }

    [Theory]
    [InlineData(1, 0, -1)]
    [InlineData(2, -1, 0)]
    [InlineData(3, 0, 1)]
    [InlineData(4, 1, 0)]
    public void MovingLevel_SlidesTheTilesTheLevelsWayIntoTheGap(int level, int dx, int dy) {
      // Score 1 gives saved progress, so Play resumes at the chosen level.
      var host = Begin(() => { Data.LevelIndex.Value = level; Data.Score.Value = 1; }, "Play");
      // From the fifth level on, one more tile kind.
      Assert.Equal(level < 4 ? 20 : 21, Grid.MatrixData.Data.Cast<int>().Where(i => i >= 0).Distinct().Count());
      int[,] expected = null;
      // Picks the first linked pair whose removal makes some tile move, so the comparison really
      // covers a slide.
      var pair = Pairs(true).First(p => {
        var m = (int[,])Grid.MatrixData.Data.Clone();
        foreach (var c in p) m[c.X + 1, c.Y + 1] = -1;
        expected = Slide(m, dx, dy);
        return !expected.Cast<int>().SequenceEqual(m.Cast<int>());
      });

      TapPair(host, pair);

      Assert.Equal(expected, Grid.MatrixData.Data);
      AssertBoardShown();
    }

    [Fact]
    public void Easy_HintsALinkedPairByItselfAfterAWhile_WithoutTheFindButton() {
      var host = Begin(null, "NewGame");
      // After 3 s there is no hint yet, and Easy has no Find button.
      host.Execute("wait 3");
      Assert.Empty(Hinted());
      Assert.DoesNotContain("Find", host.Execute("show"));

      // By 5 s a hint shows. It costs no charge, since Remind is still 5.
      host.Execute("wait 2");

      AssertLinked(Hinted());
      Assert.Equal(5, Data.Remind.Value);
    }

    [Fact]
    public void ShuffleAndFind_SpendACharge_AndCannotBePressedWithNoneLeft() {
      var host = Begin(null, "Normal", "NewGame");
      Data.Swap.Value = 1;
      Data.Remind.Value = 2;
      var board = (int[,])Grid.MatrixData.Data.Clone();

      // The first Find spends a charge (2 → 1). The second one, while the hint is still showing,
      // costs nothing and keeps the same pair.
      host.Execute("tap Find");
      host.Execute("wait 0.2");
      var hint = Hinted();
      AssertLinked(hint);
      host.Execute("tap Find");
      host.Execute("wait 0.2");
      Assert.Equal(1, Data.Remind.Value);
      Assert.Equal(hint, Hinted());

      // The shuffle spends the only swap, keeps the same tiles in a new order, and clears the
      // hint.
      host.Execute("tap Shuffle");
      host.Execute("wait 0.5");
      Assert.Equal(0, Data.Swap.Value);
      Assert.NotEqual(board, Grid.MatrixData.Data);
      Assert.Equal(board.Cast<int>().OrderBy(v => v), Grid.MatrixData.Data.Cast<int>().OrderBy(v => v));
      AssertBoardShown();
      Assert.Empty(Hinted());

      // The last Find charge still works, after which both counts are 0 and both buttons are
      // disabled.
      host.Execute("tap Find");
      host.Execute("wait 0.2");
      AssertLinked(Hinted());
      var shown = host.Execute("show");
      Assert.Contains("Lives: 0", shown);
      Assert.Contains("Hints: 0", shown);
      Assert.Contains("cannot press: Find Shuffle", shown);
    }

    [Fact]
    public void NoPairLeft_ReshufflesForASwap_AndWithNoneLeftEndsTheGame() {
      var host = Begin(null, "NewGame");
      // Row 0 only: a pair of 20s at x = from and from + 1, then one tile of each other kind up to x = 9.
      void Row(int from) {
        foreach (var c in Tiles()) Grid.MatrixData.ClearValue(c.X + 1, c.Y + 1);
        // Row(0) writes 20, 20, then 2 to 9; each of the 2 to 9 kinds appears once, so removing
        // the pair leaves no pair.
        for (var x = from; x < 10; x++) Grid.MatrixData.Data[x + 1, 1] = x < from + 2 ? 20 : x;
      }
      Data.Swap.Value = 1;
      Row(0);

      // With one swap left, the row is reshuffled and play goes on.
      TapPair(host, new[] { new Coord(0, 0), new Coord(1, 0) });

      Assert.Equal(0, Data.Swap.Value);
      var row = Enumerable.Range(2, 8).Select(x => Grid.MatrixData.Data[x + 1, 1]).ToList();
      Assert.Equal(Enumerable.Range(2, 8), row.OrderBy(v => v));
      Assert.NotEqual(Enumerable.Range(2, 8), row);
      Assert.Contains("Pause", host.Execute("show"));

      // With no swaps, Row(2) writes 20s at x = 2 and 3 and single tiles 4 to 9, so removing the
      // pair ends the game.
      Data.Swap.Value = 0;
      Row(2);
      TapPair(host, new[] { new Coord(2, 0), new Coord(3, 0) });

      Assert.Contains("buttons: Retry Exit", host.Execute("show"));
    }

    [Fact]
    public void TimeLimit_EndsTheGame() {
      var host = Begin(null, "NewGame");
      // 598 s in 1 s steps is still within the limit; 2 more seconds reach 600 and end the game.
      EngineHost.Run(598, 1f);
      Assert.Contains("Pause", host.Execute("show"));

      EngineHost.Run(2, 1f);

      var shown = host.Execute("show");
      Assert.Contains("buttons: Retry Exit", shown);
      Assert.DoesNotContain("board", shown);
    }

    [Fact]
    public void Timing_TheSecondPairInARowGivesASecondBack() {
      float start = 0;
      // A StartGame handler records when play began.
      var host = Begin(() => HF.GE.AttachEvent("StartGame", 100, a => start = Time.timeSinceLevelLoad), "Timing", "NewGame");
      host.Execute("wait 2");

      TapPair(host, Pair(true));
      Assert.DoesNotContain("Combo", host.Execute("show"));
      TapPair(host, Pair(true));

      // The time bar's used fraction times 480 gives the play time it counts.
      var played = 480 * (1 - HF.GC.Find<PlaySceneUIObject>().timeImage.fillAmount);
      // The counted time is 1 s less than the real elapsed time, so the second pair in a row gave
      // a second back.
      Assert.Equal(Time.timeSinceLevelLoad - start - 1, played, 0.05f);
      Assert.Contains("Combo: +1 seconds.", host.Execute("show"));
    }

    [Fact]
    public void ClearedBoard_WinsScoringPairsAndSecondsLeft_ThenTheNextLevelAddsASwapAndAHint() {
      float start = 0, played = 0;
      var host = Begin(() => {
        HF.GE.AttachEvent("StartGame", 100, a => start = Time.timeSinceLevelLoad);
        // Records the elapsed time at the moment the board is cleared.
        HF.GE.AttachEvent("DidCleanGrid", -1, a => played = Time.timeSinceLevelLoad - start);
      }, "Normal", "NewGame");
      Data.Swap.Value = 2;
      Data.Remind.Value = 2;
      host.Execute("wait 9.5");
      TapPair(host, Pair(true));
      var last = Pair(true);
      // Everything but one linked pair is cleared, so removing that pair empties the board.
      foreach (var c in Tiles().Except(last)) Grid.MatrixData.ClearValue(c.X + 1, c.Y + 1);

      TapPair(host, last);

      // Besides the 10 + 5 from the pairs, each whole second left of 600 adds 10. For example,
      // 20.3 s played gives 579 × 10 = 5790.
      Assert.Equal(10 + 5 + Mathf.FloorToInt(600 - played) * 10, Data.Score.Value);
      Assert.Contains("buttons: Next Exit", host.Execute("show"));
      Assert.Equal(1, Data.LevelIndex.Value);
      // Winning moves to level index 1 and raises Swap and Remind from 2 to 3.
      Assert.Equal(3, Data.Swap.Value);
      Assert.Equal(3, Data.Remind.Value);

      host.Execute("tap Next");
      host.Execute("wait 1");
      // The next level starts with a full board of 144 tiles.
      Assert.Equal(16 * 9, Tiles().Count);
      Assert.Contains("Level: 02 / 01", host.Execute("show"));
    }
  }
}
