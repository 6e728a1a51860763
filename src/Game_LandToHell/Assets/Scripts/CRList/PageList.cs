/*
 * A paged, touch-driven list built on CRList. It tracks which page is shown, cycles pages with
 * left and right arrow buttons, and passes element selection, double taps, drags and drops to the
 * building controller. PressedButton is called for each touch phase: Began records the start and
 * picks an element or arrow, Move highlights an arrow or creates a grab copy once the finger has
 * moved far enough, and End either drops the grab copy or turns a release on an arrow into a page
 * change. Subclasses supply ScrollList to redraw the items after _currentPage changes.
 * _currentSelectIndex, _listItemData and the touch timestamps carry state from one phase to the
 * next.
 */
using UnityEngine;
using EasyMotion2D;

public class PageList : CRList
{
    /// <summary>
    /// Which arrow ActivateArrow highlights; None hides both highlights.
    /// </summary>
    private enum ActiveArrowButtonType
    {
        RightArrow,
        LeftArrow,
        None,
    }

    /// <summary>
    /// Zero-based page on screen; slot i on this page maps to data index _currentPage *
    /// _numberOfMaxShownItem + i.
    /// </summary>
    protected int _currentPage;
    /// <summary>
    /// Not assigned in this class; PressedPageArrow only changes pages when this is greater than 1.
    /// </summary>
    protected int _totalPage;

    /// <summary>
    /// Compared by reference with the touched transform to recognise arrow presses.
    /// </summary>
    protected Transform _arrowLeftTransform;
    protected Transform _arrowRightTransform;
    
    /// <summary>
    /// Their visible flag serves as the pressed highlight for each arrow and is toggled by
    /// ActivateArrow.
    /// </summary>
    protected SpriteRenderer _arrowLeftRenderer;
    protected SpriteRenderer _arrowRightRenderer;
    
    /// <summary>
    /// Page indicator and arrow objects, which SetVisibleArrow shows or hides together.
    /// </summary>
    protected GameObject _pageTextObj;
    protected GameObject _pageBGObj;
    protected GameObject _arrowLeftObj;
    protected GameObject _arrowLeftSelObj;
    protected GameObject _arrowRightObj;
    protected GameObject _arrowRightSelObj;
    
    /// <summary>
    /// Starts on the first page; the rest of the setup is done by CRList's constructor with the
    /// same arguments.
    /// </summary>
    public PageList(int numOfCollider, Rect validRect, bool grabbable, Transform parent) :
        base(numOfCollider, validRect, grabbable, parent)
    {
        _currentPage = 0;
    }

    /// <summary>
    /// Clears the arrow renderers and drops the references held by this class, then calls the base
    /// ReleaseSelf so CRList can release its own state.
    /// </summary>
    public void ReleaseSelf()
    {
        _arrowLeftTransform = null;
        _arrowRightTransform = null;
        
        if (_arrowLeftRenderer != null)
        {
            _arrowLeftRenderer.Clear();
            _arrowLeftRenderer = null;
        }
        if (_arrowRightRenderer != null)
        {
            _arrowRightRenderer.Clear();
            _arrowRightRenderer = null;
        }

        _pageTextObj = null;
        _pageBGObj = null;
        _arrowLeftObj = null;
        _arrowLeftSelObj = null;
        _arrowRightObj = null;
        _arrowRightSelObj = null;

        base.ReleaseSelf();
    }

    /// <summary>
    /// Returns to the first page, redraws it, then clears the selection, where -1 means no slot is
    /// selected.
    /// </summary>
    public override void Reset()
    {
        _currentPage = 0;
        ScrollList();
        _currentSelectIndex = -1;
    }

    public int GetCurrentPage()
    {
        return _currentPage;
    }

    /// <summary>
    /// Moves the touch area from local to camera-relative space by adding the list's position minus
    /// the camera X. It then extends the area 100 units downward by lowering y and growing height
    /// by the same amount, so yMax stays the same. Example: y 50 and height 200 at position y 300
    /// give y 250 and height 300, which spans 250 to 550 instead of 350 to 550.
    /// </summary>
    protected override void SetValidRect()
    {
        _validRect.x += _selfTransform.position.x - CameraUtil.instance.CurrentPositionX();
        _validRect.y += _selfTransform.position.y;
        _validRect.y -= 100;
        _validRect.height += 100;
    }

    /// <summary>
    /// Subclasses override this to lay out the items of _currentPage; it does nothing here.
    /// </summary>
    protected virtual void ScrollList() {}

    public void SetVisibleArrow(bool on)
    {
        _pageTextObj.SetActiveRecursively(on);
        _pageTextObj.SetActiveRecursively(on);
        _pageBGObj.SetActiveRecursively(on);
        _arrowLeftObj.SetActiveRecursively(on);
        _arrowLeftSelObj.SetActiveRecursively(on);
        _arrowRightObj.SetActiveRecursively(on);
        _arrowRightSelObj.SetActiveRecursively(on);
    }

    public virtual void UpdateList()
    {}

    public virtual void UpdateList(CRListItemData[] dataArray)
    { }

    /// <summary>
    /// Plays the button sound, moves one page in the given direction with wrap-around, and redraws.
    /// Example with _totalPage 3: right from page 2 goes to 0, and left from page 0 goes to 2. With
    /// one page or fewer it calls Refresh instead. Any type other than RightArrow counts as left.
    /// </summary>
    private void PressedPageArrow(ActiveArrowButtonType type)
    {
        SoundManager.instance.Play(EffectSoundId.Btn_00);
        if (_totalPage > 1)
        {
            if (type == ActiveArrowButtonType.RightArrow)
            {
                if (_currentPage < _totalPage - 1)
                {
                    ++_currentPage;
                }
                else
                {
                    _currentPage = 0;
                }
            }
            else
            {
                if (_currentPage > 0)
                {
                    --_currentPage;
                }
                else
                {
                    _currentPage = _totalPage - 1;
                }
            }
            ScrollList();
        }
        else
        {
            Refresh();
        }
    }

    /// <summary>
    /// Jumps back to the first page and redraws.
    /// </summary>
    public virtual void Refresh()
    { 
        _currentPage = 0;
        ScrollList();  
    }

    /// <summary>
    /// Handles one phase of a touch at position; transform is the touched object and may be null.
    /// </summary>
    public override void PressedButton(Vector3 position, TouchState state, Transform transform)
    {
        // At touch start, any leftover grab copy is cleared and touches outside _validRect are
        // ignored. The camera X is subtracted because the rect is camera-relative. Later phases
        // skip this check, so a drag may leave the rect.
        if (state == TouchState.Began)
        {
            ClearGrabElement();
            if (!_validRect.Contains(new Vector3(position.x - CameraUtil.instance.CurrentPositionX(), position.y)))
            {
                return;
            }
        }

        switch (state)
        {
            case TouchState.Began:
            {
                // While the controller holds dragMutex, the touch is not accepted and
                // _isValidTouch keeps its previous value.
                if (_buildingController.dragMutex == true)
                {
                    return;
                }

                // Move and End return early unless this was set here.
                _isValidTouch = true;
                _currentTouchTime = Time.time;
                _touchStartPosition = position;

                if (transform != null)
                {
                    // Time since the previous touch ended; it is used below to detect a double
                    // tap.
                    float touchedTime = _currentTouchTime - _lastTouchTime;
                    
                    //for arrow buttons
                    if (transform == _arrowRightTransform)
                    {
                        ActivateArrow(ActiveArrowButtonType.RightArrow);
                    }
                    else if (transform == _arrowLeftTransform)
                    {
                        ActivateArrow(ActiveArrowButtonType.LeftArrow);
                    }
                    //for list elements
                    else
                    {
                        // Only transforms with a "MainSelect" child count as list elements;
                        // touching anything else clears the selected element.
                        Transform selTransform = transform.Find("MainSelect");
                        if (selTransform != null)
                        {
                            _selectedElementTransform = transform;
                            CaculateSelectedIndex(_selectedElementTransform);

                            _selectElementRendererSet = GetListElement();
                            if (_selectElementRendererSet != null)
                            {
                                // Converts the on-screen slot to a data index. Example: page 2
                                // with 6 items per page and slot 1 gives index 13. The bounds
                                // check skips empty slots past the end of the data.
                                int row = _currentPage * _numberOfMaxShownItem;
                                int index = row + _currentSelectIndex;
                                if (_dataArray != null && index >= 0 && index < _dataArray.Length)
                                {
                                    _listItemData = _dataArray[index];
                                    if (_listItemData != null && _listItemData.sprite != null)
                                    {
                                        // Only objects whose exact type is GridListItem and whose
                                        // toneDown flag is set are blocked from double taps; they
                                        // can still be single-tapped.
                                        bool isToneDownListItem = false;
                                        if (_listItemData.GetType().Equals(typeof(GridListItem)))
                                        {
                                            if (((GridListItem)_listItemData).toneDown == true)
                                            {
                                                isToneDownListItem = true;
                                            }
                                        }
                                        // Kept as the drag source for a later drop.
                                        _grabStartTouchTransform = transform;
                                        _dragDropListIndex = index;

                                        //double tab
                                        if (touchedTime < 0.2f && _listItemData == _lastSelectedListItemData)
                                        {
                                            if (isToneDownListItem == false)
                                            {
                                                _buildingController.dragMutex = true;
                                                _buildingController.DoubleTabListElement(ListCallerType.Inven, _selectElementRendererSet,
                                                    _listItemData.elementType, _listItemData.index, _dragDropListIndex);
                                                _lastSelectedListItemData = null;
                                                _listItemData = null;
                                            }
                                        }
                                        else
                                        {
                                            // A single tap selects the item and remembers it for
                                            // double-tap detection.
                                            _lastSelectedListItemData = _listItemData;
                                            _buildingController.dragMutex = true;
                                            _buildingController.SelectListElement(_selectElementRendererSet, 
                                                _listItemData.elementType, _listItemData.index, _dragDropListIndex);
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            _selectedElementTransform = null;
                        }
                        // Touching an element clears any arrow highlight.
                        ActivateArrow(ActiveArrowButtonType.None);
                    }
                }
                break;
            }
            case TouchState.Move:
            {
                // Once a grab copy exists, it follows the finger.
                if (_isElementGrabbable == true && _grabElementTransform != null)
                {
                    _grabElementTransform.position = position;
                }
                else
                {
                    // Touches rejected at Began are ignored here too.
                    if (_isValidTouch == false)
                    {
                        return;
                    }
                    // Sliding over an arrow while no element is picked keeps that arrow
                    // highlighted; the break skips the highlight clearing below.
                    if (transform != null && _selectedElementTransform == null)
                    {
                        if (transform == _arrowRightTransform)
                        {
                            ActivateArrow(ActiveArrowButtonType.RightArrow);
                            break;
                        }
                        else if (transform == _arrowLeftTransform)
                        {
                            ActivateArrow(ActiveArrowButtonType.LeftArrow);
                            break;
                        }
                    }
                    else if ((_isElementGrabbable == true) && 
                        transform != null && 
                        _listItemData != null &&
                        Vector3.Distance(_touchStartPosition, position) > 32)
                    {
                        // A grabbable item becomes a drag after moving more than 32 units from the
                        // touch start; MakeGrabElement creates the copy that then follows the
                        // touch.
                        _grabElementTransform = MakeGrabElement(position);   
                    }
                }
                // Any other movement clears the arrow highlight.
                ActivateArrow(ActiveArrowButtonType.None);
                break;
            }
            case TouchState.End:
            {
                // Saved for the double-tap timing at the next Began.
                _lastTouchTime = _currentTouchTime;

                // Releasing a grab drops the item onto the transform under the finger, if there is
                // one. The grab copy is destroyed either way.
                if (_isElementGrabbable == true && _grabElementTransform != null && 
                    _listItemData != null)
                {
                    if (transform != null)
                    {
                        _buildingController.dragMutex = true;
                        _buildingController.DropElement(ListCallerType.Inven, position, transform,
                            _listItemData, _dragDropListIndex, _selectElementRendererSet);
                    }
                    Object.Destroy(_grabElementTransform.gameObject);
                }
                else
                {
                    if (_isValidTouch == false)
                    {
                        return;
                    }
                    _isValidTouch = false;

                    // With no element picked, releasing on an arrow turns the page, so pages
                    // change on release rather than on touch start.
                    if (_selectedElementTransform == null)
                    {
                        if (transform == _arrowRightTransform)
                        {
                            PressedPageArrow(ActiveArrowButtonType.RightArrow);
                            // _selectedElementTransform is null here, so this sets
                            // _currentSelectIndex to -1 when several items fit on a page and to 0
                            // when only one does. In the one-item case the controller gets the
                            // item at index _currentPage (for example index 4 on page 4).
                            // Otherwise it gets None and -1.
                            CaculateSelectedIndex(_selectedElementTransform);
                            int move = _currentPage * _numberOfMaxShownItem;
                            int index = move + _currentSelectIndex;
                            if (_currentSelectIndex >= 0 && index >= 0 && index < _dataArray.Length)
                            {
                                CRListItemData pageScrollData = _dataArray[index];
                                if (pageScrollData != null)
                                {
                                    _buildingController.PageScroll(pageScrollData.elementType, pageScrollData.index);
                                }
                            }
                            else
                            {
                                _buildingController.PageScroll(ListElementType.None, -1);
                            }

                        }
                        else if (transform == _arrowLeftTransform)
                        {
                            // Same as the right arrow branch, but moving back one page.
                            PressedPageArrow(ActiveArrowButtonType.LeftArrow);
                            CaculateSelectedIndex(_selectedElementTransform);
                            int move = _currentPage * _numberOfMaxShownItem;
                            int index = move + _currentSelectIndex;
                            if (_currentSelectIndex >= 0 && index >= 0 && index < _dataArray.Length)
                            {
                                CRListItemData pageScrollData = _dataArray[index];
                                if (pageScrollData != null)
                                {
                                    _buildingController.PageScroll(pageScrollData.elementType, pageScrollData.index);
                                }
                            }
                            else
                            {
                                _buildingController.PageScroll(ListElementType.None, -1);
                            }
                        }
                        ActivateArrow(ActiveArrowButtonType.None);
                    }
                }
                // Each End clears the element picked at Began.
                _selectedElementTransform = null;
                break;
            }
        }
    }

    /// <summary>
    /// Highlights at most one arrow by toggling renderer visibility.
    /// </summary>
    private void ActivateArrow(ActiveArrowButtonType type)
    {
        switch (type)
        {
            case ActiveArrowButtonType.RightArrow:
            {
                _arrowRightRenderer.visible = true;
                _arrowLeftRenderer.visible = false;
                break;
            }
            case ActiveArrowButtonType.LeftArrow:
            {
                _arrowRightRenderer.visible = false;
                _arrowLeftRenderer.visible = true;
                break;
            }
            case ActiveArrowButtonType.None:
            {
                _arrowRightRenderer.visible = false;
                _arrowLeftRenderer.visible = false;
                break;
            }
        }
    }

    /// <summary>
    /// Stores the slot whose element owns elementTransform in _currentSelectIndex. When no slot
    /// matches, it stores -1 for multi-item pages and 0 for single-item pages, so a one-item page
    /// always refers to its only slot.
    /// </summary>
    private void CaculateSelectedIndex(Transform elementTransform)
    {
        int length = _listItems.Length;
        for (int i = 0; i < length; ++i)
        {
            if (_listItems[i] != null && _listItems[i].selfTransform == elementTransform)
            {
                _currentSelectIndex = i;
                return;
            }
        }

        if (_numberOfMaxShownItem > 1)
        {
            _currentSelectIndex = -1;
        }
        else
        {
            _currentSelectIndex = 0;
        }
    }

    private CRListElement GetListElement()
    {
        // Returns null when the selection is -1 or past the end of _listItems.
        if (_currentSelectIndex >= 0 && _currentSelectIndex < _listItems.Length)
        {
            return _listItems[_currentSelectIndex];
        }
        return null;
    }

    /// <summary>
    /// Finds the element that owns elementTransform by a linear scan, or returns null when none
    /// matches.
    /// </summary>
    private CRListElement GetListElement(Transform elementTransform)
    {
        int length = _listItems.Length;
        for (int i = 0; i < length; ++i)
        {
            if (_listItems[i] != null && _listItems[i].selfTransform == elementTransform)
            {
                return _listItems[i];
            }
        }
        return null;
    }
}
