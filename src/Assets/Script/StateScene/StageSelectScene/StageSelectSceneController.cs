/*
 * Runs the stage select screen, which has an area-select layer with three area slots and, for each
 * area, a scrollable layer of stage icons. Awake finds scene objects by name, works out which
 * areas and stages the current profile has opened, and builds the LocalArea and StageIcon records.
 * Start then picks the first state from the area the game manager remembers. Once Update has
 * registered this object as a touch listener, PressedButton sends each touch to the back button,
 * to GlobalButtonHandler in area select, or to LocalButtonHandler inside an area.
 * StateToAreaSelect and StateToStageSelect switch between the two states by toggling layers,
 * colliders, camera, scrolling and title, and both keep _layerState current for the other
 * handlers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StageSelectSceneController : MonoBehaviour, ITouchInterface {
	/// <summary>
	/// One area slot on the global layer, linking its slot transform, highlight sprite and collider
	/// to the local layer that is shown when the area is entered; isOpen decides whether touching
	/// the slot can enter it.
	/// </summary>
	private class LocalArea {
		private Transform _selfTransform;
		private StageSelectAreaType _areaType;
		private bool _isOpen;
		private GameObject _layerObject;
		private EasyMotion2D.SpriteRenderer _selectRenderer;
		private BoxCollider _collider;

		public LocalArea(Transform selfTransform
		                 , StageSelectAreaType areaType, bool isOpen
		                 , GameObject layerObject, EasyMotion2D.SpriteRenderer selectRenderer
		                 , BoxCollider collider)
		{
			_selfTransform = selfTransform;
			_areaType = areaType;
			_isOpen = isOpen;
			_layerObject = layerObject;
			_selectRenderer = selectRenderer;
			_collider = collider;
		}

		/// <summary>
		/// Clears the highlight renderer before dropping it, and drops the other scene references,
		/// so the record no longer holds scene objects.
		/// </summary>
		public void ReleaseSelf() {
			_selfTransform = null;
			_layerObject = null;
			if (_selectRenderer != null) {
				_selectRenderer.Clear();
				_selectRenderer = null;
			}
			_collider = null;
		}

		public Transform selfTransform {
			get { return _selfTransform; }
		}

		public StageSelectAreaType areaType {
			get { return _areaType; }
		}

		public bool isOpen {
			get { return _isOpen; }
		}

		public GameObject layerObject {
			get { return _layerObject; }
		}

		public EasyMotion2D.SpriteRenderer selectRenderer {
			get { return _selectRenderer; }
		}

		public BoxCollider collider {
			get { return _collider; }
		}
	}

	/// <summary>
	/// One selectable stage icon inside an area layer. It records the stage type, the 1-based stage
	/// number (for sub stages, the parent's number) and the sub number, which is 0 except for sub
	/// stages; these values are passed on to GameSceneParamData when a stage is launched.
	/// </summary>
	private class StageIcon {
		private StageType _stageType;
		private int _stageNum;
		private int _subNum;
		private Transform _selfTransform;
		private EasyMotion2D.SpriteRenderer _selectRenderer;
		private BoxCollider _collider;

		public StageIcon(StageType stageType
		                 , int stageNum, int subNum
		                 , Transform selfTransform
		                 , EasyMotion2D.SpriteRenderer selectRenderer
		                 , BoxCollider collider)
		{
			_stageType = stageType;
			_stageNum = stageNum;
			_subNum = subNum;
			_selfTransform = selfTransform;
			_selectRenderer = selectRenderer;
			_collider = collider;
		}

		public void ReleaseSelf() {
			_selfTransform = null;
			if (_selectRenderer != null) {
				_selectRenderer.Clear();
				_selectRenderer = null;
			}
			_collider = null;
		}

		public StageType stageType {
			get { return _stageType; }
		}

		public int stageNum {
			get { return _stageNum; }
		}

		public int subNum {
			get { return _subNum; }
		}

		public Transform selfTransform {
			get { return _selfTransform; }
		}

		public EasyMotion2D.SpriteRenderer selectRenderer {
			get { return _selectRenderer; }
		}

		public BoxCollider collider {
			get { return _collider; }
		}
	}

	private GameManager _gameManager;

	private GameObject _areaSelectLayer;
	private GameObject _ygLayer;
	private GameObject _gdLayer;
	private GameObject _nfLayer;

	private Transform _backButtonTransform;
	private EasyMotion2D.SpriteRenderer _backButtonRenderer;
	private bool _backButtonSelected;
	/// <summary>
	/// Guards the one-time touch registration in Update so it runs on the first frame only.
	/// </summary>
	private bool _once;
	/// <summary>
	/// Set on Began and cleared after End, so Move and End events that did not start with a Began
	/// on this screen are ignored.
	/// </summary>
	private bool _touchBegan;

	// area
	private LocalArea[] _localAreas;
	private int _numOfArea;

	// stage
	private LocalArea _selectLocalArea;
	private int _numOfStageYG;
	private int _numOfStageGD;
	private int _numOfStageNF;
	private int _numOfStageInfinityYG;
	private int _numOfStageInfinityGD;
	private int _numOfStageInfinityNF;
	private StageIcon[] _stageIconsYG;
	private StageIcon[] _stageIconsGD;
	private StageIcon[] _stageIconsNF;
	/// <summary>
	/// The icon under the current touch; a second tap on the same icon compares it with
	/// _selectStageIcon to launch the stage.
	/// </summary>
	private StageIcon _hoverStageIcon;
	/// <summary>
	/// The icon that was hovered before the current touch began, which tells a first tap apart from
	/// a confirming second tap.
	/// </summary>
	private StageIcon _selectStageIcon;

	private Transform _stageGoTransform;
	private EasyMotion2D.SpriteRenderer _stageGoRenderer;

	/// <summary>
	/// AreaSelect while the area slots are shown, otherwise the area being browsed; the title, icon
	/// lookup and back button all branch on it.
	/// </summary>
	private StageSelectAreaType _layerState;
	private SpeechDialog _stageDescriptionDialog;
	/// <summary>
	/// Tracks whether the description dialog is in its raised position, so show and hide only start
	/// a move when the state actually changes.
	/// </summary>
	private bool _isStageDescriptionShow;
	private SaveData _currentProfile;
	private DefaultFlicker _defaultFlicker;
	private EffectExecuter _lightEffect;

	// title
	private Transform _titleTransform;
	private EasyMotion2D.BitmapFontTextRenderer _titleTextRenderer;
	private EasyMotion2D.BitmapFontTextRenderer _titleTextShadowRenderer;

	// stage clear data
	private StageDataCollectionCopy _stageDataCollection;
	
	// open effect data
	private EasyMotion2D.SpriteRenderer _lockGD;
	private EasyMotion2D.SpriteRenderer _lockNF;
	/// <summary>
	/// Set in Awake when an area has just been opened, so the next StateToAreaSelect plays the
	/// unlock effect on that area's lock sprite.
	/// </summary>
	private bool _openEffectGD;
	private bool _openEffectNF;

	/// <summary>
	/// Releases everything when the scene object is destroyed, so the helper objects' renderers and
	/// dialogs are cleared along with it.
	/// </summary>
	private void OnDestroy() {
		ReleaseSelf();
	}

	public void ReleaseSelf() {
		_gameManager = null;
		_areaSelectLayer = null;
		_ygLayer = null;
		_gdLayer = null;
		_nfLayer = null;
		_backButtonTransform = null;
		if(_backButtonRenderer != null) {
			_backButtonRenderer.Clear();
			_backButtonRenderer = null;
		}
		// Each array entry is released and nulled before the array itself is dropped, and null
		// entries are skipped.
		if (_localAreas != null) {
			for (int i = 0, lengthLocalAreas = _localAreas.Length; 
			     i < lengthLocalAreas; ++i) {
				if (_localAreas[i] != null) {
					_localAreas[i].ReleaseSelf();
					_localAreas[i] = null;
				}
			}
			_localAreas = null;
		}
		if (_selectLocalArea != null) {
			_selectLocalArea.ReleaseSelf();
			_selectLocalArea = null;
		}
		if (_stageIconsYG != null) {
			for (int i = 0, lengthStageIconsYG = _stageIconsYG.Length; 
			     i < lengthStageIconsYG; ++i) {
				if (_stageIconsYG[i] != null) {
					_stageIconsYG[i].ReleaseSelf();
					_stageIconsYG[i] = null;
				}
			}
			_stageIconsYG = null;
		}
		if (_stageIconsGD != null) {
			for (int i = 0, lengthStageIconsGD = _stageIconsGD.Length; 
			     i < lengthStageIconsGD; ++i) {
				if (_stageIconsGD[i] != null) {
					_stageIconsGD[i].ReleaseSelf();
					_stageIconsGD[i] = null;
				}
			}
			_stageIconsGD = null;
		}
		if (_stageIconsNF != null) {
			for (int i = 0, lengthStageIconsNF = _stageIconsNF.Length; 
			     i < lengthStageIconsNF; ++i) {
				if (_stageIconsNF[i] != null) {
					_stageIconsNF[i].ReleaseSelf();
					_stageIconsNF[i] = null;
				}
			}
			_stageIconsNF = null;
		}
		if (_hoverStageIcon != null) {
			_hoverStageIcon.ReleaseSelf();
			_hoverStageIcon = null;
		}
		if (_selectStageIcon != null) {
			_selectStageIcon.ReleaseSelf();
			_selectStageIcon = null;
		}
		_stageGoTransform = null;
		if(_stageGoRenderer != null) {
			_stageGoRenderer.Clear();
			_stageGoRenderer = null;
		}
		if(_stageDescriptionDialog != null) {
			_stageDescriptionDialog.ReleaseSelf();
			_stageDescriptionDialog = null;
		}
		_currentProfile = null;
		_defaultFlicker = null;
		if (_lightEffect != null) {
			_lightEffect.ReleaseSelf();
			_lightEffect = null;
		}
		_titleTransform = null;
		if (_titleTextRenderer != null) {
			_titleTextRenderer.Clear();
			_titleTextRenderer = null;
		}
		if(_titleTextShadowRenderer != null) {
			_titleTextShadowRenderer.Clear();
			_titleTextShadowRenderer = null;
		}
		if (_stageDataCollection != null) {
			_stageDataCollection.ReleaseSelf();
			_stageDataCollection = null;
		}
		if (_lockGD != null) {
			_lockGD.Clear();
			_lockGD = null;
		}
		if (_lockNF != null) {
			_lockNF.Clear();
			_lockNF = null;
		}
	}

	// Awake
	void Awake() {
		// Scene transition bookkeeping is finished first, before any scene objects are looked up.
		_gameManager = GameManager.instance;
		_gameManager.DidFinishedSceneTransition();

		Transform cameraTransform = Camera.main.transform;
		// back buttons
		_backButtonTransform = cameraTransform.Find ("BackButton");
		_defaultFlicker = cameraTransform.GetComponent<DefaultFlicker> ();
		_backButtonRenderer = _backButtonTransform.Find ("SpriteSel").GetComponent<EasyMotion2D.SpriteRenderer>();

		// title
		_titleTransform = Camera.main.transform.transform.Find("Title");
		_titleTextRenderer = _titleTransform.Find("Text").GetComponent<EasyMotion2D.BitmapFontTextRenderer>();
		_titleTextShadowRenderer = _titleTransform.Find("TextShadow").GetComponent<EasyMotion2D.BitmapFontTextRenderer>();
		_titleTextRenderer.font = GameManager.instance.LanguageFont;
		_titleTextShadowRenderer.font = GameManager.instance.LanguageFont;

		// stage clear data
		GameObject instantiatedObject = (GameObject)Instantiate((GameObject)Resources.Load("GameData/StageClearData", typeof(GameObject)));
		if (instantiatedObject != null) {
			StageDataCollection tempObject = instantiatedObject.GetComponent<StageDataCollection>();
			_stageDataCollection = new StageDataCollectionCopy (tempObject);
			Destroy (instantiatedObject);
		}

		_areaSelectLayer = GameObject.Find ("GlobalLayer") as GameObject;
		_ygLayer = GameObject.Find ("LocalLayerYG") as GameObject;
		_gdLayer = GameObject.Find ("LocalLayerGD") as GameObject;
		_nfLayer = GameObject.Find ("LocalLayerNF") as GameObject;

		// areas
		Transform slotsTransform = _areaSelectLayer.transform.Find("Slots");
		Transform ygTransform = slotsTransform.Find("0");
		Transform gdTransform = slotsTransform.Find("1");
		Transform nfTransform = slotsTransform.Find("2");
		// The open flags come from the profile and decide both the lock sprites below and each
		// LocalArea's isOpen.
		_currentProfile = _gameManager.currentProfile;
		bool openedGD = _currentProfile._areaOpenGD;
		bool openedNF = _currentProfile._areaOpenNF;
		_lockGD = gdTransform.Find("Lock").GetComponent<EasyMotion2D.SpriteRenderer>();
		_lockNF = nfTransform.Find("Lock").GetComponent<EasyMotion2D.SpriteRenderer>();

		// When the area is open but its first normal stage is still Close, the area has just been
		// unlocked. The stage is marked Open and registered as new, and the lock stays visible so
		// AreaOpenEffect can fade it. Otherwise the lock is hidden at once.
		if (openedNF) {
			StageOpenType openType = _currentProfile._stageOpenNormalNF[0];
			if (openType == StageOpenType.Close) {
				_currentProfile._stageOpenNormalNF[0] = StageOpenType.Open;
				_openEffectNF = true;
				_gameManager.NewStageOpenSet(StageSelectAreaType.NFArea, StageType.Normal, 0);
			} else {
				_lockNF.visible = false;
			}
		}

		if (openedGD) {
			StageOpenType openType = _currentProfile._stageOpenNormalGD[0];
			if (openType == StageOpenType.Close) {
				_currentProfile._stageOpenNormalGD[0] = StageOpenType.Open;
				_openEffectGD = true;
				_gameManager.NewStageOpenSet(StageSelectAreaType.GDArea, StageType.Normal, 0);
			} else {
				_lockGD.visible = false;
			}
		}

		// YG is always created as open; GD and NF follow the profile flags.
		LocalArea ygArea = new LocalArea (ygTransform, StageSelectAreaType.YGArea, true, _ygLayer, ygTransform.GetComponent<EasyMotion2D.SpriteRenderer>(), ygTransform.GetComponent<BoxCollider>());
		LocalArea gdArea = new LocalArea (gdTransform, StageSelectAreaType.GDArea, openedGD, _gdLayer, gdTransform.GetComponent<EasyMotion2D.SpriteRenderer>(), gdTransform.GetComponent<BoxCollider>());
		LocalArea nfArea = new LocalArea (nfTransform, StageSelectAreaType.NFArea, openedNF, _nfLayer, nfTransform.GetComponent<EasyMotion2D.SpriteRenderer>(), nfTransform.GetComponent<BoxCollider>());
		_numOfArea = 3;
		_localAreas = new LocalArea[_numOfArea];
		_localAreas[0] = ygArea;
		_localAreas[1] = gdArea;
		_localAreas[2] = nfArea;
		_selectLocalArea = null;
		_layerState = StageSelectAreaType.AreaSelect;

		// stage
		_stageIconsYG = StageIconDataSetting (StageSelectAreaType.YGArea, _ygLayer.transform.Find ("StageIcons"));
		_stageIconsGD = StageIconDataSetting (StageSelectAreaType.GDArea, _gdLayer.transform.Find ("StageIcons"));
		_stageIconsNF = StageIconDataSetting (StageSelectAreaType.NFArea, _nfLayer.transform.Find ("StageIcons"));

		// dialog
		float textPlateAlpha = 0.6f;
		Color bgColor = new Color (0.16f, 0.12f, 0.1f, 1f);
		// The dialog starts at y = -128 + 2 = -126, the same lowered position that
		// HideDescriptionDialog moves it to, so the first ShowDescriptionDialog raises it from
		// there.
		_stageDescriptionDialog = MakeSpeechDialog(SpeechDialogType.MainSpeechNonNametag, 940, bgColor, 1f);
		_stageDescriptionDialog.selfTransform.localPosition = new Vector3(10f, -128f + (1f * 2.0f), 0f);
		_stageDescriptionDialog.SetBGAlpha(textPlateAlpha);
	}

	// Start
	void Start() {
		// Scrolling stays off until an area is entered; StateToStageSelect sets its content size
		// and starts it.
		_defaultFlicker.StopFlicking ();
		// effect
		ImageEffect.instance.ScreenBlackOutFromDark(1f, 0f);
		_lightEffect = new EffectExecuter(EffectId.LightEffect, 0f, 0f);

		// Reopens the area the game manager remembers when that area is still open. If it is
		// closed, or if no area is remembered, the screen falls back to area select when GD is
		// unlocked, or goes straight into YG when GD is not, since YG is then the only area.
		if (_gameManager.stageSelectSceneArea != StageSelectAreaType.AreaSelect) {
			// Takes the area enum value minus one as the _localAreas slot index; the switch below
			// then reassigns the same slot by area name.
			int areaIndex = (int)_gameManager.stageSelectSceneArea - 1;
			_selectLocalArea = GetLocalArea(_localAreas[areaIndex].selfTransform);
			if (_selectLocalArea != null && _selectLocalArea.isOpen) {
				switch(_gameManager.stageSelectSceneArea) {
				case StageSelectAreaType.YGArea:
					_selectLocalArea = _localAreas[0];
					break;
				case StageSelectAreaType.GDArea:
					_selectLocalArea = _localAreas[1];
					break;
				case StageSelectAreaType.NFArea:
					_selectLocalArea = _localAreas[2];
					break;
				}
				StateToStageSelect();
			} else {
				if(_gameManager.currentProfile._areaOpenGD) {
					StateToAreaSelect();
				} else {
					_selectLocalArea = _localAreas[0];
					StateToStageSelect();
				}
			}
		} else {
			if(_gameManager.currentProfile._areaOpenGD) {
				StateToAreaSelect();
			} else {
				_selectLocalArea = _localAreas[0];
				StateToStageSelect();
			}
		}
	}

	// GetNumberOfStage
	//  -1: Fail
	private int GetNumberOfStage(StageSelectAreaType areaType, StageType stageType, int parentStage) {
		switch(areaType) {
		case StageSelectAreaType.YGArea:
			switch(stageType) {
			case StageType.Normal:
			case StageType.Boss:      return 15;
			case StageType.Infinite:  return 1;
			case StageType.Sub:
				switch(parentStage) {
				case 5:   return 4;
				case 12:  return 5;
				}
				break;
			}
			break;
		case StageSelectAreaType.GDArea:
			switch(stageType) {
			case StageType.Normal:
			case StageType.Boss:      return 13;
			case StageType.Infinite:  return 1;
			case StageType.Sub:
				switch(parentStage) {
				case 12:  return 8;
				}
				break;
			}
			break;
		case StageSelectAreaType.NFArea:
			switch(stageType) {
			case StageType.Normal:
			case StageType.Boss:      return 19;
			case StageType.Infinite:  return 2;
			case StageType.Sub:
				switch(parentStage) {
				case 2:   return 3;
				case 7:   return 1;
				}
				break;
			}
			break;
		}

		return -1;
	}

	/// <summary>
	/// Builds the selectable icons for one area from its StageIcons transform and the profile's
	/// open states, in this order: normal or boss icons named "1", "2"…, or "N_Boss"; sub icons
	/// "Sub_P-S"; infinite icons "Infinite_N". All colliders are disabled here and enabled later by
	/// LocalColliderEnable. Stages that are not open are hidden and left out of the result, so only
	/// reachable icons can be hit-tested.
	/// </summary>
	private StageIcon[] StageIconDataSetting(StageSelectAreaType areaType, Transform stageIconsTransform) {
		List<StageIcon> stageIcons = new List<StageIcon>();

		// normal
		StageOpenType[] normalStageArray = _currentProfile.GetStageOpenDataArray (areaType, StageType.Normal, 0);
		int numOfNormalStage = 0;
		if (normalStageArray != null) {
			numOfNormalStage = GetNumberOfStage (areaType, StageType.Normal, -1);
			// A shorter profile array is only logged; the loop below still reads up to the full
			// stage count.
			if (numOfNormalStage > normalStageArray.Length) {
				CRLog.Error ("Not Enough " + areaType + " Normal Stage. in data set with: " + 
				             numOfNormalStage + " but in array only have: " + normalStageArray.Length);
			}
			for (int i = 0; i < numOfNormalStage; ++i) {
				// Looks up the plain number first and falls back to the "_Boss" suffix, which is
				// how a boss icon is told apart. The first number with neither name ends the
				// normal loop.
				Transform stageTransform = stageIconsTransform.Find (((i + 1)).ToString ());
				bool isBossStage = false;
				if (stageTransform == null) {
					stageTransform = (stageIconsTransform.Find (((i + 1)).ToString () + "_Boss"));
					if(stageTransform != null) {
						isBossStage = true;
					} else {
						CRLog.Error ("stop finding normal/boss at " + (i + 1));
						break;
					}
				}
				if (stageTransform != null) {
					EasyMotion2D.SpriteRenderer normalRenderer = stageTransform.Find ("Normal").GetComponent<EasyMotion2D.SpriteRenderer>();
					BoxCollider collider = stageTransform.GetComponent <BoxCollider>();
					collider.enabled = false;
					// Any normal state other than Close counts as reachable here, whereas sub and
					// infinite stages accept only Open, Clear and ClearMisun.
					if (normalStageArray[i] != StageOpenType.Close) {
						normalRenderer.visible = true;
						EasyMotion2D.SpriteRenderer selectRenderer = stageTransform.Find ("Select").GetComponent<EasyMotion2D.SpriteRenderer>();
						collider = stageTransform.GetComponent <BoxCollider> ();
						StageIcon stageIcon = new StageIcon (isBossStage ? StageType.Boss : StageType.Normal, i + 1, 0, stageTransform, selectRenderer, collider);
						stageIcons.Add (stageIcon);
					} else {
						normalRenderer.visible = false;
					}
				} else {
					CRLog.Error ("stop finding normal/boss at " + (i + 1));
					break;
				}
			}
		}

		// sub
		for (int i = 1; i <= numOfNormalStage; ++i) {
			// The sub count comes from the parent number, so each parent with sub stages gets its
			// own profile array.
			int numOfSubStage = GetNumberOfStage(areaType, StageType.Sub, i);
			if(numOfSubStage < 0) {
				continue;
			}
			StageOpenType[] subStageArray = _currentProfile.GetStageOpenDataArray (areaType, StageType.Sub, i);
			if (subStageArray != null) {
				if (numOfSubStage > subStageArray.Length) {
					CRLog.Error ("Not Enough " + areaType + " Sub Stage. in data set with: " + 
					             numOfSubStage + " but in array only have: " + subStageArray.Length);
				}
				for (int j = 0; j < numOfSubStage; ++j) {
					// Sub icons are named by parent and sub number, both 1-based; a missing one
					// stops that parent's remaining subs with an error log.
					Transform subStageTransform = stageIconsTransform.Find ("Sub_" + i.ToString () + "-" + ((j + 1)).ToString ());
					if (subStageTransform != null) {
						EasyMotion2D.SpriteRenderer normalRenderer = subStageTransform.Find ("Normal").GetComponent<EasyMotion2D.SpriteRenderer>();
						normalRenderer.visible = false;
						BoxCollider collider = subStageTransform.GetComponent <BoxCollider>();
						collider.enabled = false;
						if (subStageArray[j] == StageOpenType.Open || subStageArray[j] == StageOpenType.Clear || subStageArray[j] == StageOpenType.ClearMisun) {
							normalRenderer.visible = true;
							EasyMotion2D.SpriteRenderer selectRenderer = subStageTransform.Find ("Select").GetComponent<EasyMotion2D.SpriteRenderer>();
							collider = subStageTransform.GetComponent <BoxCollider> ();
							StageIcon stageIcon = new StageIcon (StageType.Sub, i, j + 1, subStageTransform, selectRenderer, collider);
							stageIcons.Add (stageIcon);
						}
					} else {
						CRLog.Error ("stop finding sub at " + i + "-" + (j + 1));
						break;
					}
				}
			}
		}

		// infinite
		StageOpenType[] infiniteStageArray = _currentProfile.GetStageOpenDataArray (areaType, StageType.Infinite, 0);
		if (normalStageArray != null) {
			int numOfInfiniteStage = GetNumberOfStage(areaType, StageType.Infinite, -1);
			if (numOfInfiniteStage > infiniteStageArray.Length) {
				CRLog.Error ("Not Enough " + areaType + " Infinit Stage. in data set with: " + 
				             numOfInfiniteStage + " but in array only have: " + infiniteStageArray.Length);
			}
			for (int i = 0; i < numOfInfiniteStage; ++i) {
				Transform infiniteTransform = stageIconsTransform.Find ("Infinite_" + (i + 1).ToString ());
				CRLog.L ("Stage(" + i + ") : Name=> " + infiniteTransform + "  / infiniteStageArray : " + infiniteStageArray [i]);
				if (infiniteTransform != null) {
					EasyMotion2D.SpriteRenderer normalRenderer = infiniteTransform.Find ("Normal").GetComponent<EasyMotion2D.SpriteRenderer> ();
					normalRenderer.visible = false;
					BoxCollider collider = infiniteTransform.GetComponent <BoxCollider> ();
					collider.enabled = false;
					if (infiniteStageArray [i] == StageOpenType.Open || infiniteStageArray [i] == StageOpenType.Clear || infiniteStageArray [i] == StageOpenType.ClearMisun) {
						normalRenderer.visible = true;
						EasyMotion2D.SpriteRenderer selectRenderer = infiniteTransform.Find ("Select").GetComponent<EasyMotion2D.SpriteRenderer> ();
						collider = infiniteTransform.GetComponent <BoxCollider> ();
						StageIcon stageIcon = new StageIcon (StageType.Infinite, i + 1, 0, infiniteTransform, selectRenderer, collider);
						stageIcons.Add (stageIcon);
					}
				} else {
					CRLog.Error ("stop finding infinite at " + (i + 1));
					break;
				}
			}
		}

		return stageIcons.ToArray ();
	}

	/// <summary>
	/// Touch listening and the banner ad calls are deferred to the first Update, after Awake and
	/// Start have set up the state the touch handlers read.
	/// </summary>
	void Update() {
		if (!_once) {
			_once = true;
			_gameManager.ReadyToReceiveTouch();
			CommonTouchInterface commonTouchInterface = CameraUtil.instance.commonTouchInterface;
			commonTouchInterface.AddListener(this);
			AdProxy.instance.HideBannerAd( SceneTypeForAd.Loading );
			AdProxy.instance.RefreshBannerAd( SceneTypeForAd.Loading );
		}
	}

	// make dialog
	private SpeechDialog MakeSpeechDialog(SpeechDialogType type, float width, Color bgColor, float startAlpha) {
		// Centres the dialog horizontally. For example, with a fixed screen width of 960 and a
		// width of 940, x = (960 - 940) / 2 = 10.
		float x = (CameraUtil.instance.fixedScreenWidth - width) / 2f;
		SpeechDialog dialog = new SpeechDialog (type, new Rect (x, 0f, width, 128f), bgColor, startAlpha);
		return dialog;
	}

	// state change
	private void StateToAreaSelect() {
		// Runs before _layerState is reset, so it stores the camera position of the area being
		// left, which GetAreaCamPostion restores on the next entry.
		SetAreaCamPostion (_layerState);
		_defaultFlicker.StopFlicking();
		SelectAreaRenderer(null); // deselect
		CameraUtil.instance.ResetCameraPosition();
		ImageEffect.instance.ScreenBlackOutFromDark(0.4f);
		HideDescriptionDialog();
		StageGoIconDeactivate();
		if(_hoverStageIcon != null) {
			_hoverStageIcon.selectRenderer.visible = false;
			_hoverStageIcon = null;
		}
		_stageDescriptionDialog.selfTransform.gameObject.SetActiveRecursively(false);
		// Only the icons of the area being left are disabled; the area colliders are re-enabled
		// below so the slots can be tapped again.
		LocalColliderEnable(_layerState, false);
		_layerState = StageSelectAreaType.AreaSelect;
		_areaSelectLayer.SetActiveRecursively(true);
		if(_selectLocalArea != null){
			_selectLocalArea.selectRenderer.visible = false;
		}
		_selectLocalArea = null;
		GlobalColliderEnable(true);
		// Passing null deactivates every local layer, leaving only the global layer visible.
		GlobalLayerActivate (null);
		TitleShow();

		// open effect
		if (_openEffectGD || _openEffectNF) {
			StartCoroutine (AreaOpenEffect ());
		}
	}

	/// <summary>
	/// After a 0.4 s delay, flashes the light effect on one lock and fades it out. Because of the
	/// else-if, a single run handles GD first; if NF is also flagged, its flag stays set for the
	/// next StateToAreaSelect.
	/// </summary>
	private IEnumerator AreaOpenEffect() {
		yield return new WaitForSeconds (0.4f);
		if (_openEffectGD) {
			_openEffectGD = false;
			_lightEffect.Show (_lockGD.transform.position, 1, 0);
			var fadeOutData = new IEFadeData(ImageObjectType.Sprite, _lockGD, null, 0.4f, 0f, 0.2f, false, true);
			ImageEffect.instance.FadeOut(fadeOutData);
		} else if (_openEffectNF) {
			_openEffectNF = false;
			_lightEffect.Show (_lockNF.transform.position, 1, 0);
			var fadeOutData = new IEFadeData(ImageObjectType.Sprite, _lockNF, null, 0.4f, 0f, 0.2f, false, true);
			ImageEffect.instance.FadeOut(fadeOutData);
		}
	}

	/// <summary>
	/// Saves the current camera position into the profile slot for the given area; AreaSelect and
	/// any other type store nothing.
	/// </summary>
	private void SetAreaCamPostion(StageSelectAreaType areaType) {
		Vector3 cameraPosition = CameraUtil.instance.cameraTransform.position;
		float x = cameraPosition.x;
		float y = cameraPosition.y;
		switch(areaType) {
		case StageSelectAreaType.YGArea:
			_gameManager.currentProfile._stageSelectYGPosX = x;
			_gameManager.currentProfile._stageSelectYGPosY = y;
			break;
		case StageSelectAreaType.GDArea:
			_gameManager.currentProfile._stageSelectGDPosX = x;
			_gameManager.currentProfile._stageSelectGDPosY = y;
			break;
		case StageSelectAreaType.NFArea:
			_gameManager.currentProfile._stageSelectNFPosX = x;
			_gameManager.currentProfile._stageSelectNFPosY = y;
			break;
		}
	}

	/// <summary>
	/// Reads back the position saved by SetAreaCamPostion, falling back to (480, 320) for any type
	/// that is not one of the three areas.
	/// </summary>
	private Vector3 GetAreaCamPostion(StageSelectAreaType areaType) {
		float x = 480f;
		float y = 320f;
		switch(areaType) {
		case StageSelectAreaType.YGArea:
			x = _gameManager.currentProfile._stageSelectYGPosX;
			y = _gameManager.currentProfile._stageSelectYGPosY;
			break;
		case StageSelectAreaType.GDArea:
			x = _gameManager.currentProfile._stageSelectGDPosX;
			y = _gameManager.currentProfile._stageSelectGDPosY;
			break;
		case StageSelectAreaType.NFArea:
			x = _gameManager.currentProfile._stageSelectNFPosX;
			y = _gameManager.currentProfile._stageSelectNFPosY;
			break;
		}
		return new Vector3(x, y);
	}

	/// <summary>
	/// Does nothing unless an area has been chosen. Otherwise it shows the dialog object, swaps
	/// colliders from area slots to the area's icons, picks that area's "Go" marker and scroll
	/// bounds, restores the saved camera position, and finishes through StateToStageSelectJumper.
	/// </summary>
	private void StateToStageSelect() {
		if (_selectLocalArea != null) {
			_stageDescriptionDialog.selfTransform.gameObject.SetActiveRecursively(true);
			ImageEffect.instance.ScreenBlackOutFromDark(0.4f);
			_layerState = _selectLocalArea.areaType;
			LocalColliderEnable(_layerState, true);
			GlobalColliderEnable(false);

			switch(_layerState) {
			case StageSelectAreaType.YGArea:
				// In YG, the back button is hidden while the first normal stage is still only
				// Open, and shown once it has any other state.
				if(_gameManager.currentProfile._stageOpenNormalYG[0] == StageOpenType.Open) {
					_backButtonTransform.gameObject.SetActiveRecursively(false);
				} else {
					_backButtonTransform.gameObject.SetActiveRecursively(true);
				}
				_stageGoTransform = _ygLayer.transform.Find ("StageIcons").Find ("Go");
				_stageGoRenderer = _stageGoTransform.GetComponent<EasyMotion2D.SpriteRenderer>();
				_defaultFlicker.SetContentSize(960, 1024);
				_defaultFlicker.SetDirection(ScrollingDirection.Vertical);
				break;
			case StageSelectAreaType.GDArea:
				CRLog.Log("NEW ACHIEVEMENT [Enter the Guardian]");
				_stageGoTransform = _gdLayer.transform.Find ("StageIcons").Find ("Go");
				_stageGoRenderer = _stageGoTransform.GetComponent<EasyMotion2D.SpriteRenderer>();
				_defaultFlicker.SetContentSize(960, 1024);
				_defaultFlicker.SetDirection(ScrollingDirection.Vertical);
				break;
			case StageSelectAreaType.NFArea:
				CRLog.Log("NEW ACHIEVEMENT [Enter the Nefardart]");
				_stageGoTransform = _nfLayer.transform.Find ("StageIcons").Find ("Go");
				_stageGoRenderer = _stageGoTransform.GetComponent<EasyMotion2D.SpriteRenderer>();
				// NF scrolls in both directions over a wider content size; YG and GD scroll only
				// vertically.
				_defaultFlicker.SetContentSize(3072, 800);
				_defaultFlicker.SetDirection(ScrollingDirection.Both);
				break;
			}
			CameraUtil.instance.SetCameraPosition(GetAreaCamPostion(_layerState));
			_defaultFlicker.StartFlicking();

			StartCoroutine(StateToStageSelectJumper(0));
		}
	}

	/// <summary>
	/// Turns the colliders of all three area slots on or off together; open and locked slots are
	/// treated the same.
	/// </summary>
	private void GlobalColliderEnable(bool enable) {
		for (int i = 0; i < _numOfArea; ++i) {
			_localAreas[i].collider.enabled = enable;
		}
	}

	/// <summary>
	/// Turns on or off the colliders of only the reachable icons of one area; any other area type
	/// returns without changes. Only reachable icons are in the arrays, so hidden stages keep the
	/// colliders disabled during setup.
	/// </summary>
	private void LocalColliderEnable(StageSelectAreaType areaType, bool enable) {
		StageIcon[] stageIcons = null;
		switch (areaType) {
		case StageSelectAreaType.YGArea:
			stageIcons = _stageIconsYG;
			break;
		case StageSelectAreaType.GDArea:
			stageIcons = _stageIconsGD;
			break;
		case StageSelectAreaType.NFArea:
			stageIcons = _stageIconsNF;
			break;
		default:
			return;
		}
		for (int i = 0, lengthStageIcons = stageIcons.Length; i < lengthStageIcons; ++i) {
			if(stageIcons[i].collider != null) {
				stageIcons[i].collider.enabled = enable;
			} else {
				CRLog.Error ("wrong data");
			}
		}
	}

	/// <summary>
	/// Each step with a positive count flips the area highlight and waits one fixed update, then
	/// recurses with count - 1. At 0 it finishes entering the area. StateToStageSelect passes 0, so
	/// it finishes at once with no blinking.
	/// </summary>
	private IEnumerator StateToStageSelectJumper(int count) {
		if (count > 0) {
			if(_selectLocalArea.selectRenderer.visible) {
				_selectLocalArea.selectRenderer.visible = false;
			} else {
				_selectLocalArea.selectRenderer.visible = true;
			}
			--count;
			yield return new WaitForFixedUpdate();
			StartCoroutine(StateToStageSelectJumper(count));
		} else {
			GlobalLayerActivate(_selectLocalArea);

			// new stage open effect
			if(_gameManager.newOpenStages != null) {
				bool cameraMoved = false;
				for(int i = 0; i < 3; ++i) {
					NewOpenStageData newOpenStageData = _gameManager.newOpenStages[i];
					if(newOpenStageData != null && newOpenStageData.areaType == _selectLocalArea.areaType && newOpenStageData.isNew == true) {
						Transform nextStageIconTransform = GetStageIconTransform(newOpenStageData);
						if(nextStageIconTransform != null) {
							newOpenStageData.isNew = false;
							if(!cameraMoved) {
								cameraMoved = true;
								float x = nextStageIconTransform.position.x;
								float y = nextStageIconTransform.position.y;
								// The camera target is clamped into the area's scroll bounds. For
								// example, in NF an icon at (3000, 200) gives x = 2592 and y =
								// 320.
								float maxX = GetMaxPositionX(_selectLocalArea.areaType);
								float minX = GetMinPositionX(_selectLocalArea.areaType);
								float maxY = GetMaxPositionY(_selectLocalArea.areaType);
								float minY = GetMinPositionY(_selectLocalArea.areaType);
								if(x > maxX) {
									x = maxX;
								} else if(x < minX) {
									x = minX;
								}
								if(y > maxY) {
									y = maxY;
								} else if(y < minY) {
									y = minY;
								}
								Vector3 newCameraPosition = new Vector3(x, y);
								CameraUtil.instance.SetCameraPosition(newCameraPosition);
								// The clamped position is saved right away, so leaving and
								// re-entering the area keeps the camera on the new stage.
								SetAreaCamPostion(_selectLocalArea.areaType);
							}
							// Uses the icon's own position rather than the clamped camera
							// position, so the effect stays on the icon.
							StartCoroutine(NewStageEffect(nextStageIconTransform.position));
						}
					}
				}
			}
			_areaSelectLayer.SetActiveRecursively(false);
			// Touch input is re-enabled only after the area layer is active and the global layer
			// has been hidden.
			_gameManager.ReadyToReceiveTouch();
			TitleShow();
		}
	}

	/// <summary>
	/// Waits 0.4 s before flashing the light effect on a newly opened stage.
	/// </summary>
	private IEnumerator NewStageEffect(Vector3 position) {
		yield return new WaitForSeconds (0.4f);
		_lightEffect.Show (position, 1, 0);
	}

	/// <summary>
	/// These four methods give the camera clamp bounds per area, and each returns -1 for any other
	/// type. YG and GD have a fixed x of 480 and scroll y from 320 to 704; NF scrolls x from 480 to
	/// 2592 and y from 320 to 480.
	/// </summary>
	private float GetMaxPositionX(StageSelectAreaType type) {
		switch(type) {
		case StageSelectAreaType.YGArea:   return 480f;
		case StageSelectAreaType.GDArea:   return 480f;
		case StageSelectAreaType.NFArea:   return 2592f;
		}
		return -1f;
	}

	private float GetMinPositionX(StageSelectAreaType type) {
		switch(type) {
		case StageSelectAreaType.YGArea:   return 480f;
		case StageSelectAreaType.GDArea:   return 480f;
		case StageSelectAreaType.NFArea:   return 480f;
		}
		return -1f;
	}
	
	private float GetMaxPositionY(StageSelectAreaType type) {
		switch(type) {
		case StageSelectAreaType.YGArea:   return 704f;
		case StageSelectAreaType.GDArea:   return 704f;
		case StageSelectAreaType.NFArea:   return 480f;
		}
		return -1f;
	}
	
	private float GetMinPositionY(StageSelectAreaType type) {
		switch(type) {
		case StageSelectAreaType.YGArea:   return 320f;
		case StageSelectAreaType.GDArea:   return 320f;
		case StageSelectAreaType.NFArea:   return 320f;
		}
		return -1f;
	}

	/// <summary>
	/// Stops any title movement, resets the title to y = 420, and sets the text for the current
	/// state. Two waiters are then queued: after about 0.2 s the title drops to y = 320, and after
	/// about 2 s it rises back to 420.
	/// </summary>
	private void TitleShow() {
		ImageEffect.instance.StopMoving(_titleTransform);
		_titleTransform.localPosition = new Vector3(0f, 420f, 0f);
		string titleText = string.Empty;
		switch(_layerState) {
		case StageSelectAreaType.AreaSelect:       titleText = TextManager.GetText("SS_Title_AreaSelect");   break;
		case StageSelectAreaType.YGArea:           titleText = TextManager.GetText("SS_Title_Yggdrasil");    break;
		case StageSelectAreaType.GDArea:           titleText = TextManager.GetText("SS_Title_Guardian");     break;
		case StageSelectAreaType.NFArea:           titleText = TextManager.GetText("SS_Title_Nefardart");    break;
		}
		_titleTextRenderer.text = titleText;
		_titleTextShadowRenderer.text = titleText;
		StartCoroutine(TitleMoveWaiter(new TitleMoveWaiterData(0.2f, false, _layerState)));
		StartCoroutine(TitleMoveWaiter(new TitleMoveWaiterData(2.0f, true, _layerState)));
	}

	private class TitleMoveWaiterData {
		public float _delay;
		public bool _upDirection;
		public StageSelectAreaType _routineArea;

		public TitleMoveWaiterData(float delay, bool upDir, StageSelectAreaType stageSelectAreaType) {
			_delay = delay;
			_upDirection = upDir;
			_routineArea = stageSelectAreaType;
		}
	}

	/// <summary>
	/// Counts the delay down in 0.02 s polls. The chain ends silently if _layerState has changed
	/// since the waiter was queued, so title moves left over from a previous state never run. For
	/// example, a delay of 0.2 takes about ten polls before TitleMoveTo.
	/// </summary>
	private IEnumerator TitleMoveWaiter(TitleMoveWaiterData data) {
		yield return new WaitForSeconds (0.02f);
		if (data._routineArea == _layerState) {
			data._delay -= 0.02f;
			if (data._delay > 0f) {
				StartCoroutine (TitleMoveWaiter (data));
			} else {
				TitleMoveTo (data._upDirection);
			}
		}
	}

	/// <summary>
	/// Moves the title to y = 320 (down) or 420 (up) over 0.4 s; both branches of the ternary build
	/// the same kind of move.
	/// </summary>
	private void TitleMoveTo(bool up) {
		float targetYPos;
		float time;
		if (!up) {
			targetYPos = 320f;
			time = 0.4f;
		} else {
			targetYPos = 420f;
			time = 0.4f;
		}
		var param = up ? new IEMoveData(_titleTransform, time, new Vector3(0f, targetYPos, 0f), 0f, true)
			: new IEMoveData(_titleTransform, time, new Vector3(0f, targetYPos, 0f), 0f, true);
		ImageEffect.instance.MoveTo(param);
	}

	// area
	private void GlobalLayerActivate(LocalArea area) {
		for (int i = 0; i < _numOfArea; ++i) {
			if (_localAreas[i] == area) {
				_localAreas[i].layerObject.SetActiveRecursively(true);
			} else {
				_localAreas[i].layerObject.SetActiveRecursively(false);
			}
		}
	}

	/// <summary>
	/// Maps a touched transform to its area record by reference, or returns null when the transform
	/// is null or is not an area slot.
	/// </summary>
	private LocalArea GetLocalArea(Transform transform) {
		if (transform != null) {
			for (int i = 0; i < _numOfArea; ++i) {
				if (_localAreas[i].selfTransform == transform) {
					return _localAreas[i];
				}
			}
		}
		return null;
	}

	// stage
	private Transform GetStageIconTransform(NewOpenStageData newOpenStageData) {
		Transform stageIconsTransform = null;
		switch(newOpenStageData.areaType) {
		case StageSelectAreaType.YGArea:
			GameObject ygLayer = GameObject.Find("LocalLayerYG") as GameObject;
			if(ygLayer != null) {
				stageIconsTransform = ygLayer.transform.Find("StageIcons");
			}
			break;
		case StageSelectAreaType.GDArea:
			GameObject gdLayer = GameObject.Find("LocalLayerGD") as GameObject;
			if(gdLayer != null) {
				stageIconsTransform = gdLayer.transform.Find("StageIcons");
			}
			break;
		case StageSelectAreaType.NFArea:
			GameObject nfLayer = GameObject.Find("LocalLayerNF") as GameObject;
			if(nfLayer != null) {
				stageIconsTransform = nfLayer.transform.Find("StageIcons");
			}
			break;
		default:
			return null;
		}
		if(stageIconsTransform == null) {
			return null;
		}
		string nextStageName = string.Empty;
		switch(newOpenStageData.stageType) {
		case StageType.Normal:
		case StageType.Boss:
			nextStageName = newOpenStageData.mainNum.ToString();
			break;
		case StageType.Sub:
			nextStageName = "Sub_" + newOpenStageData.mainNum.ToString() + "-" + newOpenStageData.subNum.ToString();
			break;
		case StageType.Infinite:
			nextStageName = "Infinite_" + newOpenStageData.mainNum.ToString();
			break;
		}
		Transform stageIconTransform = stageIconsTransform.Find(nextStageName);
		if(stageIconTransform == null) {
			stageIconTransform = stageIconsTransform.Find(nextStageName + "_Boss");
		}
		return stageIconTransform;
	}

	/// <summary>
	/// Searches only the icons of the area in _layerState, so it returns null in area select or for
	/// transforms that are not reachable icons.
	/// </summary>
	private StageIcon GetStageIcon(Transform transform) {
		if (transform != null) {
			StageIcon[] stageIcons;
			switch (_layerState) {
			case StageSelectAreaType.YGArea:
				stageIcons = _stageIconsYG;
				break;
			case StageSelectAreaType.GDArea:
				stageIcons = _stageIconsGD;
				break;
			case StageSelectAreaType.NFArea:
				stageIcons = _stageIconsNF;
				break;
			default:
				return null;
			}
			for (int i = 0, lengthStageIcons = stageIcons.Length; i < lengthStageIcons; ++i) {
				if (stageIcons[i].selfTransform == transform) {
					return stageIcons[i];
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Returns the slot index of an area record by reference, or -1 for null or an unknown record.
	/// </summary>
	private int GetAreaIndex(LocalArea area) {
		if (area != null) {
			for (int i = 0; i < _numOfArea; ++i) {
				if (_localAreas[i] == area) {
					return i;
				}
			}
		}
		return -1;
	}

	// common actions
	private void SelectAreaRenderer(LocalArea area) {
		for (int i = 0; i < _numOfArea; ++i) {
			if (_localAreas[i] == area) {
				_localAreas[i].selectRenderer.visible = true;
			} else {
				_localAreas[i].selectRenderer.visible = false;
			}
		}
	}

	/// <summary>
	/// Looks up the name data of the hovered icon, using stageNum - 1 and subNum - 1 as zero-based
	/// indices into the collection's per-area lists. Combinations with no case listed, such as YG
	/// and GD infinite stages, return null.
	/// </summary>
	private StageNameData GetStageNameData() {
		StageType stageType = _hoverStageIcon.stageType;
		int stageIndex = _hoverStageIcon.stageNum;
		int subIndex = _hoverStageIcon.subNum;
		switch (_layerState) {
		case StageSelectAreaType.YGArea:
			switch (stageType) {
			case StageType.Normal:
			case StageType.Boss:      return _stageDataCollection._ygNormal[stageIndex - 1]._nameData;
			case StageType.Sub:
				switch (stageIndex) {
				case 5:   return _stageDataCollection._ygSub5 [subIndex - 1]._nameData;
				case 12:  return _stageDataCollection._ygSub12[subIndex - 1]._nameData;
				}
				break;
			case StageType.Infinite:  break;
			}
			break;
		case StageSelectAreaType.GDArea:
			switch(stageType) {
			case StageType.Normal:
			case StageType.Boss:      return _stageDataCollection._gdNormal[stageIndex - 1]._nameData;
			case StageType.Sub:
				switch(stageIndex) {
				case 12:  return _stageDataCollection._gdSub10[subIndex - 1]._nameData;
				}
				break;
			case StageType.Infinite:  break;
			}
			break;
		case StageSelectAreaType.NFArea:
			switch (stageType) {
			case StageType.Normal:
			case StageType.Boss:      return _stageDataCollection._nfNormal[stageIndex - 1]._nameData;
			case StageType.Sub:
				switch (stageIndex) {
				case 2:   return _stageDataCollection._nfSub2[subIndex - 1]._nameData;
				case 7:   return _stageDataCollection._nfSub7[subIndex - 1]._nameData;
				}
				break;
			case StageType.Infinite:  return _stageDataCollection._nfInfinite[stageIndex - 1]._nameData;
			}
			break;
		}
		return null;
	}

	/// <summary>
	/// Returns the stage name and description as a two-element array, or null when GetStageNameData
	/// finds no entry.
	/// </summary>
	private string[] GetStageDescription() {
		StageNameData nameData = GetStageNameData();
		if (nameData != null) {
			string[] descriptions = new string[2];
			descriptions[0] = nameData._stageName;
			descriptions[1] = nameData._stageDescription;
			return descriptions;
		} else {
			return null;
		}
	}

	/// <summary>
	/// Raises the dialog to y = 0 over 0.2 s; the flag keeps repeated calls from restarting the
	/// move.
	/// </summary>
	private void ShowDescriptionDialog() {
		if (!_isStageDescriptionShow) {
			_isStageDescriptionShow = true;
			var moveParam = new IEMoveData(_stageDescriptionDialog.selfTransform, 0.2f, new Vector3(10f, 0f, 0f), 0f, true);
			ImageEffect.instance.MoveTo(moveParam);
		}
	}

	/// <summary>
	/// Lowers the dialog back to y = -126 over 0.2 s, only when it is currently raised.
	/// </summary>
	private void HideDescriptionDialog() {
		if (_isStageDescriptionShow) {
			_isStageDescriptionShow = false;
			var moveParam = new IEMoveData(_stageDescriptionDialog.selfTransform, 0.2f, new Vector3(10f, -126f, 0f), 0f, true);
			ImageEffect.instance.MoveTo(moveParam);
		}
	}
	
	/// <summary>
	/// Moves the "Go" marker onto the given icon. The marker for the current area must already have
	/// been found by StateToStageSelect.
	/// </summary>
	private void StageGoIconActivate(Transform stageIconTransform) {
		_stageGoTransform.position = stageIconTransform.position;
		if(_stageGoRenderer != null) {
			_stageGoRenderer.visible = true;
		}
	}

	private void StageGoIconDeactivate() {
		if(_stageGoRenderer != null) {
			_stageGoRenderer.visible = false;
		}
	}

	/// <summary>
	/// Entry point for touches. The back button captures the touch on Began, so later Move and End
	/// events only update its highlight or act on it. All other touches go to the global or local
	/// handler, depending on _layerState.
	/// </summary>
	public void PressedButton(Vector3 position, TouchState state, Transform transform) {
		switch (state) {
		case TouchState.Began:
			_touchBegan = true;
			_backButtonSelected = false;
			if (transform == _backButtonTransform) {
				// back button clicked
				_backButtonSelected = true;
				_backButtonRenderer.visible = true;
			} else if(_layerState == StageSelectAreaType.AreaSelect) {
				GlobalButtonHandler(position, state, transform);
			} else {
				LocalButtonHandler(position, state, transform);
			}
			break;
		case TouchState.Move:
			if (_touchBegan) {
				if (_backButtonSelected) {
					if (transform == _backButtonTransform) {
						_backButtonRenderer.visible = true;
					} else {
						_backButtonRenderer.visible = false;
					}
				} else if(_layerState == StageSelectAreaType.AreaSelect) {
					GlobalButtonHandler(position, state, transform);
				} else {
					LocalButtonHandler(position, state, transform);
				}
			}
			break;
		case TouchState.End:
			if (_touchBegan) {
				if(_backButtonSelected) {
					_backButtonRenderer.visible = false;
					if (transform == _backButtonTransform) {
						// From area select, or from inside an area while GD is still locked, the
						// back button leaves for town; once GD is unlocked, back inside an area
						// returns to area select.
						if(_layerState == StageSelectAreaType.AreaSelect) {
							SoundManager.instance.Play(EffectSoundId.Btn_01);
							_defaultFlicker.StopFlicking();
							_gameManager.SceneTransition(new TownSceneParamData(SceneType.Town, true, BuildingType.Street));
						} else {
							if(_gameManager.currentProfile._areaOpenGD) {
								StateToAreaSelect();
							} else {
								SoundManager.instance.Play(EffectSoundId.Btn_01);
								_defaultFlicker.StopFlicking();
								_gameManager.SceneTransition(new TownSceneParamData(SceneType.Town, true, BuildingType.Street));
							}
						}
					}
				} else if(_layerState == StageSelectAreaType.AreaSelect) {
					GlobalButtonHandler(position, state, transform);
				} else {
					LocalButtonHandler(position, state, transform);
				}
			}
			_touchBegan = false;
			break;
		}
	}

	// global
	private void GlobalButtonHandler(Vector3 position, TouchState state, Transform transform) {
		switch (state) {
		case TouchState.Began:
			if (transform != null) {
				_selectLocalArea = GetLocalArea(transform);
				// A touch that starts on a locked slot still records it but leaves it
				// unhighlighted, and End then refuses to enter it.
				if(_selectLocalArea.isOpen) {
					SelectAreaRenderer(_selectLocalArea);
				}
			} else {
				_selectLocalArea = null;
				SelectAreaRenderer(null);
			}
			break;
		case TouchState.Move:
			if (_selectLocalArea != null && transform == _selectLocalArea.selfTransform) {
				if(_selectLocalArea.isOpen) {
					SelectAreaRenderer(_selectLocalArea);
				}
			} else {
				SelectAreaRenderer(null);
			}
			break;
		case TouchState.End:
			if (_selectLocalArea != null && transform == _selectLocalArea.selfTransform && _selectLocalArea.isOpen) {
				StateToStageSelect();
			}
			break;
		}
	}

	// local
	private void LocalButtonHandler(Vector3 position, TouchState state, Transform transform) {
		switch (state) {
		case TouchState.Began:
			// Captures the previous hover before it is replaced; End compares the two to tell a
			// confirming second tap from a first tap.
			_selectStageIcon = _hoverStageIcon;
			if (transform != null) {
				_hoverStageIcon = GetStageIcon(transform);
				if(_selectStageIcon != _hoverStageIcon && _selectStageIcon != null) {
					_selectStageIcon.selectRenderer.visible = false;
				}
				if (_hoverStageIcon != null) {
					_hoverStageIcon.selectRenderer.visible = true;
					StageGoIconActivate(_hoverStageIcon.selfTransform);
				} else {
					StageGoIconDeactivate();
				}
			} else {
				if (_hoverStageIcon != null) {
					_hoverStageIcon.selectRenderer.visible = false;
					_hoverStageIcon = null;
				}
				StageGoIconDeactivate();
				// A tap on empty space clears the hover, the "Go" marker and the selected area.
				_selectLocalArea = null;
			}
			break;
		case TouchState.Move:
			if (_hoverStageIcon != null) {
				if (transform == _hoverStageIcon.selfTransform) {
					StageGoIconActivate(_hoverStageIcon.selfTransform);
					_hoverStageIcon.selectRenderer.visible = true;
				} else {
					StageGoIconDeactivate();
					_hoverStageIcon.selectRenderer.visible = false;
				}
			}
			break;
		case TouchState.End:
			if (_hoverStageIcon != null) {
				if(transform == _hoverStageIcon.selfTransform) {
					ShowDescriptionDialog();
					_stageDescriptionDialog.SetText(GetStageDescription());
					if(_hoverStageIcon == _selectStageIcon) {
						SoundManager.instance.Play(EffectSoundId.Btn_02);
						_defaultFlicker.StopFlicking();
						// The camera position is saved before the scene change, so returning to
						// this area restores the same scroll.
						SetAreaCamPostion(_layerState);
						GameSceneParamData param = new GameSceneParamData(SceneType.Game, true, _layerState, _hoverStageIcon.stageType, _hoverStageIcon.stageNum, _hoverStageIcon.subNum);
						_gameManager.SceneTransition(param);
					}
				}
			} else {
				// An End with no hovered icon lowers the description dialog.
				HideDescriptionDialog();
			}
			break;
		}
	}
}
