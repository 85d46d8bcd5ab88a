/*
 * Slides cell values through the grid's index matrix after pairs are removed, following a
 * direction the level gives each cell. When cells are created, it caches the current level and
 * hands each cell its direction from LevelUtil. On "DidRemovedCells" it runs a coroutine that
 * calls HasMovingCells once per frame until a call finds nothing to slide, then raises
 * "DidMovedCells". Only values in MatrixData.Data are swapped, and that array is indexed one
 * higher than cell coordinates on both axes; a value of -1 is treated as an empty slot.
 */
using System.Collections;
using UnityEngine;

public class GridMoving : MonoBehaviour {

    /// <summary>
    /// Holds the running slide coroutine so a new removal or "DidCleanGrid" can stop it.
    /// </summary>
    private IEnumerator _moving;

    private Level _level;
    /// <summary>
    /// Read once when the component is constructed; every method here works on this same instance.
    /// </summary>
    private GridData _grid = GridData.Instance;

    private void Awake()
    {
        HF.GE.AttachEvent("DidInitedCellObject", OnDidInitedCell);
        HF.GE.AttachEvent("DidRemovedCells", OnRemovedCells);
        HF.GE.AttachEvent("DidCleanGrid", OnDidCleanGrid);
    }

    #region Event's functions

    private void OnDidInitedCell(IEventArg arg)
    {
        // HasMovingCells and the slide methods read columns and rows from this level, so they need
        // this event to have fired first.
        _level = GameData.LevelConfig.CurrentLevel;
        ApplyMovingDirection();
    }

    private void OnDidCleanGrid(IEventArg arg)
    {
        if (_moving != null)
            StopCoroutine(_moving);
    }

    private void OnRemovedCells(IEventArg arg) {
        if (_moving != null)
            StopCoroutine(_moving);

        // Any earlier run is stopped above, so only one coroutine drives the slides.
        _moving = MovingCell();
        StartCoroutine(_moving);
    }

    private IEnumerator MovingCell() {
        // The first yield puts the first slide one frame after the removal event; each later frame
        // slides at most one cell's chain.
        yield return null;
        while (HasMovingCells()) {
            yield return null;
        }
        // GridSaver and GridSwaper handle this event, which leads on to a save and a solvability
        // check.
        HF.GE.RaiseEvent("DidMovedCells");
    }

    #endregion

    private void ApplyMovingDirection() {
        MovingDirection[,] movingDirection = LevelUtil.GetMovingDirection(_level);

        // A null or zero-sized map leaves every cell's direction unchanged.
        if (movingDirection == null || movingDirection.GetLength(0) < 1 || movingDirection.GetLength(1) < 1) return;

        int width = movingDirection.GetLength(0);
        int height = movingDirection.GetLength(1);

        CellObject cell;
        CellObject[,] gridData = _grid.Cells;

        int sizeCellWidth = gridData.GetLength(0);
        int sizeCellHeight = gridData.GetLength(1);

        for (int i = 0; i < sizeCellWidth; ++i) {
            for (int j = 0; j < sizeCellHeight; ++j) {
                cell = gridData[i, j];

                // Cells lying outside the direction map keep the direction they already had.
                if (cell.Coordinate.X >= width || cell.Coordinate.Y >= height) continue;

                cell.Moving.ChangeDirection(movingDirection[cell.Coordinate.X, cell.Coordinate.Y]);
                cell.Moving.UpdateCoordinate(cell.Coordinate, _level.columns, _level.rows);
            }
        }
    }
    
    /// <summary>
    /// Scans columns, then rows, skipping empty slots, and returns at the first cell that slides,
    /// so each call moves at most one chain.
    /// </summary>
    public bool HasMovingCells() {
        for (int x = 0; x < _level.columns; ++x) {
            for (int y = 0; y < _level.rows; ++y) {

                if (_grid.MatrixData.Data[x + 1, y + 1] == -1) continue;

                if (HasMovingCells(x, y))
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Only the first allowed direction in the order top, right, bottom, left is tried; null,
    /// hidden and undirected cells never slide.
    /// </summary>
    private bool HasMovingCells(int x, int y) {
        CellObject cell = _grid.Cells[x, y];

        if (cell == null || cell.IsHidden || cell.Moving.IsNoneDirection) {
            return false;
        }

        if (cell.Moving.CanMoveTop) {
            return HasMoveCellToTop(cell);
        }
        if (cell.Moving.CanMoveRight) {
            return HasMoveCellToRight(cell);
        }
        if (cell.Moving.CanMoveBottom) {
            return HasMoveCellToBottom(cell);
        }
        if (cell.Moving.CanMoveLeft) {
            return HasMoveCellToLeft(cell);
        }

        return false;
    }

    /// <summary>
    /// Example with rows = 5 and a cell at y = 2 whose column holds a, b, c, -1, -1 from row 0 up:
    /// toY ends at 4, fromY ends at 0 (row 1 is occupied and top-directed), and the two passes
    /// leave -1, -1, a, b, c.
    /// </summary>
    private bool HasMoveCellToTop(CellObject cell)
    {
        int x = cell.Coordinate.X;
        int y = cell.Coordinate.Y;

        int toY = y + 1;
        // The scan stops at the edge, at the first occupied slot, or at an empty slot whose cell
        // points down.
        while (toY < _level.rows && (_grid.MatrixData.Data[x + 1, toY + 1] == -1 && (!_grid.Cells[x, toY].Moving.IsBottomDirection)))
            toY++;

        // Steps back to the last empty slot; if the slot directly above is occupied, toY equals y
        // and nothing moves.
        toY--;

        if (toY - y > 0) {
            int fromY = y - 1;
            // Walks down over occupied, top-directed cells so the chain beneath rises along with
            // this cell.
            while (fromY > 0 && (_grid.MatrixData.Data[x + 1, fromY + 1] != -1 && _grid.Cells[x, fromY].Moving.IsTopDirection))
                fromY--;

            // Each pass of i rotates rows fromY through i up by one, carrying the empty slot from
            // row i down to row fromY.
            for (int i = y + 1; i <= toY; i++) {
                for (int j = i; j > fromY; j--) {
                    SwapCellInMatrix(x, j, x, j - 1);
                }
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// Horizontal counterpart of HasMoveCellToTop, sliding toward higher x and stopping at empty
    /// slots whose cell points left.
    /// </summary>
    private bool HasMoveCellToRight(CellObject cell) {
        int x = cell.Coordinate.X;
        int y = cell.Coordinate.Y;

        int toX = x + 1;
        while (toX < _level.columns && (_grid.MatrixData.Data[toX + 1, y + 1] == -1 && (!_grid.Cells[toX, y].Moving.IsLeftDirection)))
            toX++;

        toX--;

        if (toX - x > 0) {
            int fromX = x - 1;

            while (fromX > 0 && (_grid.MatrixData.Data[fromX + 1, y + 1] != -1 && _grid.Cells[fromX, y].Moving.IsRightDirection))
                fromX--;

            for (int i = x + 1; i <= toX; i++) {
                for (int j = i; j > fromX; j--) {
                    SwapCellInMatrix(j, y, j - 1, y);
                }
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// Downward counterpart of HasMoveCellToTop; it scans down to row 0 and gathers the chain
    /// above, up to rows.
    /// </summary>
    private bool HasMoveCellToBottom(CellObject cell)
    {
        int x = cell.Coordinate.X;
        int y = cell.Coordinate.Y;

        int toY = y - 1;
        while (toY >= 0 && (_grid.MatrixData.Data[x + 1, toY + 1] == -1 && (!_grid.Cells[x, toY].Moving.IsTopDirection)))
            toY--;

        toY++;

        if (y - toY > 0) {
            int fromY = y + 1;
            while (fromY < _level.rows && (_grid.MatrixData.Data[x + 1, fromY + 1] != -1 && _grid.Cells[x, fromY].Moving.IsBottomDirection))
                fromY++;

            // Each pass rotates rows i through fromY down by one, carrying the empty slot up to
            // fromY.
            for (int i = y - 1; i >= toY; i--) {
                for (int j = i; j < fromY; j++) {
                    SwapCellInMatrix(x, j, x, j + 1);
                }
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// Counterpart of HasMoveCellToBottom along x, stopping at empty slots whose cell points right.
    /// </summary>
    private bool HasMoveCellToLeft(CellObject cell)
    {
        int x = cell.Coordinate.X;
        int y = cell.Coordinate.Y;

        int toX = x - 1;
        while (toX >= 0 && (_grid.MatrixData.Data[toX + 1, y + 1] == -1 && (!_grid.Cells[toX, y].Moving.IsRightDirection)))
            toX--;

        toX++;

        if (x - toX > 0) {
            int fromX = x + 1;
            while (fromX < _level.columns && (_grid.MatrixData.Data[fromX + 1, y + 1] != -1 && _grid.Cells[fromX, y].Moving.IsLeftDirection))
                fromX++;

            for (int i = x - 1; i >= toX; i--) {
                for (int j = i; j < fromX; j++) {
                    SwapCellInMatrix(j, y, j + 1, y);
                }
            }

            return true;
        }

        return false;
    }

    //Swap the item with value in the matrix data
    private void SwapCellInMatrix(int x1, int y1, int x2, int y2) {
        // Turns cell coordinates into matrix indices; the CellObjects in Cells stay in place and
        // only their values swap.
        x1 += 1;
        y1 += 1;
        x2 += 1;
        y2 += 1;

        int valueHolder = _grid.MatrixData.Data[x2, y2];
        _grid.MatrixData.Data[x2, y2] = _grid.MatrixData.Data[x1, y1];
        _grid.MatrixData.Data[x1, y1] = valueHolder;
    }
}
