using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The tile sprites and cell themes. The first baseNumberSprites tiles are always used; the rest
/// are added as levels pass.
/// </summary>
public class SpriteAsset : ScriptableObject {
    public List<Sprite> listSprites;
    public CellTheme[] cellThemes;
    public int baseNumberSprites = 20;

    public int ExtendSprite {
        get {
            return listSprites.Count - baseNumberSprites;
        }
    }
}
