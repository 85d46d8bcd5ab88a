using UnityEngine;

/// <summary>
/// Loads the config into GameData and sets up the ad service, once every Awake has run.
/// </summary>
public class GameLoader : MonoBehaviour {
    public DefautActiveAd activeAd = DefautActiveAd.Admob;

    void Start () {
        HF.GE.RaiseEvent("StartLoadConfig", this);
        GameData.LevelConfig = Resources.Load<LevelConfig>("LevelConfig");
        GameData.SpriteAsset = Resources.Load<SpriteAsset>("SpriteAsset");
        HF.GE.RaiseEvent("DidLoadedConfig", this);
        GameData.GameSetting = GetComponent<GameSetting>();
        HF.GE.RaiseEvent("DidInitedConfig", this);
        string adName = activeAd.ToString();
        HF.AD.AttachAndActive(adName, new AdNetwork(adName));
        HF.GE.RaiseEvent("DidConfigAd", this);
    }
}
