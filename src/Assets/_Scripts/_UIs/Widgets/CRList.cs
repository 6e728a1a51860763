/*
 * Base list widget that registers with the shared touch interface, keeps list elements with their
 * data, and passes selections and drag grabs to an attached BuildingController. The constructor
 * stores the valid rect and grab flag, then sizes the collider array, whose entries are not filled
 * here. ActivateListener attaches or detaches touch handling, and its first call also lets a
 * subclass compute the valid rect. A grab begins with MakeGrabElement, which calls GrabStart, and
 * ends with ClearGrabElement, which calls GrabEnd and resets the grab state.
 */
using UnityEngine;
using System.Collections.Generic;

public class CRList : Dialog, ITouchInterface
{
    protected BoxCollider[] _boxColliders;
    protected CRListElement[] _listItems;
    protected CRListItemData[] _dataArray;

    protected int _numberOfMaxShownItem;
    protected int _currentSelectIndex;
    protected Transform _hoverItemTransfrom;
    protected BuildingController _buildingController;
    protected Transform _selectedElementTransform;
    protected CRListElement _selectElementRendererSet;
    protected float _lastTouchTime;
    protected float _currentTouchTime;
    protected CRListItemData _lastSelectedListItemData;

    protected CRListItemData _listItemData;
    protected Rect  _validRect;
    protected bool _isValidTouch;
    protected bool _isElementGrabbable;
    protected Transform  _grabStartTouchTransform;
    protected Transform _grabElementTransform;
    protected Vector3  _touchStartPosition;
    protected int _dragDropListIndex;
    private CommonTouchInterface _commonTouchInterface;

    private bool _isUpdateValidRect;

    public CRList(int numberOfCollider, Rect validRect, bool grabbable, Transform parent) : base(parent)
    {
        Init(numberOfCollider, validRect, grabbable);
        // Slots start as null; SetActivate skips null entries.
        _boxColliders = new BoxCollider[numberOfCollider];
    }

    public void ReleaseSelf()
    {
        if (_boxColliders != null)
        {
            int objCount = _boxColliders.Length;
            for (int i = 0; i < objCount; i++)
            {
                _boxColliders[i] = null;
            }

            _boxColliders = null;
        }

        if (_listItems != null)
        {
            int objCount = _listItems.Length;
            for (int i = 0; i < objCount; i++)
            {
                _listItems[i] = null;
            }

            _boxColliders = null;
        }

        if (_dataArray != null)
        {
            int objCount = _dataArray.Length;
            for (int i = 0; i < objCount; i++)
            {
                _dataArray[i] = null;
            }

            _boxColliders = null;
        }

        _hoverItemTransfrom = null;
        _buildingController = null;
        _selectedElementTransform = null;
        _selectElementRendererSet = null;
        _lastSelectedListItemData = null;

        _listItemData = null;
        _grabStartTouchTransform = null;
        _grabElementTransform = null;

        _commonTouchInterface = null;

        base.ReleaseSelf();
    }

    public BuildingController buildingController
    {
        get
        {
            return _buildingController;
        }

        set
        {
            _buildingController = value;
        }
    }

    /// <summary>
    /// Empty hook that subclasses override to fill _validRect; ActivateListener calls it once.
    /// </summary>
    protected virtual void SetValidRect()
    {
    }
    
    /// <summary>
    /// Ends a drag: tells the controller the grab ended, drops the grabbed references and marks the
    /// current touch invalid so later moves are not treated as a drag.
    /// </summary>
    protected void ClearGrabElement()
    {
        if (_buildingController != null) {
            _buildingController.GrabEnd();
        }

        _grabStartTouchTransform = null;
        _grabElementTransform = null;
        _listItemData = null;
        _isValidTouch = false;
    }

    private void Init(int numberOfCollider, Rect validRect, bool grabbable)
    {
        _selfTransform.name = "List";
        _selfTransform.localPosition = Vector3.zero;

        _validRect = validRect;
        _isElementGrabbable = grabbable;
        _commonTouchInterface = CameraUtil.instance.commonTouchInterface;

        _currentSelectIndex = 0;
        _lastTouchTime = 0f;
        _lastSelectedListItemData = null;
    }

    public virtual void Reset()
    {
    }

    public void ActivateListener(bool on)
    {
        if (on) {
            _commonTouchInterface.AddListener(this);
        } else {
            _commonTouchInterface.RemoveListener(this);
        }
        
        // The guard makes this run on the first call only, whether switching on or off, so the
        // rect is computed after construction, not inside it.
        if (!_isUpdateValidRect) {
            _isUpdateValidRect = true;
            SetValidRect();
        }
    }

    /// <summary>
    /// Clones the "MainImage" child of the touched element at the given position, keeping that
    /// element's rotation. It returns null without calling GrabStart when there is no start
    /// transform or no such child.
    /// </summary>
    protected Transform MakeGrabElement(Vector3 position)
    {
        if (_grabStartTouchTransform != null) {
            Transform MainImageTransform = _grabStartTouchTransform.Find("MainImage");
            if (MainImageTransform != null) {
                _buildingController.GrabStart();
                Transform tempTransform = ( GameObject.Instantiate(MainImageTransform.gameObject,
                            position, _grabStartTouchTransform.rotation ) as GameObject ).transform;
                // The clone's sprite depth is set to 0 whatever the source depth was.
                tempTransform.GetComponent<EasyMotion2D.SpriteRenderer>().depth = 0;
                return tempTransform;
            }
        }

        return null;
    }

    /// <summary>
    /// touchActive only toggles colliders; objectActive toggles the whole hierarchy, so touch can
    /// be turned off while the list stays visible.
    /// </summary>
    public void SetActivate(bool touchActive, bool objectActive)
    {
        int objCount = _boxColliders.Length;
        for (int i = 0; i < objCount; i++)
        {
            if (_boxColliders[i] != null)
            {
                _boxColliders[i].enabled = touchActive;
            }
        }

        _selfTransform.gameObject.SetActiveRecursively(objectActive);
    }

    /// <summary>
    /// Negative slots do nothing. For a barrack list showing more than 5 items, tab 0 ignores slots
    /// outside the current page, and the slot is wrapped onto a visible element.
    /// </summary>
    public void SelectElement(int slotNum)
    {
        int currentSlotNum = slotNum;
        int originalSlotNum = slotNum;

        if (slotNum >= 0) {
            if (_buildingController.GetType().Equals(typeof(BarrackController)) &&
                _numberOfMaxShownItem > 5) {
                int tabNum = ((BarrackController)_buildingController).GetCurrentTabNum();
                if (tabNum == 0) {
                    int currentPage = ((BarrackController)_buildingController).GetItemInvenCurrentPage();
                    // Example: 6 shown items on page 2 give a range of 12 up to 17; slot 18 is
                    // ignored.
                    int firstCount = currentPage * _numberOfMaxShownItem;
                    int lastCount = firstCount + _numberOfMaxShownItem;

                    if (slotNum < firstCount || slotNum >= lastCount) {
                        return;
                    }
                }

                // Wrapping applies on any barrack tab. Example: with 6 shown items, slot 14
                // becomes element 2.
                if (currentSlotNum >= _numberOfMaxShownItem) {
                    currentSlotNum %= _numberOfMaxShownItem;
                }
            }

            // Data is read with the unwrapped slot, the element with the wrapped one, and the
            // controller also receives the unwrapped slot.
            CRListItemData listItemData = _dataArray[originalSlotNum];

            if (listItemData != null) {
                _buildingController.SelectListElement(_listItems[currentSlotNum],
                    listItemData.elementType, listItemData.index, slotNum);
            }
        }
    }

    /// <summary>
    /// Empty hook; subclasses override it to react to button touches.
    /// </summary>
    public virtual void PressedButton(Vector3 position, TouchState state, Transform transform)
    {
    }
}
