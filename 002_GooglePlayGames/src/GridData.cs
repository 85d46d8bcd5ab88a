/*
 * A single shared board; other code reads and writes its fields directly. Each cell's tile index
 * lives in MatrixData.Data, offset by one in both directions, with -1 marking an empty place. The
 * sprite for a cell and the saved level both come from that matrix.
 */
using UnityEngine;

/// <summary>
/// The board's shared state: its cells, tile indices, selection, and lock and pause flags.
/// </summary>
public class GridData {
  public static readonly GridData Instance = new GridData();

  public CellObject[,] Cells;
  public Vector2 cellSize;
  public GameObject minimumClamp;
  public GameObject maximumClamp;
  public Coord[] SelectedCoords = new Coord[0];
  public readonly IndexMatrix MatrixData = new IndexMatrix();

  public GridPath Path { get { return MatrixData.Path; } }
  public bool IsLocked { get; private set; }
  public bool IsPaused { get; private set; }

  public void LockGrid() {
    IsLocked = true;
  }

  public void UnLockGrid() {
    IsLocked = false;
  }

  public void Pause() {
    IsPaused = true;
  }

  public void Resume() {
    IsPaused = false;
  }

  public int GetIndex(Coord coord) {
    // The +1 skips the matrix's border: Coord (0, 0) reads Data[1, 1], and Coord (2, 3) reads
    // Data[3, 4].
    return MatrixData.Data[coord.X + 1, coord.Y + 1];
  }

  public Sprite GetSprite(Coord coord) {
    var index = GetIndex(coord);
    // -1 means no tile and so no sprite; any other index picks from
    // GameData.SpriteAsset.listSprites.
    return index == -1 ? null : GameData.SpriteAsset.listSprites[index];
  }

  public Coord[] FindPathInMatrix() {
    return MatrixData.FindLinkedPair();
  }

  public bool IsCleanGrid {
    get {
      // foreach walks the whole two-dimensional array, border included, so the grid is clean only
      // if every entry is -1.
      foreach (var index in MatrixData.Data) {
        if (index != -1) {
          return false;
        }
      }
      return true;
    }
  }

  public void SaveIndexMatrix() {
    // Stores the encoded matrix in the current LevelData, which must already be set.
    GameData.GameSetting.LevelData.MatrixSavedData.Value = LevelUtil.EncodeMatrix(MatrixData.Data);
  }
}
