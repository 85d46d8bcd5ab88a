/*
 * Drives banner and interstitial ads from game events. The banner is shown only in portrait (width
 * less than height), at startup and on pause. It is hidden when a game starts or resumes, or when
 * a resize leaves the screen landscape. Interstitials appear on new game and on quit.
 */
using System.Collections;
using UnityEngine;

public class GridAd : MonoBehaviour {
  void Awake() {
    HF.GE.AttachEvent("PauseGame", OnGamePaused);
    HF.GE.AttachEvent("StartGame", 99, OnStartGame);
    HF.GE.AttachEvent("QuitGame", -99, OnQuitGame);
    HF.GE.AttachEvent("ResumeGame", OnResumeGame);
    HF.GE.AttachEvent("GameOverVictory", OnGameVictory);
    HF.GE.AttachEvent("GameOverOutOfSwap", OnGameFail);
    HF.GE.AttachEvent("GameOverTimeOut", OnGameFail);
    HF.GE.AttachEvent("DidReizeUILayout", OnResizeUI);
    HF.GE.AttachEvent("DidTouchNewGame", -99, OnNewGame);
  }

  void Start() {
    StartCoroutine(ShowBannerAd());
  }

  private void OnStartGame(IEventArg arg) {
    HF.AD.HideBanner();
  }

  private void OnResumeGame(IEventArg arg) {
    HF.AD.HideBanner();
  }

  private void OnNewGame(IEventArg arg) {
    ShowInterstitial();
  }

  private void OnGameVictory(IEventArg arg) {
  }

  private void OnGameFail(IEventArg arg) {
  }

  private void OnQuitGame(IEventArg arg) {
    // Unlike ShowInterstitial, this calls the ad service without first checking IsInstitialLoaded.
    HF.AD.ShowIntestitial();  // show ads
  }

  private IEnumerator ShowBannerAd() {
    // Waits half a second before raising ShowBottomAd; the banner itself then appears only in
    // portrait.
    yield return new WaitForSeconds(0.5f);
    HF.GE.RaiseEvent("ShowBottomAd", null);  // move bottom
    if (Screen.width < Screen.height) {
      ShowBanner();
    }
  }

  private void OnGamePaused(IEventArg arg) {
    if (Screen.width < Screen.height) {
      ShowBanner();
    }
  }

  /// <summary>
  /// When no banner is loaded this only requests a load, so the banner stays hidden until a later
  /// call finds it loaded.
  /// </summary>
  private void ShowBanner() {
    if (HF.AD.IsBannerLoaded) {
      HF.AD.ShowBanner();
    } else {
      HF.AD.LoadBanner();
    }
  }

  private void ShowInterstitial() {
    if (HF.AD.IsInstitialLoaded) {
      HF.AD.ShowIntestitial();
    } else {
      HF.AD.LoadInstitial();
    }
  }

  private void OnResizeUI(IEventArg arg) {
    if (Screen.width > Screen.height) {
      HF.AD.HideBanner();
    }
  }
}
