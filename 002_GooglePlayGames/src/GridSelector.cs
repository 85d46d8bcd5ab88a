/*
 * Gathers clicked cells into a pair and publishes it for path checking. A click is ignored while
 * the grid is locked or paused. When a cell is already held and the new cell's GetIndex value
 * differs from it, the held cell is unmarked and the selection restarts with the new cell. A
 * matching value keeps both, stores their coordinates in SelectedCoords and raises
 * "DidSelected2Cell".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// Selected cells to find the path
public class GridSelector : MonoBehaviour {

    List<CellObject> _cellSelected = new List<CellObject>();
    private GridData _grid = GridData.Instance;

    #region Event's functions

    private void Awake()
    {
        HF.GE.AttachEvent("OnCellClicked", OnCellClicked);
        HF.GE.AttachEvent("DidNotFoundLine", OnFoundLineCompleted);
        HF.GE.AttachEvent("DidRemovedCells", OnFoundLineCompleted);
    }

    private void OnCellClicked(IEventArg arg)
    {
        // A rejected click changes neither the selection nor the marks.
        if (_grid.IsLocked || _grid.IsPaused)
            return;

        CellObject selectedCell = arg.Sender as CellObject;
        int idCoord = _grid.GetIndex(selectedCell.Coordinate);

        if (_cellSelected.Count < 1)
            _cellSelected.Add(selectedCell);
        else {
            // GetIndex values, not positions, decide whether the second click completes a pair or
            // restarts the selection.
            int idCellHolder = _grid.GetIndex(_cellSelected[0].Coordinate);

            if (idCellHolder != idCoord) {
                _cellSelected[0].MarkSelected(false);
                _cellSelected.Clear();
            }

            _cellSelected.Add(selectedCell);
        }

        foreach (CellObject c in _cellSelected)
            c.MarkSelected(true);

        // Only the first two entries are published, even if the list holds more.
        if (_cellSelected.Count >= 2) {
            _grid.SelectedCoords = new Coord[]{
                        _cellSelected[0].Coordinate,
                        _cellSelected[1].Coordinate
                };

            HF.GE.RaiseEvent("DidSelected2Cell");
        }
    }
    #endregion

    /// <summary>
    /// Runs on both a failed and a completed removal, so the next click always starts a fresh pair.
    /// </summary>
    private void OnFoundLineCompleted(IEventArg arg)
    {
        foreach (CellObject c in _cellSelected)
            c.MarkSelected(false);

        _cellSelected.Clear();
    }
}
