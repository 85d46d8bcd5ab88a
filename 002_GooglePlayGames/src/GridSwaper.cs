/*
 * After cells finish sliding, checks one frame later whether any pair can still be linked. If none
 * can, it spends a Swap charge by raising "ShuffleGridSprite", or raises "GameOverOutOfSwap" when
 * no charge is left. Either way, "DidSwapGrid" follows a frame later. A touch on the swap control
 * spends a charge directly.
 */
using System.Collections;
using UnityEngine;

public class GridSwaper : MonoBehaviour
{
    private GridData _grid = GridData.Instance;

    #region Event's functions
    private void Awake()
    {
        HF.GE.AttachEvent("DidMovedCells", OnDidMovedCell);
        HF.GE.AttachEvent("DidTouchSwapMatrix", OnDidTouchSwap);
    }

    private void OnDidMovedCell(IEventArg arg)
    {
        StartCoroutine(AutoSwapGrid());
    }

    private void OnDidTouchSwap(IEventArg arg)
    {
        // The result is ignored here, so a touch with no charges left does nothing.
        SwapGrid();
    }
    #endregion

    /**
   * Swap matrix if can not find path in matrix
   * */
    IEnumerator AutoSwapGrid()
    {
        yield return null;
        if (_grid.FindPathInMatrix() == null)
        {
            if (!SwapGrid())
                HF.GE.RaiseEvent("GameOverOutOfSwap");
        }

        yield return null;
        // This is raised after every slide cycle, including game over; GridSprite and GridTimer
        // both react to it.
        HF.GE.RaiseEvent("DidSwapGrid");
    }

    private bool SwapGrid()
    {
        // A charge is spent only when at least one remains.
        if (GameData.GameSetting.LevelData.Swap.Value > 0)
        {
            GameData.GameSetting.LevelData.Swap.Value--;
            HF.GE.RaiseEvent("ShuffleGridSprite");
            return true;
        }

        return false;
    }

}
