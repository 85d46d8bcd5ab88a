/*
 * Drives a menu dialog with three states: paused, finished and not-in-play. It toggles which
 * buttons are visible, interactable or enabled, fills score, level and extend progress from
 * GameData.GameSetting.LevelData, and highlights the selected mode tab and difficulty. Each Show
 * method sets button state, then calls the private Show, which refreshes the views through
 * UpdateView before activating the parent object. Hide plays a Close animation and deactivates the
 * parent after half a second through a coroutine. High-score rows start hidden in Start and are
 * filled one rank at a time by UpdateHighScore.
 */
using CalsaLio;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Guarantees the Animator that Awake fetches with GetComponent, which Hide then uses without a
/// null check.
/// </summary>
[RequireComponent(typeof(Animator))]
public class DialogUI : MonoBehaviour
{
    [System.Serializable]
    public class UISpriteState
    {
        public Sprite on;
        public Sprite off;
        public Image state;
        public Mask mask;

        public void TurnOn()
        {
            state.sprite = on;
            // The mask is optional; Unity's bool conversion skips it when it is unassigned.
            if (mask)
            {
                mask.showMaskGraphic = false;
            }
        }

        public void TurnOff()
        {
            state.sprite = off;
            if (mask)
            {
                mask.showMaskGraphic = true;
            }
        }
    }

    [System.Serializable]
    public class UIButton
    {
        public Button playGame;
        public Button newGame;
        public Button resumeGame;
        public Button retryGame;
        public Button nextLevel;
        public Button exitGame;

        public Button classic;
        public Button timing;
        public Button quest;

        public Button easy;
        public Button normal;
        public Button hard;
        public Button hardcore;
        public Button toggleMusic;
        public Button toggleSound;
        public Button extendButton;
    }

    [System.Serializable]
    public class UIView
    {
        public Text score;
        public Text bestScore;
        public Text levels;
        public Slider levelBar;
        public Slider extendBar;
        public Text extendText;
        /// <summary>
        /// Each entry is one ranked row; ViewHighScore needs at least three children, and
        /// UpdateHighScore needs children named Name and Score.
        /// </summary>
        public GameObject[] listHighScore;
    }

    public UISpriteState music;
    public UISpriteState sound;
    public UISpriteState classicTab;
    public UISpriteState timingTab;
    public UISpriteState questTab;
    public UIButton buttons;
    public UIView views;

    private Animator _animator;

    private void Awake()
    {
        _animator = GetComponent<Animator>();
        HF.GC.Attach(this, false);
    }

    private void Start()
    {
        // Hides every high-score row so that only ranks later passed to UpdateHighScore appear.
        ClearHighScore();
    }

    public void UpdateToggleSound()
    {
        if (GameData.GameSetting.MusicState.Value)
        {
            music.TurnOn();
        }
        else
        {
            music.TurnOff();
        }

        if (GameData.GameSetting.SoundState.Value)
        {
            sound.TurnOn();
        }
        else
        {
            sound.TurnOff();
        }
    }

    public void UpdateView()
    {
        LevelInfoStorage levelData = GameData.GameSetting.LevelData;
        views.score.text = levelData.Score.Value.ToString("n0");
        views.bestScore.text = levelData.BestScore.Value.ToString("n0");
        // Total levels across all turns; with maxTurn 2 and 10 configured levels this is 3 * 10 =
        // 30.
        int maxLevel = (GameData.GameSetting.maxTurn + 1) * GameData.LevelConfig.levels.Length;
        // With LevelIndex 4 and maxLevel 30 the label reads "05/030", and the bar below gets 5/30,
        // about 0.167.
        views.levels.text = string.Format("{0:00}/{1:000}", levelData.LevelIndex.Value + 1, maxLevel);
        views.levelBar.value = 1f * (levelData.LevelIndex.Value + 1) / maxLevel;
        // Guards the division so a zero ExtendSprite leaves the bar unchanged, while the text
        // below is still written, e.g. "03/00".
        if (GameData.SpriteAsset.ExtendSprite > 0)
        {
            views.extendBar.value = 1f * GameData.GameSetting.LevelData.Extends.Value / GameData.SpriteAsset.ExtendSprite;
        }
        views.extendText.text = string.Format("{0:00}/{1:00}", GameData.GameSetting.LevelData.Extends.Value, GameData.SpriteAsset.ExtendSprite);
    }

    public void ShowPaused()
    {
        // Mode tabs stay visible only for the style being played and cannot be clicked while
        // paused.
        buttons.classic.interactable = false;
        buttons.timing.interactable = false;
        buttons.quest.interactable = false;
        buttons.classic.gameObject.SetActive(GameData.GameSetting.LevelData.Style == GameStyle.PCClassic);
        buttons.timing.gameObject.SetActive(GameData.GameSetting.LevelData.Style == GameStyle.Timing);
        buttons.quest.gameObject.SetActive(GameData.GameSetting.LevelData.Style == GameStyle.Quest);
        buttons.playGame.gameObject.SetActive(false);
        buttons.newGame.gameObject.SetActive(false);
        buttons.retryGame.gameObject.SetActive(false);
        buttons.nextLevel.gameObject.SetActive(false);
        buttons.resumeGame.gameObject.SetActive(true);
        buttons.exitGame.gameObject.SetActive(true);
        // Disables the difficulty Button components rather than just making them non-interactable;
        // ShowNotInPlaying re-enables them.
        buttons.easy.enabled = false;
        buttons.normal.enabled = false;
        buttons.hard.enabled = false;
        buttons.hardcore.enabled = false;
        Show();
    }

    /// <summary>
    /// Retry appears only when hasRetry is true and Next Level only on a win; the difficulty
    /// buttons keep whatever enabled state they had.
    /// </summary>
    public void ShowFinished(bool isWin, bool hasRetry)
    {
        buttons.classic.interactable = false;
        buttons.timing.interactable = false;
        buttons.quest.interactable = false;
        buttons.classic.gameObject.SetActive(GameData.GameSetting.LevelData.Style == GameStyle.PCClassic);
        buttons.timing.gameObject.SetActive(GameData.GameSetting.LevelData.Style == GameStyle.Timing);
        buttons.quest.gameObject.SetActive(GameData.GameSetting.LevelData.Style == GameStyle.Quest);
        buttons.retryGame.gameObject.SetActive(hasRetry);
        buttons.nextLevel.gameObject.SetActive(isWin);
        buttons.playGame.gameObject.SetActive(false);
        buttons.newGame.gameObject.SetActive(false);
        buttons.resumeGame.gameObject.SetActive(false);
        buttons.exitGame.gameObject.SetActive(true);
        Show();
    }

    public void ShowNotInPlaying(bool hasResume)
    {
        // Outside play, every mode tab is shown and clickable so the player can pick a style.
        buttons.classic.interactable = true;
        buttons.timing.interactable = true;
        buttons.quest.interactable = true;
        buttons.classic.gameObject.SetActive(true);
        buttons.timing.gameObject.SetActive(true);
        buttons.quest.gameObject.SetActive(true);
        buttons.retryGame.gameObject.SetActive(false);
        buttons.nextLevel.gameObject.SetActive(false);
        buttons.exitGame.gameObject.SetActive(false);
        buttons.resumeGame.gameObject.SetActive(false);
        buttons.easy.enabled = true;
        buttons.normal.enabled = true;
        buttons.hard.enabled = true;
        buttons.hardcore.enabled = true;
        // The Play button is visible only when a resumable game exists; New Game is always
        // offered.
        UpdateResume(hasResume);
        buttons.newGame.gameObject.SetActive(true);
        Show();
    }

    public void UpdateResume(bool hasResume)
    {
        buttons.playGame.gameObject.SetActive(hasResume);
    }

    public void ClearHighScore()
    {
        foreach (var item in views.listHighScore)
        {
            ViewHighScore(item, false);
        }
    }

    public void UpdateHighScore(int rank, string name, long score)
    {
        // Ranks are 1-based: rank 1 fills slot 0, and ranks below 1 or above the row count are
        // ignored.
        int slot = rank - 1;
        if (slot > -1 && slot < views.listHighScore.Length)
        {
            var item = views.listHighScore[slot];
            item.transform.Find("Name").GetComponent<Text>().text = name;
            // N0 adds group separators, so 1234567 shows as 1,234,567 under the current culture.
            item.transform.Find("Score").GetComponent<Text>().text = score.ToString("N0");
            ViewHighScore(item, true);
        }
    }

    private void ViewHighScore(GameObject highScore, bool isShow)
    {
        // Toggles only the first three children of the row, by position.
        highScore.transform.GetChild(0).gameObject.SetActive(isShow);
        highScore.transform.GetChild(1).gameObject.SetActive(isShow);
        highScore.transform.GetChild(2).gameObject.SetActive(isShow);
    }

    private void Show()
    {
        // Refreshes the texts and bars before the parent becomes visible, so the dialog never
        // shows stale values.
        UpdateView();
        transform.parent.gameObject.SetActive(true);
    }

    public void Hide()
    {
        // Plays Close only when layer 0 is in the Open state, so a dialog that is already closing
        // does not restart the animation.
        if (_animator.GetCurrentAnimatorStateInfo(0).IsName("Open")) { _animator.Play("Close"); }
        // Stopping the named coroutine before starting it again means repeated Hide calls restart
        // the half-second timer instead of stacking deactivations.
        StopCoroutine("RunClose");
        StartCoroutine("RunClose");
    }

    private IEnumerator RunClose()
    {
        // The wait lets the Close animation play before the parent is switched off.
        yield return new WaitForSeconds(0.5f);
        transform.parent.gameObject.SetActive(false);
    }

    public void UpdateTab(GameStyle style)
    {
        switch (style)
        {
            case GameStyle.PCClassic:
                // The selected tab uses TurnOff and the other two use TurnOn, so the chosen tab
                // shows the off sprite with its mask graphic visible.
                classicTab.TurnOff();
                timingTab.TurnOn();
                questTab.TurnOn();
                break;
            case GameStyle.Timing:
                timingTab.TurnOff();
                classicTab.TurnOn();
                questTab.TurnOn();
                break;
            case GameStyle.Quest:
                questTab.TurnOff();
                timingTab.TurnOn();
                classicTab.TurnOn();
                break;
            // An unknown style leaves all tabs as they were.
            default:
                break;
        }
    }

    public void UpdateMode(GameMode mode)
    {
        // This local array hides the buttons field, so the code below reaches the field through
        // this.buttons.
        var buttons = new Button[]
        {
            this.buttons.easy,
            this.buttons.normal,
            this.buttons.hard,
            this.buttons.hardcore
        };
        // Clears every difficulty first, so exactly one is marked for a known mode and none for
        // any other value.
        foreach (var item in buttons)
        {
            ActiveDifficulty(item, false);
        }
        switch (mode)
        {
            case GameMode.Easy:
                ActiveDifficulty(this.buttons.easy, true);
                break;
            case GameMode.Normal:
                ActiveDifficulty(this.buttons.normal, true);
                break;
            case GameMode.Hard:
                ActiveDifficulty(this.buttons.hard, true);
                break;
            case GameMode.Hardcore:
                ActiveDifficulty(this.buttons.hardcore, true);
                break;
            default:
                break;
        }
    }

    private void ActiveDifficulty(Button button, bool actived)
    {
        // The selected difficulty shows its Focus child and cannot be clicked again; the others
        // lose Focus and become clickable.
        button.transform.Find("Focus").gameObject.SetActive(actived);
        button.interactable = !actived;
    }
}
