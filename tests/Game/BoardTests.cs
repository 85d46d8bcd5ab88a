/*
 * Checks the board logic of IndexMatrix: finding a link between two tiles with at most two turns,
 * filling with random pairs, reshuffling until a pair links, restoring from encoded data, and the
 * GridData singleton built on it. Boards are drawn as rows of text by Fill. The matrix Data keeps
 * a border one cell wide around the board, so board cell (x, y) sits at Data[x + 1, y + 1], and
 * empty and border cells hold -1.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Tests.Game {
  public class BoardTests {
    // Rows top to bottom are y = 0, 1, ...; '.' is an empty cell, a digit a tile.
    private static IndexMatrix Fill(IndexMatrix matrix, params string[] rows) {
      // Init takes the width, then the height.
      matrix.Init(rows[0].Length, rows.Length);
      for (var y = 0; y < rows.Length; y++) {
        for (var x = 0; x < rows[y].Length; x++) {
          if (rows[y][x] != '.') {
            // The digit becomes the tile value, and the shift by one skips the border.
            matrix.Data[x + 1, y + 1] = rows[y][x] - '0';
          }
        }
      }
      return matrix;
    }

    private static List<int> Tiles(IndexMatrix matrix) {
      // Every non-empty cell, as a sorted list of tile values.
      return matrix.Data.Cast<int>().Where(v => v != -1).OrderBy(v => v).ToList();
    }

    /// <summary>
    /// Cases in order: neighbours; a straight line through an empty cell; one turn through the
    /// empty corner (1, 0); a 2 between the 1s, so the link leaves the board through the border row
    /// y = -1; two turns through the empty middle column; a 1 walled in by 2s on all four sides;
    /// and two different tiles, which never link. The path lists the link's ends and turning
    /// points.
    /// </summary>
    [Theory]
    [InlineData(new[] { "11" }, 0, 0, 1, 0, "0,0 1,0")]
    [InlineData(new[] { "1", ".", "1" }, 0, 2, 0, 0, "0,2 0,0")]
    [InlineData(new[] { "1.", "21" }, 0, 0, 1, 1, "0,0 1,0 1,1")]
    [InlineData(new[] { "121" }, 0, 0, 2, 0, "0,0 0,-1 2,-1 2,0")]
    [InlineData(new[] { "1.3", "3.1" }, 2, 1, 0, 0, "0,0 1,0 1,1 2,1")]
    [InlineData(new[] { ".2.", "212", ".21" }, 1, 1, 2, 2, null)]
    [InlineData(new[] { "12" }, 0, 0, 1, 0, null)]
    public void FindPath_GivesTheEndsAndTurnsOfALinkWithAtMostTwoTurns(string[] rows, int x1, int y1, int x2, int y2, string expected) {
      var matrix = Fill(new IndexMatrix(), rows);
      List<Coord> path;

      var found = matrix.Path.FindPath(new Coord(x1, y1), new Coord(x2, y2), out path);

      Assert.Equal(expected != null, found);
      Assert.Equal(expected, found ? string.Join(" ", path.Select(c => c.X + "," + c.Y)) : null);
    }

    [Fact]
    public void FillRandomIndexToMatrix_FillsEveryCellWithPairsBelowTheCount() {
      var matrix = new IndexMatrix();
      matrix.Init(4, 3);

      matrix.FillRandomIndexToMatrix(3);

      // Init(4, 3) gives a 6 by 5 Data array with the border, 30 cells; the 12 board cells are
      // filled, so the 18 border cells stay -1.
      Assert.Equal(6 * 5 - 12, matrix.Data.Cast<int>().Count(v => v == -1));
      // Three kinds give the values 0, 1 and 2, and each of them appears.
      Assert.Equal(new[] { 0, 1, 2 }, Tiles(matrix).Distinct());
      // Every value comes in an even count, so the board can be cleared in pairs.
      Assert.All(Tiles(matrix).GroupBy(v => v), g => Assert.Equal(0, g.Count() % 2));
    }

    [Fact]
    public void Swap_ReshufflesTheSameTilesInTheFilledCellsUntilAPairLinks() {
      // With this seed the first shuffle is again a board with no link, so Swap must retry.
      UnityEngine.Random.InitState(7);
      var matrix = Fill(new IndexMatrix(), "12.", "21.");
      // The 1s and the 2s each sit on a diagonal, blocked by the other pair, and every way round
      // through the empty column or the border needs three turns, so no pair links.
      Assert.Null(matrix.FindLinkedPair());

      matrix.Swap();

      Assert.Equal(new[] { 1, 1, 2, 2 }, Tiles(matrix));
      // The empty board column x = 2 is Data column 3; its cells must still be empty after the
      // shuffle.
      Assert.Equal(-1, matrix.Data[3, 1]);
      Assert.Equal(-1, matrix.Data[3, 2]);
      Assert.NotNull(matrix.FindLinkedPair());
    }

    [Fact]
    public void FillFromEncodedData_RestoresTheSavedBoardForThePath() {
      var saved = Fill(new IndexMatrix(), "12.", "3.2", "1.3");
      var matrix = new IndexMatrix();
      matrix.Init(3, 3);

      // Same size as saved, so the encoded data fits; the restored Data must equal the saved one
      // cell for cell, border included, and give the same linked pair.
      matrix.FillFromEncodedData(LevelUtil.EncodeMatrix(saved.Data));

      Assert.Equal(saved.Data, matrix.Data);
      Assert.Equal(saved.FindLinkedPair(), matrix.FindLinkedPair());
    }

    [Fact]
    public void FindPathInMatrix_GivesALinkedPairUntilTheGridIsClean() {
      // Fill calls Init on the shared grid's matrix before drawing on it.
      var grid = GridData.Instance;
      Fill(grid.MatrixData, "12", "21");
      Assert.Null(grid.FindPathInMatrix());

      // ClearValue takes Data indices, so (2, 1) is board cell (1, 0), the top 2; the 1 at (0, 0)
      // can now turn through it down to the 1 at (1, 1).
      grid.MatrixData.ClearValue(2, 1);

      Assert.Equal(new[] { new Coord(0, 0), new Coord(1, 1) }, grid.FindPathInMatrix());
      // GetIndex takes board coordinates: cell (1, 1) still holds a 1.
      Assert.Equal(1, grid.GetIndex(new Coord(1, 1)));
      Assert.False(grid.IsCleanGrid);
      // Clearing Data (1, 1), (1, 2) and (2, 2), board cells (0, 0), (0, 1) and (1, 1), empties
      // the last tiles.
      grid.MatrixData.ClearValue(1, 1);
      grid.MatrixData.ClearValue(1, 2);
      grid.MatrixData.ClearValue(2, 2);
      Assert.True(grid.IsCleanGrid);
    }
  }
}
