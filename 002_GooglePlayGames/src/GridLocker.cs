/*
 * Locks the shared grid while a selected pair is checked or a shuffle runs, and unlocks it on
 * DidNotFoundLine, DidShowSprite or DidSwapGrid; DidFoundLine does not unlock it here.
 */
using UnityEngine;

public class GridLocker : MonoBehaviour {
    private readonly GridData _grid = GridData.Instance;

    private void Awake() {
      HF.GE.AttachEvent("DidSelected2Cell", OnWillLockGrid);
      HF.GE.AttachEvent("ShuffleGridSprite", OnWillLockGrid);
      HF.GE.AttachEvent("DidNotFoundLine", OnWillUnlockGrid);
      HF.GE.AttachEvent("DidShowSprite", OnWillUnlockGrid);
      HF.GE.AttachEvent("DidSwapGrid", OnWillUnlockGrid);
    }

    private void OnWillLockGrid(IEventArg arg) {
      _grid.LockGrid();
    }

    private void OnWillUnlockGrid(IEventArg arg) {
      _grid.UnLockGrid();
    }
  }
