/*
 * Draws a row of tabs along the top of a dialog, one wider tab for the selected page and narrower
 * tabs for the rest, and shows the PageList of the selected tab. Init builds every sprite once and
 * registers for touches. TabEnabling later only moves those sprites, swaps their icons and
 * rescales the two top lines. A touch that ends on a narrow tab is turned back into a tab number
 * and passed to TabEnabling, which also reports the choice to the TabFrameDialog parent.
 */
using UnityEngine;

public class TabDialog : FrameDialog, ITouchInterface, ICoroutineProxy 
{
	private CRSprite _enabledTab;
	private CRSprite[] _disabledTabs;
	private CRSprite _leftTopLine;
	private CRSprite _rightTopLine;

	private CRSprite _enabledTabIcon;
	private CRSprite[] _disabledTabIcons;
	/// <summary>
	/// Icon table indexed by [tab number, state]. Column 0 holds the icon shown while the tab is
	/// not selected, and column 1 the icon shown while it is.
	/// </summary>
	private CRSpriteData[,] _tabIconValues;

	private int _maxNumOfTab;
	/// <summary>
	/// PressedButton needs this to map a narrow tab slot back to a tab number.
	/// </summary>
	private int _currentSelectedTab;

	/// <summary>
	/// False after construction, so touches are ignored until SetActivate is called with
	/// touchActive true.
	/// </summary>
	private bool _touchEnable;

	private float _tabGap;

	private float _enableTabWidth;
	private float _disableTabWidth;
	
	/// <summary>
	/// Half the width the tab row leaves unused, which centres the row. It does not depend on the
	/// selected tab, because the row's total width never changes.
	/// </summary>
	private float _sideMargin;
	private float _fullWidth;

	private Dialog[] _dialogArray = null;

	private PageList[] _tabListArray;

	private TabFrameDialog _tabParentDialog;

	private BuildingController _buildingController;
	
	public TabDialog(TabSizeType type, Rect rect, int numberOfTab, Transform parent)
		: base(FrameType.TabDialog, rect, new Color(0.1f, 0.1f, 0.1f, 1.0f), parent)
	{
		Init(type, false, 0.0f, rect, numberOfTab, 4.0f);
	}

	public TabDialog(TabSizeType type, Rect rect, int numberOfTab, float tabGap, Transform parent)
		: base(FrameType.TabDialog, rect, new Color(0.1f, 0.1f, 0.1f, 1.0f), parent)
	{
		Init(type, false, 0.0f, rect, numberOfTab, tabGap);
	}

	public TabDialog(TabSizeType type, bool haveInnerFrame, float innerFrameGap, Rect rect, int numberOfTab, float tabGap, Transform parent)
		: base(FrameType.TabDialog, rect, new Color(0.1f, 0.1f, 0.1f, 1.0f), parent)
	{
		Init(type, haveInnerFrame, innerFrameGap, rect, numberOfTab, tabGap);
	}

	/// <summary>
	/// Every _tabListArray slot must have been filled through SetTabList before this runs, since
	/// this loop has no null check, unlike SetActivate and TabEnabling. The parent TabFrameDialog
	/// is released here as well.
	/// </summary>
	public void ReleaseSelf()
	{
		if(_enabledTab != null)
		{
			_enabledTab.ReleaseSelf();
			_enabledTab = null;
		}

		if(_disabledTabs != null)
		{
			for(int i = 0, max = _disabledTabs.Length; i < max; i++)
			{
				if(_disabledTabs[i] != null)
				{
					_disabledTabs[i].ReleaseSelf();
					_disabledTabs[i] = null;
				}
			}

			_disabledTabs = null;
		}

		if(_leftTopLine != null)
		{
			_leftTopLine.ReleaseSelf();
			_leftTopLine = null;
		}

		if(_rightTopLine != null)
		{
			_rightTopLine.ReleaseSelf();
			_rightTopLine = null;
		}
		
		if(_enabledTabIcon != null)
		{
			_enabledTabIcon.ReleaseSelf();
			_enabledTabIcon = null;
		}
		if(_disabledTabIcons != null)
		{
			for(int i = 0, max = _disabledTabIcons.Length; i < max; i++)
			{
				if(_disabledTabIcons[i] != null)
				{
					_disabledTabIcons[i].ReleaseSelf();
					_disabledTabIcons[i] = null;
				}
			}
			
			_disabledTabIcons = null;
		}
		
		if(_tabIconValues != null)
		{
			_tabIconValues = null;
		}

		if( _dialogArray != null )
		{
			for( int i = 0, max = _dialogArray.Length; i < max; i++ )
			{
				_dialogArray[i].ReleaseSelf();
				_dialogArray[i] = null;
			}
			_dialogArray = null;
		}

		if( _tabListArray != null )
		{
			for( int i = 0, max = _tabListArray.Length; i < max; i++ )
			{
				_tabListArray[i].ReleaseSelf();
				_tabListArray[i] = null;
			}
			_tabListArray = null;
		}
		
		if(_tabParentDialog != null)
		{
			_tabParentDialog.ReleaseSelf();
			_tabParentDialog = null;
		}

		_buildingController = null;

		base.ReleaseSelf();
	}

	public TabFrameDialog tabParentDialog
	{
		set { _tabParentDialog = value; }
		get { return _tabParentDialog; }
	}

	public BuildingController buildingController
	{
		set { _buildingController = value; }
	}

	public int currentSelectedTab
	{
		get { return _currentSelectedTab; }
	}

	/// <summary>
	/// Each slot must hold a list. Selecting tab 0 moves the sprites back to their initial layout.
	/// TabEnabling already clears the description, so the last call repeats it.
	/// </summary>
	public void ResetTabState()
	{
		for( int i = 0; i < _maxNumOfTab; ++i )
			_tabListArray[i].Reset();

		TabEnabling(0);

		_tabParentDialog.ClearDescription();
	}

	/// <summary>
	/// index must lie between 0 and numberOfTab - 1. The list is only shown once SetActivate or
	/// TabEnabling runs.
	/// </summary>
	public void SetTabList(int index, PageList list)
	{
		_tabListArray[index] = list;
	}

	/// <summary>
	/// Only the selected tab's list follows the given flags. The others are always switched off, so
	/// showing the dialog again never reveals an unselected page.
	/// </summary>
	public void SetActivate(bool touchActive, bool objectActive)
	{
		_touchEnable = touchActive;
		_selfTransform.gameObject.SetActiveRecursively(objectActive);

		for( int i = 0; i < _maxNumOfTab; ++i )
		{
			if( _tabListArray[i] != null )
			{
				if(i == _currentSelectedTab)
				{
					_tabListArray[i].ActivateListener(true);
					_tabListArray[i].SetActivate(touchActive, objectActive);
				}
				else
				{
					_tabListArray[i].ActivateListener(false);
					_tabListArray[i].SetActivate(false, false);
				}
			}
		}
	}

	/// <summary>
	/// Starts one proxy coroutine per narrow tab icon and passes the icon's renderer as data. The
	/// callback below casts that data back to a SpriteRenderer.
	/// </summary>
	public void BlinkDisabledTabIcon()
	{
		var proxy = CoroutineProxy.instance;
		for(int i = 0, max = _disabledTabIcons.Length; i < max; i++)
		{
			proxy.StartCoroutineProxy("BlinkDisabledIcon", 1.0f, false, 
				_disabledTabIcons[i].render, this);
		}
	}

	public void CoroutineProxyCallback(string methodName)
	{

	}
	
	/// <summary>
	/// methodName is ignored: any callback carrying data is treated as a blink of that renderer,
	/// using a dark grey and white colour pair.
	/// </summary>
	public void CoroutineProxyCallback(string methodName, object paramData)
	{
		BlinkData blinkData = new BlinkData((EasyMotion2D.SpriteRenderer)paramData, 
			0.2f, new Color(0.4f, 0.4f, 0.4f, 1.0f), Color.white, true, null);
		ImageEffect.instance.Blink(blinkData);
	}

	/// <summary>
	/// numberOfTab must be at least 1, because numberOfTab - 1 narrow slots are allocated. It must
	/// also be at least 2 for Large or 4 for Small, because those cases write that many icon rows.
	/// </summary>
	private void Init(TabSizeType type, bool haveInnerFrame, float innerFrameGap, Rect rect, int numberOfTab, float tabGap)
	{
		_selfTransform.name = "TabDialog";
		_selfTransform.localPosition = new Vector3(rect.x, rect.y, 1);

		_disabledTabs = new CRSprite[numberOfTab-1];
		_disabledTabIcons = new CRSprite[numberOfTab - 1];
		_tabIconValues = new CRSpriteData[numberOfTab, 2];

		_maxNumOfTab = numberOfTab;
		_tabListArray = new PageList[_maxNumOfTab];
		_currentSelectedTab = 0;
		
		_fullWidth = rect.width;
		_tabGap = tabGap;

		switch(type)
		{
		case TabSizeType.Large:
			_tabIconValues[0, 0] = UISettingValues.BDTabDialogTabLargeBagDisable;
			_tabIconValues[0, 1] = UISettingValues.BDTabDialogTabLargeBagEnable;
			_tabIconValues[1, 0] = UISettingValues.BDTabDialogTabLargeMercenaryDisable;
			_tabIconValues[1, 1] = UISettingValues.BDTabDialogTabLargeMercenaryEnable;
			break;
		case TabSizeType.Small:
			_tabIconValues[0, 0] = UISettingValues.BDTabDialogTabSmallWeaponDisable;
			_tabIconValues[0, 1] = UISettingValues.BDTabDialogTabSmallWeaponEnable;
			_tabIconValues[1, 0] = UISettingValues.BDTabDialogTabSmallArmorDisable;
			_tabIconValues[1, 1] = UISettingValues.BDTabDialogTabSmallArmorEnable;
			_tabIconValues[2, 0] = UISettingValues.BDTabDialogTabSmallAccessoryDisable;
			_tabIconValues[2, 1] = UISettingValues.BDTabDialogTabSmallAccessoryEnable;
			_tabIconValues[3, 0] = UISettingValues.BDTabDialogTabSmallBagDisable;
			_tabIconValues[3, 1] = UISettingValues.BDTabDialogTabSmallBagEnable;
			break;
		default:
			break;
		}

		// The inner frame grows the rect by innerFrameGap on each side and adds topGap (48 + 10 =
		// 58) to its height. Example: a 600 by 400 rect with a gap of 10 gives a 620 by 478 frame.
		if(haveInnerFrame == true)
		{
			float deviderH = 4.0f;
			float marginH = 48.0f;
			float marginV = 10.0f;
			float topGap = marginH + marginV;
			Rect innerFrameRect = new Rect(rect.x - innerFrameGap, rect.y - innerFrameGap, rect.width + (innerFrameGap*2.0f), 
				rect.height + (innerFrameGap*2.0f) + topGap);

			//----- frame
			CRSprite innerEdgeTL =
				new CRSprite(new Vector3(-innerFrameGap, -innerFrameGap + innerFrameRect.height, 0.0f), UISettingValues.BDInnerDialogEdgeTL,
				             "innerFrameETL", _selfTransform);
			this.AddImage(innerEdgeTL.render);

			CRSprite innerEdgeTR =
				new CRSprite(new Vector3(-innerFrameGap + innerFrameRect.width, -innerFrameGap + innerFrameRect.height, 0.0f),
				             UISettingValues.BDInnerDialogEdgeTR, "innerFrameETR", _selfTransform);
			this.AddImage(innerEdgeTR.render);

			CRSprite innerEdgeBL =
				new CRSprite(new Vector3(-innerFrameGap, -innerFrameGap, 0.0f),
				             UISettingValues.BDInnerDialogEdgeBL, "innerFrameEBL", _selfTransform);
			this.AddImage(innerEdgeBL.render);

			CRSprite innerEdgeBR =
				new CRSprite(new Vector3(-innerFrameGap + innerFrameRect.width, -innerFrameGap, 0.0f),
				             UISettingValues.BDInnerDialogEdgeBR, "innerFrameEBR", _selfTransform);
			this.AddImage(innerEdgeBR.render);

			CRSprite innerLineT =
				new CRSprite(new Vector3(-innerFrameGap, -innerFrameGap + innerFrameRect.height, 0.0f), UISettingValues.BDInnerDialogLineT,
				             "innerFrameLT", _selfTransform);
			// Edge lines are stretched by scale, which is the length divided by 4. The 620-wide
			// example frame gets an x scale of 155.
			Vector3 scale = innerLineT.selfTransform.localScale;
			scale.x = innerFrameRect.width/deviderH;
			innerLineT.selfTransform.localScale = scale;
			this.AddImage(innerLineT.render);

			CRSprite innerLineB =
				new CRSprite(new Vector3(-innerFrameGap, -innerFrameGap, 0.0f), UISettingValues.BDInnerDialogLineB,
				             "innerFrameLB", _selfTransform);
			scale = innerLineB.selfTransform.localScale;
			scale.x = innerFrameRect.width/deviderH;
			innerLineB.selfTransform.localScale = scale;
			this.AddImage(innerLineB.render);

			CRSprite innerLineL =
				new CRSprite(new Vector3(-innerFrameGap, -innerFrameGap + innerFrameRect.height, 0.0f),
				             UISettingValues.BDInnerDialogLineL, "innerFrameLL", _selfTransform);
			scale = innerLineL.selfTransform.localScale;
			scale.y = innerFrameRect.height/deviderH;
			innerLineL.selfTransform.localScale = scale;
			this.AddImage(innerLineL.render);

			CRSprite innerLineR =
				new CRSprite(new Vector3(-innerFrameGap + innerFrameRect.width, -innerFrameGap + innerFrameRect.height, 0.0f),
				             UISettingValues.BDInnerDialogLineR, "innerFrameLR", _selfTransform);
			scale = innerLineR.selfTransform.localScale;
			scale.y = innerFrameRect.height/deviderH;
			innerLineR.selfTransform.localScale = scale;
			this.AddImage(innerLineR.render);
			//line
			float rightMargin = 10.0f;
			float leftMargin = 10.0f;
			float deviderW = 2.0f;
			float topMargin = 10.0f;
			// Two margins on each side come off the bar. In the example lineWidth is 580, and the
			// middle line's x scale is 580 / 2 = 290.
			float lineWidth = innerFrameRect.width - (rightMargin*2.0f + leftMargin*2.0f);
			
			CRSprite leftEnd =
				new CRSprite(new Vector3(0.0f, -innerFrameGap + innerFrameRect.height - topMargin, 0.0f), UISettingValues.BDTabDialogDecoBarEdgeL,
				             "tripleDecoEdgeL", _selfTransform);
			this.AddImage(leftEnd.render);
			
			CRSprite rightEnd =
				new CRSprite(new Vector3(-innerFrameGap + innerFrameRect.width - rightMargin, -innerFrameGap + innerFrameRect.height - topMargin, 0.0f), 
				             UISettingValues.BDTabDialogDecoBarEdgeR, "tripleDecoEdgeR", _selfTransform);
			this.AddImage(rightEnd.render);

			CRSprite middleLine =
				new CRSprite(new Vector3(0.0f+leftMargin, -innerFrameGap + innerFrameRect.height - topMargin, 0.0f),
				             UISettingValues.BDTabDialogDecoBarLine, "tripleDecoLine", _selfTransform);
			scale = middleLine.selfTransform.localScale;
			scale.x = lineWidth/deviderW;
			middleLine.selfTransform.localScale = scale;
			this.AddImage(middleLine.render);

			// The black background is 20 smaller than the frame each way, so 600 by 458 in the
			// example.
			Rect blankRect = new Rect(0, 0, innerFrameRect.width - marginV*2.0f, innerFrameRect.height - marginV*2.0f);
			CRBlankBox blankBox = new CRBlankBox(true, blankRect, Color.black, 52, "innerFrameBG", _selfTransform);
			this.AddImage(blankBox.render);
		}

		CRSpriteData enableTabIconData;
		CRSpriteData disableTabIconData;
		float tabHeight;
		float tabIconMarginY = 9.0f;

		// An unknown type returns here, so no tab is built and the touch listener is never added.
		switch(type)
		{
		case TabSizeType.Large:
			_enableTabWidth = 168.0f;
			_disableTabWidth = 126.0f;
			tabHeight = 56.0f;
			enableTabIconData = UISettingValues.BDTabDialogTabLargeEnable;
			disableTabIconData = UISettingValues.BDTabDialogTabLargeDisable;
			break;
		case TabSizeType.Small:
			_enableTabWidth = 124.0f;
			_disableTabWidth = 96.0f;
			tabHeight = 48.0f;
			enableTabIconData = UISettingValues.BDTabDialogTabSmallEnable;
			disableTabIconData = UISettingValues.BDTabDialogTabSmallDisable;
			break;
		default:
			return;
		}

		// The row needs one wide tab plus numberOfTab - 1 narrow tabs, each narrow tab preceded by
		// a gap. If the row does not fit, the error is only logged and _sideMargin turns negative.
		if(_fullWidth < _enableTabWidth + (_disableTabWidth + _tabGap)*(numberOfTab-1))
		{
			CRLog.Error("Tab window is smaller than width of create tabs");
		}
		// Example: Small with four tabs, gap 4 and width 600 gives a row of 124 + 3 * 96 + 3 * 4 =
		// 424. _sideMargin is then (600 - 424) / 2 = 88.
		_sideMargin = (_fullWidth - (_enableTabWidth + _disableTabWidth*(numberOfTab-1) + _tabGap*(numberOfTab-1)))*0.5f;

		//enable tab
		CRSprite enabledTab = new CRSprite(new Vector3(_sideMargin, rect.height-tabIconMarginY, 0.0f), enableTabIconData, "EnabledTab", _selfTransform);
		this.AddImage(enabledTab.render);
		_enabledTab = enabledTab;

		// The background box is parented to the wide tab, so it moves with it when TabEnabling
		// shifts the tab.
		Rect tabBlankRect = new Rect(0, tabIconMarginY, _enableTabWidth, tabHeight);
		CRBlankBox enableTabBlank = new CRBlankBox(true, tabBlankRect, Values.TOWN_INNER_BD_BG_COLOR,
			48, (EasyMotion2D.SpriteRendererAnchor)EasyMotion2D.SpriteRenderer.ANCHOR_UPPER_CENTER, "EnableTabBG", enabledTab.selfTransform);
		this.AddImage(enableTabBlank.render);

		// The wide tab shows row 0's selected icon, and narrow slot i shows tab i + 1's unselected
		// icon.
		CRSpriteData enableTabIconValue = _tabIconValues[0, 1];
		CRSprite enabledTabIcon = new CRSprite(
			new Vector3(_enableTabWidth*0.5f, 0.0f, 0.0f),
			enableTabIconValue, "TabIcon", enabledTab.selfTransform);
		this.AddImage(enabledTabIcon.render);
		_enabledTabIcon = enabledTabIcon;

		//disabled tabs
		float firstMargin = _sideMargin + _enableTabWidth;

		for(int i=0; i<numberOfTab-1; i++)
		{
			// Slot i starts at _sideMargin + wide width + gap + i * (narrow width + gap). In the
			// example that is 216, 316 and 416. The last slot ends at 512, which leaves 88 on the
			// right too.
			float calculatedGap = _tabGap + (_disableTabWidth+_tabGap)*i;
			Vector3 pos = new Vector3(firstMargin + calculatedGap, rect.height, 0.0f);
			CRSprite sprite = new CRSprite(pos, disableTabIconData, "DisabledTab_"+i, _selfTransform);
			this.AddImage(sprite.render);
			_disabledTabs[i] = sprite;

			// Only narrow tabs get a collider, sized to the narrow width and the tab height, so
			// only they can match a transform in PressedButton.
			sprite.selfTransform.gameObject.AddComponent(typeof(BoxCollider));
			BoxCollider collider = sprite.selfTransform.GetComponent<BoxCollider>();
			collider.center = new Vector3(_disableTabWidth*0.5f, tabBlankRect.height*0.5f, 0.0f);
			collider.size = new Vector3(_disableTabWidth, tabBlankRect.height, 0.0f);

			CRSpriteData disableTabIconValue = _tabIconValues[i+1, 0];
			CRSprite disabledTabIcon = new CRSprite(
				new Vector3(_disableTabWidth*0.5f, 0.0f, 0.0f),
				disableTabIconValue, "TabIcon", sprite.selfTransform);
			this.AddImage(disabledTabIcon.render);
			_disabledTabIcons[i] = disabledTabIcon;
		}

		//left line
		float lineScaleDevider = 4.0f;
		// The left line's x scale is _sideMargin / 4, which is 22 in the example. TabEnabling
		// keeps it at the wide tab's x / 4.
		CRSprite leftTopLine = new CRSprite(new Vector3(0, rect.height, 0.0f), UISettingValues.BDTabDialogLineTL, 
		                                    "upperLineLeft", _selfTransform);
		Vector3 scale_ = leftTopLine.selfTransform.localScale;
		scale_.x = _sideMargin/lineScaleDevider;
		leftTopLine.selfTransform.localScale = scale_;
		this.AddImage(leftTopLine.render);
		_leftTopLine = leftTopLine;
		//right line
		CRSprite rightTopLine = new CRSprite(new Vector3(rect.width, rect.height, 0.0f), UISettingValues.BDTabDialogLineTR, 
		                                     "upperLineRight", _selfTransform);
		scale_ = leftTopLine.selfTransform.localScale;
		scale_.x = (_fullWidth - (_sideMargin+_enableTabWidth))/lineScaleDevider;
		rightTopLine.selfTransform.localScale = scale_;
		this.AddImage(rightTopLine.render);
		_rightTopLine = rightTopLine;

		var touchInterface = CameraUtil.instance.commonTouchInterface;
		touchInterface.AddListener(this);
	}

	/// <summary>
	/// Only tab enableNum's list is activated and refreshed; the parent must already be set. Narrow
	/// slots before enableNum show tabs 0 to enableNum - 1 to the left of the wide tab, and the
	/// remaining slots show the tabs after it. Slot i therefore stands for tab i or tab i + 1.
	/// </summary>
	public void TabEnabling(int enableNum)
	{
		_tabParentDialog.ClearDescription();
		_tabParentDialog.TabSelected(enableNum);

		for( int i = 0; i < _maxNumOfTab; ++i )
		{
			if( _tabListArray[i] != null )
			{
				if(i == enableNum)
				{
					_tabListArray[i].ActivateListener(true);
					_tabListArray[i].SetActivate(true, true);
					_tabListArray[i].Refresh();
				}
				else
				{
					_tabListArray[i].ActivateListener(false);
					_tabListArray[i].SetActivate(false, false);
				}
			}
		}

		// An out-of-range index is only logged, and the method goes on.
		if(enableNum >= _maxNumOfTab)
		{
			CRLog.Error("TabEnabling(" + enableNum + "): Parameter index is greater than the maximum index(" + (_maxNumOfTab-1) + ").");
		}

		int i_ = 0;

		for(; i_<enableNum; i_++)
		{
			Vector3 pos = _disabledTabs[i_].selfTransform.localPosition;
			pos.x = _sideMargin + (_disableTabWidth+_tabGap)*i_;
			_disabledTabs[i_].selfTransform.localPosition = pos;
			
			CRSpriteData sprite = _tabIconValues[i_, 0];
			_disabledTabIcons[i_].ChangeSprite(sprite);
		}

		Vector3 pos_ = _enabledTab.selfTransform.localPosition;
		// Example with the layout above and enableNum 1: slot 0 sits at 88, and the wide tab at 88
		// + 100 = 188, ending at 312. Slots 1 and 2 sit at 316 and 416.
		float pos_x = _sideMargin + (_disableTabWidth+_tabGap) * enableNum;
		pos_.x = pos_x;
		_enabledTab.selfTransform.localPosition = pos_;
		CRSpriteData sprite_en = _tabIconValues[enableNum, 1];
		_enabledTabIcon.ChangeSprite(sprite_en);

		float nextMargin = _sideMargin + _enableTabWidth + _tabGap;
		for(; i_ < _maxNumOfTab-1; i_++)
		{
			Vector3 pos = _disabledTabs[i_].selfTransform.localPosition;
			pos.x = nextMargin + (_disableTabWidth+_tabGap)*i_;
			_disabledTabs[i_].selfTransform.localPosition = pos;
			
			CRSpriteData sprite = _tabIconValues[i_+1, 0];
			_disabledTabIcons[i_].ChangeSprite(sprite);
		}
		
		float lineScaleDevider = 4.0f;
		Vector3 scale = _leftTopLine.selfTransform.localScale;
		// Both lines follow the wide tab: 188 / 4 = 47 on the left and (600 - 312) / 4 = 72 on the
		// right in the example.
		scale.x = pos_x/lineScaleDevider;
		_leftTopLine.selfTransform.localScale = scale;

		Vector3 scale2 = _rightTopLine.selfTransform.localScale;
		scale2.x = (_fullWidth - (pos_x + _enableTabWidth))/lineScaleDevider;
		_rightTopLine.selfTransform.localScale = scale2;

		_currentSelectedTab = enableNum;
	}

	/// <summary>
	/// Acts only on a touch that ends on a narrow tab while touches are enabled and a building
	/// controller is set and not grabbing. Began and Move do nothing.
	/// </summary>
	public void PressedButton(Vector3 position, TouchState state, Transform transform)
	{
		if(_touchEnable)
		{
			switch(state)
			{
			case TouchState.Began:
				break;
			case TouchState.Move:
				break;
			case TouchState.End:
				if(_buildingController != null && _buildingController.IsGrabbing() == false)
				{
					for(int i=0; i<_maxNumOfTab-1; i++)
					{
						if(_disabledTabs[i].selfTransform.Equals(transform))
						{
							// Slots to the left of the selected tab stand for tab i, and the
							// others for tab i + 1. Example: with tab 2 selected, slot 1 selects
							// tab 1 and slot 2 selects tab 3.
							if(i < _currentSelectedTab) i--;
							
							SoundManager.instance.Play(EffectSoundId.Btn_00);
							TabEnabling(i+1);
							break;
						}
					}
				}
				break;
			}
		}
	}
}
