/*
 * Registers itself with HF.GC and changes the loading text as each of the config and ad events
 * arrives.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StartupSceneUI : MonoBehaviour {
    public Text loadingTextObj;
    void Awake () {
        HF.GC.Attach<StartupSceneUI>(this);
        HF.GE.AttachEvent("StartLoadConfig", OnStartLoadConfig);
        HF.GE.AttachEvent("DidLoadedConfig", OnConfigLoaded);
        HF.GE.AttachEvent("DidConfigAd", OnDidConfigAd);
    }

    void OnStartLoadConfig (IEventArg arg) {
        loadingTextObj.text = "Load config...";
    }

    void OnConfigLoaded (IEventArg arg) {
        loadingTextObj.text = "Config done...";
    }

    void OnDidConfigAd (IEventArg arg) {
        loadingTextObj.text = "Load game...";
    }
}
