/*
 * Finds a route with at most two turns between two cells of an index matrix, where -1 marks an
 * empty cell. FindPath shifts cell coordinates by one into the matrix given to UpdateMatrix, whose
 * outer ring serves as lanes around the board. GetPath then tries straight, L, U and Z shapes in
 * that order and returns only the turn points. Every shape test is built from IsXPath and IsYPath,
 * which require every cell in an inclusive range to be empty.
 */
using System;
using System.Collections.Generic;

public class GridPath {
  private int[,] _matrix = new int[0, 0];
  private int _maxX;
  private int _maxY;

  #region define

  public GridPath() {}

  public void UpdateMatrix(int[,] matrix) {
    _matrix = matrix;
    _maxX = _matrix.GetLength(0);
    _maxY = _matrix.GetLength(1);
  }

  private void SwapMinMax(ref int min, ref int max) {
    if (min > max) {
      var tempvar = max;
      max = min;
      min = tempvar;
    }
  }

  #endregion

  #region get 2 cells is neighbouring or not

  private bool IsNeighbouring(Coord p1, Coord p2) {
    var test = new Coord[] { new Coord(p1.X, p1.Y + 1), new Coord(p1.X, p1.Y - 1), new Coord(p1.X - 1, p1.Y), new Coord(p1.X + 1, p1.Y) };
    foreach (var coord in test) {
      if (coord.Equals(p2)) {
        return true;
      }
    }
    return false;
  }

  /// <summary>
  /// The range is inclusive and order-free, so a reversed range that reaches past an end cell
  /// includes that end and fails while it holds a value; several callers rely on this to reject the
  /// wrong direction.
  /// </summary>
  private bool IsXPath(int x1, int x2, int y) {
    SwapMinMax(ref x1, ref x2);
    for (var x = x1; x <= x2; x++) {
      if (_matrix[x, y] != -1) {
        return false;
      }
    }
    return true;
  }

  private bool IsYPath(int y1, int y2, int x) {
    SwapMinMax(ref y1, ref y2);
    for (var y = y1; y <= y2; y++) {
      if (_matrix[x, y] != -1) {
        return false;
      }
    }
    return true;
  }

  private bool HasLPathFollowXAxis(Coord p1, Coord p2) {
    if (IsXPath(p1.X + 1, p2.X, p1.Y)) {
      // The horizontal leg runs from beside p1 to the corner (p2.X, p1.Y), corner included; of the
      // two vertical ranges only the one ending beside p2 can pass, since the other includes p2.
      return IsYPath(p1.Y, p2.Y - 1, p2.X) || IsYPath(p1.Y, p2.Y + 1, p2.X);
    }
    return false;
  }

  private bool HasLPathFollowYAxis(Coord p1, Coord p2) {
    if (IsXPath(p1.X, p2.X - 1, p2.Y)) {
      return IsYPath(p1.Y + 1, p2.Y, p1.X) || IsYPath(p1.Y - 1, p2.Y, p1.X);
    }
    return false;
  }

  private int GetXInZPath(Coord p1, Coord p2) {
    for (var x = p1.X + 1; x < p2.X; x++) {
      if (IsXPath(p1.X + 1, x, p1.Y) && IsYPath(p1.Y, p2.Y, x) && IsXPath(x, p2.X - 1, p2.Y)) {
        return x;
      }
    }
    return -1;
  }

  private int GetYInZPath(Coord p1, Coord p2) {
    // Scans rows strictly between the ends, stepping toward p2; the middle leg covers that row
    // from p1.X to p2.X inclusive.
    var inc = p1.Y > p2.Y ? -1 : 1;
    for (var y = p1.Y + inc; (inc == 1 && y < p2.Y) || (inc == -1 && y > p2.Y); y += inc) {
      if (IsYPath(p1.Y + inc, y, p1.X) && IsXPath(p1.X, p2.X, y) && IsYPath(y, p2.Y - inc, p2.X)) {
        return y;
      }
    }
    return -1;
  }

  private int GetXInUPath(Coord p1, Coord p2) {
    // Columns left of p1 are tried first, nearest first, down to the outer lane at 0; the
    // right-hand scan only succeeds past p2.X, because a nearer column's last leg would include
    // p2.
    for (var x = p1.X - 1; x >= 0; x--) {
      if (IsXPath(x, p1.X - 1, p1.Y) && IsYPath(p1.Y, p2.Y, x) && IsXPath(x, p2.X - 1, p2.Y)) {
        return x;
      }
    }
    for (var x = p1.X + 1; x < this._maxX; x++) {
      if (IsXPath(p1.X + 1, x, p1.Y) && IsYPath(p1.Y, p2.Y, x) && IsXPath(x, p2.X + 1, p2.Y)) {
        return x;
      }
    }
    return -1;
  }

  private int GetYInUPath(Coord p1, Coord p2) {
    // Rows above p1 are tried before rows below; either scan only succeeds on a row beyond both
    // ends.
    for (var y = p1.Y - 1; y >= 0; y--) {
      if (IsYPath(p1.Y - 1, y, p1.X) && IsXPath(p1.X, p2.X, y) && IsYPath(y, p2.Y - 1, p2.X)) {
        return y;
      }
    }
    for (var y = p1.Y + 1; y < this._maxY; y++) {
      if (IsYPath(p1.Y + 1, y, p1.X) && IsXPath(p1.X, p2.X, y) && IsYPath(y, p2.Y + 1, p2.X)) {
        return y;
      }
    }
    return -1;
  }

  #endregion

  #region Find the possibility path between 2 cell and get the points for line render
  private List<Coord> GetPath(int x1, int y1, int x2, int y2) {
    var p1 = new Coord(x1, y1);
    var p2 = new Coord(x2, y2);
    return GetPath(ref p1, ref p2);
  }

  public List<Coord> GetPath(ref Coord p1, ref Coord p2) {
    // Different indices never connect; orthogonal neighbours connect with no turns, so an empty
    // list is returned.
    if (_matrix[p1.X, p1.Y] != _matrix[p2.X, p2.Y]) {
      return null;
    }

    var path = new List<Coord>();
    if (IsNeighbouring(p1, p2)) {
      return path;
    }

    // Ordering by X lets the shape tests assume p1 is left of or level with p2; because p1 and p2
    // are ref, the caller's values are swapped too, so FindPath's route starts at the left cell.
    if (p1.X > p2.X) {
      var tempVar = p1;
      p1 = p2;
      p2 = tempVar;
    }

    // The first match wins, so a U route through an outer lane is returned even when a Z route
    // also exists.
    if (GetLinePath(p1, p2, ref path)) {
      return path;
    }

    if (GetLPath(p1, p2, ref path)) {
      return path;
    }

    if (GetUPath(p1, p2, ref path)) {
      return path;
    }

    if (GetZPath(p1, p2, ref path)) {
      return path;
    }

    return null;
  }

  /// <summary>
  /// Links two cells on the padded matrix; path holds both ends and the turn points between them,
  /// in cell coordinates (-1 and the board's size mark the outer lanes).
  /// </summary>
  public bool FindPath(Coord c1, Coord c2, out List<Coord> path) {
    var p1 = new Coord(c1.X + 1, c1.Y + 1);
    var p2 = new Coord(c2.X + 1, c2.Y + 1);
    var turns = GetPath(ref p1, ref p2);
    path = null;
    if (turns == null) {
      return false;
    }
    turns.Insert(0, p1);
    turns.Add(p2);
    path = turns.ConvertAll(c => new Coord(c.X - 1, c.Y - 1));
    return true;
  }

  private bool GetLinePath(Coord p1, Coord p2, ref List<Coord> paths) {
    paths.Clear();
    if (p1.Y == p2.Y) {
      if (IsXPath(p1.X + 1, p2.X - 1, p1.Y)) {
        return true;
      }
    } else if (p1.X == p2.X) {
      // Only one of these ranges covers the cells between the ends; the other, once reordered,
      // spans both ends and fails while they hold values.
      if (IsYPath(p1.Y + 1, p2.Y - 1, p1.X) || IsYPath(p2.Y + 1, p1.Y - 1, p1.X)) {
        return true;
      }
    }
    return false;
  }

  private bool GetLPath(Coord p1, Coord p2, ref List<Coord> paths) {
    paths.Clear();
    if (HasLPathFollowXAxis(p1, p2)) {
      paths.Add(new Coord(p2.X, p1.Y));
      return true;
    }

    if (HasLPathFollowYAxis(p1, p2)) {
      paths.Add(new Coord(p1.X, p2.Y));
      return true;
    }
    return false;
  }

  private bool GetUPath(Coord p1, Coord p2, ref List<Coord> paths) {
    paths.Clear();
    var x = GetXInUPath(p1, p2);
    if (x > -1) {
      paths.Add(new Coord(x, p1.Y));
      paths.Add(new Coord(x, p2.Y));
      return true;
    }
    var y = GetYInUPath(p1, p2);
    if (y > -1) {
      paths.Add(new Coord(p1.X, y));
      paths.Add(new Coord(p2.X, y));
      return true;
    }
    return false;
  }

  private bool GetZPath(Coord p1, Coord p2, ref List<Coord> paths) {
    paths.Clear();
    var x = GetXInZPath(p1, p2);
    if (x > -1) {
      paths.Add(new Coord(x, p1.Y));
      paths.Add(new Coord(x, p2.Y));
      return true;
    }

    var y = GetYInZPath(p1, p2);
    if (y > -1) {
      paths.Add(new Coord(p1.X, y));
      paths.Add(new Coord(p2.X, y));
      return true;
    }
    return false;
  }

  #endregion
}
