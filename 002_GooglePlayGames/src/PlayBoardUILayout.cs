/*
 * Sizes and centres the play grid so square cells fit between the top UI and a bottom strip kept
 * for an ad. Layout is recalculated when a game starts, when a bottom ad is shown, and when the
 * screen size changes. A screen size change goes through a coroutine that hides the grid, waits
 * 0.1 s, recomputes the layout and then shows the grid again. The resulting cell size is written
 * to the shared GridData instance, and DidReizeUILayout is raised afterwards.
 */
using System.Collections;
using UnityEngine;


public class PlayBoardUILayout : MonoBehaviour
{
    /// <summary>
    /// Shared grid state; CalculateUIOffset writes cellSize into it.
    /// </summary>
    GridData _grid = GridData.Instance;
        
    /// <summary>
    /// Set by the ShowBottomAd event and never cleared here, so every later layout keeps the ad
    /// space.
    /// </summary>
    bool _haveBottomAd = false;
    public float minLeftSpace;
    public float minRightSpace;
    public GridLayout gridLayout = null;
    /// <summary>
    /// Screen size of the last layout; Update compares it with the current screen each frame.
    /// </summary>
    Vector2 _screenSize = Vector2.zero;
    public float spacePadding = 10;
    Level _level = null;
    public float bottomSpaceWithAd = 50;
    public float bottomSpaceWithoutAd = 2;

    /// <summary>
    /// The pending resize coroutine, kept so that a newer screen change can stop it before starting
    /// another.
    /// </summary>
    IEnumerator _resizeCell = null;

    Canvas _canvas = null;
    public Canvas CanvasUIBoard
    {
        get
        {
            if (null == _canvas)
            {
                // Looked up on first use and cached after that.
                _canvas = transform.root.GetComponentInParent<Canvas>();
            }
            return _canvas;
        }
    }

    RectTransform _gridContainer = null;
    public RectTransform GridContainer
    {
        get
        {
            if (null == _gridContainer)
            {
                // Looked up from gridLayout on first use and cached after that.
                _gridContainer = gridLayout.gridCenter.GetComponent<RectTransform>();
            }
            return _gridContainer;
        }
    }

    void Awake()
    {
        HF.GC.Attach(this);
        HF.GE.AttachEvent("StartRandomGame", OnRecalculateOffset);
        HF.GE.AttachEvent("StartGame", OnRecalculateOffset);

        HF.GE.AttachEvent("ShowBottomAd", OnShowBottomAd);

        // Only creates the coroutine; it is started in Update, and only after a screen size
        // change.
        _resizeCell = RecaculateUI();
    }

    void Start()
    {
        // Records the starting size, so Update does not treat the first frame as a resize.
        _screenSize = new Vector2(Screen.width, Screen.height);
    }

    void OnRecalculateOffset(IEventArg arg)
    {
        CalculateUIOffset();
    }

    void OnShowBottomAd(IEventArg arg)
    {
        _haveBottomAd = true;
        CalculateUIOffset();
    }

    void CalculateUIOffset()
    {
        _screenSize = new Vector2(Screen.width, Screen.height);
        _level = GameData.LevelConfig.CurrentLevel;

        if (_haveBottomAd)
        {
            // The ad height is doubled and divided by the canvas scale factor: with
            // bottomSpaceWithAd 50 this gives 100 at scale 1 and 50 at scale 2.
            gridLayout.bootomAd.sizeDelta = new Vector2(0, 2 * bottomSpaceWithAd / CanvasUIBoard.scaleFactor);
        }
        else
        {
            // Without an ad, a fixed strip is kept that does not depend on the canvas scale.
            gridLayout.bootomAd.sizeDelta = new Vector2(0, bottomSpaceWithoutAd);
        }

        var topSize = gridLayout.topUI.sizeDelta.y;
        var bottomSize = gridLayout.bootomAd.sizeDelta.y;

        // Insets the grid by the side minimums plus padding, above the bottom strip and below the
        // top UI; offsetMax is negative because it is measured inward from the top right corner.
        GridContainer.offsetMin = new Vector2(minLeftSpace + spacePadding, bottomSize + spacePadding);
        GridContainer.offsetMax = new Vector2(-minRightSpace - spacePadding, -topSize - spacePadding);

        // The rect size now reflects the offsets just set, which is the space left for the grid.
        var sizes = GridContainer.rect.size;
        int cellSize = 0;

        // In landscape, columns run across the width and rows down the height; the else branch
        // swaps the two.
        if (Screen.width > Screen.height)
        {
            int width = Mathf.FloorToInt(sizes.x / _level.columns);
            int height = Mathf.FloorToInt(sizes.y / _level.rows);
            // Cells are square, so the smaller fit wins: 800 by 600 with 10 columns and 8 rows
            // gives 80 and 75, so cellSize is 75.
            cellSize = width > height ? height : width;

            _grid.cellSize = new Vector2(cellSize, cellSize);



            Vector2 min = GridContainer.offsetMin;
            Vector2 max = GridContainer.offsetMax;

            // Leftover space after the cells; half goes to each side to centre the grid. In the
            // example, w is 800 - 750 = 50 and h is 0, so the left and right edges each move in by
            // 25.
            float w = sizes.x - (_grid.cellSize.x * _level.columns);
            float h = sizes.y - (_grid.cellSize.y * _level.rows);

            max -= new Vector2(w / 2, h / 2);
            min += new Vector2(w / 2, h / 2);

            GridContainer.offsetMax = max;
            GridContainer.offsetMin = min;
        }
        else
        {
            // Portrait version of the branch above: rows divide the width and columns divide the
            // height.
            int width = Mathf.FloorToInt(sizes.x / _level.rows);
            int height = Mathf.FloorToInt(sizes.y / _level.columns);
            cellSize = width > height ? height : width;

            _grid.cellSize = new Vector2(cellSize, cellSize);

            Vector2 min = GridContainer.offsetMin;
            Vector2 max = GridContainer.offsetMax;

            float w = sizes.x - (_grid.cellSize.x * _level.rows);
            float h = sizes.y - (_grid.cellSize.y * _level.columns);

            max -= new Vector2(w / 2, h / 2);
            min += new Vector2(w / 2, h / 2);

            GridContainer.offsetMax = max;
            GridContainer.offsetMin = min;
        }

        // Raised after cellSize has been updated, so listeners read the new value.
        HF.GE.RaiseEvent("DidReizeUILayout", this);
    }

    void Update()
    {
        // Any change in width or height starts a new layout.
        if (_screenSize.x != Screen.width || _screenSize.y != Screen.height)
        {
            _screenSize = new Vector2(Screen.width, Screen.height);

            if(null != _resizeCell)
            {
                // Stops a layout that is still waiting, so only the latest screen size is applied.
                StopCoroutine(_resizeCell);
            }

            _resizeCell = RecaculateUI();
            StartCoroutine(_resizeCell);
        }
    }

    IEnumerator RecaculateUI()
    {
        // The grid stays hidden during the wait and is shown again only after CalculateUIOffset
        // has applied the new size.
        GridContainer.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.1f);

        CalculateUIOffset();
        
        GridContainer.gameObject.SetActive(true);
    }
}
