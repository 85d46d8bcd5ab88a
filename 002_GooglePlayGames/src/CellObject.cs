/*
 * A clickable board cell drawn with an icon Image over a background Image. Clicks go out as the
 * "OnCellClicked" event, with the cell as sender, only while the cell is visible and its button is
 * interactable. Locking is stored in the Button's interactable flag, and MarkSelected locks the
 * cell and swaps its background to the theme's disabled sprite. Hide can shrink the cell with
 * LeanTween before turning off both images, and MakeRemind plays or pauses a DOTween animation as
 * a hint. SetTheme must run before MarkSelected, since both read the stored theme.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(CellMoving))]
public class CellObject : MonoBehaviour {
    public Image icon;
    public Image bg;
    public Coord Coordinate { get; set; }
    public bool IsHidden { get; private set; }
    private Button _buttonEvent;
    private RectTransform _rectTrans;
    private CellMoving _moving;
    private CellTheme _theme;

    private DG.Tweening.DOTweenAnimation _animation;

    /// <summary>
    /// The Button, RectTransform and DOTweenAnimation are fetched from this same object, and the
    /// click listener is added once per instance.
    /// </summary>
    void Awake () {
        _buttonEvent = GetComponent<Button>();
        _rectTrans = GetComponent<RectTransform>();
        _animation = GetComponent<DG.Tweening.DOTweenAnimation>();
        _buttonEvent.onClick.AddListener(OnCellObjectClicked);
    }

    void Start () {
        IsHidden = false;
    }

    public RectTransform RectTran { get { return _rectTrans; } }

    public CellMoving Moving {
        get {
            if (null == _moving) {
                _moving = GetComponent<CellMoving>();
            }
            return _moving;
        }
    }

    public void SetTheme (CellTheme theme) {
        _theme = theme;
        bg.sprite = _theme.bg;
    }

    public void Show (Sprite iconSprite) {
        icon.sprite = iconSprite;
        Show();
    }

    public void Show () {
        icon.enabled = true;
        bg.enabled = true;
        IsHidden = false;
    }

    /// <summary>
    /// With animation, delayTime is the length of the shrink to 0.1 scale, and IsHidden turns true
    /// only when the tween completes, so clicks still pass during the shrink; scale is reset to one
    /// so a later Show draws at full size.
    /// </summary>
    public void Hide (bool useAnimation = false, float delayTime = 0) {
        if (useAnimation) {
            LeanTween.scale(gameObject, new Vector3(0.1f, 0.1f, 1.0f), delayTime).setEase(LeanTweenType.linear).setOnComplete(() => {
                icon.enabled = false;
                bg.enabled = false;
                this.gameObject.transform.localScale = Vector3.one;
                IsHidden = true;
            });
        } else {
            icon.enabled = false;
            bg.enabled = false;
            IsHidden = true;
        }
    }

    public bool IsLocked {
        get {
            return !_buttonEvent.interactable;
        }
        set {
            _buttonEvent.interactable = !value;
        }
    }

    void OnCellObjectClicked () {
        if (!IsHidden && !IsLocked) {
            HF.GE.RaiseEvent("OnCellClicked", this);
        }
    }

    /// <summary>
    /// Selecting locks the button, so further clicks on this cell raise no event until it is
    /// unselected; any running hint is stopped in both cases.
    /// </summary>
    public void MarkSelected (bool isSelected) {
        IsLocked = isSelected;
        if (IsLocked) {
            bg.sprite = _theme.buttonSpriteState.disabledSprite;
        } else {
            bg.sprite = _theme.bg;
        }
        MakeRemind(false);
    }

    /// <summary>
    /// Pausing also restores scale one, because the tween can stop part way; the hint only plays
    /// while the object is active.
    /// </summary>
    public void MakeRemind (bool isReminding) {
        if (gameObject.activeSelf && isReminding) {
            _animation.DOPlay();
        } else {
            _animation.DOPause();
            this.transform.localScale = Vector3.one;
        }
    }

    private IEnumerator Remind (bool isReminding) {
        yield return null;
        transform.localScale = isReminding ? new Vector3(0.8f, 0.8f, 1f) : Vector3.one;
    }
}
