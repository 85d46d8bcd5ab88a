/*
 * Runs the startup screen. It stays disabled until the "DidConfigAd" event arrives, then loads
 * banner and interstitial ads. Update moves to the next scene once waitTime runs out or as soon as
 * the interstitial has loaded, showing the ad first, and _isLoadNextScene keeps the load from
 * starting twice. A second coroutine shows the banner once it has loaded, and only in portrait.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class StartupScene : MonoBehaviour {
    public float waitTime = 3;
    public int nextSceneIndex = 1;

    private bool _isLoadNextScene;
    void Awake () {
        HF.GE.AttachEvent("DidConfigAd", OnDidAdConfig);
        HF.GE.AttachEvent("DidInitedConfig", OnDidInitedConfig);
        this.enabled = false;
    }

    void OnDidAdConfig (IEventArg arg) {
        this.enabled = true;
        HF.AD.LoadBanner();
        HF.AD.LoadInstitial();
        StartCoroutine("WaitToShowBanner");
    }

    void OnDidInitedConfig (IEventArg arg) {
        HF.GC.Find<GameSetting>().ChangeCurrentDataToLastChange();
    }

    // Update is called once per frame
    void Update () {
        if (_isLoadNextScene) {
            return;
        }

        // waitTime counts down only from a positive value, so the default 3 loads the next scene
        // after about three seconds whether or not the ad has arrived.
        if (waitTime > 0) {
            waitTime -= Time.deltaTime;
            if (waitTime <= 0) {
                StartCoroutine(LoadNextScene());
                return;
            }
        }

        if (HF.AD.IsInstitialLoaded) {
            StartCoroutine(LoadNextScene());
        }
    }

    private IEnumerator LoadNextScene () {
        _isLoadNextScene = true;
        yield return null;
        HF.AD.ShowIntestitial();
        yield return null;
        AsyncOperation async = SceneManager.LoadSceneAsync(nextSceneIndex);
        async.allowSceneActivation = true;
        yield return async;
        StopCoroutine("WaitToShowBanner");
    }

    private IEnumerator WaitToShowBanner () {
        yield return null;
        while (!HF.AD.IsBannerLoaded) {
            yield return null;
        }
        if (Screen.width < Screen.height) {
            HF.AD.ShowBanner();
        }
    }
}
