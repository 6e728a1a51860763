/*
 * Serves as the base behaviour for a building's interactive screen. Awake gathers the shared
 * camera and game singletons and the TownSceneController on the main camera. Start reads the touch
 * interface and sets an empty viewing element, so those two fields stay null until Start has run.
 * Enter builds the components once and then shows the UI, and Leave hides it. The base selection,
 * double-tap and drop handlers clear the returnable and drag-mutex flags, so overrides that skip
 * the base call leave both flags unchanged. ReleaseSelf drops every reference and also runs from
 * OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuildingController : MonoBehaviour
{
	protected GameManager _gameManager;
	
	protected CommonTouchInterface _commonTouchInterface;
	protected CameraUtil _cameraUtil;
    protected bool _onceInitComponents;

	protected Transform _parent;
	
	protected CRListElement _selectedElement;
	protected ListElementData _currentViewingElement;
	
	protected TownSceneController _townSceneController;
	
	protected EasyMotion2D.SpriteRenderer _ownerRenderer;
	
	protected bool _isGrabbing;
	
	/// <summary>
	/// Set to true in Start and set to false by any selection, double-tap or drop handler; nothing
	/// here sets it back to true.
	/// </summary>
	protected bool _returnable;
	
	protected bool _dragMutex;
	
	protected Dictionary<string, string> _flurryParam;
	
	void OnDestroy()
	{
		ReleaseSelf();
	}
	
	/// <summary>
	/// The null checks let this run twice, once by an explicit call and again from OnDestroy,
	/// without touching members that are already released.
	/// </summary>
	public void ReleaseSelf()
	{
		_gameManager = null;
		_commonTouchInterface = null;
		_cameraUtil = null;
		
		_parent = null;
		
		if(null != _flurryParam)
		{
			_flurryParam.Clear();
			_flurryParam = null;
		}
		
		if (_selectedElement != null)
		{
			_selectedElement.ReleaseSelf();
			_selectedElement = null;
		}
		
		if (_currentViewingElement != null)
		{
			_currentViewingElement.ReleaseSelf();
			_currentViewingElement = null;
		}
		
		_townSceneController = null;
		
		if (_ownerRenderer != null)
		{
			_ownerRenderer.Clear();
			_ownerRenderer = null;
		}
	}
	
	public bool returnable
	{
		get{ return _returnable; }
	}
	
	public bool dragMutex
	{
		get{ return _dragMutex; }
		set{ _dragMutex = value; }
	}
	
	void Awake()
	{
		_cameraUtil = CameraUtil.instance;
		_gameManager = GameManager.instance;
		// If the main camera has no TownSceneController, this field is null.
		_townSceneController = Camera.main.GetComponent<TownSceneController>();
		_onceInitComponents = false;
		_flurryParam = new Dictionary<string, string>();
	}
	
	void Start()
	{
		_commonTouchInterface = _cameraUtil.commonTouchInterface;
		// The None type with indices of -1 marks that no element is being viewed.
		_currentViewingElement = new ListElementData(ListElementType.None, -1, -1);
		_returnable = true;
	}
	
	public virtual void UpdateMoney()
	{
	}
	
	protected virtual void MakeComponents()
	{
	}
	
	public bool IsGrabbing()
	{
		return _isGrabbing;
	}
	
	public void GrabStart()
	{
		_isGrabbing = true;
	}
	
	public void GrabEnd()
	{
		_isGrabbing = false;
	}

	public void Enter()
	{
        if (!_onceInitComponents)
        {
            // The flag is set before MakeComponents runs, so components are built only on the
            // first Enter and later calls only show the UI.
            _onceInitComponents = true;
            MakeComponents();
        }
        ShowUI();
	}
	
    protected virtual void ShowUI(){ }

    public virtual void HideUI() { }

	public virtual void Leave()
	{
        HideUI();
	}
	
	public virtual void ReleaseElement()
	{
		// Hides the current element's selection highlight before dropping the reference; does
		// nothing when no element is selected.
		if (_selectedElement != null)
		{
			_selectedElement.mainSelectRenderer.visible = false;
			_selectedElement = null;
		}
	}
	
	public virtual void SelectListElement(CRListElement elementRendererSet, ListElementType type, int index, int listIndex)
	{
		_returnable = false;
		_dragMutex = false;
	}
	
	public virtual void DoubleTabListElement(ListCallerType callerType, CRListElement elementRendererSet, ListElementType type, int elementIndex, int listIndex)
	{
		_returnable = false;
		_dragMutex = false;
	}
	
	public virtual void DoubleTabListElement(ListElementType type, int index)
	{
		_returnable = false;
		_dragMutex = false;
	}
	
	public virtual void DropElement(ListCallerType callerType, Vector3 putPosition, Transform putAreaTransform, CRListItemData listItemData, int listIndex, CRListElement selectElementRendererSet)
	{
		_returnable = false;
		_dragMutex = false;
	}
	
	public virtual void PageScroll(ListElementType type, int index)
	{
	}
	
	public virtual void ClearDescription()
	{
	}
	
	public virtual void DescriptionButtonDo()
	{
	}
	
	public virtual void PopupButtonDo(PopupButtonType type)
	{
	}
}
