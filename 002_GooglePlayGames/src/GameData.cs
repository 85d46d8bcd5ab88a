/// <summary>
/// The loaded config and the current settings, shared by every script.
/// </summary>
public static class GameData {
    public static GameSetting GameSetting;
    public static LevelConfig LevelConfig;
    public static SpriteAsset SpriteAsset;
}
