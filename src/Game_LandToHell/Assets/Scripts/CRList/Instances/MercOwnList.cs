/*
 * Builds and drives a paged list of owned mercenaries on top of LinearList. The constructor
 * instantiates one prefab per visible slot, wires its child renderers into a MercenaryListElement,
 * gives them fixed sprites, a font and depths, and registers them with the base list. UpdateList
 * stores new data, computes the page count and calls ScrollList, which maps the current page onto
 * the fixed slots and fills or hides each one. Null or empty data goes to ClearList instead. The
 * data array must really be a MercenaryListData[] and the slot array a MercenaryListElement[],
 * because both are cast back to those types.
 */
using UnityEngine;
using EasyMotion2D;

public class MercOwnList : LinearList
{
    /// <summary>
    /// Slot view: the base keeps the transform, portrait, frame and selection renderers, and this
    /// class adds the name, underline, level/class line and the attack and defence icon and value
    /// renderers. ScrollList and ClearList write to them through the read-only properties.
    /// </summary>
    protected class MercenaryListElement : CRListElement   //for prototype
    {
        private BitmapFontTextRenderer _nameTextRenderer;
        private SpriteRenderer _underLineRenderer;
        private BitmapFontTextRenderer _levelClassTextRenderer;
        private SpriteRenderer _AtkIconRenderer;
        private BitmapFontTextRenderer _AtkTextRenderer;
        private SpriteRenderer _DefIconRenderer;
        private BitmapFontTextRenderer _DefTextRenderer;

        public MercenaryListElement(Transform selfTransform, SpriteRenderer mainImage, SpriteRenderer mainFrame,
            SpriteRenderer mainSelect, BitmapFontTextRenderer name, SpriteRenderer line, BitmapFontTextRenderer levelClass,
            SpriteRenderer atkIcon, BitmapFontTextRenderer atkText, SpriteRenderer defIcon, BitmapFontTextRenderer defText)
            : base(selfTransform, mainImage, mainFrame, mainSelect)
        {
            _nameTextRenderer = name;
            _underLineRenderer = line;
            _levelClassTextRenderer = levelClass;
            _AtkIconRenderer = atkIcon;
            _AtkTextRenderer = atkText;
            _DefIconRenderer = defIcon;
            _DefTextRenderer = defText;
        }

        /// <summary>
        /// Clears and drops each extra renderer before the base cleanup; the null checks let a
        /// second call skip fields already released.
        /// </summary>
        public void ReleaseSelf()
        {
            if (_nameTextRenderer != null)
            {
                _nameTextRenderer.Clear();
                _nameTextRenderer = null;
            }

            if (_underLineRenderer != null)
            {
                _underLineRenderer.Clear();
                _underLineRenderer = null;
            }

            if (_levelClassTextRenderer != null)
            {
                _levelClassTextRenderer.Clear();
                _levelClassTextRenderer = null;
            }

            if (_AtkIconRenderer != null)
            {
                _AtkIconRenderer.Clear();
                _AtkIconRenderer = null;
            }

            if (_AtkTextRenderer != null)
            {
                _AtkTextRenderer.Clear();
                _AtkTextRenderer = null;
            }

            if (_DefIconRenderer != null)
            {
                _DefIconRenderer.Clear();
                _DefIconRenderer = null;
            }

            if (_DefTextRenderer != null)
            {
                _DefTextRenderer.Clear();
                _DefTextRenderer = null;
            }
            base.ReleaseSelf();
        }

        public BitmapFontTextRenderer nameTextRenderer
        {
            get { return _nameTextRenderer; }
        }

        public SpriteRenderer underLineRenderer
        {
            get { return _underLineRenderer; }
        }

        public BitmapFontTextRenderer levelClassTextRenderer
        {
            get { return _levelClassTextRenderer; }
        }

        public SpriteRenderer AtkIconRenderer
        {
            get { return _AtkIconRenderer; }
        }

        public BitmapFontTextRenderer AtkTextRenderer
        {
            get { return _AtkTextRenderer; }
        }

        public SpriteRenderer DefIconRenderer
        {
            get { return _DefIconRenderer; }
        }

        public BitmapFontTextRenderer DefTextRenderer
        {
            get { return _DefTextRenderer; }
        }
    }

    /// <summary>
    /// Builds every slot up front, so the number of prefab instances is fixed at
    /// _numberOfMaxShownItem and later data changes only rewrite these slots.
    /// </summary>
    public MercOwnList(CRListItemData[] dataArray, Rect rect, int row, Transform parent) :
        base(dataArray, rect, row, true, parent)
    {
        _selfTransform.name = "MercOwnList";
        float height = 64.0f;
        float addHeight = 24.0f;
        // Slots are laid out downward from the top edge of rect.
        float y = rect.y + rect.height;
        
        string prefabPath = "Prefab/Prototype/MercenaryListElement";
        _listItems = new MercenaryListElement[_numberOfMaxShownItem];
        MercenaryListData[] data = (MercenaryListData[])_dataArray;
        for (int i = 0; i < _numberOfMaxShownItem; ++i)
        {
            GameObject obj = (GameObject)Object.Instantiate((GameObject)Resources.Load(prefabPath, typeof(GameObject)));
            obj.name = "LinearListItem_" + i;
            obj.tag = "Dropable";
            Transform objTransform = obj.transform;
            objTransform.parent = _selfTransform;
            Vector3 objPosition = objTransform.position;
            objPosition.x = 20.0f;
            // Each row takes 64 + 24 = 88 units, and the offset restarts every _row slots: with
            // _row 3, slot 2 sits 176 below the top and slot 3 is back at the top.
            objPosition.y = y - ((height + addHeight) * (i % _row));
            // Only x and y are set; z comes from the instance's world position read above, and the
            // result is applied as a local position under the list.
            objTransform.localPosition = objPosition;

            // Transform.Find returns null for a missing child, so the prefab must contain every
            // named child below or GetComponent throws.
            SpriteRenderer mainImageRenderer =
                objTransform.Find("MainImage").GetComponent<SpriteRenderer>();
            SpriteRenderer mainFrameRenderer =
                objTransform.Find("MainFrame").GetComponent<SpriteRenderer>();
            SpriteRenderer mainSelectRenderer =
                objTransform.Find("MainSelect").GetComponent<SpriteRenderer>();
            BitmapFontTextRenderer nameTextRenderer =
                objTransform.Find("Name").GetComponent<BitmapFontTextRenderer>();
            SpriteRenderer underLineRenderer =
                objTransform.Find("UnderLine").GetComponent<SpriteRenderer>();
            BitmapFontTextRenderer levelClassTextRenderer =
                objTransform.Find("LevelClass").GetComponent<BitmapFontTextRenderer>();

            SpriteRenderer AtkIconRenderer =
                objTransform.Find("AtkIcon").GetComponent<SpriteRenderer>();
            BitmapFontTextRenderer AtkTextRenderer =
                objTransform.Find("AtkPower").GetComponent<BitmapFontTextRenderer>();
            SpriteRenderer DefIconRenderer =
                objTransform.Find("DefIcon").GetComponent<SpriteRenderer>();
            BitmapFontTextRenderer DefTextRenderer =
                objTransform.Find("DefPower").GetComponent<BitmapFontTextRenderer>();

            // The atlas is loaded again on each loop pass, and the fixed slot graphics are taken
            // from one of its sprite groups by fixed indices.
            SpriteAsset atlas = (SpriteAsset)Resources.Load("SpriteAssets/BD_Inner_Assets", typeof(SpriteAsset));
            SpriteGroup[] spriteGroups = atlas.spriteGroups;
            Sprite[] sprites = spriteGroups[6].frames;

            // All four text renderers share the language font held by GameManager.
            AtkTextRenderer.font = GameManager.instance.LanguageFont;
            DefTextRenderer.font = GameManager.instance.LanguageFont;
            levelClassTextRenderer.font = GameManager.instance.LanguageFont;
            nameTextRenderer.font = GameManager.instance.LanguageFont;

            mainImageRenderer.anchor = SpriteRendererAnchor.LowerCenter;
            mainImageRenderer.depth = 38;
            // The portrait starts empty; ScrollList attaches each mercenary's sprite later.
            mainImageRenderer.Clear();

            Sprite mainFrameSprite = sprites[43];
            // Each fixed renderer is cleared before its sprite is attached, so whatever it held
            // from the prefab is removed first.
            mainFrameRenderer.Clear();
            mainFrameRenderer.AttachSprite(mainFrameSprite);

            Sprite mainSelectSprite = sprites[47];
            mainSelectRenderer.Clear();
            mainSelectRenderer.AttachSprite(mainSelectSprite);

            Sprite underLineSprite = sprites[35];
            underLineRenderer.Clear();
            underLineRenderer.AttachSprite(underLineSprite);

            Sprite AtkIconSprite = sprites[17];
            AtkIconRenderer.Clear();
            AtkIconRenderer.AttachSprite(AtkIconSprite);

            Sprite DefIconSprite = sprites[22];
            DefIconRenderer.Clear();
            DefIconRenderer.AttachSprite(DefIconSprite);

            // Covers a null data array, a data array shorter than the slot count, and null
            // entries; such slots get empty text. This first pass writes raw name and class
            // values, which ScrollList later replaces with TextManager lookups.
            if (data != null && i < data.Length && data[i] != null)
            {
                nameTextRenderer.text = data[i].name;
                levelClassTextRenderer.text = "LV." + data[i].level + " " + data[i].classType;
                AtkTextRenderer.text = ": " + data[i].atkPower;
                DefTextRenderer.text = ": " + data[i].defPower;
            }
            else
            {
                nameTextRenderer.text = string.Empty;
                levelClassTextRenderer.text = string.Empty;
                AtkTextRenderer.text = string.Empty;
                DefTextRenderer.text = string.Empty;
            }

            // Depth layers: selection 36, frame 37, portrait 38, texts 41, underline and icons 42;
            // changing one value moves that layer relative to the others.
            mainImageRenderer.depth = 38;
            mainFrameRenderer.depth = 37;
            mainSelectRenderer.depth = 36;
            nameTextRenderer.depth = 41;
            underLineRenderer.depth = 42;
            levelClassTextRenderer.depth = 41;
            AtkIconRenderer.depth = 42;
            AtkTextRenderer.depth = 41;
            DefIconRenderer.depth = 42;
            DefTextRenderer.depth = 41;

            _listItems[i] = new MercenaryListElement(objTransform, mainImageRenderer,
                mainFrameRenderer, mainSelectRenderer, nameTextRenderer, underLineRenderer, levelClassTextRenderer,
                AtkIconRenderer, AtkTextRenderer, DefIconRenderer, DefTextRenderer);
            // Registers the slot's renderers with the base list, images and texts through separate
            // calls.
            AddImage(mainImageRenderer);
            AddImage(mainFrameRenderer);
            AddImage(mainSelectRenderer);
            AddText(nameTextRenderer);
            AddImage(underLineRenderer);
            AddText(levelClassTextRenderer);
            AddImage(AtkIconRenderer);
            AddText(AtkTextRenderer);
            AddImage(DefIconRenderer);
            AddText(DefTextRenderer);

            // Stores the prefab's collider by slot index; SetActivate skips null entries, so a
            // prefab without a BoxCollider leaves a null here.
            _boxColliders[i] = obj.GetComponent<BoxCollider>();
        }
    }

    public void ReleaseSelf()
    {
        base.ReleaseSelf();
    }

    /// <summary>
    /// Slot index shows data[_currentPage * _row + index], or is hidden when that index is past the
    /// end of the data.
    /// </summary>
    protected override void ScrollList()
    {
        // The label is 1-based. If _currentPage has run past the last page it is pulled back by
        // one: with 3 pages and _currentPage 3, countPage becomes 4, then 3, _currentPage becomes
        // 2 and the label reads 3/3. With 0 pages the label is 0/0.
        int countPage = _currentPage;
        if (_totalPage > 0)
        {
            countPage += 1;
        }
        if (countPage > _totalPage)
        {
            countPage -= 1;
            _currentPage--;
        }
        string pageString = countPage + "/" + _totalPage;
        _pageTextRenderer.text = pageString;
        int row = _row;
        // First data index of the page; with _row 3 and _currentPage 2 it is 6, so the slots show
        // items 6, 7, 8 and so on.
        int page = _currentPage * row;
        
        MercenaryListElement[] lists = (MercenaryListElement[])_listItems;
        MercenaryListData[] data = (MercenaryListData[])_dataArray;
        if (data != null)
        {
            for (int index = 0; index < _numberOfMaxShownItem; ++index)
            {
                if (page + index < data.Length)
                {
                    MercenaryListData listData = data[page + index];
                    lists[index].mainImageRenderer.visible = true;
                    lists[index].mainImageRenderer.Clear();
                    lists[index].mainImageRenderer.AttachSprite(listData.sprite);
                    lists[index].AtkIconRenderer.visible = true;
                    lists[index].AtkTextRenderer.text = ": " + listData.atkPower;
                    lists[index].DefIconRenderer.visible = true;
                    lists[index].DefTextRenderer.text = ": " + listData.defPower;
                    // Text order is the translated class, a space, the translated LV. label, then
                    // the level number.
                    lists[index].levelClassTextRenderer.text = TextManager.GetText(listData.classType) + " " + TextManager.GetText("LV.") + listData.level;
                    lists[index].mainFrameRenderer.visible = true;
                    // The selection highlight is switched off on every refresh.
                    lists[index].mainSelectRenderer.visible = false;
                    lists[index].nameTextRenderer.text = TextManager.GetText(listData.name);
                    lists[index].underLineRenderer.visible = true;

                }
                else
                {
                    // Slots past the end of the data hide their sprites and blank their texts;
                    // text renderers are emptied rather than hidden.
                    lists[index].mainImageRenderer.visible = false;
                    lists[index].AtkIconRenderer.visible = false;
                    lists[index].AtkTextRenderer.text = string.Empty;
                    lists[index].DefIconRenderer.visible = false;
                    lists[index].DefTextRenderer.text = string.Empty;
                    lists[index].levelClassTextRenderer.text = string.Empty;
                    lists[index].mainFrameRenderer.visible = false;
                    lists[index].mainSelectRenderer.visible = false;
                    lists[index].nameTextRenderer.text = string.Empty;
                    lists[index].underLineRenderer.visible = false;
                }
            }
        }
        else
        {
            // With no data array every slot is hidden and the page arrows too.
            ClearList();
        }
    }

    /// <summary>
    /// Hides every slot the same way as an out-of-range slot in ScrollList, and also hides the page
    /// arrows, which ScrollList does not change.
    /// </summary>
    private void ClearList()
    {
        MercenaryListElement[] lists = (MercenaryListElement[])_listItems;

        for (int index = 0; index < _numberOfMaxShownItem; ++index)
        {
            lists[index].mainImageRenderer.visible = false;
            lists[index].AtkIconRenderer.visible = false;
            lists[index].AtkTextRenderer.text = string.Empty;
            lists[index].DefIconRenderer.visible = false;
            lists[index].DefTextRenderer.text = string.Empty;
            lists[index].levelClassTextRenderer.text = string.Empty;
            lists[index].mainFrameRenderer.visible = false;
            lists[index].mainSelectRenderer.visible = false;
            lists[index].nameTextRenderer.text = string.Empty;
            lists[index].underLineRenderer.visible = false;
        }
        SetVisibleArrow(false);
    }

    /// <summary>
    /// touchActive toggles each slot collider; objectActive activates or deactivates the list
    /// object and all its children. The arrows are hidden after that step whenever the data array
    /// is null or empty.
    /// </summary>
    public void SetActivate(bool touchActive, bool objectActive)
    {
        int length = _boxColliders.Length;
        for (int i = 0; i < length; ++i)
        {
            if (_boxColliders[i] != null)
            {
                _boxColliders[i].enabled = touchActive;
            }
        }
        _selfTransform.gameObject.SetActiveRecursively(objectActive);
        if (_dataArray == null || _dataArray.Length <= 0)
        {
            SetVisibleArrow(false);
        }
    }

    /// <summary>
    /// Keeps the caller's array reference; _currentPage is not reset here, so ScrollList pulls back
    /// a page that no longer exists by at most one page.
    /// </summary>
    public override void UpdateList(CRListItemData[] dataArray)
    {
        _dataArray = dataArray;
        if (dataArray != null && dataArray.Length > 0)
        {
            // Ceiling division: 7 items with _row 3 gives 7 / 3 = 2, and 2 * 3 = 6 < 7 raises it
            // to 3 pages.
            _totalPage = dataArray.Length / _row;
            if (_totalPage * _row < dataArray.Length)
            {
                _totalPage++;
            }
            ScrollList();
        }
        else
        {
            ClearList();
        }
    }

    /// <summary>
    /// True for any non-null, non-empty data array, whatever its entries hold.
    /// </summary>
    public bool IsHaveFreeMerc()
    {
        if (_dataArray != null && _dataArray.Length > 0)
        {
            return true;
        }
        return false;
    }
}
