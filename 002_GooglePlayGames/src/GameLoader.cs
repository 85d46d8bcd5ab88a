using System.Collections;
using UnityEngine;

/// <summary>
/// Loads the config into GameData and sets up the ad service, a frame after the scene starts, so
/// every Awake and Start has run (RandomChar finds its Image in Start).
/// </summary>
public class GameLoader : MonoBehaviour {
    public DefautActiveAd activeAd = DefautActiveAd.Admob;

    IEnumerator Start () {
        yield return null;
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
