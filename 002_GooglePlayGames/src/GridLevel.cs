/*
 * Keeps score and level progression in step with game events. Each removed pair adds scoreSize and
 * counts one eat. A cleared grid adds an eat and time bonus, raises GameOverVictory and, a frame
 * later, creates the next level and grants swaps and reminds by mode. A time-out or out-of-swap
 * loss restores the kept level data or creates new data.
 */
using System.Collections;
using UnityEngine;

public class GridLevel : MonoBehaviour {
  private int _eatCount;
  private float _timeToPlay;
  private int _scoreSize;

  #region define
  private void Awake() {
    HF.GE.AttachEvent("DidCleanGrid", OnGridClean);
    HF.GE.AttachEvent("StartGame", OnStartGame);
    HF.GE.AttachEvent("GameOverTimeOut", OnGameOver);
    HF.GE.AttachEvent("GameOverOutOfSwap", OnGameOver);
    HF.GE.AttachEvent("DidRemovedCells", 10, OnRemovedCells);
  }

  private void OnStartGame(IEventArg arg) {
    // The eat count is reset only here, on StartGame.
    _eatCount = 0;
    _timeToPlay = GameData.LevelConfig.TimeToPlay;
    _scoreSize = GameData.GameSetting.scoreSize;
  }
  #endregion

  void OnGridClean(IEventArg arg) {
    // Bonus example: 20 eats at scorePerEat 1.5 give 30, and 120 seconds to play with 90.4 played
    // floors to 29 seconds, which at scorePerSecond 10 gives 290; a negative time-based bonus is
    // clamped to 0.
    var scoreByEat = Mathf.FloorToInt(_eatCount * GameData.GameSetting.scorePerEat);
    var timeLeft = Mathf.FloorToInt(_timeToPlay - GameData.GameSetting.LevelData.TimePlayed.Value);
    var scoreByTime = (int) (timeLeft * GameData.GameSetting.scorePerSecond);
    scoreByTime = scoreByTime < 0 ? 0 : scoreByTime;
    GameData.GameSetting.LevelData.Score.Value += scoreByEat + scoreByTime;
    GameData.GameSetting.UpdateBestScore();
    HF.GE.RaiseEvent("GameOverVictory");
    StartCoroutine(RecalculateLevel());
  }

  void OnRemovedCells(IEventArg arg) {
    GameData.GameSetting.LevelData.Score.Value += _scoreSize;
    GameData.GameSetting.UpdateBestScore();
    _eatCount++;
  }

  void OnGameOver(IEventArg arg) {
    ResetData();
  }

  private IEnumerator RecalculateLevel() {
    yield return null;
    GameData.LevelConfig.CreateNextLevel();
    CalculateSwap();
    CalculateRemind();
  }

  private void CalculateSwap() {
    var swap = GameData.GameSetting.LevelData.Swap.Value;

    switch (GameData.GameSetting.LevelData.Mode) {
      case GameMode.Easy:
      case GameMode.Normal: {
          if (swap < GameData.GameSetting.maxSwap) swap++;
          break;
        }
      case GameMode.Hard: {
          // Hard grants a swap only when the level index plus one is even, reading the index after
          // CreateNextLevel has run, and never above maxSwap.
          var nextLevel = GameData.GameSetting.LevelData.LevelIndex.Value + 1;
          if (swap < GameData.GameSetting.maxSwap && nextLevel % 2 == 0) swap++;
          break;
        }
      case GameMode.Hardcore: {
          break;
        }
    }

    GameData.GameSetting.LevelData.Swap.Value = swap;
  }

  private void CalculateRemind() {
    switch (GameData.GameSetting.LevelData.Mode) {
      // Easy and Hardcore never gain reminds here; Normal gains one per level up to maxRemind.
      case GameMode.Easy: break;
      case GameMode.Normal: {
          if (GameData.GameSetting.LevelData.Remind.Value < GameData.GameSetting.maxRemind) GameData.GameSetting.LevelData.Remind.Value += 1;
          break;
        }
      case GameMode.Hard: {
          var nextLevel = GameData.GameSetting.LevelData.LevelIndex.Value + 1;
          if (GameData.GameSetting.LevelData.Remind.Value < GameData.GameSetting.maxRemind && nextLevel % 2 == 0) GameData.GameSetting.LevelData.Remind.Value += 1;
          break;
        }
      case GameMode.Hardcore: {
          break;
        }
    }
  }

  void ResetData() {
    if (GameData.GameSetting.IsKeepLevelData) {
      GameData.GameSetting.RestoreLevelData();
    }
    else {
      GameData.LevelConfig.CreateNew();
    }
  }
}
