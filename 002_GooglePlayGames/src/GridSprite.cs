/*
 * Shows each cell's sprite after the grid is built, shuffled or swapped. In a normal game, started
 * with "StartGame", every cell shows GridData.GetSprite or is hidden when that gives no sprite,
 * and then "DidShowSprite" is raised. In random-game mode, ShowSprite and HideSprite start each
 * other in an endless loop. ShowSprite flies cells in one by one in random order, and HideSprite
 * hides them all. _showSpriteEnum holds whichever coroutine is running, so each new trigger or
 * "StartGame" stops it first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GridSprite : MonoBehaviour {

    // Random Coroutine
    private IEnumerator _showSpriteEnum;

    /// <summary>
    /// Starts true, so the animated loop runs until "StartGame" switches to the static display.
    /// </summary>
    private bool _isRandomGame = true;

    private GridData _grid = GridData.Instance;

    #region Event's functions

    private void Awake()
    {
        HF.GE.AttachEvent("StartRandomGame", OnStartRandomGame);
        HF.GE.AttachEvent("StartGame", OnStartGame);
        HF.GE.AttachEvent("DidShuffleGrid", OnWillShowSprite);
        HF.GE.AttachEvent("DidInitedCellObject", OnWillShowSprite);
        HF.GE.AttachEvent("DidSwapGrid", OnWillShowSprite);
    }

    private void OnStartRandomGame(IEventArg arg)
    {
        _isRandomGame = true;
    }

    private void OnStartGame(IEventArg arg)
    {
        _isRandomGame = false;

        if (_showSpriteEnum != null)
            StopCoroutine(_showSpriteEnum);
    }

    /// <summary>
    /// Any running animation is stopped first, so two loops never run at the same time.
    /// </summary>
    private void OnWillShowSprite(IEventArg arg)
    {
        if (_showSpriteEnum != null)
            StopCoroutine(_showSpriteEnum);

        if (_isRandomGame)
        {
            _showSpriteEnum = ShowSprite();
            StartCoroutine(_showSpriteEnum);
        }
        else
        {
            CellObject cell;
            CellObject[,] cellsPool = _grid.Cells;

            int sizeCellWidth = cellsPool.GetLength(0);
            int sizeCellHeight = cellsPool.GetLength(1);

            for (int i = 0; i < sizeCellWidth; ++i)
            {
                for (int j = 0; j < sizeCellHeight; ++j)
                {
                    cell = cellsPool[i, j];

                    // Unity's implicit bool test treats a missing sprite as false, which hides the
                    // cell.
                    Sprite sprite = _grid.GetSprite(cell.Coordinate);
                    if (sprite)
                        cell.Show(sprite);
                    else
                        cell.Hide(false, 0.0f);
                }
            }

            HF.GE.RaiseEvent("DidShowSprite");
        }
    }
    #endregion

    /**
     * Random show cells
     * */
    IEnumerator ShowSprite()
    {
        // Defers one frame, then snapshots every cell into a list that is drawn from at random
        // without repeats.
        yield return null;
        List<CellObject> cells = new List<CellObject>();
        CellObject cell;
        CellObject[,] cellsPool = _grid.Cells;

        int sizeCellWidth = cellsPool.GetLength(0);
        int sizeCellHeight = cellsPool.GetLength(1);

        for (int i = 0; i < sizeCellWidth; ++i)
        {
            for (int j = 0; j < sizeCellHeight; ++j)
            {
                cell = cellsPool[i, j];
                cells.Add(cell);
            }
        }

        while (cells.Count > 0)
        {
            // The int overload's upper bound is exclusive, so index stays within 0 to Count - 1.
            int index = UnityEngine.Random.Range(0, cells.Count);

            CellObject targetCell = cells[index];
            Vector3 targetPosition = targetCell.transform.localPosition;

            // The cell jumps to the local origin and then glides back to its own position.
            Vector3 reachPosition = Vector3.zero;
            targetCell.transform.localPosition = reachPosition;

            targetCell.Show(_grid.GetSprite(targetCell.Coordinate));

            float delta = 0;
            float speed = 4.0f;
            // At 60 fps delta rises by about 0.067 per frame, so each cell takes about 15 frames;
            // Lerp clamps t at 1, so the last frame lands exactly on the target.
            while (delta < 1.0f)
            {
                yield return null;
                delta += speed * Time.deltaTime;
                reachPosition = Vector3.Lerp(reachPosition, targetPosition, delta);
                targetCell.transform.localPosition = reachPosition;
            }

            cells.RemoveAt(index);
        }

        // After the last cell and one more second, hiding starts only if the mode is still random.
        yield return new WaitForSeconds(1.0f);

        if (_isRandomGame)
        {
            if (_showSpriteEnum != null)
                StopCoroutine(_showSpriteEnum);

            _showSpriteEnum = HideSprite();
            StartCoroutine(_showSpriteEnum);
        }
    }

    /**
     * Hide cells
     * */
    IEnumerator HideSprite()
    {
        yield return null;
        List<CellObject> cells = new List<CellObject>();
        CellObject cell;
        CellObject[,] cellsPool = _grid.Cells;

        int sizeCellWidth = cellsPool.GetLength(0);
        int sizeCellHeight = cellsPool.GetLength(1);

        for (int i = 0; i < sizeCellWidth; ++i)
        {
            for (int j = 0; j < sizeCellHeight; ++j)
            {
                cell = cellsPool[i, j];
                cells.Add(cell);
            }
        }

        // No yield inside this loop, so all cells are hidden in the same frame.
        while (cells.Count > 0)
        {
            int i = UnityEngine.Random.Range(0, cells.Count);
            cells[i].Hide(false, 0.0f);
            cells.RemoveAt(i);
        }

        yield return new WaitForSeconds(1.0f);

        if (_showSpriteEnum != null)
            StopCoroutine(_showSpriteEnum);

        // Restarts the reveal, which keeps the show and hide cycle going until the mode changes.
        if (_isRandomGame)
        {
            _showSpriteEnum = ShowSprite();
            StartCoroutine(_showSpriteEnum);
        }
    }
}
