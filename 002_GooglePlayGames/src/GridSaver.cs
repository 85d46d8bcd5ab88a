/*
 * Saves the grid's index matrix each time cells finish sliding and each time the grid is shuffled.
 */
using UnityEngine;

public class GridSaver : MonoBehaviour
{
    private void Awake()
    {
        HF.GE.AttachEvent("DidMovedCells", OnWillSaveMatrix);
        HF.GE.AttachEvent("DidShuffleGrid", OnWillSaveMatrix);
    }

    private void OnWillSaveMatrix(IEventArg arg)
    {
        GridData.Instance.SaveIndexMatrix();
    }
}
