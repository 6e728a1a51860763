/*
 * Builds a paged grid of item cells on top of PageList. The constructor creates row*column cell
 * objects under _selfTransform, adds a page counter and left and right arrows, and registers all
 * of their colliders. InitForgeSellList fills the cells from the start of the array. After that,
 * ScrollList repaints every cell from the slice of data for _currentPage, and UpdateList swaps in
 * a new array, recomputes the page count and repaints. Cell renderers are kept in _listItems, so
 * repaints reuse them instead of creating new objects. Entries must be GridListItem or null,
 * because ScrollList casts each one.
 */
using UnityEngine;
using EasyMotion2D;

public class ForgeSellList : PageList
{
    private int _row;
    private int _column;
    private BitmapFontTextRenderer _pageTextRenderer;

    /// <summary>
    /// The count given to PageList is one slot per cell plus two: cell colliders fill indices 0 to
    /// row*column-1, and the two arrow colliders are written to the last two slots of
    /// _boxColliders.
    /// </summary>
    public ForgeSellList(GridListItem[] dataArray, Rect rect, int row, int column, Transform parent) : base(row * column + 2, rect, false, parent)
    {
        InitForgeSellList(dataArray, rect, row, column);
    }

    /// <summary>
    /// Clears and drops the page text renderer before the base release; nulling the field makes a
    /// second call skip the clear.
    /// </summary>
    public void ReleaseSelf()
    {
        if (_pageTextRenderer != null)
        {
            _pageTextRenderer.Clear();
            _pageTextRenderer = null;
        }

        base.ReleaseSelf();
    }

    /// <summary>
    /// Equal to row*column, set during initialisation.
    /// </summary>
    public int GetMaxItemInAPage()
    {
        return _numberOfMaxShownItem;
    }

    private void InitForgeSellList(GridListItem[] dataArray, Rect rect, int row, int column)
    {        
        _row = row;
        _column = column;
        _dataArray = dataArray;
        // Page count is entries divided by cells per page, rounded up. For example, 10 entries on
        // a 4x2 grid give 10/8 = 1, and since 8 < 10 it becomes 2. An empty array leaves it at 0.
        _totalPage = dataArray.Length / (_column * _row);
        if (_totalPage * (_column * _row) < dataArray.Length)
        {
            _totalPage++;
        }
        _numberOfMaxShownItem = _row * _column;
        
        float baseX = rect.x + (rect.width/2);
        float elementX = 64;
        float columGap = 32;
        float rowGap = 24;
        // Centres the grid horizontally on the rect, using _row as the horizontal count to match j
        // % _row below: with _row = 4, startX = baseX - 64*1.5 - 32*1.5 = baseX - 144.
        float startX = baseX - ((elementX)*((_row -1)*0.5f)) - ((columGap)*((_row-1.0f)*0.5f));
        // The first line of cells sits 40 units below the rect's top edge (y + height).
        float startY = rect.y + rect.height - 40;
        
        _listItems = new GridItemComponent[_numberOfMaxShownItem];

        SpriteAsset spriteAsset = (SpriteAsset)Resources.Load("SpriteAssets/BD_Inner_Assets", typeof(SpriteAsset));
        SpriteGroup[] spriteGroups = spriteAsset.spriteGroups;
        Sprite[] spriteArray = spriteGroups[(int)SpriteNameIndexOf.BD_IG].frames;

        Sprite noSelectItemSprite = spriteArray[(int)SpriteNameIndexOf.BD_IG_Item];
        Sprite frameSprite = spriteArray[43];
        Sprite mainSelectSprite = spriteArray[48];
        
        for(int j = 0; j < _numberOfMaxShownItem; j++) {
            // Each cell is a fresh instance of the BaseListElement prefab, which must hold
            // MainImage, MainFrame and MainSelect children with SpriteRenderers, plus a
            // BoxCollider on its root.
            GameObject newObject = (GameObject)GameObject.Instantiate( (GameObject)Resources.Load("Prefab/Prototype/BaseListElement", typeof( GameObject )));
            newObject.name = j.ToString();
            newObject.tag = "Dropable";
            Transform currentTransform = newObject.transform;
            currentTransform.parent = _selfTransform;
            
            Vector3 baseVec = currentTransform.position;
            // j % _row picks the horizontal slot and (j / _row) % _column the vertical one, spaced
            // 96 across and 88 down. For example, with _row = 4, j = 5 lands at startX + 96 and
            // startY - 88.
            baseVec.x = startX + (elementX + columGap) * (j % _row);
            baseVec.y = startY - ((elementX + rowGap) * ((j / _row) % _column));
            currentTransform.localPosition = baseVec;

            SpriteRenderer MainImageRenderer = currentTransform.Find("MainImage").GetComponent<SpriteRenderer>();
            SpriteRenderer MainFrameRenderer = currentTransform.Find("MainFrame").GetComponent<SpriteRenderer>();
            SpriteRenderer MainSelectRenderer = currentTransform.Find("MainSelect").GetComponent<SpriteRenderer>();

            // Clearing first replaces whatever sprite the prefab carried.
            MainImageRenderer.Clear();
            MainFrameRenderer.Clear();
            MainSelectRenderer.Clear();
            
            // Indexes with j directly, so the first fill shows the first page; positions past the
            // data and null entries get the placeholder sprite.
            if (j < _dataArray.Length && _dataArray[j] != null) {
                MainImageRenderer.AttachSprite(_dataArray[j].sprite);
            } else {
                MainImageRenderer.AttachSprite(noSelectItemSprite);
            }

            // Every cell, even an empty one, gets the select and frame sprites; ScrollList later
            // hides the select renderer but leaves this sprite attached.
            MainSelectRenderer.AttachSprite(mainSelectSprite);
            MainFrameRenderer.AttachSprite(frameSprite);

            // A cell's renderers are layered as select 36, frame 37, image 38.
            MainFrameRenderer.depth = 37;
            MainImageRenderer.depth = 38;
            MainSelectRenderer.depth = 36;
            MainImageRenderer.anchor = SpriteRendererAnchor.MiddleCenter;

            // No blind renderer is passed, so the blind branches in ScrollList never run for this
            // list.
            _listItems[j] = new GridItemComponent(currentTransform, MainImageRenderer, MainFrameRenderer, MainSelectRenderer, null);

            AddImage(MainImageRenderer);
            AddImage(MainFrameRenderer);
            AddImage(MainSelectRenderer);

            // Cell j's collider goes to slot j, leaving the last two slots for the arrows.
            _boxColliders[j] = currentTransform.GetComponent<BoxCollider>();
        }

        float arrowTouchWidth = 54;
        float arrowTouchHeight = 32;

        float arrowPositionX = 104;
        float arrowPositionY = 36;

        // The counter and both arrows share one height; the arrows sit 104 units left and right of
        // the grid's centre.
        Vector3 pageTextVec = new Vector3(baseX, arrowPositionY, 0);
        Vector3 moveLeftVec = new Vector3(baseX - arrowPositionX, arrowPositionY, 0);
        Vector3 moveRightVec = new Vector3(baseX + arrowPositionX, arrowPositionY, 0);

        // One-based page over total, e.g. "1/2" on the first of two pages.
        string countString = (_currentPage + 1) + "/" + _totalPage;
        CRText pageText = new CRText(true, pageTextVec, countString, "NanumMyungjo", 30, Color.white, (int)SpriteNameIndexOf.BD_Inner_Count, SpriteRendererAnchor.MiddleCenter, _selfTransform);
        _pageTextRenderer = pageText.render;
        AddImage(_pageTextRenderer);

        CRSprite pageSprite = new CRSprite(pageTextVec, UISettingValues.BDPageBg, "PageBG", _selfTransform);
        AddImage(pageSprite.render);
        
        CRSprite moveLeftNormal = new CRSprite(moveLeftVec, UISettingValues.BDArrowWideNormal, "ArrowToLeft", _selfTransform);
        AddImage(moveLeftNormal.render);

        CRSprite moveLeftSelect = new CRSprite(moveLeftVec, UISettingValues.BDArrowWideSelect, "ArrowToLeftSelect", _selfTransform);
        // Each arrow's select variant overlaps its normal sprite at the same spot and starts
        // hidden.
        AddImage( _arrowLeftRenderer = moveLeftSelect.render);
        _arrowLeftRenderer.visible = false;

        CRSprite moveRightNormal = new CRSprite(moveRightVec, UISettingValues.BDArrowWideNormal, "ArrowToRight", _selfTransform);
        AddImage(moveRightNormal.render);

        CRSprite moveRightSelect = new CRSprite(moveRightVec, UISettingValues.BDArrowWideSelect, "ArrowToRightSelect", _selfTransform);
        AddImage(_arrowRightRenderer = moveRightSelect.render);
        _arrowRightRenderer.visible = false;

        _arrowLeftTransform = moveLeftNormal.selfTransform;
        _arrowRightTransform = moveRightNormal.selfTransform;
        // Copies the right arrow's scale and sets x to -1, mirroring both right-arrow sprites
        // while y and z keep their values.
        Vector3 reverseScale = moveRightNormal.selfTransform.localScale;
        reverseScale.x = -1;
        _arrowRightTransform.localScale = reverseScale;
        moveRightSelect.selfTransform.localScale = reverseScale;

        // Only the normal arrow objects get colliders, sized to twice the touch constants, 108 by
        // 64.
        _arrowLeftTransform.gameObject.AddComponent ( typeof(BoxCollider ) );
        BoxCollider arrowLeftCollider = _arrowLeftTransform.GetComponent<BoxCollider>();
        arrowLeftCollider.size = new Vector3(arrowTouchWidth*2, arrowTouchHeight*2, 0);

        _arrowRightTransform.gameObject.AddComponent ( typeof(BoxCollider ) );
        BoxCollider arrowRightCollider = _arrowRightTransform.GetComponent<BoxCollider>();
        arrowRightCollider.size = new Vector3(arrowTouchWidth*2, arrowTouchHeight*2, 0);

        int maxCollider = _boxColliders.Length;
        // The left arrow's collider takes the final slot, and the right arrow's the one before it.
        _boxColliders[maxCollider - 1] = arrowLeftCollider;
        _boxColliders[maxCollider - 2] = arrowRightCollider;
    }

    /// <summary>
    /// Refreshes the counter text and repaints every cell from the page's slice of _dataArray.
    /// </summary>
    protected override void ScrollList()
    {
        string countString = (_currentPage + 1) + "/" + _totalPage;
        _pageTextRenderer.text = countString;
        
        int maxItem = _row * _column;
        // With 8 cells per page, page index 1 starts at entry 8 and covers entries 8 to 15.
        int startCount = _currentPage * maxItem;

        // The sprite asset is loaded on every call just to fetch the placeholder.
        SpriteAsset spriteAsset = (SpriteAsset)Resources.Load("SpriteAssets/BD_Inner_Assets", typeof(SpriteAsset));
        SpriteGroup[] spriteGroups = spriteAsset.spriteGroups;
        Sprite[] spriteArray = spriteGroups[(int)SpriteNameIndexOf.BD_IG].frames;
        Sprite noSelectItemSprite = spriteArray[(int)SpriteNameIndexOf.BD_IG_Item];

        for (int j = 0; j < maxItem; j++) {
            GridItemComponent listElement = (GridItemComponent)_listItems[j];
            // Only the main image is cleared and reattached; the frame and select sprites stay as
            // set at initialisation.
            listElement.mainImageRenderer.Clear();

            if ( startCount + j < _dataArray.Length ) {
                // The cast throws if an entry is not a GridListItem.
                GridListItem data = (GridListItem)_dataArray[startCount + j];
                if (data != null) {
                    listElement.mainImageRenderer.AttachSprite(data.sprite);

                    if (listElement.blindRenderer != null) {
                        if (data.toneDown == true) {
                            listElement.blindRenderer.visible = true;
                        } else {
                            listElement.blindRenderer.visible = false;
                        }
                    }
                } else {
                    listElement.mainImageRenderer.AttachSprite(noSelectItemSprite);

                    if (listElement.blindRenderer != null) {
                        listElement.blindRenderer.visible = false;
                    }
                }
                
                // The selection highlight is hidden on every cell after each repaint.
                listElement.mainSelectRenderer.visible = false;
            } else	{
                listElement.mainImageRenderer.AttachSprite(noSelectItemSprite);
                
                listElement.mainSelectRenderer.visible = false;

                if (listElement.blindRenderer != null) {
                    listElement.blindRenderer.visible = false;
                }
            }
        }
    }

    /// <summary>
    /// Replaces the data without rebuilding any cells, recomputes the page count as at
    /// initialisation, then repaints. _currentPage is not changed here, so if it now lies past the
    /// data, every cell gets the placeholder.
    /// </summary>
    public override void UpdateList(CRListItemData[] dataArray)
    {
        _dataArray = dataArray;
        _totalPage = dataArray.Length / (_column * _row);
        if (_totalPage * (_column * _row) < dataArray.Length)
        {
            _totalPage++;
        }
        ScrollList();
    }

    /// <summary>
    /// Cell record adding an optional blind renderer to CRListElement; the getter returns null when
    /// none was given.
    /// </summary>
    protected class GridItemComponent : CRListElement
    {
        private SpriteRenderer _blindRenderer;

        public GridItemComponent(Transform selfTransform, SpriteRenderer mainImageRenderer,
            SpriteRenderer mainFrameRenderer, SpriteRenderer mainSelectRenderer, SpriteRenderer blindRenderer) :
            base(selfTransform, mainImageRenderer, mainFrameRenderer, mainSelectRenderer)
        {
            _blindRenderer = blindRenderer;
        }

        public SpriteRenderer blindRenderer
        {
            get
            {
                return _blindRenderer;
            }
        }
    }
}
