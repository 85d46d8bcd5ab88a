/*
 * Each manager is created once, on the class's first use, and is reached from anywhere through a
 * read-only two-letter field typed by its interface. The setting storables go through GS, and the
 * game's scripts register and find one another through GC and exchange named events through GE.
 */
using CalsaLio.Implement;

/// <summary>
/// The framework's facade: one shared instance of each manager.
/// </summary>
public static class HF
{
    public static readonly IEventManager GE = new EventManager();
    public static readonly IComponentManager GC = new ComponentManager();
    public static readonly IObjectManager GO = new ObjectManager();
    public static readonly IAdManager AD = new AdManager();
    public static readonly IMediaManager MA = new MediaManager();
    public static readonly IGameSetting GS = new GameSetting();
    public static readonly ILoggerManager LG = new LoggerManager();
    public static readonly IAssetManager AS = new AssetManager();
    public static readonly ISocialManager SO = new SocialManager();
    public static readonly IUIManager UI = new UIManager();
}
