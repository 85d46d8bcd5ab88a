/// <summary>
/// A cell position; two coords with the same X and Y are equal.
/// </summary>
public struct Coord {
  public readonly int X;
  public readonly int Y;

  public Coord(int x, int y) {
    X = x;
    Y = y;
  }
}
