/*
 * Removes the two selected cells once a linking line is found. The coroutine takes the coordinates
 * from GridData.SelectedCoords, empties that selection, and clears both slots in the matrix. It
 * then hides the cells and plays a pooled effect at each one. After the hide delay it raises
 * "DidCleanGrid" when the grid is empty and "DidRemovedCells" otherwise.
 */
using System.Collections;
using UnityEngine;

public class GridRemover : MonoBehaviour
{
    [SerializeField]
    private GameObject _removeEffect;

    private GridData _grid = GridData.Instance;

    [SerializeField]
    private float _delayRemoveCell = 0.19f;

    #region Event's functions

    private void Awake()
    {
        HF.GE.AttachEvent("DidFoundLine", OnFoundLine);
        HF.GE.AttachEvent("QuitGame", OnQuitGame);
    }

    private void Start()
    {
        // Four effect instances are pooled up front; ReuseObjectWithResizePool is used later.
        HF.GO.CreatePool(_removeEffect, 4);
    }

    private void OnFoundLine(IEventArg arg)
    {
        StartCoroutine(RemoveSelectedCells());
    }
    #endregion

    // Remove cells when they found a line to link them
    private IEnumerator RemoveSelectedCells()
    {
        // Defers the work one frame after "DidFoundLine".
        yield return null;

        // Expects GridSelector to have stored at least two coordinates.
        Coord coord1 = _grid.SelectedCoords[0];
        Coord coord2 = _grid.SelectedCoords[1];
        _grid.SelectedCoords = new Coord[0];

        // Get the cell from selected coord
        CellObject cell1 = _grid.Cells[coord1.X, coord1.Y];
        CellObject cell2 = _grid.Cells[coord2.X, coord2.Y];

        // Clear value in matrix to remove selected cells
        _grid.MatrixData.ClearValue(coord1.X + 1, coord1.Y + 1);
        _grid.MatrixData.ClearValue(coord2.X + 1, coord2.Y + 1);

        yield return null;

        cell1.Hide(true, _delayRemoveCell);
        cell2.Hide(true, _delayRemoveCell);

        // The effects spawn at the cells' x and y on the z = 0 plane.
        Vector3 pos1 = cell1.transform.position;
        pos1.z = 0;

        Vector3 pos2 = cell2.transform.position;
        pos2.z = 0;

        // Play remove effect
        HF.GO.ReuseObjectWithResizePool(_removeEffect, pos1, Quaternion.identity);
        HF.GO.ReuseObjectWithResizePool(_removeEffect, pos2, Quaternion.identity);

        // Waits as long as the hide delay, so the next event follows the hide animation.
        yield return new WaitForSeconds(_delayRemoveCell);

        HF.GE.RaiseEvent(_grid.IsCleanGrid ? "DidCleanGrid" : "DidRemovedCells");
    }

    private void OnQuitGame(IEventArg arg)
    {
        HF.GO.RecyclePool(_removeEffect);
    }
}
