/*
 * Serializable sprites for a cell: the normal background, plus button sprite states whose disabled
 * sprite marks a selected cell.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class CellTheme {
    public Sprite bg;
    public SpriteState buttonSpriteState;
}
