/*
 * Counts play time against the level's limit and grants bonus seconds for consecutive matches.
 * Update adds frame time to _timePlayed, fills the time bar with the fraction left and times out
 * at the limit. In timing mode each "DidSwapGrid", which GridSwaper raises once per removal cycle,
 * raises the combo; from the second match on, bonus seconds come off the time played and a
 * countdown window opens. When the window runs out or a pair fails, the combo resets. Time played
 * is written back to LevelData on pause and on disable while playing.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GridTimer : MonoBehaviour {

    // The max wait time to next combo
    private float _maxWaitCombo = 1.0f;
    // Time to play
    private float _timeToPlay;

    //Time has played
    private float _timePlayed;

    // The count to next bonus, match value in waitTimeToNextBonus
    private int _currentComboIndex = 0;
    // What time is waiting for next combo
    private float _currentWaitCombo = 0.0f;

    // Remaining time
    private Image _timeImage;
    private GameObject _timingObj;

    // Combo percent
    private Image _timingImage;
    // Text bonus time

    private Text _comboText;
    /// <summary>
    /// Copied from the game setting on start; combos grow only when it is true.
    /// </summary>
    private bool _isTimingMode;
    /// <summary>
    /// Marks that _timePlayed has not yet been saved for this round; OnDisable checks it.
    /// </summary>
    private bool _isPlaying;

    #region Event's functions

    private void Awake()
    {
        HF.GE.AttachEvent("StartGame", OnStartGame);
        HF.GE.AttachEvent("PauseGame", OnPausedGame);
        HF.GE.AttachEvent("ResumeGame", OnResumeGame);
        HF.GE.AttachEvent("GameOverOutOfSwap", OnGameOver);
        HF.GE.AttachEvent("GameOverVictory", OnGameOver);
        // Runs before GridLevel scores the seconds left, so the time played is saved first.
        HF.GE.AttachEvent("DidCleanGrid", -1, OnGameOver);
        HF.GE.AttachEvent("QuitGame", OnGameOver);
        HF.GE.AttachEvent("DidSwapGrid", OnInscreaseCombo);
        HF.GE.AttachEvent("DidNotFoundLine", OnResetCombo);
    }

    void Start()
    {
        // Disabled until "StartGame", so no time counts before play begins.
        enabled = false;
        _timingImage = HF.GC.Find<PlaySceneUIObject>().timingImage;
        _timeImage = HF.GC.Find<PlaySceneUIObject>().timeImage;
        _timingObj = _timingImage.transform.parent.gameObject;
        // The combo text is found by name as a child of the timing image's parent.
        _comboText = _timingObj.transform.Find("Combo").GetComponent<Text>();
    }

    private void OnStartGame(IEventArg arg)
    {
        _isTimingMode = GameData.GameSetting.IsTimingMode;
        _timeToPlay = GameData.LevelConfig.TimeToPlay;
        // Resumes from the saved value, so a continued level keeps the time already used.
        _timePlayed = GameData.GameSetting.LevelData.TimePlayed.Value;
        _timingObj.SetActive(false);
        _comboText.GetComponent<DOTweenAnimation>().DOPause();
        enabled = true;
        _isPlaying = true;
    }

    private void OnPausedGame(IEventArg arg)
    {
        _timingObj.SetActive(false);
        _comboText.GetComponent<DOTweenAnimation>().DOPause();
        enabled = false;
        GameData.GameSetting.LevelData.TimePlayed.Value = _timePlayed;
    }

    private void OnResumeGame(IEventArg arg)
    {
        enabled = true;

        // Combo 1 gives no bonus, so the panel returns only when a bonus had been shown.
        if (_currentComboIndex > 1)
        {
            _comboText.GetComponent<DOTweenAnimation>().DOPlay();
            _timingObj.SetActive(true);
        }
    }

    private void OnInscreaseCombo(IEventArg arg)
    {
        if (!_isTimingMode)
            return;

        IncreaseCombo();
    }

    private void OnResetCombo(IEventArg arg)
    {
        ResetCombo();
    }

    private void OnGameOver(IEventArg arg)
    {
        ResetCombo();
        // If the component was enabled, this fires OnDisable while _isPlaying is still true, which
        // saves the time played; clearing _isPlaying next stops later disables from saving again.
        enabled = false;
        _isPlaying = false;
    }
    #endregion

    void Update()
    {
        // Total timePlayed 
        _timePlayed += Time.deltaTime;

        // Fill is the fraction of time left; for example, 30 of 120 seconds played gives 0.75.
        _timeImage.fillAmount = Mathf.Clamp01((_timeToPlay - _timePlayed) / _timeToPlay);

        if (_timePlayed >= _timeToPlay)
        {
            OnTimeout();
            return;
        }

        // The window counts down only while a bonus combo is active.
        if (_currentWaitCombo > 0f)
        {
            _currentWaitCombo -= Time.deltaTime;
            if (_currentWaitCombo <= 0f)
            {
                ResetCombo();
            }

            // Shows the share of the window left, relative to the wait set for the current bonus
            // step.
            _timingImage.fillAmount = Mathf.Clamp01(_currentWaitCombo / _maxWaitCombo);
        }
    }

    private void OnDisable()
    {
        if(_isPlaying)
        {
            GameData.GameSetting.LevelData.TimePlayed.Value = _timePlayed;
            _isPlaying = false;
        }
    }

    /**
     * Increase combo
     * */
    private void IncreaseCombo()
    {
        _currentComboIndex++;

        // Maps the combo count to a bonus step: 1 gives -1 (no bonus), 2 to 4 give 0, 5 and 6 give
        // 1, 7 and 8 give 2, and so on.
        int indexCombo = _currentComboIndex == 2 ? 0 : (_currentComboIndex - 1) / 2 - 1;
        if (indexCombo >= 0)
        {
            // Steps past the end of either array reuse its last entry.
            int index = indexCombo < GameData.GameSetting.bonusTime.Length ? indexCombo : GameData.GameSetting.bonusTime.Length - 1;
            int waitIndex = indexCombo < GameData.GameSetting.waitTimeToNextBonus.Length ? indexCombo : GameData.GameSetting.waitTimeToNextBonus.Length - 1;
            _maxWaitCombo = GameData.GameSetting.waitTimeToNextBonus[waitIndex];
            _currentWaitCombo = _maxWaitCombo;

            _timePlayed -= GameData.GameSetting.bonusTime[index];

            // Bonus time beyond zero becomes score; for example, -2.5 seconds at 10 per second
            // floors to -25 and adds 25 points.
            if (_timePlayed < 0f)
            {
                GameData.GameSetting.LevelData.Score.Value -= Mathf.FloorToInt(_timePlayed * GameData.GameSetting.scorePerSecond);
                _timePlayed = 0f;
            }

            _comboText.text = string.Format("+{0} seconds.", GameData.GameSetting.bonusTime[index]);
            // The tween restarts only when the panel was hidden, so it is not replayed on each new
            // bonus.
            if (!_timingObj.activeSelf)
            {
                _comboText.GetComponent<DOTweenAnimation>().DOPlay();
                _timingObj.SetActive(true);
            }
        }
    }

    /**
     * Reset combo to 0
     */
    private void ResetCombo()
    {
        _timingObj.SetActive(false);
        _comboText.GetComponent<DOTweenAnimation>().DOPause();
        // The next match starts again at combo 1, which gives no bonus.
        _currentComboIndex = 0;
        _currentWaitCombo = 0.0f;
        _maxWaitCombo = 1f;
    }

    /**
     * Stop bonus time with combo
     * */
    private void OnTimeout()
    {
        ResetCombo();
        // Time played is saved as the full limit; GameOverTimeOut's handlers may restore the level's
        // start, which OnDisable must not overwrite.
        GameData.GameSetting.LevelData.TimePlayed.Value = _timeToPlay;
        HF.GE.RaiseEvent("GameOverTimeOut");
        _isPlaying = false;
        enabled = false;
    }
}
