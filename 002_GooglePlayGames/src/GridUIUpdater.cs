/*
 * Keeps the play-scene HUD in step with LevelData: the swap count and shuffle button, the score
 * text, and the find button with its remaining Remind count. It fills everything once on
 * "StartGame" and then refreshes each part after a shuffle, a removal or a search. The shuffle,
 * removal and search handlers are registered with a priority argument of 99.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GridUIUpdater : MonoBehaviour
{
    private PlaySceneUIObject _playUIObject;
    private float _timeToPlay;

    #region Event's functions
    private void Awake()
    {
        HF.GE.AttachEvent("StartGame", OnStartGame);
        HF.GE.AttachEvent("DidShuffleGrid", 99, OnDidShuffleGrid);
        HF.GE.AttachEvent("DidRemovedCells", 99, OnRemovedCells);
        HF.GE.AttachEvent("PauseGame", OnPauseGame);
        HF.GE.AttachEvent("ResumeGame", OnResumeGame);
        HF.GE.AttachEvent("QuitGame", OnQuitGame);
        HF.GE.AttachEvent("SearchPath", 99, OnSearchPath);
    }

    private void Start()
    {
        // Cached once; every handler writes through this object.
        _playUIObject = HF.GC.Find<PlaySceneUIObject>();
        enabled = false;
    }

    private void OnPauseGame(IEventArg arg)
    {
        enabled = false;
    }

    private void OnResumeGame(IEventArg arg)
    {
        enabled = true;
    }

    void OnStartGame(IEventArg arg)
    {
        _timeToPlay = GameData.LevelConfig.TimeToPlay;
        _playUIObject.liveText.text = GameData.GameSetting.LevelData.Swap.Value.ToString();
        // "n0" adds digit grouping and no decimals, so 12345 shows as "12,345" in an English
        // culture.
        _playUIObject.scoreText.text = GameData.GameSetting.LevelData.Score.Value.ToString("n0");
        // The find button is hidden in Easy mode, where GridRemind shows hints by itself.
        _playUIObject.findButton.gameObject.SetActive(GameData.GameSetting.LevelData.Mode != GameMode.Easy);
        // These handlers never read their argument, so null is enough to run the first fill.
        OnDidShuffleGrid(null);
        OnSearchPath(null);
        enabled = true;
    }

    private void OnQuitGame(IEventArg arg)
    {
        enabled = false;
        // Leaves the time bar full for the next round.
        _playUIObject.timeImage.fillAmount = 1.0f;
    }

    private void OnRemovedCells(IEventArg arg)
    {
        _playUIObject.scoreText.text = GameData.GameSetting.LevelData.Score.Value.ToString("n0");
    }

    private void OnDidShuffleGrid(IEventArg arg)
    {
        // A negative count shows as 0, and the button is disabled when nothing remains.
        int countSwap = GameData.GameSetting.LevelData.Swap.Value < 0 ? 0 : GameData.GameSetting.LevelData.Swap.Value;
        _playUIObject.shuffleButton.interactable = countSwap > 0;
        _playUIObject.liveText.text = countSwap.ToString();
    }

    private void OnSearchPath(IEventArg arg)
    {
        int countRemain = GameData.GameSetting.LevelData.Remind.Value < 0 ? 0 : GameData.GameSetting.LevelData.Remind.Value;
        _playUIObject.findButton.interactable = countRemain > 0;
        // The true argument lets an inactive child Text be found as well.
        _playUIObject.findButton.GetComponentInChildren<Text>(true).text = countRemain.ToString();
    }
    #endregion
}
