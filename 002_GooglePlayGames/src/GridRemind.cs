/*
 * Highlights a linkable pair of cells that GridData.FindPathInMatrix returns. In Easy mode, Update
 * counts elapsed time and shows a hint once the configured wait is reached; the "SearchPath" event
 * shows one on demand and spends a Remind charge. While a hint is shown or the game is stopped,
 * _isSticking blocks both routes. UnRemind clears the highlights, restarts the timer and lifts
 * that block.
 */
using UnityEngine;

public class GridRemind : MonoBehaviour
{
    //Counting time to wait to remind
    private float _currentWaitTime = 0.0f;

    //Is it remind
    private bool _isSticking = true;

    //Time to remind
    private float _waitTimeToRemind = -1f;

    /// <summary>
    /// Set on StartGame; true only for the Easy mode.
    /// </summary>
    private bool _hasAutoRemind = false;


    /// <summary>
    /// Kept so that UnRemind switches off exactly the cells that Remind lit.
    /// </summary>
    private Coord[] _remindCoords;

    #region Event's functions

    private void Awake()
    {
        HF.GE.AttachEvent("ShuffleGridSprite", OnStopRemind);
        HF.GE.AttachEvent("DidShuffleGrid", OnResetRemind);
        HF.GE.AttachEvent("DidShowSprite", OnResetRemind);
        HF.GE.AttachEvent("StartGame", OnStartGame);
        HF.GE.AttachEvent("PauseGame", OnPauseRemind);
        HF.GE.AttachEvent("ResumeGame", OnResumeRemind);
        HF.GE.AttachEvent("GameOverOutOfSwap", OnStopRemind);
        HF.GE.AttachEvent("GameOverTimeOut", OnStopRemind);
        HF.GE.AttachEvent("DidCleanGrid", OnPauseRemind);
        HF.GE.AttachEvent("QuitGame", OnStopRemind);
        HF.GE.AttachEvent("SearchPath", OnSearchPath);
    }

    private void OnStartGame(IEventArg arg)
    {
        // The mode, wait time and unblocking are read only here, so no hint can appear before the
        // first "StartGame".
        _hasAutoRemind = GameData.GameSetting.LevelData.Mode == GameMode.Easy;
        _waitTimeToRemind = GameData.GameSetting.timeToRemind;
        _isSticking = false;
    }

    private void OnResetRemind(IEventArg arg)
    {
        UnRemind();
    }

    private void OnPauseRemind(IEventArg arg)
    {
        enabled = false;
    }

    private void OnResumeRemind(IEventArg arg)
    {
        enabled = true;
    }

    private void OnStopRemind(IEventArg arg)
    {
        UnRemind();
        // Stays stopped until the next start or reshuffle.
        _isSticking = true;
    }

    private void OnSearchPath(IEventArg arg)
    {
        // Nothing is spent while a hint is already shown; otherwise a charge is taken even when
        // FindPathInMatrix finds no pair.
        if (!_isSticking && GameData.GameSetting.LevelData.Remind.Value > 0)
        {
            GameData.GameSetting.LevelData.Remind.Value--;
            UnRemind();
            Remind();
        }
    }
    #endregion

    void Update()
    {
        if (_hasAutoRemind && !_isSticking)
        {
            // With a timeToRemind of 5, the first hint comes about 5 seconds after the start or
            // the last reset.
            if (_currentWaitTime < _waitTimeToRemind)
            {
                _currentWaitTime += Time.deltaTime;
                return;
            }
            else
                Remind();

        }
    }

    private void Remind()
    {
        // Null means no pair exists; the timer then restarts, so the search retries after another
        // full wait.
        _remindCoords = GridData.Instance.FindPathInMatrix();
        if (_remindCoords != null)
        {
            foreach (Coord c in _remindCoords)
                GridData.Instance.Cells[c.X, c.Y].MakeRemind(true);

            // Blocks further hints until a shuffle, a sprite refresh or a new start calls
            // UnRemind.
            _isSticking = true;
        }
        else
            _currentWaitTime = 0f;
    }

    private void UnRemind()
    {
        if (_remindCoords != null)
        {
            foreach (Coord c in _remindCoords)
                GridData.Instance.Cells[c.X, c.Y].MakeRemind(false);

            _remindCoords = null;
        }

        // Every clear re-arms the countdown from zero, whether or not a hint was shown.
        _currentWaitTime = 0f;
        _isSticking = false;
    }
}
