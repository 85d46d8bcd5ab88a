using System.Collections.Generic;

/// <summary>
/// The tile indices of the board, padded by one empty (-1) lane on every side so cell (x, y) sits
/// at Data[x + 1, y + 1] and links may run round the board's edge.
/// </summary>
public class IndexMatrix {
  private const int MaxSwapTries = 10;

  public int[,] Data { get; private set; }
  public GridPath Path { get; private set; }

  public IndexMatrix() {
    Path = new GridPath();
    Init(0, 0);
  }

  public void Init(int columns, int rows) {
    Data = new int[columns + 2, rows + 2];
    for (var x = 0; x < columns + 2; x++) {
      for (var y = 0; y < rows + 2; y++) {
        Data[x, y] = -1;
      }
    }
    Path.UpdateMatrix(Data);
  }

  public void FillFromEncodedData(string encodedData) {
    Data = LevelUtil.DecodeMatrix(encodedData, Data.GetLength(0), Data.GetLength(1));
    Path.UpdateMatrix(Data);
  }

  public void ClearValue(int x, int y) {
    Data[x, y] = -1;
  }

  public void FillRandomIndexToMatrix(int count) {
    var cells = GetCells(false);
    var indices = new int[cells.Count];
    for (var i = 0; i < indices.Length; i++) {
      indices[i] = i / 2 % count;
    }
    Place(cells, indices);
  }

  /// <summary>
  /// Reshuffles the tiles left among the filled cells, again while no pair links, at most
  /// MaxSwapTries times.
  /// </summary>
  public void Swap() {
    var cells = GetCells(true);
    var indices = new int[cells.Count];
    for (var i = 0; i < indices.Length; i++) {
      indices[i] = Data[cells[i].X + 1, cells[i].Y + 1];
    }
    var tries = 0;
    do {
      Place(cells, indices);
    } while (FindLinkedPair() == null && ++tries < MaxSwapTries);
  }

  /// <summary>
  /// The cell coords of the first pair of equal tiles that Path links, or null.
  /// </summary>
  public Coord[] FindLinkedPair() {
    var cells = GetCells(true);
    List<Coord> path;
    for (var i = 0; i < cells.Count; i++) {
      for (var j = i + 1; j < cells.Count; j++) {
        if (Path.FindPath(cells[i], cells[j], out path)) {
          return new Coord[] { cells[i], cells[j] };
        }
      }
    }
    return null;
  }

  private List<Coord> GetCells(bool onlyFilled) {
    var cells = new List<Coord>();
    for (var x = 0; x < Data.GetLength(0) - 2; x++) {
      for (var y = 0; y < Data.GetLength(1) - 2; y++) {
        if (!onlyFilled || Data[x + 1, y + 1] != -1) {
          cells.Add(new Coord(x, y));
        }
      }
    }
    return cells;
  }

  private void Place(List<Coord> cells, int[] indices) {
    LevelUtil.Shuffle(indices);
    for (var i = 0; i < indices.Length; i++) {
      Data[cells[i].X + 1, cells[i].Y + 1] = indices[i];
    }
  }
}
