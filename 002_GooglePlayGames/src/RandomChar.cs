/*
 * Shows a randomly chosen sprite from GameData.SpriteAsset on the attached Image, and swaps it
 * every _delayTime seconds of level time. The list is taken in Start if the asset is already
 * loaded, or later when DidInitedConfig arrives.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class RandomChar : MonoBehaviour
{
    Image _char = null;

    List<Sprite> _listSprite = null;

    [SerializeField]
    float _delayTime = 30;
    float _timeRandom = 0;
    void Awake()
    {
        HF.GE.AttachEvent("DidInitedConfig", OnDidInitedConfig);
        
    }

    void Start()
    {
        _char = GetComponent<Image>();

        if(null != GameData.SpriteAsset)
        {
            _listSprite = GameData.SpriteAsset.listSprites;
            ShowRandomChar();
        }
    }

    void OnDidInitedConfig(IEventArg arg)
    {
        _listSprite = GameData.SpriteAsset.listSprites;
        ShowRandomChar();
    }

    void Update()
    {
        // _timeRandom starts at 0, so with the default delay the first swap is due 30 s after the
        // level loads.
        if(Time.timeSinceLevelLoad >= (_timeRandom + _delayTime))
        {
            ShowRandomChar();
            _timeRandom = Time.timeSinceLevelLoad;
        }
    }

    void ShowRandomChar()
    {
        // The integer Random.Range excludes its upper bound, so the index is always below Count.
        _char.sprite = _listSprite[UnityEngine.Random.Range(0, _listSprite.Count)];
    }
}
