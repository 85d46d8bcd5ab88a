/*
 * Starts a random game one frame after Start and again on each "QuitGame" event, by raising
 * "StartRandomGame" from a coroutine. "StartGame" stops the pending coroutine, so no random game
 * is raised once the player has started one.
 */
using System.Collections;
using UnityEngine;

public class GridWelcome : MonoBehaviour {

    private IEnumerator _rndGameInCurrentLevel;

    void Awake () {
        HF.GE.AttachEvent("StartGame", OnStartGame);
        HF.GE.AttachEvent("QuitGame", ShowRandomGame);
    }

    void OnStartGame (IEventArg arg) {
        StopCoroutine(_rndGameInCurrentLevel);
    }

    // Use this for initialization
    void Start () {
        ShowRandomGame(null);
    }

    void ShowRandomGame (IEventArg arg) {
        _rndGameInCurrentLevel = ShowRandomGameInCurrentLevel();
        StartCoroutine(_rndGameInCurrentLevel);
    }

    IEnumerator ShowRandomGameInCurrentLevel () {
        yield return null;
        HF.GE.RaiseEvent("StartRandomGame");
    }
}
