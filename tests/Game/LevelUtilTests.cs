/*
 * Checks LevelUtil's pure helpers: encoding a board matrix to comma-separated text and back,
 * reshaping between flat arrays and two-dimensional ones, resizing, reading a level's
 * moving-direction table, and shuffling in place.
 */
using System.Linq;
using Xunit;

namespace Tests.Game {
  public class LevelUtilTests {
    [Fact]
    public void EncodeMatrix_WritesRowByRowAndDecodeMatrixReadsItBack() {
      // Indexed [x, y] with 3 columns and 2 rows; encoding walks x inside y, giving 0,1,2 and then
      // 3,4,-1.
      var matrix = new int[3, 2] { { 0, 3 }, { 1, 4 }, { 2, -1 } };

      var text = LevelUtil.EncodeMatrix(matrix);

      Assert.Equal("0,1,2,3,4,-1", text);
      Assert.Equal(matrix, LevelUtil.DecodeMatrix(text, 3, 2));
      // An empty matrix encodes to an empty string.
      Assert.Equal(string.Empty, LevelUtil.EncodeMatrix(new int[0, 0]));
    }

    [Theory]
    [InlineData(null)]
    [InlineData("")]
    [InlineData("7")]
    public void DecodeMatrix_EmptyOrSingleValue_GivesAnEmptyMatrix(string text) {
      // Null, empty and single-value text all give an empty matrix, even though a 2 × 2 matrix is
      // asked for.
      Assert.Empty(LevelUtil.DecodeMatrix(text, 2, 2));
    }

    [Fact]
    public void ConvertToTwoDimension_RoundsRowsUpAndConvertToOneDimensionReadsItBack() {
      var items = Enumerable.Range(1, 10).ToArray();

      // Ten items, 4 per row: the first dimension is 4 and the second is 3, because ten items need
      // three rows. matrix[1, 1] is item 1·4 + 1 = 5, which is 6.
      var matrix = LevelUtil.ConvertToTwoDimension(items, 4);

      Assert.Equal(new[] { 4, 3 }, new[] { matrix.GetLength(0), matrix.GetLength(1) });
      Assert.Equal(6, matrix[1, 1]);
      // Flattening yields 12 values, with the two unused slots as 0.
      Assert.Equal(items.Concat(new[] { 0, 0 }), LevelUtil.ConvertToOneDimension(matrix));
    }

    [Fact]
    public void ExtendTwoDimension_KeepsTheOverlap() {
      var matrix = new int[2, 2] { { 1, 2 }, { 3, 4 } };

      // Shrinking to 3 × 1 keeps [0,0] = 1 and [1,0] = 3, and fills the new [2,0] with 0.
      Assert.Equal(new int[3, 1] { { 1 }, { 3 }, { 0 } }, LevelUtil.ExtendTwoDimension(matrix, 3, 1));
    }

    [Fact]
    public void GetMovingDirection_LaysTheLevelsTableOutRowByRow() {
      var level = UnityEngine.ScriptableObject.CreateInstance<Level>();
      // A new Level with no table gives null.
      Assert.Null(LevelUtil.GetMovingDirection(level));
      level.columns = 3;
      // Six entries at 3 columns: entry 2 maps to [2, 0] and entry 5 maps to [2, 1].
      level.movingDirection = new[] { MovingDirection.None, MovingDirection.None, MovingDirection.Top, MovingDirection.None, MovingDirection.None, MovingDirection.Left };

      var directions = LevelUtil.GetMovingDirection(level);

      Assert.Equal(MovingDirection.Top, directions[2, 0]);
      Assert.Equal(MovingDirection.Left, directions[2, 1]);
    }

    [Fact]
    public void Shuffle_ReordersTheSameItems() {
      // A fixed seed makes the shuffle repeatable, so the NotEqual check always gives the same
      // result.
      UnityEngine.Random.InitState(3);
      var items = Enumerable.Range(0, 20).ToArray();
      var shuffled = items.ToArray();

      LevelUtil.Shuffle(shuffled);

      Assert.NotEqual(items, shuffled);
      Assert.Equal(items, shuffled.OrderBy(v => v));
    }
  }
}
