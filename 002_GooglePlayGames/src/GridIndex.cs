/*
 * Fills the shared index matrix that decides which sprite each cell shows. StartGame restores a
 * saved encoded matrix when one exists. Otherwise it fills random indices, as random starts and
 * QuitGame do. Either way DidInitedIndex follows, and GridCell answers it by rebuilding the cells.
 * A shuffle reorders the matrix through MatrixData.Swap and raises DidShuffleGrid a frame later.
 */
using System.Collections;
using UnityEngine;

public class GridIndex : MonoBehaviour {
  private readonly GridData _grid = GridData.Instance;

  private void Awake() {
    HF.GE.AttachEvent("StartRandomGame", OnStartRandomGame);
    HF.GE.AttachEvent("StartGame", OnStartGame);
    HF.GE.AttachEvent("QuitGame", OnStartRandomGame);
    HF.GE.AttachEvent("ShuffleGridSprite", OnShuffleSprite);
  }

  private void OnStartRandomGame(IEventArg arg) {
    InitLevel();
    this.StartCoroutine(RandomSpriteIndexWithFindPath());
  }

  private void OnStartGame(IEventArg arg) {
    InitLevel();
    if (LoadIndexMatrix()) {
      // Raised at once here, while the random fill raises it one frame later.
      HF.GE.RaiseEvent("DidInitedIndex");
    } else {
      this.StartCoroutine(RandomSpriteIndexWithFindPath());
    }
  }

  private void InitLevel() {
    _grid.MatrixData.Init(GameData.LevelConfig.CurrentLevel.columns, GameData.LevelConfig.CurrentLevel.rows);
  }

  private bool LoadIndexMatrix() {
    var savedIndexMatrix = GameData.GameSetting.LevelData.MatrixSavedData.Value;
    if (!string.IsNullOrEmpty(savedIndexMatrix)) {
      _grid.MatrixData.FillFromEncodedData(savedIndexMatrix);
      return true;
    }
    return false;
  }

  #region Create random index matrix
  private void OnShuffleSprite(IEventArg arg) {
    this.StartCoroutine(ShuffleSpriteIndexWithFindPath());
  }

  private IEnumerator RandomSpriteIndexWithFindPath() {
    var indexLen = GameData.SpriteAsset.listSprites.Count;
    var indexExt = GameData.SpriteAsset.baseNumberSprites + GameData.GameSetting.LevelData.Extends.Value;
    // Index count is the smaller of the sprite count and baseNumberSprites plus Extends: with 30
    // sprites, a base of 10 and Extends 5 it is 15; with Extends 25 it stays 30.
    if (indexExt <= indexLen) indexLen = indexExt;
    HF.LG.I("Index Length: {0}", indexLen);
    _grid.MatrixData.FillRandomIndexToMatrix(indexLen);
    yield return null;
    HF.GE.RaiseEvent("DidInitedIndex");
  }

  private IEnumerator ShuffleSpriteIndexWithFindPath() {
    _grid.MatrixData.Swap();
    yield return null;
    HF.GE.RaiseEvent("DidShuffleGrid");
  }
  #endregion
}
