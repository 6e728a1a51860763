/*
 * Drives the town hub scene. It builds the street's signs and buttons from named scene objects,
 * and turns touches on them into entering a building, leaving town, a leave-to-title popup, an ad
 * site or a leaderboard. It also switches which interior background and building controller are
 * active. Awake gathers the objects and builds the button list, Start plays music, runs
 * achievement checks and may enter a building at once, and Update waits a few frames before it
 * registers for touches. Each entry or return calls WaitDirection, which hides all UI, stops
 * touches and blacks the screen while the director plays speech; DirectionPass restores the UI and
 * enters the chosen building's controller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SpriteRenderer = EasyMotion2D.SpriteRenderer;

/// <summary>
/// Implements the flicker, image-effect and touch interfaces so that ended scrolls, finished title
/// moves and touches are reported back to this object.
/// </summary>
public class TownSceneController : MonoBehaviour, iFlickerListener, IImageEffectCallback, ITouchInterface
{
    /// <summary>
    /// One tappable element: its root transform for touch lookup, a normal sprite, a highlight
    /// sprite that ButtonVisible shows or hides, and event and "new" sprites that only some signs
    /// have and that stay null otherwise.
    /// </summary>
    private class Button
    {
        public Button(ButtonType type, Transform buttonsTransform, SpriteRenderer orgImageRenderer, SpriteRenderer selImageRenderer, SpriteRenderer eventRenderer, SpriteRenderer newRenderer)
        {
            _type = type;
            _transform = buttonsTransform;
            _orgRenderer = orgImageRenderer;
            _selRenderer = selImageRenderer;
            _eventRenderer = eventRenderer;
            _newRenderer = newRenderer;
        }

        /// <summary>
        /// Clears the normal, highlight and event renderers when present and drops the references,
        /// so a second call finds them null and does nothing more.
        /// </summary>
        public void ReleaseSelf()
        {
            _transform = null;
            if (null != _orgRenderer)
            {
                _orgRenderer.Clear();
                _orgRenderer = null;
            }
            if (null != _selRenderer)
            {
                _selRenderer.Clear();
                _selRenderer = null;
            }
            if (null != _eventRenderer)
            {
                _eventRenderer.Clear();
                _eventRenderer = null;
            }
        }

        public Transform _transform;
        public SpriteRenderer _orgRenderer;
        public SpriteRenderer _selRenderer;
        public SpriteRenderer _eventRenderer;
        public SpriteRenderer _newRenderer;
        public ButtonType _type;
    }

    /// <summary>
    /// Buttons in the order AddButtons adds them; the ad and leaderboard buttons are in it only
    /// when their services were available in Awake, so lookups by their type can return null.
    /// </summary>
    private List<Button> _buttons;
    /// <summary>
    /// _hoverStartButton is the button under the finger when the touch began and _hoverButton the
    /// one now highlighted; a tap counts only when both are the same at release.
    /// </summary>
    private Button _hoverStartButton;
    private Button _hoverButton;
    /// <summary>
    /// True only while a touch that began on a button is in progress; an End with it false is
    /// handled as the end of a street drag.
    /// </summary>
    private bool _pressed;
    private CommonTouchInterface _commonTouchInterface;
    private CameraUtil _cameraUtil;
    /// <summary>
    /// True while the street with its signs is shown; sign selections and the popup path in
    /// Backward depend on it.
    /// </summary>
    private bool _isFocusOnStreet = false;
    private SceneState _state = SceneState.Idle;
    /// <summary>
    /// _selectBuilding is the target picked by a tap or given on scene entry, _currentBuilding the
    /// one actually entered; they differ after a refused entry such as a missing owner, and
    /// EnterBuilding returns before storing the Gate.
    /// </summary>
    private BuildingType _selectBuilding = BuildingType.Street;
    private BuildingType _currentBuilding = BuildingType.Street;
    private GameObject _bgStreet = null;
    private GameObject _buildingSigns = null;
    private GameObject _backButton = null;
    private Transform _backButtonTransform = null;
    private GameObject _btnOpenAdSiteObj = null;
    private Transform _btnOpenAdSiteTf = null;
    private int _spendedPoint = 0;
    private Transform _btnShowLeaderboardTf = null;
    private GameObject _btnShowLeaderboardObj = null;
    private GameObject _bgBarrack = null;
    private GameObject _bgForge = null;
    private GameObject _bgHallOfFame = null;
    private GameObject _bgPub = null;
    private GameObject _bgBlackMarket = null;
    /// <summary>
    /// The controller of the building being shown, or null on the street; it is one of the five
    /// controllers below, all taken from the main camera in Awake.
    /// </summary>
    private BuildingController _currentBuildingController = null;
    private BuildingController _barrackController = null;
    private BuildingController _forgeController = null;
    private BuildingController _hallOfFameController = null;
    private BuildingController _pubController = null;
    private BuildingController _blackMarketController = null;
    /// <summary>
    /// One flag per owner-hide building, indexed by the OwnerHideBuildingType value and filled by
    /// SetOwnerMissing; this class writes it and exposes it through ownerHideArray.
    /// </summary>
    private bool[] _ownerHideArray = null;
    /// <summary>
    /// Returns the selected building, which can differ from _currentBuilding when an entry was
    /// refused.
    /// </summary>
    public BuildingType currentBuilding
    {
        get { return _selectBuilding; }
    }

    public bool[] ownerHideArray
    {
        get { return _ownerHideArray; }
    }

    public Transform backButtonTransform
    {
        get { return _backButtonTransform; }
    }

    private Transform _titleTransform = null;
    /// <summary>
    /// Lets the title slide run once per scene, on the first visit to the street; EnterBuilding
    /// also reads it to know the title may still be moving.
    /// </summary>
    private bool _titleBarMoveOnce = false;

    // shared objects
    private Transform _mainCameraTransform = null;
    private TownSceneDirector _townSceneDirector = null;
    private GameManager _gameManager = null;

    private GameObject _eventIconIndicatorLeft = null;
    private GameObject _eventIconIndicatorRight = null;

    /// <summary>
    /// Leftmost hidden event building to the left of the screen and rightmost one to the right,
    /// from the last SetEventIndicator call; -1 means none was found on that side, and
    /// CheckIndicatorHide then leaves that arrow alone.
    /// </summary>
    private float _indicatorMinX = 0f;
    private float _indicatorMaxX = 0f;

    private DefaultFlicker _defaultFlicker = null;

    private PopupDialog _askingPopupDialog = null;
    private bool _popupOn = false;

    /// <summary>
    /// Unity calls this when the object is destroyed, so every reference is dropped at that point.
    /// </summary>
    void OnDestroy()
    {
        ReleaseSelf();
    }

    /// <summary>
    /// Releases each owned helper (buttons, building controllers, flicker and popup) before
    /// dropping its reference, and only drops references to plain scene objects and to the
    /// director; each block checks for null, so a second call does nothing.
    /// </summary>
    public void ReleaseSelf()
    {
        if (null != _buttons)
        {
            for (int i = 0, max = _buttons.Count; i < max; ++i)
            {
                if (null != _buttons[i])
                {
                    _buttons[i].ReleaseSelf();
                    _buttons[i] = null;
                }
            }
            _buttons = null;
        }

        if (null != _hoverStartButton)
        {
            _hoverStartButton.ReleaseSelf();
            _hoverStartButton = null;
        }

        if (null != _hoverButton)
        {
            _hoverButton.ReleaseSelf();
            _hoverButton = null;
        }

        _commonTouchInterface = null;

        _cameraUtil = null;

        _bgStreet = null;
        _buildingSigns = null;
        _backButton = null;
        _backButtonTransform = null;
        _btnOpenAdSiteObj = null;
        _btnOpenAdSiteTf = null;
        _btnShowLeaderboardObj = null;
        _btnShowLeaderboardTf = null;
        _bgBarrack = null;
        _bgForge = null;
        _bgHallOfFame = null;
        _bgPub = null;
        _bgBlackMarket = null;

        // The analytics parameter map is created in Awake, so it is null if Awake never ran.
        if ( _flurryParam != null )
        {
            _flurryParam.Clear();
            _flurryParam = null;
        }

        if (null != _currentBuildingController)
        {
            _currentBuildingController.ReleaseSelf();
            _currentBuildingController = null;
        }
        if (null != _barrackController)
        {
            _barrackController.ReleaseSelf();
            _barrackController = null;
        }
        if (null != _forgeController)
        {
            _forgeController.ReleaseSelf();
            _forgeController = null;
        }
        if (null != _hallOfFameController)
        {
            _hallOfFameController.ReleaseSelf();
            _hallOfFameController = null;
        }
        if (null != _pubController)
        {
            _pubController.ReleaseSelf();
            _pubController = null;
        }
        if (null != _blackMarketController)
        {
            _blackMarketController.ReleaseSelf();
            _blackMarketController = null;
        }
        _ownerHideArray = null;
        _titleTransform = null;
        _mainCameraTransform = null;
        if (null != _townSceneDirector)
        {
            _townSceneDirector = null;
        }
        _gameManager = null;
        _eventIconIndicatorLeft = null;
        _eventIconIndicatorRight = null;
        if (null != _defaultFlicker)
        {
            _defaultFlicker.ReleaseSelf();
            _defaultFlicker = null;
        }
        if (null != _askingPopupDialog)
        {
            _askingPopupDialog.ReleaseSelf();
            _askingPopupDialog = null;
        }
        
    }

    /// <summary>
    /// Looks up every scene object by its hierarchy name, so a renamed or absent child makes Find
    /// return null and the next access throws; the objects must exist when the scene loads.
    /// </summary>
    private void Awake()
    {
        _titleBarMoveOnce = _isFocusOnStreet = false;
        _state = SceneState.Idle;

        _gameManager = GameManager.instance;

        Camera mainCamera = Camera.main;
        // The flicker on the main camera scrolls the street; DirectionPass configures it once.
        _defaultFlicker = mainCamera.GetComponent<DefaultFlicker>();

        _cameraUtil = CameraUtil.instance;
        _commonTouchInterface = _cameraUtil.commonTouchInterface;

        _mainCameraTransform = mainCamera.transform;
        _townSceneDirector = mainCamera.GetComponent<TownSceneDirector>();
        _commonTouchInterface = _cameraUtil.commonTouchInterface;

        _eventIconIndicatorLeft = mainCamera.transform.Find("EventIndicatorLeft").gameObject;
        _eventIconIndicatorRight = mainCamera.transform.Find("EventIndicatorRight").gameObject;

        // streets
        _bgStreet = GameObject.Find("BG_Street");
        Transform bgsTransform = _bgStreet.transform;
        // Both street background pieces get depth 88, a larger value than every sign and button
        // depth set in this class.
        bgsTransform.Find("00").GetComponent<SpriteRenderer>().depth = 88;
        bgsTransform.Find("01").GetComponent<SpriteRenderer>().depth = 88;

        // building signs
        LanguageType languageType = GameManager.instance.commonSaveData._language;

        _buildingSigns = GameObject.Find("BuildingSigns");
        Transform signsTransform = _buildingSigns.transform;

        // Each sign gets the language font on both its text and its shadow, and the same localized
        // string on both, so the shadow matches the text in any language.
        Transform barrackTransform = signsTransform.Find("Barrack");
        barrackTransform.Find("Text").GetComponent<EasyMotion2D.BitmapFontTextRenderer>().font = GameManager.instance.LanguageFont;
        EasyMotion2D.BitmapFontTextRenderer barrackTextRenderer = barrackTransform.Find("Text").GetComponent<EasyMotion2D.BitmapFontTextRenderer>();
        barrackTransform.Find("TextShadow").GetComponent<EasyMotion2D.BitmapFontTextRenderer>().font = GameManager.instance.LanguageFont;
        EasyMotion2D.BitmapFontTextRenderer barrackTextShadowRenderer = barrackTransform.Find("TextShadow").GetComponent<EasyMotion2D.BitmapFontTextRenderer>();
        string textOnSign = TextManager.GetText("Barrack_Sign");
        barrackTextShadowRenderer.text = textOnSign;
        barrackTextRenderer.text = textOnSign;

        Transform blackmarketTransform = signsTransform.Find("BlackMarket");
        blackmarketTransform.Find("Text").GetComponent<EasyMotion2D.BitmapFontTextRenderer>().font = GameManager.instance.LanguageFont;
        EasyMotion2D.BitmapFontTextRenderer blackmarketTextRenderer = blackmarketTransform.Find("Text").GetComponent<EasyMotion2D.BitmapFontTextRenderer>();
        blackmarketTransform.Find("TextShadow").GetComponent<EasyMotion2D.BitmapFontTextRenderer>().font = GameManager.instance.LanguageFont;
        EasyMotion2D.BitmapFontTextRenderer blackmarketTextShadowRenderer = blackmarketTransform.Find("TextShadow").GetComponent<EasyMotion2D.BitmapFontTextRenderer>();
        textOnSign = TextManager.GetText("BlackMarket_Sign");
        blackmarketTextShadowRenderer.text = textOnSign;
        blackmarketTextRenderer.text = textOnSign;

        Transform forgeTransform = signsTransform.Find("Forge");
        forgeTransform.Find("Text").GetComponent<EasyMotion2D.BitmapFontTextRenderer>().font = GameManager.instance.LanguageFont;
        EasyMotion2D.BitmapFontTextRenderer forgeTextRenderer = forgeTransform.Find("Text").GetComponent<EasyMotion2D.BitmapFontTextRenderer>();
        forgeTransform.Find("TextShadow").GetComponent<EasyMotion2D.BitmapFontTextRenderer>().font = GameManager.instance.LanguageFont;
        EasyMotion2D.BitmapFontTextRenderer forgeTextShadowRenderer = forgeTransform.Find("TextShadow").GetComponent<EasyMotion2D.BitmapFontTextRenderer>();
        textOnSign = TextManager.GetText("Forge_Sign");
        forgeTextShadowRenderer.text = textOnSign;
        forgeTextRenderer.text = textOnSign;

        Transform gateTransform = signsTransform.Find("Gate");
        gateTransform.Find("Text").GetComponent<EasyMotion2D.BitmapFontTextRenderer>().font = GameManager.instance.LanguageFont;
        EasyMotion2D.BitmapFontTextRenderer gateTextRenderer = gateTransform.Find("Text").GetComponent<EasyMotion2D.BitmapFontTextRenderer>();
        gateTransform.Find("TextShadow").GetComponent<EasyMotion2D.BitmapFontTextRenderer>().font = GameManager.instance.LanguageFont;
        EasyMotion2D.BitmapFontTextRenderer gateTextShadowRenderer = gateTransform.Find("TextShadow").GetComponent<EasyMotion2D.BitmapFontTextRenderer>();
        textOnSign = TextManager.GetText("Gate_Sign");
        gateTextShadowRenderer.text = textOnSign;
        gateTextRenderer.text = textOnSign;

        Transform hallOfFameTransform = signsTransform.Find("HallOfFame");
        hallOfFameTransform.Find("Text").GetComponent<EasyMotion2D.BitmapFontTextRenderer>().font = GameManager.instance.LanguageFont;
        EasyMotion2D.BitmapFontTextRenderer HofTextRenderer = hallOfFameTransform.Find("Text").GetComponent<EasyMotion2D.BitmapFontTextRenderer>();
        hallOfFameTransform.Find("TextShadow").GetComponent<EasyMotion2D.BitmapFontTextRenderer>().font = GameManager.instance.LanguageFont;
        EasyMotion2D.BitmapFontTextRenderer HofTextShadowRenderer = hallOfFameTransform.Find("TextShadow").GetComponent<EasyMotion2D.BitmapFontTextRenderer>();
        textOnSign = TextManager.GetText("HallOfFame_Sign");
        HofTextShadowRenderer.text = textOnSign;
        HofTextRenderer.text = textOnSign;

        Transform pubTransform = signsTransform.Find("Pub");
        pubTransform.Find("Text").GetComponent<EasyMotion2D.BitmapFontTextRenderer>().font = GameManager.instance.LanguageFont;
        EasyMotion2D.BitmapFontTextRenderer pubTextRenderer = pubTransform.Find("Text").GetComponent<EasyMotion2D.BitmapFontTextRenderer>();
        pubTransform.Find("TextShadow").GetComponent<EasyMotion2D.BitmapFontTextRenderer>().font = GameManager.instance.LanguageFont;
        EasyMotion2D.BitmapFontTextRenderer pubTextShadowRenderer = pubTransform.Find("TextShadow").GetComponent<EasyMotion2D.BitmapFontTextRenderer>();
        textOnSign = TextManager.GetText("Pub_Sign");
        pubTextShadowRenderer.text = textOnSign;
        pubTextRenderer.text = textOnSign;
        

        // town title
        _bgBarrack = _mainCameraTransform.transform.Find("BG_Buildings").transform.Find("Barrack").gameObject;
        _bgForge = _mainCameraTransform.transform.Find("BG_Buildings").transform.Find("Forge").gameObject;
        _bgHallOfFame = _mainCameraTransform.transform.Find("BG_Buildings").transform.Find("HallOfFame").gameObject;
        _bgPub = _mainCameraTransform.transform.Find("BG_Buildings").transform.Find("Pub").gameObject;
        _bgBlackMarket = _mainCameraTransform.transform.Find("BG_Buildings").transform.Find("BlackMarket").gameObject;

        // The title gets the same font and localized text setup as the signs; TitleShow later
        // slides it and CompleteMoving destroys it.
        _titleTransform = _mainCameraTransform.transform.Find("Title");
        _titleTransform.Find("Text").GetComponent<EasyMotion2D.BitmapFontTextRenderer>().font = GameManager.instance.LanguageFont;
        EasyMotion2D.BitmapFontTextRenderer titleTextRenderer = _titleTransform.Find("Text").GetComponent<EasyMotion2D.BitmapFontTextRenderer>();
        _titleTransform.Find("TextShadow").GetComponent<EasyMotion2D.BitmapFontTextRenderer>().font = GameManager.instance.LanguageFont;
        EasyMotion2D.BitmapFontTextRenderer titleTextShadowRenderer = _titleTransform.Find("TextShadow").GetComponent<EasyMotion2D.BitmapFontTextRenderer>();
        textOnSign = TextManager.GetText("Town_Title");
        titleTextShadowRenderer.text = textOnSign;
        titleTextRenderer.text = textOnSign;

        // building controls
        _barrackController = _mainCameraTransform.GetComponent<BarrackController>();
        _forgeController = _mainCameraTransform.GetComponent<ForgeController>();
        _hallOfFameController = _mainCameraTransform.GetComponent<HallOfFameController>();
        _pubController = _mainCameraTransform.transform.GetComponent<PubController>();
        _blackMarketController = _mainCameraTransform.transform.GetComponent<BlackMarketController>();
        _currentBuildingController = null;

        _selectBuilding = BuildingType.Street;
        _hoverButton = null;

        _isFocusOnStreet = true;

        // Sized so that the OwnerHideBuildingType value of BlackMarket is the last valid index.
        _ownerHideArray = new bool[(int)OwnerHideBuildingType.BlackMarket + 1];

        // Needs _buildingSigns and _mainCameraTransform, so it must run after the lookups above.
        AddButtons();

        _flurryParam = new Dictionary<String, String>();

        // For the Google IAP module the adaptor is cast to its concrete type to query the store
        // inventory when the town loads.
        if (IAPAdaptor.instance.iapModuleType == IAPModuleType.Google)
        {
            GoogleIAPAdaptor googleIAPAdaptor = (GoogleIAPAdaptor) IAPAdaptor.instance;
            googleIAPAdaptor.QueryInventory();
        }
    }

    // Use this for initialization
    private void Start ()
    {
        // SceneData must exist here; once its music is read it is destroyed so it does not linger
        // in the scene.
        GameObject sceneData = GameObject.Find("SceneData");
        StageData stageData = sceneData.GetComponent<StageData>();
        SoundManager.instance.Play(stageData._mainBGM);
        Destroy(sceneData);

        // 씬 진입 시점에서 이전 씬에서 받아온 데이터에 따라서 바로 이동을 해야하는 본관이 있는지 체크
        if (BuildingType.Street != _selectBuilding)
        {
            StartBuildingSceneControll();
        }

        // When GameManager asks to return to a building, selecting it and calling EnterBuilding
        // sends the player straight inside, with the same owner checks as a tap.
        if ( GameManager.instance.townSceneArea != BuildingType.Street )
        {
            _selectBuilding = GameManager.instance.townSceneArea;
            EnterBuilding();
        }

        // The 600 by 400 rect is centered on the camera, so its corner is at (-300, -200); the
        // popup starts hidden and Backward shows it.
        float width = 600f;
        float height = 400f;
        Rect rect = new Rect(-width * 0.5f, -height * 0.5f, width, height);
        _askingPopupDialog = new PopupDialog(rect, PopupDialogType.YesNo, _mainCameraTransform);
        _askingPopupDialog.SetTownSceneController(this);
        _askingPopupDialog.SetActivate(false, false);

        // Check Acievement infos when only start Stage    = hired, levelUp, item, goldAquistion, bossKill
        AchievementManager.instance.CheckHiredCount();
        AchievementManager.instance.CheckLevelUp();
        AchievementManager.instance.CheckItemCollection();
        AchievementManager.instance.CheckGoldAcquisition();
        AchievementManager.instance.CheckBossKillCount(CharacterType.Orc_Hero);
        AchievementManager.instance.CheckBossKillCount(CharacterType.Bomb_Goblin);
        AchievementManager.instance.CheckBossKillCount(CharacterType.Orc_Hero_Wizard);
        AchievementManager.instance.CheckBossKillCount(CharacterType.Troll_Hero);
        AchievementManager.instance.CheckBossKillCount(CharacterType.Stone_Golem);
        AchievementManager.instance.CheckBossKillCount(CharacterType.Skeleton_Hero);
        AchievementManager.instance.CheckBossKillCount(CharacterType.Oculus);
        AchievementManager.instance.CheckAchievementCount();

        // Sets the Hall of Fame and Pub stars from the achievement and hire-alarm states just
        // checked.
        ApplyNewIconVisible();

        // 배너 광고 관리
        AdProxy.instance.HideBannerAd(SceneTypeForAd.Loading);
        AdProxy.instance.RefreshBannerAd(SceneTypeForAd.Loading);
    }

    // Update is called once per frame
    void Update ()
    {
        // Spends three frames doing nothing before registering for touches: with Update called on
        // frames 1 to 4, the listener is added on the fourth call and the state then stays
        // Running, so PressedButton gets touches only from that frame on.
        switch (_state)
        {
            case SceneState.Idle:
                _state = SceneState.DirectionPass;
                break;
            case SceneState.DirectionPass:
                _state = SceneState.InitComponents;
                break;
            case SceneState.InitComponents:
                _state = SceneState.TouchReceiveAllow;
                break;
            case SceneState.TouchReceiveAllow:
                CommonTouchInterface cti = CameraUtil.instance.commonTouchInterface;
                cti.AddListener(this);
                _state = SceneState.Running;
                break;
            case SceneState.Running:
                break;
        }
    }

    /// <summary>
    /// Subscribes OnSpendPoint to each ad listener present at this moment; OnDisable removes it
    /// from the same list, so toggling the component does not stack handlers. Listeners added to
    /// the list later are not subscribed.
    /// </summary>
    private void OnEnable()
    {
        List<AdListener> adListenerList = AdProxy.instance.listeners;
        if (null != adListenerList)
        {
            for (int i = 0, max = adListenerList.Count; i < max; ++i)
            {
                AdListener adListener = adListenerList[i];
                if (null != adListener)
                {
                    adListener.onSpendPoint += OnSpendPoint;
                }
            }
        }
    }

    private void OnDisable()
    {
        List<AdListener> adListenerList = AdProxy.instance.listeners;
        if (null != adListenerList)
        {
            for (int i = 0, max = adListenerList.Count; i < max; ++i)
            {
                AdListener adListener = adListenerList[i];
                if (null != adListener)
                {
                    adListener.onSpendPoint -= OnSpendPoint;
                }
            }
        }
    }

    /// <summary>
    /// Handles the leave-to-title popup opened by Backward: Yes saves and moves to the main scene,
    /// No brings back the signs, back button and street scrolling that Backward hid. Both close the
    /// popup and clear the popupFloating flag that Backward set.
    /// </summary>
    public void PopupButtonDo(PopupButtonType type)
    {
        SoundManager.instance.Play(EffectSoundId.Btn_01);

        _askingPopupDialog.SetActivate(false, false);
        if (type == PopupButtonType.Yes)
        {
            _gameManager.SaveProfile();
            _gameManager.SceneTransition(new SceneParamData(SceneType.Main, true));
        }
        else
        {
            BuildingSignTurn(true);
            BackButtonController(true);
            _defaultFlicker.StartFlicking();
        }

        GameManager.instance.popupFloating = false;
    }

    /// <summary>
    /// Marks each owner-hide building named in the array; a null array does nothing and areas
    /// outside the four handled cases are ignored.
    /// </summary>
    public void SetOwnerMissing(OwnerMissing[] ownerMissing)
    {
        if (null != ownerMissing)
        {
            for (int i = 0, max = ownerMissing.Length; i < max; ++i)
            {
                SetOwnerMissingEachBuilding(ownerMissing[i]._area);
            }
        }
    }

    private void SetOwnerMissingEachBuilding(OwnerHideBuildingType buildingType)
    {
        switch (buildingType)
        {
            case OwnerHideBuildingType.Forge:
                _ownerHideArray[(int)OwnerHideBuildingType.Forge] = true;
                break;
            case OwnerHideBuildingType.Pub:
                _ownerHideArray[(int)OwnerHideBuildingType.Pub] = true;
                break;
            case OwnerHideBuildingType.HallOfFame:
                _ownerHideArray[(int)OwnerHideBuildingType.HallOfFame] = true;
                break;
            case OwnerHideBuildingType.BlackMarket:
                _ownerHideArray[(int)OwnerHideBuildingType.BlackMarket] = true;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Shows an edge arrow when a building with a required event lies off screen. The left edge is
    /// CurrentPositionX and the right edge that plus two half widths: with 100 and a half width of
    /// 480 the view spans 100 to 1060, so a sign at 40 lights the left arrow and one at 1200 the
    /// right. The array needs at least five entries, read in EventBuildings order.
    /// </summary>
    public void SetEventIndicator(bool[] activeRequiredEvents)
    {
        float centralPosX = _cameraUtil.CurrentPositionX() + _cameraUtil.fixedHalfScreenWidth;
        float screenLeftPosX = centralPosX - _cameraUtil.fixedHalfScreenWidth;
        float screenRightPosX = centralPosX + _cameraUtil.fixedHalfScreenWidth;

        bool hasHiddenEventFromLeft = false;
        bool hasHiddenEventFromRight = false;
        int totalBuildings = 5;

        // -1 marks that no hidden building has been found on that side yet.
        _indicatorMinX = -1f;
        _indicatorMaxX = -1f;

        for (int i = 0; i < totalBuildings; ++i)
        {
            if (activeRequiredEvents[i])
            {
                ButtonType type = ButtonType.Null;

                // EventBuildings and ButtonType order their members differently, so each index is
                // mapped by name rather than cast.
                switch ((EventBuildings)i)
                {
                    case EventBuildings.Barrack:
                        type = ButtonType.Barrack;
                        break;
                    case EventBuildings.Forge:
                        type = ButtonType.Forge;
                        break;
                    case EventBuildings.HallOfFame:
                        type = ButtonType.HallOfFame;
                        break;
                    case EventBuildings.Pub:
                        type = ButtonType.Pub;
                        break;
                    case EventBuildings.BlackMarket:
                        type = ButtonType.BlackMarket;
                        break;
                }

                if (ButtonType.Null != type)
                {
                    // Each of the five event buildings has a sign that AddButtons always adds, so
                    // GetButton finds it here.
                    Button button = GetButton(type);
                    float buildingPosX = button._transform.position.x;

                    if (buildingPosX < screenLeftPosX)
                    {
                        // Keeps the smallest x of the left-hidden buildings: the first one found
                        // replaces the -1 marker, later ones only if they lie further left.
                        if( _indicatorMinX < 0f )
                        {
                            _indicatorMinX = buildingPosX;
                        }
                        else if( buildingPosX < _indicatorMinX )
                        {
                            _indicatorMinX = buildingPosX;
                        }
                        hasHiddenEventFromLeft = true;
                    }
                    else if (screenRightPosX < buildingPosX)
                    {
                        // Keeps the largest x of the right-hidden buildings; starting from -1, the
                        // first one replaces the marker whenever its x is above -1, later ones
                        // only if further right.
                        if (_indicatorMaxX < buildingPosX)
                        {
                            _indicatorMaxX = buildingPosX;
                        }
                        hasHiddenEventFromRight = true;
                    }
                }
            }
        }

        // Arrows are only turned on here; CheckIndicatorHide, VisitStreet and WaitDirection turn
        // them off.
        if (hasHiddenEventFromLeft)
        {
            _eventIconIndicatorLeft.active = true;
        }

        if (hasHiddenEventFromRight)
        {
            _eventIconIndicatorRight.active = true;
        }
    }

    /// <summary>
    /// Hides an arrow once scrolling has brought the furthest hidden building on that side into
    /// view: the left arrow when its x is past the left edge, the right arrow when its x is before
    /// the right edge. A stored value of zero or below, the -1 marker included, skips that side.
    /// </summary>
    private void CheckIndicatorHide()
    {
        float centralPosX = _cameraUtil.CurrentPositionX() + _cameraUtil.fixedHalfScreenWidth;
        float screenLeftPosX = centralPosX - _cameraUtil.fixedHalfScreenWidth;
        float screenRightPosX = centralPosX + _cameraUtil.fixedHalfScreenWidth;

        if( 0f < _indicatorMinX && screenLeftPosX < _indicatorMinX )
        {
            _eventIconIndicatorLeft.active = false;
        }

        if (0f < _indicatorMaxX && _indicatorMaxX < screenRightPosX)
        {
            _eventIconIndicatorRight.active = false;
        }
    }

    /// <summary>
    /// Handles a Gate tap. The director decides whether the town can be left; if so the street is
    /// hidden and the scene moves to stage select, opening the area select when _areaOpenGD is set
    /// and the YG area otherwise. This path expects the prologue to be complete; otherwise only an
    /// error is logged. When leaving is refused, the touch listener is removed.
    /// </summary>
    private void TryingToTownLeave()
    {
        // Drops the highlight on the tapped sign before any transition.
        if( null != _hoverButton )
        {
            ButtonVisible(_hoverButton, false);
        }

        if (_townSceneDirector.AbleToLeaveTown())
        {
            EnterBuildingElseGate();
            if (ProlougeState.DirectionComplete == _gameManager.currentProfile._isProloguePlayed)
            {
                if( _gameManager.currentProfile._areaOpenGD )
                    _gameManager.SceneTransition(new StageSelectSceneParamData(SceneType.StageSelect, true, StageSelectAreaType.AreaSelect));
                else
                    _gameManager.SceneTransition(new StageSelectSceneParamData(SceneType.StageSelect, true, StageSelectAreaType.YGArea));
            }
            else
            {
                CRLog.Error("Wrong logic.");
            }
        }
        else
        {
            _commonTouchInterface.RemoveListener(this);
        }
    }

    /// <summary>
    /// Runs each time the street becomes active: the first time it starts the title slide, and
    /// every time it turns the edge arrows off, lets the director set the event icons and refreshes
    /// the stars.
    /// </summary>
    private void VisitStreet()
    {
        if (!_titleBarMoveOnce)
        {
            _titleBarMoveOnce = true;
            StartCoroutine(TitleShow());
        }
        _eventIconIndicatorLeft.active = false;
        _eventIconIndicatorRight.active = false;
        _townSceneDirector.SetRequiredEventIcon();
        ApplyNewIconVisible();
    }

    /// <summary>
    /// With on true inside a building only the back button returns and the signs stay hidden;
    /// otherwise every button in the list, including the back, ad and leaderboard buttons, is
    /// turned on or off. When ads are available, the ad button is then shown only inside the black
    /// market, which undoes the blanket enable on the street.
    /// </summary>
    public void BuildingSignTurn(bool on)
    {
        if (on && BuildingType.Street != _currentBuilding)
        {
            // control back button
            BackButtonController(true);
        }
        else
        {
            for (int i = 0, max = _buttons.Count; i < max; ++i)
            {
                _buttons[i]._transform.gameObject.SetActiveRecursively(on);
            }
        }

        if (AdProxy.instance.IsAdAvailable(SceneTypeForAd.BlackMarket))
        {
            if (_currentBuilding == BuildingType.BlackMarket)
            {
                SetActiveAdButtons(true);
            }
            else
            {
                SetActiveAdButtons(false);
            }
        }
    }

    public void BackButtonController(bool on)
    {
        _backButton.SetActiveRecursively(on);
    }

    /// <summary>
    /// Toggles the ad button object whether or not it was added to _buttons.
    /// </summary>
    private void SetActiveAdButtons(bool on)
    {
        _btnOpenAdSiteObj.SetActiveRecursively(on);
    }

    /// <summary>
    /// Puts the scene into a waiting state: buttons and back button hidden, scrolling stopped,
    /// arrows and event icons off, touches no longer received, building UI hidden and the screen
    /// blacked at once. The director's speech then plays; DirectionPass undoes these steps.
    /// </summary>
    public void WaitDirection()
    {
        BuildingSignTurn(false);
        BackButtonController(false);
        SetActiveAdButtons(false);

        _defaultFlicker.StopFlicking();

        _eventIconIndicatorLeft.active = false;
        _eventIconIndicatorRight.active = false;

        _commonTouchInterface.RemoveListener(this);

        if (null != _currentBuildingController)
        {
            _currentBuildingController.HideUI();
        }

        // A duration of 0 sets full black immediately, with 1.0 as the target.
        BlackIn(0);

        EventIconTurnOff();
        _townSceneDirector.PlaySpeechData();
    }

    /// <summary>
    /// Limits the flicker setup in DirectionPass to its first call.
    /// </summary>
    private bool _once = false;
    /// <summary>
    /// Ends a waiting state and restores control. The first call sets up the flicker for a 1920 by
    /// 640 horizontal street with this object as listener. On the street or at the Gate, scrolling
    /// restarts and VisitStreet runs; inside a building the controller is entered unless its owner
    /// is missing with no pending event, in which case Backward is called and the final back button
    /// call is skipped.
    /// </summary>
    public void DirectionPass()
    {
        if (!_once)
        {
            _once = true;
            _defaultFlicker.SetContentSize(1920, 640);
            _defaultFlicker.SetDirection(ScrollingDirection.Horizontal);
            _defaultFlicker.SetListener(this);

            BackButtonController(true);
        }
        BuildingSignTurn(true);
        if( BuildingType.Street == _currentBuilding || BuildingType.Gate == _currentBuilding)
        {
            _defaultFlicker.StartFlicking();
            VisitStreet();
        }
        _commonTouchInterface.AddListener(this);

        if( null != _currentBuildingController )
        {
            if (!IsOwnerMissing(_currentBuilding, false))
            {
                StartBuildingSceneControll();
            }
            else
            {
                Backward();
                return;
            }
        }

        BackButtonController(true);
    }

    /// <summary>
    /// Both fades use ScreenBlackOut: a target of 1.0 ends on black and 0.0 clears it.
    /// </summary>
    private void BlackIn(float duration)
    {
        ImageEffect.instance.ScreenBlackOut(duration, 1.0f);
    }

    public void BlackOut(float duration)
    {
        ImageEffect.instance.ScreenBlackOut(duration, 0.0f);
    }

    /// <summary>
    /// Requires _currentBuildingController to be set; Start calls this only when a building is
    /// already selected.
    /// </summary>
    void StartBuildingSceneControll()
    {
        _currentBuildingController.Enter();
    }

    /// <summary>
    /// After 0.4 s the title starts a 0.4 s move down to y 320, and 2 s later it starts a 0.8 s
    /// move up to y 420. Only the upward move carries a callback, so CompleteMoving destroys the
    /// title about 3.2 s after the coroutine starts.
    /// </summary>
    private IEnumerator TitleShow()
    {
        yield return new WaitForSeconds(0.4f);
        TitleMoveTo(false);
        yield return new WaitForSeconds(2.0f);
        TitleMoveTo(true);
    }

    private void TitleMoveTo(bool up)
    {
        float y = 0f;
        float duration = 0f;
        if (!up)
        {
            y = 320f;
            duration = 0.4f;
        }
        else
        {
            y = 420f;
            // move to top and disappear
            duration = 0.8f;
        }

        // Passing this object and a destroy parameter makes ImageEffect call CompleteMoving when
        // the upward move finishes.
        if (up)
        {
            CallbackParamData param = new CallbackParamData(CallbackHandleType.GameObjectDestroy);
            ImageEffect.instance.MoveTo(new IEMoveData(_titleTransform, duration, new Vector3(0f, y, 0f), 0f, true, this, param));
        }
        else
        {
            ImageEffect.instance.MoveTo(new IEMoveData(_titleTransform, duration, new Vector3(0f, y, 0f), 0f, true));
        }
    }

    /// <summary>
    /// Builds the button list in a fixed order: back button, then the ad and leaderboard buttons
    /// when their services are available, then the Gate, Forge, Pub, Barrack, Hall of Fame and
    /// Black Market signs. Each entry's transform is what touches report, so GetButton can map a
    /// touch to its button.
    /// </summary>
    private void AddButtons()
    {
        _buttons = new List<Button>();
        _backButtonTransform = _mainCameraTransform.transform.Find("BackButton").transform;
        _backButton = _backButtonTransform.gameObject;
        SpriteRenderer orgSpriteRenderer = _backButtonTransform.Find("SpriteOrg").GetComponent<SpriteRenderer>();
        SpriteRenderer selSpriteRenderer = _backButtonTransform.Find("SpriteSel").GetComponent<SpriteRenderer>();
        // Each camera button's highlight sprite is one depth below its normal sprite, 29 against
        // 30.
        orgSpriteRenderer.depth = 30;
        selSpriteRenderer.depth = 29;
        _buttons.Add(new Button(ButtonType.BackButton, _backButtonTransform, orgSpriteRenderer, selSpriteRenderer, null, null));

        _btnOpenAdSiteTf = _mainCameraTransform.transform.Find("Btn_ConnectAdSite").transform;
        _btnOpenAdSiteObj = _btnOpenAdSiteTf.gameObject;
        orgSpriteRenderer = _btnOpenAdSiteTf.Find("SpriteOrg").GetComponent<SpriteRenderer>();
        selSpriteRenderer = _btnOpenAdSiteTf.Find("SpriteSel").GetComponent<SpriteRenderer>();
        orgSpriteRenderer.depth = 30;
        selSpriteRenderer.depth = 29;
        // The ad button is always found and hidden, but it is added to the list only when ads are
        // available for the black market; BuildingSignTurn shows it later.
        if (AdProxy.instance.IsAdAvailable(SceneTypeForAd.BlackMarket))
        {
            _buttons.Add(new Button(ButtonType.OpenAdSite, _btnOpenAdSiteTf, orgSpriteRenderer, selSpriteRenderer, null, null));
        }
        _btnOpenAdSiteObj.SetActiveRecursively(false);

        _btnShowLeaderboardTf = _mainCameraTransform.transform.Find("Btn_Leaderboard").transform;
        _btnShowLeaderboardObj = _btnShowLeaderboardTf.gameObject;
        orgSpriteRenderer = _btnShowLeaderboardTf.Find("SpriteOrg").GetComponent<SpriteRenderer>();
        selSpriteRenderer = _btnShowLeaderboardTf.Find("SpriteSel").GetComponent<SpriteRenderer>();
        orgSpriteRenderer.depth = 30;
        selSpriteRenderer.depth = 29;
        // Without the leaderboard service the object is hidden and left out of _buttons, so
        // BuildingSignTurn never turns it back on.
        if (GameCenterAdaptor.instance.isAvailableGameCenter)
        {
            _buttons.Add(new Button(ButtonType.LeaderBoard, _btnShowLeaderboardTf, orgSpriteRenderer, selSpriteRenderer, null, null));
        }
        else
        {
            _btnShowLeaderboardObj.SetActiveRecursively(false);
        }

        Transform signsTransform = _buildingSigns.transform;

        Transform gateTransform = signsTransform.Find("Gate");
        SpriteRenderer gateOrgRenderer = gateTransform.GetComponent<SpriteRenderer>();
        SpriteRenderer gateSelRenderer = gateTransform.Find("Select").GetComponent<SpriteRenderer>();
        EasyMotion2D.BitmapFontTextRenderer gateText = gateTransform.Find("Text").GetComponent<EasyMotion2D.BitmapFontTextRenderer>();
        EasyMotion2D.BitmapFontTextRenderer gateShadow = gateTransform.Find("TextShadow").GetComponent<EasyMotion2D.BitmapFontTextRenderer>();
        // Each sign uses the same four depths: 79 for the sprite, 78 for the highlight, 77 for the
        // shadow and 76 for the text.
        gateOrgRenderer.depth = 79;
        gateSelRenderer.depth = 78;
        gateText.depth = 76;
        gateShadow.depth = 77;
        // The Gate sign has no event or new sprite, so its Button gets nulls there.
        _buttons.Add(new Button(ButtonType.Gate, gateTransform, gateOrgRenderer, gateSelRenderer, null, null));

        Transform forgeTransform = signsTransform.Find("Forge");
        SpriteRenderer forgeOrgRenderer = forgeTransform.GetComponent<SpriteRenderer>();
        SpriteRenderer forgeSelRenderer = forgeTransform.Find("Select").GetComponent<SpriteRenderer>();
        SpriteRenderer forgeEventRenderer = forgeTransform.Find("Event").GetComponent<SpriteRenderer>();
        EasyMotion2D.BitmapFontTextRenderer forgeText = forgeTransform.Find("Text").GetComponent<EasyMotion2D.BitmapFontTextRenderer>();
        EasyMotion2D.BitmapFontTextRenderer forgeShadow = forgeTransform.Find("TextShadow").GetComponent<EasyMotion2D.BitmapFontTextRenderer>();
        forgeOrgRenderer.depth = 79;
        forgeSelRenderer.depth = 78;
        forgeText.depth = 76;
        forgeShadow.depth = 77;
        _buttons.Add(new Button(ButtonType.Forge, forgeTransform, forgeOrgRenderer, forgeSelRenderer, forgeEventRenderer, null));

        Transform pubTransform = signsTransform.Find("Pub");
        SpriteRenderer pubOrgRenderer = pubTransform.GetComponent<SpriteRenderer>();
        SpriteRenderer pubSelRenderer = pubTransform.Find("Select").GetComponent<SpriteRenderer>();
        SpriteRenderer pubEventRenderer = pubTransform.Find("Event").GetComponent<SpriteRenderer>();
        // Only the Pub and Hall of Fame signs have a New child, which ApplyNewIconVisible uses.
        SpriteRenderer pubNewRenderer = pubTransform.Find("New").GetComponent<SpriteRenderer>();
        EasyMotion2D.BitmapFontTextRenderer pubText = pubTransform.Find("Text").GetComponent<EasyMotion2D.BitmapFontTextRenderer>();
        EasyMotion2D.BitmapFontTextRenderer pubShadow = pubTransform.Find("TextShadow").GetComponent<EasyMotion2D.BitmapFontTextRenderer>();
        pubOrgRenderer.depth = 79;
        pubSelRenderer.depth = 78;
        pubText.depth = 76;
        pubShadow.depth = 77;
        _buttons.Add(new Button(ButtonType.Pub, pubTransform, pubOrgRenderer, pubSelRenderer, pubEventRenderer, pubNewRenderer));

        Transform barrackTransform = signsTransform.Find("Barrack");
        SpriteRenderer barrackOrgRenderer = barrackTransform.GetComponent<SpriteRenderer>();
        SpriteRenderer barrackSelRenderer = barrackTransform.Find("Select").GetComponent<SpriteRenderer>();
        SpriteRenderer barrackEventRenderer = barrackTransform.Find("Event").GetComponent<SpriteRenderer>();
        EasyMotion2D.BitmapFontTextRenderer barrackText = barrackTransform.Find("Text").GetComponent<EasyMotion2D.BitmapFontTextRenderer>();
        EasyMotion2D.BitmapFontTextRenderer barrackShadow = barrackTransform.Find("TextShadow").GetComponent<EasyMotion2D.BitmapFontTextRenderer>();
        barrackOrgRenderer.depth = 79;
        barrackSelRenderer.depth = 78;
        barrackText.depth = 76;
        barrackShadow.depth = 77;
        _buttons.Add(new Button(ButtonType.Barrack, barrackTransform, barrackOrgRenderer, barrackSelRenderer, barrackEventRenderer, null));

        Transform hallOfFameTransform = signsTransform.Find("HallOfFame");
        SpriteRenderer hallOfFameOrgRenderer = hallOfFameTransform.GetComponent<SpriteRenderer>();
        SpriteRenderer hallOfFameSelRenderer = hallOfFameTransform.Find("Select").GetComponent<SpriteRenderer>();
        SpriteRenderer hallOfFameEventRenderer = hallOfFameTransform.Find("Event").GetComponent<SpriteRenderer>();
        SpriteRenderer hallOfFameNewRenderer = hallOfFameTransform.Find("New").GetComponent<SpriteRenderer>();
        EasyMotion2D.BitmapFontTextRenderer hallOfFameText = hallOfFameTransform.Find("Text").GetComponent<EasyMotion2D.BitmapFontTextRenderer>();
        EasyMotion2D.BitmapFontTextRenderer hallOfFameShadow = hallOfFameTransform.Find("TextShadow").GetComponent<EasyMotion2D.BitmapFontTextRenderer>();
        hallOfFameOrgRenderer.depth = 79;
        hallOfFameSelRenderer.depth = 78;
        hallOfFameText.depth = 76;
        hallOfFameShadow.depth = 77;
        _buttons.Add(new Button(ButtonType.HallOfFame, hallOfFameTransform, hallOfFameOrgRenderer, hallOfFameSelRenderer, hallOfFameEventRenderer, hallOfFameNewRenderer));

        Transform blackMarketTransform = signsTransform.Find("BlackMarket");
        SpriteRenderer blackMarketOrgRenderer = blackMarketTransform.GetComponent<SpriteRenderer>();
        SpriteRenderer blackMarketSelRenderer = blackMarketTransform.Find("Select").GetComponent<SpriteRenderer>();
        SpriteRenderer blackMarketEventRenderer = blackMarketTransform.Find("Event").GetComponent<SpriteRenderer>();
        EasyMotion2D.BitmapFontTextRenderer blackMarketText = blackMarketTransform.Find("Text").GetComponent<EasyMotion2D.BitmapFontTextRenderer>();
        EasyMotion2D.BitmapFontTextRenderer blackMarketShadow = blackMarketTransform.Find("TextShadow").GetComponent<EasyMotion2D.BitmapFontTextRenderer>();
        blackMarketOrgRenderer.depth = 79;
        blackMarketSelRenderer.depth = 78;
        blackMarketText.depth = 76;
        blackMarketShadow.depth = 77;
        _buttons.Add(new Button(ButtonType.BlackMarket, blackMarketTransform, blackMarketOrgRenderer, blackMarketSelRenderer, blackMarketEventRenderer, null));
    }

    /// <summary>
    /// True when at least one achievement is in the Clear state; the scan stops at the first such
    /// entry.
    /// </summary>
    private bool IsHaveNewAchievement()
    {
        int achievementCount = AchievementManager.instance.achievementDataList.Count;
        for (int i = 0; i < achievementCount; i++)
        {
            BaseAchievementData data = AchievementManager.instance.achievementDataList[i];

            if (data.achievementState == AchievementStateType.Clear)
            {
                return true;
            }
        }
        
        return false;
    }

    /// <summary>
    /// True when any hire alarm flag in the current profile is set.
    /// </summary>
    private bool IsHaveNewMercAlarm()
    {
        int mercenariesHirableAlarmArrayLength = _gameManager.currentProfile._mercenariesHirableAlarm.Length;
        for (int i = 0; i < mercenariesHirableAlarmArrayLength; ++i)
        {
            if (_gameManager.currentProfile._mercenariesHirableAlarm[i])
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Resets every hire alarm flag; EnterBuilding calls this when the Pub is chosen, even if its
    /// owner then turns out to be missing.
    /// </summary>
    private void ClearMercAlarm()
    {
        int mercenariesHirableAlarmArrayLength = _gameManager.currentProfile._mercenariesHirableAlarm.Length;
        for (int i = 0; i < mercenariesHirableAlarmArrayLength; ++i)
        {
            _gameManager.currentProfile._mercenariesHirableAlarm[i] = false;
        }
    }

    /// <summary>
    /// The Hall of Fame star follows IsHaveNewAchievement and the Pub star follows
    /// IsHaveNewMercAlarm; other signs have no star and are skipped by the type and null checks.
    /// </summary>
    public void ApplyNewIconVisible()
    {
        bool HallOfFameMark = false;
        bool PubMark = false;

        if (IsHaveNewAchievement())
            HallOfFameMark = true;
        if (IsHaveNewMercAlarm())
            PubMark = true;

        // 별 표시를 On/Off 해주기 위한 코드
        Button[] Buttons = _buttons.ToArray();
        int max = Buttons.Length;
        
        for (int i = 0; i < max; ++i)
        {
            if (Buttons[i]._type == ButtonType.HallOfFame && Buttons[i]._newRenderer != null)
                Buttons[i]._newRenderer.visible = HallOfFameMark;
            if (Buttons[i]._type == ButtonType.Pub && Buttons[i]._newRenderer != null)
                Buttons[i]._newRenderer.visible = PubMark;
        }
    }

    /// <summary>
    /// Shows the event sprite on the given building's sign. Street and Gate map to no button and
    /// return at once; each of the five mapped signs has an event sprite.
    /// </summary>
    public void EventIconTurnOn(BuildingType buildingType)
    {
        Button[] buttons = _buttons.ToArray();
        int max = buttons.Length;
        ButtonType buildingButtonType = ButtonType.Null;
        switch (buildingType )
        {
            case BuildingType.Barrack:
                buildingButtonType = ButtonType.Barrack;
                break;
            case BuildingType.Forge:
                buildingButtonType = ButtonType.Forge;
                break;
            case BuildingType.HallOfFame:
                buildingButtonType = ButtonType.HallOfFame;
                break;
            case BuildingType.Pub:
                buildingButtonType = ButtonType.Pub;
                break;
            case BuildingType.BlackMarket:
                buildingButtonType = ButtonType.BlackMarket;
                break;
            default:
                break;
        }
        if (ButtonType.Null == buildingButtonType)
        {
            return;
        }
        for (int i = 0; i < max; ++i)
        {
            if (buildingButtonType == buttons[i]._type)
            {
                buttons[i]._eventRenderer.visible = true;
            }
        }
    }

    /// <summary>
    /// Hides every event sprite; buttons without one, such as the Gate and the camera buttons, are
    /// skipped.
    /// </summary>
    private void EventIconTurnOff()
    {
        Button[] buttons = _buttons.ToArray();
        int max = buttons.Length;
        for (int i = 0; i < max; ++i)
        {
            if( null != buttons[i]._eventRenderer )
                buttons[i]._eventRenderer.visible = false;
        }
    }

    /// <summary>
    /// Receives touches with the touched transform, or null when nothing was hit. A tap acts only
    /// if it began and ended on the same button, because sliding onto another button clears the
    /// highlight. Back, ad and leaderboard buttons act at once; a sign stores the building and
    /// enters it only while the street is shown.
    /// </summary>
    public void PressedButton(Vector3 position, TouchState state, Transform transform)
    {
        // Touches can arrive after ReleaseSelf has cleared the list.
        if( null == _buttons ) return; 

        switch (state)
        {
            case TouchState.Began:
                // Both are reset first; a touch that begins on nothing leaves _pressed false, so
                // its End is handled as a drag end.
                _hoverStartButton = _hoverButton = null;
                if ( null != transform )
                {
                    _pressed = true;
                    // GetButton returns null for a transform that is not in the list.
                    _hoverStartButton = _hoverButton = GetButton(transform);
                    ButtonController();
                }
                break;
            case TouchState.Move:
                if (!_pressed) 
                    return;

                if ( null != transform )
                {
                    _hoverButton = GetButton(transform);
                    // Sliding onto a different button drops the highlight instead of moving it
                    // there.
                    if (_hoverButton != _hoverStartButton)
                    {
                        _hoverButton = null;
                    }
                    ButtonController();
                }
                else
                {
                    _hoverButton = null;
                }
                ButtonController();
                break;
            case TouchState.End:
                if (!_pressed)
                {
                    // A touch that did not begin on a button is treated as the end of a street
                    // drag, so the arrows are rechecked against the new camera position.
                    CheckIndicatorHide();
                    return;
                }

                // The highlight is removed before the action runs so it does not stay on screen
                // during a transition.
                ButtonVisible(_hoverButton, false);

                _pressed = false;
                if ( null != _hoverButton && _hoverButton == _hoverStartButton)
                {
                    switch (_hoverButton._type)
                    {
                        case ButtonType.BackButton:
                            Backward();
                            return;
                        case ButtonType.Barrack:
                            _selectBuilding = BuildingType.Barrack;
                            break;
                        case ButtonType.Forge:
                            _selectBuilding = BuildingType.Forge;
                            break;
                        case ButtonType.Gate:
                            _selectBuilding = BuildingType.Gate;
                            break;
                        case ButtonType.HallOfFame:
                            _selectBuilding = BuildingType.HallOfFame;
                            break;
                        case ButtonType.Pub:
                            _selectBuilding = BuildingType.Pub;
                            break;
                        case ButtonType.BlackMarket:
                            _selectBuilding = BuildingType.BlackMarket;
                            break;
                        case ButtonType.OpenAdSite:
                            SoundManager.instance.Play(EffectSoundId.Btn_01);
                            GameManager.instance.isOpenedAdSite = true;
                            SceneTypeForAd sceneType = SceneTypeForAd.None;
                            // The ad scene type is BlackMarket inside the black market and None
                            // elsewhere; it is stored on GameManager together with the opened flag
                            // before the site opens.
                            if (_currentBuilding == BuildingType.BlackMarket)
                            {
                                sceneType = SceneTypeForAd.BlackMarket;
                            }
                            GameManager.instance.sceneForAd = sceneType;
                            AdProxy.instance.OpenAdSite(sceneType);
                            return;
                        case ButtonType.LeaderBoard:
                            SoundManager.instance.Play(EffectSoundId.Btn_01);
                            GameCenterAdaptor.instance.ShowLeaderboard();
                            return;
                        // Other types, Null included, do nothing.
                        default:
                            return;
                    }

                    // Inside a building the signs are hidden, so a sign selection goes no further
                    // there.
                    if (!_isFocusOnStreet)
                        return;

                    // Every sign case above sets a building other than Street, so EnterBuilding
                    // runs; the else branch only resets the hover state.
                    if (BuildingType.Street != _selectBuilding)
                    {
                        EnterBuilding();
                    }
                    else
                    {
                        _hoverStartButton = _hoverButton = null;
                    }
                }
                else
                {
                    // On the street, a release away from the starting button resets the selection
                    // to Street.
                    if (!_isFocusOnStreet)
                        return;

                    _selectBuilding = BuildingType.Street;
                }
                break;
        }
    }

    /// <summary>
    /// Highlights the hovered button, then stops any fade on every other button's highlight and
    /// hides it; with no hovered button, every highlight goes off.
    /// </summary>
    protected void ButtonController()
    {
        if (null != _hoverButton)
        {
            ButtonVisible( _hoverButton, true);
        }
        Button[] buttons = _buttons.ToArray();
        int max = buttons.Length;
        for (int i = 0; i < max; ++i)
        {
            if (buttons[i] != _hoverButton)
            {
                ImageEffect.instance.StopFade(buttons[i]._selRenderer);
                ButtonVisible(buttons[i], false);
            }
        }
    }

    /// <summary>
    /// Shared by building entry and leaving town: it hides the street background and signs, and
    /// sign taps stop being accepted.
    /// </summary>
    void EnterBuildingElseGate()
    {
        _isFocusOnStreet = false;
        _bgStreet.SetActiveRecursively(false);
        _buildingSigns.SetActiveRecursively(false);
    }

    /// <summary>
    /// Maps a building to its owner-hide type; Barrack, Gate and Street have no owner to miss and
    /// return false.
    /// </summary>
    bool IsOwnerMissing(BuildingType buildingType, bool blockSpeechRun)
    {
        OwnerHideBuildingType ownerHideBuildingType;
        switch (buildingType)
        {
            case BuildingType.Forge:
                ownerHideBuildingType = OwnerHideBuildingType.Forge;
                break;
            case BuildingType.Pub:
                ownerHideBuildingType = OwnerHideBuildingType.Pub;
                break;
            case BuildingType.HallOfFame:
                ownerHideBuildingType = OwnerHideBuildingType.HallOfFame;
                break;
            case BuildingType.BlackMarket:
                ownerHideBuildingType = OwnerHideBuildingType.BlackMarket;
                break;
            default:
                return false;
        }
        return IsOwnerMissing(ownerHideBuildingType, blockSpeechRun);
    }

    /// <summary>
    /// An owner counts as missing only when GameManager's owner-missing list names this building
    /// and the director has no event there, so a pending event takes priority. With blockSpeechRun
    /// true, the matching entry's block speech is started. This reads GameManager's array, not
    /// _ownerHideArray.
    /// </summary>
    bool IsOwnerMissing(OwnerHideBuildingType ownerHideBuildingType, bool blockSpeechRun)
    {
        BuildingType eventCheck = BuildingType.Street;    
        switch (ownerHideBuildingType)
        {
            case OwnerHideBuildingType.Forge:
                eventCheck = BuildingType.Forge;
                break;
            case OwnerHideBuildingType.HallOfFame:
                eventCheck = BuildingType.HallOfFame;
                break;
            case OwnerHideBuildingType.Pub:
                eventCheck = BuildingType.Pub;
                break;
            case OwnerHideBuildingType.BlackMarket:
                eventCheck = BuildingType.BlackMarket;
                break;
            default:
                return false;
        }
        if (_townSceneDirector.IsHaveEvent(eventCheck))
        {
            return false;
        }
        // A null list means no owner is missing; the first matching entry decides.
        OwnerMissing[] ownerMissing = _gameManager.ownerMissingArray;
        if (null != ownerMissing)
        {
            for (int i = 0, max = ownerMissing.Length; i < max; ++i)
            {
                if (ownerHideBuildingType == ownerMissing[i]._area)
                {
                    if (blockSpeechRun)
                    {
                        _townSceneDirector.BlockSpeechStart(ownerMissing[i]._blockSpeech);
                    }
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Reused for each entry's analytics event, cleared and refilled with the building name every
    /// time.
    /// </summary>
    private Dictionary<String, String> _flurryParam;

    /// <summary>
    /// Enters _selectBuilding. When the owner is present, it hides the street, shows the interior
    /// and makes that controller current. It then logs an entry event and a timed event named after
    /// the building, stores the building as _currentBuilding and calls WaitDirection. A missing
    /// owner returns early after starting the block speech, leaving _currentBuilding and the street
    /// unchanged; the Gate goes to TryingToTownLeave.
    /// </summary>
    void EnterBuilding()
    {
        SoundManager.instance.Play(EffectSoundId.Btn_01);

        // If the title slide has started, the title is stopped and destroyed now so it does not
        // show over the interior; clearing the field keeps CompleteMoving from destroying it a
        // second time.
        if( _titleBarMoveOnce && null != _titleTransform )
        {
            ImageEffect.instance.StopMoving(_titleTransform);
            Destroy(_titleTransform.gameObject);
            _titleTransform = null;
        }

        _flurryParam.Clear();
        _flurryParam.Add("BuildingType", _selectBuilding.ToString());

        switch (_selectBuilding)
        {
            // The Barrack has no owner check and is always entered.
            case BuildingType.Barrack:
                EnterBuildingElseGate();
                _bgBarrack.SetActiveRecursively(true);
                _currentBuildingController = _barrackController;

                CRFlurryManager.instance.LogEvent("ComingInBuilding", _flurryParam, false);
                CRFlurryManager.instance.LogEvent(_selectBuilding.ToString(), true);
                break;
            case BuildingType.Forge:
                if (!IsOwnerMissing(OwnerHideBuildingType.Forge, true))
                {
                    EnterBuildingElseGate();
                    _bgForge.SetActiveRecursively(true);
                    _currentBuildingController = _forgeController;
                }
                else
                {
                    return;
                }

                CRFlurryManager.instance.LogEvent("ComingInBuilding", _flurryParam, false);
                CRFlurryManager.instance.LogEvent(_selectBuilding.ToString(), true);
                break;
            case BuildingType.HallOfFame:
                if (!IsOwnerMissing(OwnerHideBuildingType.HallOfFame, true))
                {
                    EnterBuildingElseGate();
                    _bgHallOfFame.SetActiveRecursively(true);
                    _currentBuildingController = _hallOfFameController;
                }
                else
                {
                    return;
                }

                CRFlurryManager.instance.LogEvent("ComingInBuilding", _flurryParam, false);
                CRFlurryManager.instance.LogEvent(_selectBuilding.ToString(), true);
                break;
            case BuildingType.Pub:
                // The hire alarms are cleared before the owner check, so the Pub star goes away
                // even when entry is refused.
                ClearMercAlarm();
                if (!IsOwnerMissing(OwnerHideBuildingType.Pub, true))
                {
                    EnterBuildingElseGate();
                    _bgPub.SetActiveRecursively(true);
                    _currentBuildingController = _pubController;

                    // Each successful Pub entry adds one to the saved visit count and rechecks the
                    // visit achievement.
                    int pubVisitCount = 1;
                    _gameManager.commonSaveData._pubVisitCount += pubVisitCount;
                    AchievementManager.instance.CheckBuildingVisitCount();
                    CRLog.Log("NEW ACHIEVEMENT [Drunken Mercenary]");
                }
                else
                {
                    return;
                }

                CRFlurryManager.instance.LogEvent("ComingInBuilding", _flurryParam, false);
                CRFlurryManager.instance.LogEvent(_selectBuilding.ToString(), true);
                break;
            case BuildingType.BlackMarket:
                if (!IsOwnerMissing(OwnerHideBuildingType.BlackMarket, true))
                {
                    EnterBuildingElseGate();
                    _bgBlackMarket.SetActiveRecursively(true);
                    _currentBuildingController = _blackMarketController;
                }
                else
                {
                    return;
                }

                CRFlurryManager.instance.LogEvent("ComingInBuilding", _flurryParam, false);
                CRFlurryManager.instance.LogEvent(_selectBuilding.ToString(), true);
                break;
            // The Gate is not stored as _currentBuilding and skips WaitDirection here.
            case BuildingType.Gate:
                TryingToTownLeave();
                return;
        }
        _currentBuilding = _selectBuilding;

        WaitDirection();
    }

    /// <summary>
    /// Handles the back button. On the street it hides the street UI and opens the yes/no popup
    /// without a waiting state. Inside a building it does nothing unless the controller is
    /// returnable; otherwise it closes the interior, ends the building's timed event, leaves the
    /// controller, returns to the street and calls WaitDirection.
    /// </summary>
    void Backward()
    {
        SoundManager.instance.Play(EffectSoundId.Btn_01);

        // The profile is saved on every call, even when a non-returnable building then ignores the
        // press.
        _gameManager.SaveProfile();
        if (_isFocusOnStreet)
        {
            GameManager.instance.popupFloating = true;

            BuildingSignTurn(false);
            BackButtonController(false);
            _defaultFlicker.StopFlicking();

            string title = TextManager.GetText("TownStreet_BackToTitle");
            string desc = TextManager.GetText("TownStreet_BackToDesc");
            string btnYes = TextManager.GetText("ButtonText_Yes");
            string btnNo = TextManager.GetText("ButtonText_No");
            PopupDialogParamData param = new PopupDialogParamData(title, desc, string.Empty, string.Empty, btnYes, btnNo, CurrencyType.None);
            _askingPopupDialog.SetActivate(true, true);
            _askingPopupDialog.SetText(param);
            return;
        }
        else
        {
            if (!_currentBuildingController.returnable)
                return;
            
            switch (_selectBuilding)
            {
                case BuildingType.Barrack:
                    _bgBarrack.SetActiveRecursively(false);
                    // Leaving the Barrack also rechecks the special-entry achievement.
                    AchievementManager.instance.CheckSpecialEntry();
                    CRFlurryManager.instance.EndTimedEvent(_selectBuilding.ToString() );
                    break;
                case BuildingType.Forge:
                    _bgForge.SetActiveRecursively(false);
                    CRFlurryManager.instance.EndTimedEvent(_selectBuilding.ToString() );
                    break;
                case BuildingType.HallOfFame:
                    _bgHallOfFame.SetActiveRecursively(false);
                    CRFlurryManager.instance.EndTimedEvent(_selectBuilding.ToString() );
                    break;
                case BuildingType.Pub:
                    _bgPub.SetActiveRecursively(false);
                    CRFlurryManager.instance.EndTimedEvent(_selectBuilding.ToString() );
                    break;
                case BuildingType.BlackMarket:
                    _bgBlackMarket.SetActiveRecursively(false);
                    CRFlurryManager.instance.EndTimedEvent(_selectBuilding.ToString() );
                    break;
            }
            // Leave runs before the reference is cleared; the street background and signs are then
            // shown again and both building fields reset to Street.
            _currentBuildingController.Leave();
            _currentBuildingController = null;

            _bgStreet.SetActiveRecursively(true);
            _buildingSigns.SetActiveRecursively(true);

            _currentBuilding = _selectBuilding = BuildingType.Street;
            _isFocusOnStreet = true;
        }

        WaitDirection();
    }

    /// <summary>
    /// Linear search that returns the first button of the type, or null when absent, such as the ad
    /// or leaderboard button when its service was unavailable; the list is copied to an array on
    /// each call.
    /// </summary>
    Button GetButton(ButtonType type)
    {
        Button[] buttons = _buttons.ToArray();
        int max = buttons.Length;
        for (int i = 0; i < max; ++i)
        {
            if (buttons[i]._type == type)
            {
                return buttons[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Matches the touched transform by reference against each stored root transform; no match
    /// returns null.
    /// </summary>
    Button GetButton(Transform transform)
    {
        Button[] buttons = _buttons.ToArray();
        int max = buttons.Length;
        for (int i = 0; i < max; ++i)
        {
            if (buttons[i]._transform == transform)
            {
                return buttons[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Changes only the highlight sprite. A null button is ignored, and so is the back button while
    /// the current building is not returnable, so its highlight stays as it was.
    /// </summary>
    void ButtonVisible(Button button, bool on)
    {
        if (null == button || ( ButtonType.BackButton == button._type && null != _currentBuildingController && !_currentBuildingController.returnable ))
        {
            return;
        }
        if (on)
        {
            button._selRenderer.visible = true;
        }
        else
        {
            button._selRenderer.visible = false;
        }
    }

    #region image effect
    /// <summary>
    /// Of the image-effect callbacks, only CompleteMoving has work to do; the others are empty.
    /// </summary>
    public void CompleteFading(CallbackParamData param)
    {
    }

    public void CompleteBlinking(CallbackParamData param)
    {
    }

    public void CompleteZooming(CallbackParamData param)
    {
    }

    /// <summary>
    /// Called when the title's upward move ends; the null check covers the case where EnterBuilding
    /// already destroyed the title.
    /// </summary>
    public void CompleteMoving(CallbackParamData param)
    {
        if (null != _titleTransform)
        {
            ImageEffect.instance.StopMoving(_titleTransform);
            Destroy(_titleTransform.gameObject);
            _titleTransform = null;
        }
    }

    public void CompleteRotating(CallbackParamData param)
    {
    }

    public void CompleteScaling(CallbackParamData param)
    {
    }

    public void CompleteBlackOut(CallbackParamData param)
    {
    }

    public void CompleteWhiteOut(CallbackParamData param)
    {
    }

    public void CompleteTextElevator(CallbackParamData param)
    {
    }

    public void CompleteNumberElevator(CallbackParamData param)
    {
    }
    #endregion

    #region IUiFlickerListener

    /// <summary>
    /// After a scroll ends, the arrows are rechecked against the new camera position.
    /// </summary>
    public void FlickingComplete()
    {
        CheckIndicatorHide();
    }

    #endregion

    #region ad listener
    /// <summary>
    /// When an ad network reports spent points, the waiting popup is hidden, GameManager's
    /// spendedPoint is added to the saved currency and the profile is saved. A confirmation is then
    /// shown and the black market's money display refreshed.
    /// </summary>
    private void OnSpendPoint()
    {
        GameManager.instance.HideWaitingPopup();
        GameManager.instance.commonSaveData._ownSefirahs += GameManager.instance.spendedPoint;
        GameManager.instance.SaveProfile();
        GameManager.instance.ShowConfirmationPopup(ConfirmationPopupType.SpendAdPoint);
        _blackMarketController.UpdateMoney();
    }
    #endregion

    /// <summary>
    /// Startup stages that Update steps through, one per frame, in declaration order.
    /// </summary>
    enum SceneState
    {
        Idle,
        DirectionPass,
        InitComponents,
        TouchReceiveAllow,
        Running
    }

    /// <summary>
    /// Null at -1 marks no button; the other values only identify buttons and are not used as
    /// indices here.
    /// </summary>
    enum ButtonType
    {
        Null = -1,
        BackButton,
        Barrack,
        Pub,
        Forge,
        Gate,
        HallOfFame,
        BlackMarket,
        OpenAdSite,
        LeaderBoard,
    }
}
