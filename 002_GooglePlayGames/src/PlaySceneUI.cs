/*
 * Connects the dialog and board UI to PlayScene through named events. Awake subscribes to the
 * button and game-over events. Start caches the PlayScene, the dialog and the board layout, then
 * shows the menu with a resume option when saved progress exists. The handlers hide or show the
 * dialog and the board, forward to PlayScene and keep _isPlayingGame current. During play, Escape
 * toggles pause and quit; from the menu it quits the application. Mode and style choices are
 * applied to GameSetting at once.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

[RequireComponent (typeof (PlayScene))]
public class PlaySceneUI : MonoBehaviour {
    private DialogUI _dialogUI;
    private GameMode _mode;
    private GameStyle _style;
    private PlayScene _playScene;
    private GameObject _playBoardUI;
    private bool _isPlayingGame;

    void Awake () {
        // Continue and next level share one handler, and both game-over causes share another.
        HF.GE.AttachEvent("DidTouchContinuteGame", OnContinuteGame);
        HF.GE.AttachEvent("DidTouchNextLevel", OnContinuteGame);
        HF.GE.AttachEvent("DidTouchNewGame", OnNewGame);
        HF.GE.AttachEvent("DidTouchRetryGame", OnRetryGame);
        HF.GE.AttachEvent("DidTouchSearchPath", OnSearchPath);
        HF.GE.AttachEvent("DidTouchModeGame", OnSelectMode);
        HF.GE.AttachEvent("DidTouchStyleGame", OnSelectStyle);
        HF.GE.AttachEvent("DidTouchToggleMusic", OnToggleMusic);
        HF.GE.AttachEvent("DidTouchToggleSound", OnToggleSound);
        HF.GE.AttachEvent("DidTouchPauseGame", OnPauseGame);
        HF.GE.AttachEvent("DidTouchResumeGame", OnResumeGame);
        HF.GE.AttachEvent("DidTouchQuitGame", OnQuitGame);

        HF.GE.AttachEvent("GameOverVictory", OnGameVictory);
        HF.GE.AttachEvent("GameOverOutOfSwap", OnGameOver);
        HF.GE.AttachEvent("GameOverTimeOut", OnGameOver);
    }

    // Use this for initialization
    void Start () {
        _playScene = GetComponent<PlayScene>();
        _dialogUI = HF.GC.Find<DialogUI>();
        _playBoardUI = HF.GC.Find<PlayBoardUILayout>().gameObject;

        _style = GameData.GameSetting.LevelData.Style;
        _mode = GameData.GameSetting.LevelData.Mode;

        _dialogUI.UpdateToggleSound();
        _dialogUI.ShowNotInPlaying(HasResume);
        UpdateDialogView();
    }

    private void OnContinuteGame (IEventArg arg) {
        _dialogUI.Hide();
        _playBoardUI.SetActive(true);
        // A saved score of zero counts as no progress, so continuing then starts a new game.
        _playScene.PlayGame(0 == GameData.GameSetting.LevelData.Score.Value);
        _isPlayingGame = true;
    }

    private void OnNewGame (IEventArg arg) {
        _dialogUI.Hide();
        _playScene.PlayGame(true);
        _isPlayingGame = true;
    }

    private void OnRetryGame (IEventArg arg) {
        // Saved level data is restored before PlayGame reads it, and the game is not started as
        // new.
        GameData.GameSetting.RestoreLevelData();
        _dialogUI.Hide();
        _playBoardUI.SetActive(true);
        _playScene.PlayGame(false);
        _isPlayingGame = true;
    }

    private void OnSelectMode (IEventArg arg) {
        // The sender must be a ModeUIButtonEvent; with any other sender the cast gives null and
        // reading mode throws.
        _mode = (arg.Sender as ModeUIButtonEvent).mode;
        UpdateModeStyleButtonState();
    }

    private void OnSelectStyle (IEventArg arg) {
        _style = (arg.Sender as StyleUIButtonEvent).style;
        UpdateModeStyleButtonState();
        HF.GC.Find<GameSocial>().UpdateLeaderboarChanged();
    }

    private void OnToggleMusic (IEventArg arg) {
        GameData.GameSetting.MusicState.Value = !GameData.GameSetting.MusicState.Value;
        _dialogUI.UpdateToggleSound();
        HF.GE.RaiseEvent("DidMutedMusic");
    }

    private void OnToggleSound (IEventArg arg) {
        GameData.GameSetting.SoundState.Value = !GameData.GameSetting.SoundState.Value;
        _dialogUI.UpdateToggleSound();
        HF.GE.RaiseEvent("DidMutedSound");
    }

    private void OnPauseGame (IEventArg arg) {
        _playScene.PauseGame();
        _playBoardUI.SetActive(false);
        _dialogUI.ShowPaused();
    }

    private void OnResumeGame (IEventArg arg) {
        _dialogUI.Hide();
        _playScene.ResumeGame();
        _playBoardUI.SetActive(true);
    }

    /// <summary>
    /// Resume is offered when a board is saved or the player is past the first level.
    /// </summary>
    bool HasResume {
        get {
            return !string.IsNullOrEmpty(GameData.GameSetting.LevelData.MatrixSavedData.Value) ||
            GameData.GameSetting.LevelData.LevelIndex.Value > 0;
        }
    }

    private void OnQuitGame (IEventArg arg) {
        _dialogUI.ShowNotInPlaying(HasResume);
        // The board is set active again while the menu is shown, whereas victory and game over
        // leave it inactive.
        _playBoardUI.SetActive(true);
        _playScene.QuitGame();
        _isPlayingGame = false;
    }

    private void OnSearchPath (IEventArg arg) {
        _playScene.RemindGame();
    }

    void UpdateModeStyleButtonState () {
        GameData.GameSetting.ChangeCurrentData(_style, _mode);
        UpdateDialogView();
    }

    void UpdateDialogView () {
        _dialogUI.UpdateTab(_style);
        _dialogUI.UpdateMode(_mode);
        _dialogUI.UpdateResume(HasResume);
        _dialogUI.UpdateView();
    }

    private void SetAlpla (Image img, bool isVisible) {
        img.color = new Color(img.color.r, img.color.g, img.color.b, isVisible ? 1f : 0.65f);
    }

    void OnGameVictory (IEventArg arg) {
        _playBoardUI.SetActive(false);
        _dialogUI.ShowFinished(true, false);
        _isPlayingGame = false;
    }

    void OnGameOver (IEventArg arg) {
        _playBoardUI.SetActive(false);
        // Game over passes whether the level data is kept, while victory always passes false.
        _dialogUI.ShowFinished(false, GameData.GameSetting.IsKeepLevelData);
        _isPlayingGame = false;
    }


    /// <summary>
    /// GetKey stays true on every frame the key is held, so after each press the script turns
    /// itself off for half a second; otherwise one press would toggle pause and quit repeatedly.
    /// From the menu, Escape quits and turns the script off.
    /// </summary>
    void Update () {
        if (Input.GetKey(KeyCode.Escape)) {
            if (_isPlayingGame) {
                if (GridData.Instance.IsPaused) {
                    OnQuitGame(null);
                } else {
                    OnPauseGame(null);
                }
                StartCoroutine(WaitForEnable());
            } else {
                Application.Quit();
                this.enabled = false;
            }
        }
    }

    private IEnumerator WaitForEnable () {
        this.enabled = false;
        yield return new WaitForSeconds(0.5f);
        this.enabled = true;
    }
}
