// The engine's part: scene 0, scene 1 and the prefabs the game's scripts name, built as the engine loads them from its files.
using System;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Prefabs are built through EngineHost.Build, and the two scene builders are registered under
    /// indices 0 and 1.
    /// </summary>
    public static void Register()
    {
        EngineHost.Build(Prefabs);
        EngineHost.RegisterScene(0, Startup);
        EngineHost.RegisterScene(1, Play);
    }

    static void Startup()
    {
        var canvas = Node("Canvas", null, typeof(Canvas), typeof(StartupSceneUI));
        // StartupSceneUI gets its loading text wired by hand, as an inspector field would be.
        canvas.GetComponent<StartupSceneUI>().loadingTextObj = Node<Text>("Loading", canvas.transform);
        Node("Char", canvas.transform, typeof(Image), typeof(RandomChar));
        new GameObject("StartupScene", typeof(StartupScene));
        // GameLoader and GameSetting share one object; GameSetting's Awake attaches it to HF.GC
        // with dontDestroyOnLoad, so it is still there in scene 1.
        new GameObject("GameLoader", typeof(GameLoader), typeof(GameSetting));
    }

    static void Play()
    {
        var canvas = Node("Canvas", null, typeof(Canvas)).transform;

        var board = Node<PlayBoardUILayout>("PlayBoard", canvas);
        // Anchors from 0 to 1 with a height of 0 make the board fill the canvas exactly.
        Stretch(board.gameObject, 0, 1, 0);
        var ui = Node<PlaySceneUIObject>("TopUI", board.transform);
        // A top strip 100 high for the score, buttons and timers; the bottom ad strip below is 2
        // high.
        var top = Stretch(ui.gameObject, 1, 1, 100);
        board.gridLayout = new GridLayout {
            topUI = top,
            bootomAd = Stretch(Node("BottomAd", board.transform), 0, 0, 2),
            gridCenter = Stretch(Node("GridCenter", board.transform), 0, 1, 0),
        };
        // Each button's UIButtonEvent is given the event name written here.
        ui.pauseButton = ButtonNode("Pause", top, "DidTouchPauseGame");
        ui.findButton = ButtonNode("Find", top, "DidTouchSearchPath");
        Node<Text>("Hints", ui.findButton.transform);
        ui.shuffleButton = ButtonNode("Shuffle", top, "DidTouchSwapMatrix");
        ui.gameTitleText = Node<Text>("Title", top);
        ui.liveText = Node<Text>("Lives", top);
        ui.scoreText = Node<Text>("Score", top);
        ui.levelText = Node<Text>("Level", top);
        ui.timeImage = Node<Image>("Time", top);
        var timing = Node("ComboPanel", top);
        ui.timingImage = Node<Image>("ComboTime", timing.transform);
        Node("Combo", timing.transform, typeof(Text), typeof(DOTweenAnimation));
        timing.SetActive(false); // GridTimer shows it from a combo's second pair on

        // DialogUI sits under a Dialog parent; Host's IsCovered treats that parent's visibility as
        // the dialog covering everything else.
        var dialog = Node<DialogUI>("DialogUI", Node("Dialog", canvas).transform);
        var d = dialog.transform;
        // Style and mode buttons carry their enum values on StyleUIButtonEvent and
        // ModeUIButtonEvent; Extend has a Button and an Image but no event component.
        var b = dialog.buttons = new DialogUI.UIButton {
            playGame = ButtonNode("Play", d, "DidTouchContinuteGame"),
            newGame = ButtonNode("NewGame", d, "DidTouchNewGame"),
            resumeGame = ButtonNode("Resume", d, "DidTouchResumeGame"),
            retryGame = ButtonNode("Retry", d, "DidTouchRetryGame"),
            nextLevel = ButtonNode("Next", d, "DidTouchNextLevel"),
            exitGame = ButtonNode("Exit", d, "DidTouchQuitGame"),
            classic = StyleButton("Classic", d, GameStyle.PCClassic),
            timing = StyleButton("Timing", d, GameStyle.Timing),
            quest = StyleButton("Quest", d, GameStyle.Quest),
            easy = ModeButton("Easy", d, GameMode.Easy),
            normal = ModeButton("Normal", d, GameMode.Normal),
            hard = ModeButton("Hard", d, GameMode.Hard),
            hardcore = ModeButton("Hardcore", d, GameMode.Hardcore),
            toggleMusic = ButtonNode("Music", d, "DidTouchToggleMusic"),
            toggleSound = ButtonNode("Sound", d, "DidTouchToggleSound"),
            extendButton = Node<Button>("Extend", d, typeof(Image)),
        };
        // Each toggle or tab pairs its Image with two named sprites; once one of them is shown,
        // Host's Label prints its name, such as Music(MusicOn).
        dialog.music = State(b.toggleMusic, "MusicOn", "MusicOff");
        dialog.sound = State(b.toggleSound, "SoundOn", "SoundOff");
        dialog.classicTab = State(b.classic, "TabOn", "TabOff");
        dialog.timingTab = State(b.timing, "TabOn", "TabOff");
        dialog.questTab = State(b.quest, "TabOn", "TabOff");
        dialog.views = new DialogUI.UIView {
            score = Node<Text>("DialogScore", d),
            bestScore = Node<Text>("BestScore", d),
            levels = Node<Text>("Levels", d),
            levelBar = Node<Slider>("LevelBar", d),
            extendBar = Node<Slider>("ExtendBar", d),
            extendText = Node<Text>("Extends", d),
            listHighScore = Enumerable.Range(1, 5).Select(i => Row("HighScore" + i, d, i)).ToArray(),
        };

        // PlayScene and PlaySceneUI share one object, as do nothing else in this scene.
        new GameObject("PlayScene", typeof(PlayScene), typeof(PlaySceneUI));
        new GameObject("GameSocial", typeof(GameSocial));
    }

    // The prefabs are assets: made once, never awakened themselves; scene 1 makes its copies.
    static void Prefabs()
    {
        // The cell's background is its own Image and its icon a child Image; Host reads both,
        // together with the DOTweenAnimation, to draw a tile.
        var cell = Node<CellObject>("Cell", null, typeof(Image), typeof(Button), typeof(DOTweenAnimation));
        cell.bg = cell.GetComponent<Image>();
        cell.icon = Node<Image>("Icon", cell.transform);
        var line = new GameObject("Line", typeof(LineRenderer));
        var node = Node("Node", null, typeof(Image));
        var effect = new GameObject("RemoveEffect");
        // One object carries every Grid component and is registered as the GridComponents
        // resource, by which it can be loaded.
        var grid = new GameObject("GridComponents", typeof(GridAd), typeof(GridCell), typeof(GridIndex), typeof(GridLevel),
            typeof(GridLine), typeof(GridLocker), typeof(GridMoving), typeof(GridRemind), typeof(GridRemover), typeof(GridSaver),
            typeof(GridSelector), typeof(GridSound), typeof(GridSprite), typeof(GridSwaper), typeof(GridTimer),
            typeof(GridUIUpdater), typeof(GridWelcome));
        grid.GetComponent<GridCell>().cellPrefab = cell.gameObject;
        grid.GetComponent<GridLine>().linePrefab = line;
        grid.GetComponent<GridLine>().nodePrefab = node;
        // _removeEffect is private, so it is set by reflection; if that field is renamed, GetField
        // returns null and SetValue throws at run time.
        typeof(GridRemover).GetField("_removeEffect", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(grid.GetComponent<GridRemover>(), effect);
        foreach (var prefab in new[] { cell.gameObject, line, node, effect, grid }) EngineHost.MarkPrefab(prefab);
        EngineHost.RegisterResource("GridComponents", grid);
    }

    static GameObject Node(string name, Transform parent, params Type[] components)
    {
        // Every node gets a RectTransform first, which Stretch relies on when it casts transform.
        var go = new GameObject(name, new[] { typeof(RectTransform) }.Concat(components).ToArray());
        // Passing false keeps the node's local position, rotation and scale instead of its world
        // values.
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    static T Node<T>(string name, Transform parent, params Type[] more) where T : Component
    {
        // T comes before the extra types, and the T component is the one returned.
        return Node(name, parent, new[] { typeof(T) }.Concat(more).ToArray()).GetComponent<T>();
    }

    // A strip along the parent's bottom (0, 0) or top (1, 1), or the whole parent (0, 1), of the given height.
    static RectTransform Stretch(GameObject go, float minY, float maxY, float height)
    {
        var rt = (RectTransform)go.transform;
        rt.anchorMin = new Vector2(0, minY);
        rt.anchorMax = new Vector2(1, maxY);
        // The pivot's y is the middle of the anchors: 1 for a top strip, 0 for a bottom one and
        // 0.5 for the whole parent. So with minY = maxY = 1 and a height of 100, the strip hangs
        // 100 down from the top edge.
        rt.pivot = new Vector2(0.5f, (minY + maxY) / 2);
        rt.sizeDelta = new Vector2(0, height);
        rt.anchoredPosition = Vector2.zero;
        return rt;
    }

    static Button ButtonNode(string name, Transform parent, string eventName, Type eventType = null)
    {
        // eventType replaces UIButtonEvent but is still fetched as UIButtonEvent, so a type passed
        // here must be one.
        var go = Node(name, parent, typeof(Image), eventType ?? typeof(UIButtonEvent));
        go.GetComponent<UIButtonEvent>().eventName = eventName;
        return go.GetComponent<Button>();
    }

    static Button StyleButton(string name, Transform parent, GameStyle style)
    {
        var button = ButtonNode(name, parent, "DidTouchStyleGame", typeof(StyleUIButtonEvent));
        button.GetComponent<StyleUIButtonEvent>().style = style;
        return button;
    }

    static Button ModeButton(string name, Transform parent, GameMode mode)
    {
        var button = ButtonNode(name, parent, "DidTouchModeGame", typeof(ModeUIButtonEvent));
        button.GetComponent<ModeUIButtonEvent>().mode = mode;
        // Each mode button gets a child Focus image.
        Node("Focus", button.transform, typeof(Image));
        return button;
    }

    static DialogUI.UISpriteState State(Button button, string on, string off)
    {
        // The sprites carry nothing but their names, which is what Host prints.
        return new DialogUI.UISpriteState { on = new Sprite { name = on }, off = new Sprite { name = off }, state = button.GetComponent<Image>() };
    }

    // A high-score row: its three children, "Name" and "Score" carrying the texts DialogUI fills.
    static GameObject Row(string name, Transform parent, int rank)
    {
        var row = Node(name, parent);
        Node<Text>("Rank", row.transform).text = rank.ToString();
        Node<Text>("Name", row.transform);
        Node<Text>("Score", row.transform);
        return row;
    }
}
