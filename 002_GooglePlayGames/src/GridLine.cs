/*
 * Shows the connection between two selected cells. On DidSelected2Cell it asks GridData.Path for a
 * route. A frame later it either raises DidNotFoundLine or, one more frame on, draws a pooled
 * LineRenderer through the route with a pooled node at each end and raises DidFoundLine. Route
 * points outside the board are mapped onto the clamp markers that GridCell places. The line and
 * nodes go back to their pools when cells are removed or the grid is cleaned.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class GridLine : MonoBehaviour {
  public float pixelPerUnit = 100f;
  public GameObject linePrefab;
  public GameObject nodePrefab;

  private readonly GridData _grid = GridData.Instance;
  private PlayBoardUILayout _uiLayout;
  private Level _level;
  private float _lineSize = .5f;
  private IEnumerator _findLine;

  #region define
  private void Awake() {
    HF.GE.AttachEvent("DidSelected2Cell", OnSelected2Cells);
    HF.GE.AttachEvent("DidRemovedCells", OnRemoveSelectedCells);
    HF.GE.AttachEvent("DidReizeUILayout", OnResizeUI);
    HF.GE.AttachEvent("DidCleanGrid", OnDidCleanGrid);
    // One line and two end nodes are pooled, which is what a single drawn route uses.
    HF.GO.CreatePool(linePrefab, 1, null);
    HF.GO.CreatePool(nodePrefab, 2, null);
  }

  private void Start() {
    _uiLayout = HF.GC.Find<PlayBoardUILayout>();
  }

  /// <summary>
  /// Stops a pending search or draw so no line is drawn onto a cleared board, and hides the line
  /// and its end markers.
  /// </summary>
  void OnDidCleanGrid(IEventArg arg) {
    if (_findLine != null) StopCoroutine(_findLine);
    HF.GO.RecyclePool(linePrefab);
    HF.GO.RecyclePool(nodePrefab);
  }

  void OnSelected2Cells(IEventArg arg) {
    // A new selection cancels any search or draw still pending for the previous pair.
    if (_findLine != null) StopCoroutine(_findLine);
    // Cached for GetClampPosition, which checks bounds against this level's columns and rows.
    _level = GameData.LevelConfig.CurrentLevel;
    _findLine = FindLine();
    StartCoroutine(_findLine);
  }

  void OnResizeUI(IEventArg arg) {
    _lineSize = _uiLayout.CanvasUIBoard.scaleFactor * (0.8f * _uiLayout.spacePadding / pixelPerUnit);
  }

  IEnumerator FindLine() {
    var coord1 = _grid.SelectedCoords[0];
    var coord2 = _grid.SelectedCoords[1];
    List<Coord> paths;
    var hasPath = _grid.Path.FindPath(coord1, coord2, out paths);
    yield return null;

    if (hasPath) {
      // Stored in _findLine so that a later selection or clean stops the draw as well as the
      // finished search.
      _findLine = DrawLine(paths);
      StartCoroutine(_findLine);
    } else {
      HF.GE.RaiseEvent("DidNotFoundLine");
    }
  }
  #endregion

  #region Draw lining
  IEnumerator DrawLine(List<Coord> path) {
    yield return null;
    var line = HF.GO.ReuseObject(linePrefab, Vector3.zero, Quaternion.identity).GetComponent<LineRenderer>();

    var positions = new Vector3[path.Count];
    for (var i = 0; i < path.Count; i++) {
      positions[i] = GetClampPosition(path[i]);
    }

    line.positionCount = positions.Length;
    line.SetPositions(positions);
    var node = HF.GO.ReuseObject(nodePrefab, Vector3.zero, Quaternion.identity);
    // The nodes mark the first and last points, which are the two selected cells.
    node.transform.position = positions[0];
    node = HF.GO.ReuseObject(nodePrefab, Vector3.zero, Quaternion.identity);
    node.transform.position = positions[positions.Length - 1];

    HF.GE.RaiseEvent("DidFoundLine");
  }

  Vector3 GetClampPosition(Coord matrixCoord) {

    var x = matrixCoord.X;
    var y = matrixCoord.Y;
    var clampPosition = Vector3.zero;
    // Coordinates inside the board take the cell's world position directly.
    if (x > -1 && x < _level.columns && y > -1 && y < _level.rows) {
      clampPosition = _grid.Cells[x, y].transform.position;
    } else {
      if (Screen.width > Screen.height) {
        // In landscape matrix x is horizontal: the row's first cell supplies world y and the clamp
        // marker replaces x; a corner point, outside on both axes, starts from zero and takes both
        // values from the markers.
        if (x < 0) {
          if (y > -1 && y < _level.rows)
            clampPosition = _grid.Cells[0, y].transform.position;
          clampPosition.x = _grid.minimumClamp.transform.position.x;
        } else if (x >= _level.columns) {
          if (y > -1 && y < _level.rows)
            clampPosition = _grid.Cells[0, y].transform.position;
          clampPosition.x = _grid.maximumClamp.transform.position.x;
        }

        // Column x's first cell supplies world x, and the marker replaces y.
        if (y < 0) {
          if (x > -1 && x < _level.columns)
            clampPosition = _grid.Cells[x, 0].transform.position;
          clampPosition.y = _grid.minimumClamp.transform.position.y;
        } else if (y >= _level.rows) {
          if (x > -1 && x < _level.columns)
            clampPosition = _grid.Cells[x, 0].transform.position;
          clampPosition.y = _grid.maximumClamp.transform.position.y;
        }
      } else {
        // Portrait swaps the axes, so an outside matrix x replaces world y and an outside matrix y
        // replaces world x.
        if (x < 0) {
          if (y > -1 && y < _level.rows)
            clampPosition = _grid.Cells[0, y].transform.position;
          clampPosition.y = _grid.minimumClamp.transform.position.y;
        } else if (x >= _level.columns) {
          if (y > -1 && y < _level.rows)
            clampPosition = _grid.Cells[0, y].transform.position;
          clampPosition.y = _grid.maximumClamp.transform.position.y;
        }

        if (y < 0) {
          if (x > -1 && x < _level.columns)
            clampPosition = _grid.Cells[x, 0].transform.position;
          clampPosition.x = _grid.minimumClamp.transform.position.x;
        } else if (y >= _level.rows) {
          if (x > -1 && x < _level.columns)
            clampPosition = _grid.Cells[x, 0].transform.position;
          clampPosition.x = _grid.maximumClamp.transform.position.x;
        }
      }


    }
    // Depth is set to 0 for every point.
    clampPosition.z = 0;
    return clampPosition;
  }
  #endregion

  #region When cells are removed
  void OnRemoveSelectedCells(IEventArg arg) {
    HF.GO.RecyclePool(linePrefab);
    HF.GO.RecyclePool(nodePrefab);
  }
  #endregion
}
