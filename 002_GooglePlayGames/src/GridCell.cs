/*
 * Builds and lays out the board's cell objects. DidInitedIndex, and also QuitGame, recycle the
 * pooled cells, and InitCell rebuilds GridData.Cells one frame later, locked and hidden, then
 * raises DidInitedCellObject; DidShowSprite later unlocks them. On a layout resize, unless a
 * game-over event has come since the last start, ResizeCells waits for that build to finish. It
 * then repositions every cell and moves the two clamp markers that GridLine uses for routes
 * outside the board. Landscape places matrix x horizontally, and portrait swaps the axes.
 */
using System;
using System.Collections;
using UnityEngine;

public class GridCell : MonoBehaviour {
  public GameObject cellPrefab;

  private readonly GridData _grid = GridData.Instance;
  private bool _isInitedCell;
  private PlayBoardUILayout _uiLayout;
  private bool _canResize = true;
  private IEnumerator _initedCellEnum;

  #region define

  private void Awake() {
    HF.GE.AttachEvent("DidReizeUILayout", OnDidReizeUILayout);
    HF.GE.AttachEvent("DidInitedIndex", OnDidInitedIndex);
    HF.GE.AttachEvent("QuitGame", OnDidInitedIndex);
    HF.GE.AttachEvent("DidShowSprite", OnShowSprite);
    HF.GE.AttachEvent("GameOverOutOfSwap", OnCannotResizeable);
    HF.GE.AttachEvent("GameOverTimeOut", OnCannotResizeable);
    HF.GE.AttachEvent("GameOverVictory", OnCannotResizeable);
    HF.GE.AttachEvent("StartGame", OnResizeable);
    HF.GE.AttachEvent("StartRandomGame", OnResizeable);
    HF.GO.CreatePool(cellPrefab, 12 * 12, transform);
  }

  private void Start() {
    _uiLayout = HF.GC.Find<PlayBoardUILayout>();
  }

  private void OnDidInitedIndex(IEventArg arg) {
    HF.GO.RecyclePool(cellPrefab);
    _isInitedCell = false;
    // Stopping the previous build keeps two builds from filling the same Cells array when the
    // event fires again before the first one finishes.
    if (_initedCellEnum != null) StopCoroutine(_initedCellEnum);
    _initedCellEnum = InitCell();
    StartCoroutine(_initedCellEnum);
  }

  private void OnCannotResizeable(IEventArg arg) {
    _canResize = false;
  }

  private void OnResizeable(IEventArg arg) {
    _canResize = true;
  }
  #endregion

  #region Init first cell after completed initialized index
  private IEnumerator InitCell() {
    yield return null;
    var level = GameData.LevelConfig.CurrentLevel;
    _grid.Cells = new CellObject[level.columns, level.rows];
    // One randomly chosen theme is applied to every cell of the board.
    var cellTheme = GameData.SpriteAsset.cellThemes[UnityEngine.Random.Range(0, GameData.SpriteAsset.cellThemes.Length)];
    // Root is minus half the container and minus half a cell, so index 0 lands at root plus one
    // cell: an 800 by 800 container with 100 by 100 cells gives root (-450, -450) and cell (0, 0)
    // at (-350, -350), half a cell in from the -400 edge.
    var rootPositon = _uiLayout.GridContainer.rect.size / -2f;
    rootPositon -= _grid.cellSize / 2f;
    for (var y = 0; y < level.rows; y++) {
      for (var x = 0; x < level.columns; x++) {
        var go = HF.GO.ReuseObjectWithResizePool(cellPrefab, Vector3.zero, Quaternion.identity);
        var cell = go.GetComponent<CellObject>();
        cell.name = "Cell " + x + "x" + y;
        cell.transform.SetParent(_uiLayout.GridContainer);
        cell.transform.localScale = Vector3.one;
        cell.transform.localPosition = Vector3.zero;
        cell.Coordinate = new Coord(x, y);
        cell.SetTheme(cellTheme);
        if (Screen.width > Screen.height) {
          cell.RectTran.anchoredPosition3D = rootPositon + new Vector2(((x + 1) * _grid.cellSize.x), (y + 1) * _grid.cellSize.y);
        }
        else {
          // Portrait swaps the axes: matrix y drives the horizontal offset and matrix x the
          // vertical one.
          cell.RectTran.anchoredPosition3D = rootPositon + new Vector2(((y + 1) * _grid.cellSize.y), (x + 1) * _grid.cellSize.x);
        }
        cell.RectTran.sizeDelta = _grid.cellSize;
        cell.IsLocked = true;
        cell.Hide(false, 0f);
        _grid.Cells[x, y] = cell;
      }
    }

    _isInitedCell = true;
    HF.GE.RaiseEvent("DidInitedCellObject", null);
  }
  #endregion

  #region Resie grid cell when screen size changed
  void OnDidReizeUILayout(IEventArg arg) {
    if (_canResize) {
      StartCoroutine(ResizeCells());
    }
  }

  private IEnumerator ResizeCells() {
    // Resize events that arrive before InitCell finishes wait here rather than read a Cells array
    // that is not yet filled.
    while (!_isInitedCell) {
      yield return null;
    }
    var level = GameData.LevelConfig.CurrentLevel;
    var rootPositon = _uiLayout.GridContainer.rect.size / -2f;
    rootPositon -= _grid.cellSize / 2f;

    if (Screen.width > Screen.height) {
      for (var y = 0; y < level.rows; y++) {
        for (var x = 0; x < level.columns; x++) {
          _grid.Cells[x, y].RectTran.anchoredPosition3D = rootPositon + new Vector2(((x + 1) * _grid.cellSize.x), (y + 1) * _grid.cellSize.y);
          _grid.Cells[x, y].RectTran.sizeDelta = _grid.cellSize;
        }
      }
    }
    else {
      for (var y = 0; y < level.rows; y++) {
        for (var x = 0; x < level.columns; x++) {
          _grid.Cells[x, y].RectTran.anchoredPosition3D = rootPositon + new Vector2(((y + 1) * _grid.cellSize.y), (x + 1) * _grid.cellSize.x);
          _grid.Cells[x, y].RectTran.sizeDelta = _grid.cellSize;
        }
      }
    }

    // The clamp markers are only created and moved here, so they follow the last resize that ran
    // after the cells were built.
    CalClampPosition(rootPositon);
  }

  private void CalClampPosition(Vector2 rootPosition) {
    // Margin beyond the outer cells on both axes; for example, a spacePadding of 18 gives 10.
    var spaceSize = new Vector2(_uiLayout.spacePadding / 1.8f, _uiLayout.spacePadding / 1.8f);
    var level = GameData.LevelConfig.CurrentLevel;
    if (null == _grid.minimumClamp) {
      _grid.minimumClamp = new GameObject("ClampMinimumPosition");
      _grid.minimumClamp.transform.SetParent(_uiLayout.GridContainer);
      _grid.minimumClamp.transform.localScale = Vector3.one;
    }
    if (null == _grid.maximumClamp) {
      _grid.maximumClamp = new GameObject("ClampMaximumPosition");
      _grid.maximumClamp.transform.SetParent(_uiLayout.GridContainer);
      _grid.maximumClamp.transform.localScale = Vector3.one;
    }
    if (Screen.width > Screen.height) {
      // Markers sit on the board's outer corners plus the margin: with root (-450, -450), a 4 by 4
      // board of 100-unit cells and a margin of 10, minimum is -410 and maximum is -450 + 400 + 50
      // + 10 = 10 on each axis.
      _grid.minimumClamp.transform.localPosition = rootPosition + (_grid.cellSize / 2f) - spaceSize;
      _grid.maximumClamp.transform.localPosition = rootPosition + new Vector2(level.columns * _grid.cellSize.x, level.rows * _grid.cellSize.y) + (_grid.cellSize / 2f) + spaceSize;
    }
    else {
      _grid.minimumClamp.transform.localPosition = rootPosition + (_grid.cellSize / 2f) - spaceSize;
      // Portrait measures rows horizontally and columns vertically, matching the swapped cell
      // placement.
      _grid.maximumClamp.transform.localPosition = rootPosition + new Vector2(level.rows * _grid.cellSize.y, level.columns * _grid.cellSize.x) + (_grid.cellSize / 2f) + spaceSize;
    }
  }
  #endregion

  #region Show sprites and enabled the grid
  private void OnShowSprite(IEventArg arg) {
    CellObject cell;
    var gridMatrix = _grid.Cells;
    int width = gridMatrix.GetLength(0);
    int height = gridMatrix.GetLength(1);

    // Unlocks every cell in the current Cells array, whatever size it was built with.
    for (int x = 0; x < width; x++) {
      for (int y = 0; y < height; y++) {
        cell = gridMatrix[x, y];
        cell.IsLocked = false;
      }
    }
  }
  #endregion 
}
