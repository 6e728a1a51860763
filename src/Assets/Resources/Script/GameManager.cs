/*
 * Acts as the persistent singleton that owns save data, scene transitions, stage progression, the
 * mercenary roster and the shared popups. SceneTransition blacks out the screen and waits until no
 * achievement is showing. It then resolves the next scene name, loads a loading scene additively
 * and starts analytics timed events, and LoadLevelNext later loads the resolved scene
 * asynchronously. Stage results arrive through StageClear, StageFail and MisunClear, which update
 * the open/clear arrays in the slot profile, mark newly opened stages for the UI, log analytics
 * and persist through SaveProfile. Common data is static and shared by all slots, while the
 * profile, current stage and scene state belong to the instance. Ad point rewards run as a chain:
 * resume from the ad site, load points, then spend them, with AdProxy listener callbacks driving
 * each step.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using EasyMotion2D;


public class GameManager : MonoBehaviour {
    /// <summary>
    /// Transform of the GlobalSingletons object, assigned only when the instance getter creates
    /// that object itself.
    /// </summary>
    static Transform _selfTransform = null;
    /// <summary>
    /// Cached singleton, filled lazily by the instance getter either from an existing
    /// GlobalSingletons object or from a newly created one.
    /// </summary>
    static GameManager _instance = null;
    static int _commonSaveDataVersion = 3;      // 0 -> 1 : Added '_language' for supporting LanguageType
                                                // 1 -> 2 : Added 'arena02BestKillCount'
                                                // 2 -> 3 : Added 'personality'
    static int _slotSaveDataVersion = 2;        // 0 -> 1 : difference '_currentProfile._townDirectionStateArea' and '_currentProfile._progressStageArea'
                                                // 1 -> 2 : difference '_currentProfile._ownItems' and SaveData.ownItems
    static CommonSaveData _commonSaveData = null;

    /// <summary>
    /// Static font chosen by InitStatic from the resolved language and exposed through
    /// LanguageFont.
    /// </summary>
    static BitmapFont m_LanguageFont = null;

    /// <summary>
    /// Slot index appended to "PlayerPref" to form the profile's save key in SaveProfile; for
    /// example, slot 2 saves under "PlayerPref2".
    /// </summary>
    int _currentSlot = 0;
    /// <summary>
    /// Most methods read this field directly and so need SetSaveFile to have run first; only the
    /// currentProfile property creates an empty SaveData on demand.
    /// </summary>
    SaveData _currentProfile = null;
    /// <summary>
    /// Stage being played or last replayed. SceneTransitionReal rebuilds it for Game and Prologue
    /// scenes, and SetSaveFile / SetTownDirectionSettings rebuild it when a slot is loaded.
    /// </summary>
    GameStageData _currentGameStage = null;

    /// <summary>
    /// Name of the scene whose analytics timed event is running, so the next transition can end
    /// that event before it starts the new one.
    /// </summary>
    string _previousSceneName = null;
    string _nextSceneName = null;
    /// <summary>
    /// Set true when LoadLevelNext2 begins the asynchronous load and false when SceneTransitionReal
    /// starts a new transition.
    /// </summary>
    static bool _isSceneTransitioned = false;

    SceneType _currentScene = SceneType.Non;
    BuildingType _townSceneArea = BuildingType.NoData;
    StageSelectAreaType _stageSelectSceneArea = StageSelectAreaType.NoData;
    /// <summary>
    /// Lazily filled copy of the StageClearData prefab's data. DidFinishedSceneTransition clears
    /// it, so the first lookup in each scene reloads it.
    /// </summary>
    StageDataCollectionCopy _stageDataCollection = null;
    StageDirectionData[] _townDirectionData = null;
    /// <summary>
    /// Filled as a side effect of StageClearDirectionData and released by SetSaveFile.
    /// </summary>
    SpeechData _blockSpeechData = null;
    /// <summary>
    /// Filled by StageClearDirectionData for non-prologue stages whose clear data exists, even when
    /// only owner-missing data is requested.
    /// </summary>
    OwnerMissing[] _ownerMissingArray = null;
    bool _isAbleTouch = false;
    bool _isBattleScene = false;

    bool _isBattleDirection = false;
    /// <summary>
    /// While true, CheckPlayingTime does not accrue play time. SceneTransitionReal sets it, and
    /// LiftPlayingTimeCheck clears it four seconds after a scene finishes loading.
    /// </summary>
    bool _pendingAchievement = false;

    /// <summary>
    /// Guards OnceRun so the data pools and service singletons are created only on the first
    /// MainMenuSceneRefresh.
    /// </summary>
    bool _once = false;
    public bool _isRunSplash = false;
    int _additionalGold = 0;
    int _additionalSefirah = 0;
    /// <summary>
    /// Three records filled by NewStageOpenSet: index 0 for Normal or Boss, 1 for Sub, 2 for
    /// Infinite. SetSaveFile nulls the array, and DidFinishedSceneTransition or
    /// SetTownDirectionSettings recreate it.
    /// </summary>
    NewOpenStageData[] _newOpenStages = null;
    int _stageMonsterKillNum = 0;
    /// <summary>
    /// Time.time baseline from which AddPlayTime measures the next slice of play time; SetSaveFile
    /// resets it.
    /// </summary>
    float _playStartTime = 0f;
    /// <summary>
    /// Copied from the scene parameters' withTip on each transition. ShowLoadingTip shows the two
    /// tip lines only when it is set.
    /// </summary>
    bool _needTip = false;
    CRText _loadingTip_0 = null;
    CRText _loadingTip_1 = null;
    CRText _loadingText = null;

    /// <summary>
    /// Progress-style level of the battle stage, computed by SetStageLevel and reset to zero at the
    /// start of every transition.
    /// </summary>
    int _stageLevel = 0;
    int _generationCount = 0;
    PopupDialog _selectionPopup = null;
    /// <summary>
    /// True while a dialog or the waiting overlay is up; the show methods and SetActiveWaitingPopup
    /// set it.
    /// </summary>
    bool _isExitPause = false;
    bool _popupFloating = false;
    GameSceneParamData _currentSceneData = null;
    PopupDialog _confirmationPopup = null;
    SelectionPopupType _currentSelectionPopup = SelectionPopupType.Exit;
    GameObject _waitingBgObj = null;
    GameObject _waitingAniObj = null;

    /// <summary>
    /// Point total read from AdProxy in OnLoadPoint and spent in a single request. It is zeroed
    /// when loading or spending fails, and the SpendAdPoint confirmation shows it.
    /// </summary>
    int _spendedPoint = 0;
    /// <summary>
    /// Written through the isOpenedAdSite property. OnApplicationPause consumes it on the next
    /// resume to start the point-loading flow.
    /// </summary>
    bool _isOpenedAdSite = false;
    /// <summary>
    /// Links the resume to OnLoadPoint, so only a load started by a resume goes on to spend points;
    /// a load started elsewhere just hides the overlay.
    /// </summary>
    bool _isReadyToSpendAdPoint = false;
    /// <summary>
    /// Scene context passed to every AdProxy call. SceneTransitionReal sets it to Loading before
    /// showing the banner.
    /// </summary>
    SceneTypeForAd _sceneForAd = SceneTypeForAd.None;

    /// <summary>
    /// One dictionary reused for every analytics event. Each use clears it first, so parameters
    /// never carry over from one event to the next.
    /// </summary>
    Dictionary<string, string> _flurryParam = null;
    /// <summary>
    /// realtimeSinceStartup captured when a Game scene transition is set up. StageClear subtracts
    /// it to bucket the clear time into whole minutes.
    /// </summary>
    float _sceneStartTime = 0f;


    // properties--------------------------------------------------------

    public int StageMonsterKillNum {
        get {
            return _stageMonsterKillNum;
        }
        set {
            _stageMonsterKillNum = value;
        }
    }

    public int GenerationCount {
        get {
            return _generationCount;
        }
        set {
            _generationCount = value;
        }
    }

    /// <summary>
    /// Creates an empty SaveData when no profile is loaded, so callers using this property never
    /// get null; code reading _currentProfile directly gets no such fallback.
    /// </summary>
    public SaveData currentProfile {
        get {
            if (_currentProfile == null) {
                _currentProfile = new SaveData();
            }
            return _currentProfile;
        }
    }

    /// <summary>
    /// Returns the static common data, which is null until InitStatic has run.
    /// </summary>
    public CommonSaveData commonSaveData {
        get {
            return _commonSaveData;
        }
    }

    public BitmapFont LanguageFont
    {
        get { return m_LanguageFont; }
        set { m_LanguageFont = value; }
    }

    public GameStageData currentGameStage {
        get {
            return _currentGameStage;
        }
        set {
            _currentGameStage = value;
        }
    }

    public string nextSceneName {
        get {
            return _nextSceneName;
        }
    }

    public SceneType currentScene {
        get {
            return _currentScene;
        }
    }

    public BuildingType townSceneArea {
        get {
            return _townSceneArea;
        }
    }

    public StageSelectAreaType stageSelectSceneArea {
        get {
            return _stageSelectSceneArea;
        }
    }

    public StageDirectionData[] townDirectionData {
        get {
            return _townDirectionData;
        }
        set {
            _townDirectionData = value;
        }
    }

    public SpeechData blockSpeechData {
        get {
            return _blockSpeechData;
        }
        set {
            _blockSpeechData = value;
        }
    }

    public OwnerMissing[] ownerMissingArray {
        get {
            return _ownerMissingArray;
        }
    }

    public bool isAbleTouch {
        get {
            return _isAbleTouch;
        }
    }

    public bool isBattleScene {
        get {
            return _isBattleScene;
        }
    }

    public int additionalGold {
        get {
            return _additionalGold;
        }
        set {
            _additionalGold = value;
        }
    }

    public int additionalSefirah {
        get {
            return _additionalSefirah;
        }
        set {
            _additionalSefirah = value;
        }
    }

    public NewOpenStageData[] newOpenStages {
        get {
            return _newOpenStages;
        }
    }

    public bool isBattleDirection {
        get {
            return _isBattleDirection;
        }
        set {
            _isBattleDirection = value;
        }
    }

    public int stageLevel {
        get {
            return _stageLevel;
        }
    }

    /// <summary>
    /// Exposes the static version constants declared above, so other code can compare stored save
    /// data against them.
    /// </summary>
    public int commonSaveDataVersion {
        get {
            return _commonSaveDataVersion;
        }
    }

    public int slotSaveDataVersion {
        get {
            return _slotSaveDataVersion;
        }
    }

    public bool isExitPause {
        get {
            return _isExitPause;
        }
        set {
            _isExitPause = value;
        }
    }

    public bool popupFloating {
        get {
            return _popupFloating;
        }
        set {
            _popupFloating = value;
        }
    }

    public GameSceneParamData currentSceneData {
        get {
            return _currentSceneData;
        }
    }

    public SelectionPopupType currentSelectionPopup {
        get {
            return _currentSelectionPopup;
        }
        set {
            _currentSelectionPopup = value;
        }
    }

    public int spendedPoint {
        get {
            return _spendedPoint;
        }
    }

    /// <summary>
    /// Write-only; OnApplicationPause reads the flag on resume to decide whether to load ad points.
    /// </summary>
    public bool isOpenedAdSite {
        set {
            _isOpenedAdSite = value;
        }
    }

    public SceneTypeForAd sceneForAd {
        set {
            _sceneForAd = value;
        }
    }


    /// <summary>
    /// Runs when the component is created, including when the instance getter builds
    /// GlobalSingletons. After that the object survives scene loads, so the instance state carries
    /// across every transition.
    /// </summary>
    void Awake() {
        // DontDestroyOnLoad를 설정해서 씬 변경에도 파괴되지 않도록 한다
        DontDestroyOnLoad(transform.gameObject);

        // The dictionary is created here and nulled in OnApplicationQuit; every analytics call in
        // this class assumes it exists.
        if (null == _flurryParam)
        {
            _flurryParam = new Dictionary<string, string>();
        }
    }


    /// <summary>
    /// Releases the ad and in-app purchase singletons when this persistent object is finally
    /// destroyed.
    /// </summary>
    void OnDestroy()
    {
        AdProxy.instance.ReleaseSelf();
        IAPAdaptor.instance.ReleaseSelf();
    }

	
	/// <summary>
	/// Ends the analytics session and drops the shared parameter dictionary when the application
	/// quits.
	/// </summary>
	void OnApplicationQuit() {
        CRFlurryManager.instance.OnEndSession();

        if (null != _flurryParam) {
            _flurryParam.Clear();
            _flurryParam = null;
        }
    }


    /// <summary>
    /// Runs on every pause or resume. On a resume (isPause false) after the ad site was opened, it
    /// clears the flag, arms _isReadyToSpendAdPoint, shows the waiting overlay and asks AdProxy to
    /// load points; the result arrives in OnLoadPoint or OnFailToLoadPoint.
    /// </summary>
    void OnApplicationPause(bool isPause) {
        if (!isPause && _isOpenedAdSite) {
            _isOpenedAdSite = false;
            _isReadyToSpendAdPoint = true;

            instance.ShowWaitingPopup();
            AdProxy.instance.LoadPoint(_sceneForAd);
        }

        // Independently of the ad flow, each pause ends the analytics session and each resume
        // starts a new one.
        if (isPause) {
            CRFlurryManager.instance.OnEndSession();
        } else {
            CRFlurryManager.instance.StartSession();
        }
    }

    void OnEnable()
    {
        // Attaches the three point handlers to every non-null listener. OnDisable removes the same
        // handlers, so enable/disable cycles do not stack duplicate subscriptions.
        List<AdListener> listeners = AdProxy.instance.listeners;
        if (null != listeners) {
            for (int i = 0, icount = listeners.Count; i < icount; ++i) {
                AdListener listener = listeners[i];
                if (null != listener) {
                    listener.onLoadPoint += OnLoadPoint;
                    listener.onFailToLoadPoint += OnFailToLoadPoint;
                    listener.onFailToSpendPoint += OnFailToSpendPoint;
                }
            }
        }
    }

    void OnDisable()
    {
        List<AdListener> listeners = AdProxy.instance.listeners;
        if (null != listeners) {
            for (int i = 0, icount = listeners.Count; i < icount; ++i) {
                AdListener listener = listeners[i];
                if (null != listener) {
                    listener.onLoadPoint -= OnLoadPoint;
                    listener.onFailToLoadPoint -= OnFailToLoadPoint;
                    listener.onFailToSpendPoint -= OnFailToSpendPoint;
                }
            }
        }
    }


    /// <summary>
    /// Applies the font only to dialogs that already exist; dialogs created later by CreatePopups
    /// keep their default font.
    /// </summary>
    public void SetPopupFont(BitmapFont font) {
        if (_selectionPopup != null) {
            _selectionPopup.SetFont(font);
        }

        if (_confirmationPopup != null) {
            _confirmationPopup.SetFont(font);
        }
    }

    /// <summary>
    /// Creates the selection dialog, the confirmation dialog and the waiting overlay in turn. Each
    /// creator returns early for objects that already exist, so calling this on every scene refresh
    /// is harmless.
    /// </summary>
    void CreatePopups() {
        CreateSelectionPopup();
        CreateConfirmationPopup();
        CreateWaitingPopup();
    }

    /// <summary>
    /// Creates the dialog lazily. It does nothing while the dialog is already showing, so a
    /// repeated call cannot overwrite visible text. Each type picks its own text keys, and showing
    /// the dialog records the type, sets the pause flag and freezes game time.
    /// </summary>
    public void ShowSelectionPopup(SelectionPopupType selectionType) {
        if (_selectionPopup == null) {
            CreateSelectionPopup();
        }

        if (_selectionPopup != null && !_selectionPopup.isActive) {
            string titleStr = null;
            string[] descStr = new string[3] { null, null, null };
            string[] buttonStr = new string[2] { null, null };
            CurrencyType CurrencyType = CurrencyType.None;

            switch (selectionType) {
                case SelectionPopupType.Exit:
                    titleStr = TextManager.GetText("ExitPopupTitle");
                    descStr[0] = TextManager.GetText("ExitPopupDes");
                    descStr[1] = string.Empty;
                    descStr[2] = string.Empty;
                    buttonStr[0] = TextManager.GetText("ExitPopupQuit");
                    buttonStr[1] = TextManager.GetText("ExitPopupCancel");
                    CurrencyType = CurrencyType.None;
                break;

                case SelectionPopupType.SaveToServer:
                    titleStr = TextManager.GetText("GameCenterUploadSave_S_Title");
                    descStr[0] = TextManager.GetText("GameCenterUploadSave_S_Des_01");
                    descStr[1] = TextManager.GetText("GameCenterUploadSave_S_Des_02");
                    descStr[2] = string.Empty;
                    buttonStr[0] = TextManager.GetText("ButtonText_Ok");
                    buttonStr[1] = TextManager.GetText("ExitPopupCancel");
                    CurrencyType = CurrencyType.None;
                break;
            }

            PopupDialogParamData paramData = new PopupDialogParamData(titleStr, descStr[0], descStr[1], descStr[2], buttonStr[0], buttonStr[1], CurrencyType);
            _selectionPopup.SetText(paramData);

            // Stores the shown type so the dialog's handler can read it back through
            // currentSelectionPopup.
            _currentSelectionPopup = selectionType;
            _isExitPause = true;
            // A time scale of zero stops scaled time, including WaitForSeconds coroutines such as
            // CheckPlayingTime, until something restores it; DidFinishedSceneTransition sets it
            // back to 1.
            Time.timeScale = 0.0f;
            _selectionPopup.SetActivate(true, true);
        }
    }

    public void CreateSelectionPopup() {
        if (_selectionPopup == null) {
            // Centers a 600x400 dialog on the fixed half-screen size; for example, a half width of
            // 480 gives a left edge of 480 - 300 = 180.
            float width = 600.0f;
            float height = 400.0f;
            Rect rect = new Rect(CameraUtil.instance.fixedHalfScreenWidth - width * 0.5f, CameraUtil.instance.fixedHalfScreenHeight - height * 0.5f, width, height);
      
            _selectionPopup = new PopupDialog(rect, PopupDialogType.YesNo, null);
            _selectionPopup.SetGameManager(this);

            _selectionPopup.SetActivate(false, false);

            GameTouchInterface touchInterface = CameraUtil.instance.gameTouchInterface;
            if (touchInterface != null) {
                // Registers the selection dialog as the touch interface's exit handler, but only
                // when a touch interface exists at creation time.
                touchInterface.exitInterface = _selectionPopup;
            }
        }
    }

    /// <summary>
    /// Shows a single-button OK dialog whose text depends on the type, with the same lazy creation,
    /// already-active guard and time freeze as the selection dialog. The SpendAdPoint text formats
    /// _spendedPoint, so that value must be set before this call.
    /// </summary>
    public void ShowConfirmationPopup(ConfirmationPopupType popupType) {
        if (_confirmationPopup == null) {
            CreateConfirmationPopup();
        }

        if (_confirmationPopup != null && !_confirmationPopup.isActive) {
            string titleStr = null;
            string[] descStr = new string[3] { null, null, null };
            string okStr = TextManager.GetText("ButtonText_Ok");
            CurrencyType CurrencyType = CurrencyType.None;

            switch (popupType) {
                case ConfirmationPopupType.UploadFailedToServer01:
                    titleStr = TextManager.GetText("GameCenterUploadFailed_Title");
                    descStr[0] = TextManager.GetText("GameCenterUploadFailed_Des_01");
                    descStr[1] = string.Empty;
                    descStr[2] = string.Empty;
                break;

                case ConfirmationPopupType.UploadFailedToServer02:
                    titleStr = TextManager.GetText("GameCenterUploadFailed_Title");
                    descStr[0] = TextManager.GetText("GameCenterUploadFailed_Des_02");
                    descStr[1] = TextManager.GetText("GameCenterUploadFailed_Des_03");
                    descStr[2] = string.Empty;
                break;

                case ConfirmationPopupType.UploadSuccessfulToServer01:
                    titleStr = TextManager.GetText("");
                    descStr[0] = TextManager.GetText("GameCenterUploadSuccessful_Des_01");
                    descStr[1] = string.Empty;
                    descStr[2] = string.Empty;
                break;

                case ConfirmationPopupType.SpendAdPoint:
                    titleStr = TextManager.GetText("SefirahAward_Title");
                    descStr[0] = string.Format(TextManager.GetText("SefirahAward_Des_01"), _spendedPoint);
                    descStr[1] = string.Empty;
                    descStr[2] = string.Empty;
                    break;
            }

            PopupDialogParamData paramData = new PopupDialogParamData(titleStr, descStr[0], descStr[1], descStr[2], okStr, string.Empty, CurrencyType);
            _confirmationPopup.SetText(paramData);

            _isExitPause = true;
            Time.timeScale = 0.0f;
            _confirmationPopup.SetActivate(true, true);
        }
    }

    /// <summary>
    /// Same guard and pause behavior as the typed overload, but the caller supplies all the text
    /// and buttons.
    /// </summary>
    public void ShowConfirmationPopup(PopupDialogParamData popupDialogParamData) {
        if (_confirmationPopup == null) {
            CreateConfirmationPopup();
        }

        if (_confirmationPopup != null && !_confirmationPopup.isActive) {
            _confirmationPopup.SetText(popupDialogParamData);

            _isExitPause = true;
            Time.timeScale = 0.0f;
            _confirmationPopup.SetActivate(true, true);
        }
    }

    public void CreateConfirmationPopup() {
        if (_confirmationPopup == null) {
            float width = 600.0f;
            float height = 400.0f;
            Rect rect = new Rect(CameraUtil.instance.fixedHalfScreenWidth - width * 0.5f, CameraUtil.instance.fixedHalfScreenHeight - height * 0.5f, width, height);
            
            // An OK-only dialog. Unlike the selection dialog, it is not registered as the touch
            // interface's exit handler.
            _confirmationPopup = new PopupDialog(rect, PopupDialogType.OK, null);
            _confirmationPopup.SetGameManager(this);
            _confirmationPopup.SetActivate(false, false);
        }
    }

    public void ShowWaitingPopup() {
        SetActiveWaitingPopup(true);
    }
    
    public void HideWaitingPopup() {
        SetActiveWaitingPopup(false);
    }

    /// <summary>
    /// Recreates the overlay if either object is missing (for example after SceneTransitionReal
    /// destroyed both), then switches both only when either differs from the requested state.
    /// _isExitPause follows the overlay, so hiding it also clears a pause flag that a dialog set.
    /// </summary>
    void SetActiveWaitingPopup(bool active) {
        if (null == _waitingBgObj || null == _waitingAniObj)
        {
            CreateWaitingPopup();
        }

        if (active != _waitingBgObj.active || active != _waitingAniObj.active)
        {
            _waitingBgObj.SetActiveRecursively(active);
            _waitingAniObj.SetActiveRecursively(active);
            _isExitPause = active;
        }
    }
    
    /// <summary>
    /// Instantiates each prefab at most once, always leaves both hidden, and on every call
    /// re-parents them to the current main camera at its position, so the overlay follows that
    /// scene's camera.
    /// </summary>
    public void CreateWaitingPopup() {
        if (null == _waitingBgObj) {
            _waitingBgObj = (GameObject)GameObject.Instantiate(Resources.Load("Prefab/UI/WaitingBg"));
        }
        _waitingBgObj.SetActiveRecursively(false);

        Transform parentTransform = Camera.mainCamera.transform;
        _waitingBgObj.transform.parent = parentTransform;
        _waitingBgObj.transform.position = parentTransform.position;

        if (null == _waitingAniObj) {
            _waitingAniObj = (GameObject)GameObject.Instantiate(Resources.Load("Prefab/UI/WaitingAni"));
        }
        _waitingAniObj.SetActiveRecursively(false);
        _waitingAniObj.transform.parent = parentTransform;
        _waitingAniObj.transform.position = parentTransform.position;
    }



    // normal methods----------------------------------------------------
    public static GameManager instance {
        // When the object is found by name, its component is taken without running InitStatic;
        // Init runs that separately. When nothing is found, a GlobalSingletons object is built
        // with four components and InitStatic runs.
        get {
            if (_instance == null) {
                GameObject instanceObj = GameObject.Find("GlobalSingletons");
                if (instanceObj != null) {
                    _instance = instanceObj.GetComponent<GameManager>();
                }
                else {
                    // 싱글톤 오브젝트 생성
                    GameObject singletons = new GameObject("GlobalSingletons", typeof(GameManager), typeof(ImageEffect), typeof(CoroutineProxy), typeof(CameraUtil));

                    // _instance is set before InitStatic runs, and InitStatic reads instance
                    // itself, so that nested access returns this object instead of building a
                    // second GlobalSingletons.
                    _instance = singletons.GetComponent<GameManager>();
                    _selfTransform = singletons.transform;
                    GameManager.InitStatic();
                }

            }

            return _instance;
        }
    }

    /// <summary>
    /// Order matters: common data is loaded (created if absent, upgraded if an older version), the
    /// language is resolved, then the text table and the font are loaded for that language. Calling
    /// it again replaces the static common data with what is stored in prefs.
    /// </summary>
    public static void InitStatic() {
        Application.targetFrameRate = 60;
        UISettingValues.InitData();

        // load common save data
        _commonSaveData = Prefs.Load<CommonSaveData>("CommonSaveData");
        if (_commonSaveData == null) {
            _commonSaveData = new CommonSaveData();
        }
        else if (!_commonSaveData.IsLastestVersion()) {
            _commonSaveData.UpdateData();
        }

        // A Default language is resolved once from the system language and stored in common data;
        // any other system language, for example French, falls back to English. The choice
        // persists only once SaveCommonData runs.
        if (_commonSaveData._language == LanguageType.Default) {
            if (Application.systemLanguage == SystemLanguage.English) {
                _commonSaveData._language = LanguageType.English;
            } else if (Application.systemLanguage == SystemLanguage.Korean) {
                _commonSaveData._language = LanguageType.Korean;
            } else if (Application.systemLanguage == SystemLanguage.Japanese) {
                _commonSaveData._language = LanguageType.Japanese;
            } else if (Application.systemLanguage == SystemLanguage.Chinese) {
                _commonSaveData._language = LanguageType.Chinese;
            } else {
                _commonSaveData._language = LanguageType.English;
            }
        }
        
        if (_commonSaveData._language == LanguageType.English) {
            TextManager.LoadLanguage("English");
        } else if (_commonSaveData._language == LanguageType.Korean) {
            TextManager.LoadLanguage("Korean");
        } else if (_commonSaveData._language == LanguageType.Japanese) {
            TextManager.LoadLanguage("Japanese");
        } else if (_commonSaveData._language == LanguageType.Chinese) {
            TextManager.LoadLanguage("Chinese");
        } else {
            TextManager.LoadLanguage("English");
        }

        // Japanese and Chinese get their own font resources; every other language, Korean
        // included, uses the same third font.
        string fontPath = string.Empty;
        if (instance.commonSaveData._language == LanguageType.Japanese)
            fontPath = "Fonts/Japanese/VLGothic";
        else if (instance.commonSaveData._language == LanguageType.Chinese)
            fontPath = "Fonts/Chinese/UKAI_0";
        else
            fontPath = "Fonts/NanumMyungjo/NanumMyungJo_30";

        m_LanguageFont = (BitmapFont)Resources.Load(fontPath, typeof(BitmapFont));
    }

    /// <summary>
    /// Always removes the previous texts first. While the profile's _tipLevel is at most 48, tips
    /// are shown in order and the counter advances: a level of 5 shows "LoadingTip_05" and stores
    /// 6. After that the tips are random. This reads _currentProfile directly, so a profile must be
    /// loaded whenever _needTip is set.
    /// </summary>
    public void ShowLoadingTip() {
        HideLoadingTip();
        if (_needTip) {
            int level = _currentProfile._tipLevel;
            string tipTextKey;
            if (level <= 48) {
                _currentProfile._tipLevel++;
                tipTextKey = "LoadingTip_" + level.ToString("00");
            }
            else {
                // Random.Range with int bounds excludes the upper value: one call in three picks a
                // story key 00–37, the others pick a tip key 00–48.
                if (UnityEngine.Random.Range(0, 3) == 0) {
                    level = UnityEngine.Random.Range(0, 38);
                    tipTextKey = "LoadingStory_" + level.ToString("00");
                }
                else {
                    level = UnityEngine.Random.Range(0, 49);
                    tipTextKey = "LoadingTip_" + level.ToString("00");
                }
            }
            Color tipTextColor = new Color(0.8f, 0.8f, 0.8f, 1.0f);
            _loadingTip_0 = new CRText(true, new Vector3(480, 360), string.Empty, "NanumMyungjo", 32, tipTextColor, 0, SpriteRendererAnchor.MiddleCenter);
            _loadingTip_1 = new CRText(true, new Vector3(480, 300), string.Empty, "NanumMyungjo", 32, tipTextColor, 0, SpriteRendererAnchor.MiddleCenter);
            // Each tip is two lines, looked up with the suffixes "_0" and "_1" on the same key.
            _loadingTip_0.render.text = TextManager.GetText(tipTextKey + "_0");
            _loadingTip_1.render.text = TextManager.GetText(tipTextKey + "_1");
        }

        // The loading label is created even when tips are off. OnLevelWasLoaded removes all three
        // texts through HideLoadingTip.
        _loadingText = new CRText(true, new Vector3(940, 20), TextManager.GetText("MM_LoadingText"), "NanumMyungjo", 32, Color.white, 0, SpriteRendererAnchor.LowerRight);
    }

    void HideLoadingTip() {
        if (_loadingTip_0 != null) {
            _loadingTip_0.ReleaseSelf();
            _loadingTip_0 = null;
        }
        if (_loadingTip_1 != null) {
            _loadingTip_1.ReleaseSelf();
            _loadingTip_1 = null;
        }
        if (_loadingText != null) {
            _loadingText.ReleaseSelf();
            _loadingText = null;
        }
    }

    /// <summary>
    /// Forces a garbage collection before the next scene starts loading, then hands the
    /// asynchronous load to a coroutine.
    /// </summary>
    public void LoadLevelNext() {
        System.GC.Collect();
        StartCoroutine(LoadLevelNext2());
    }



    /// <summary>
    /// Loads whatever _nextSceneName holds at this moment, so SceneTransitionReal must have
    /// resolved it first.
    /// </summary>
    private System.Collections.IEnumerator LoadLevelNext2() {
        _isSceneTransitioned = true;
        AsyncOperation _async = Application.LoadLevelAsync(_nextSceneName);
        yield return _async;
    }

    public void ListLoadedAssets() {
    }

    /// <summary>
    /// Flushes the accumulated string after entries 400, 800 and so on, so no single log call grows
    /// without limit; the remainder goes out after the loop.
    /// </summary>
    void ListLoadedTextures() {
        UnityEngine.Object[] loadedObj = Resources.FindObjectsOfTypeAll(typeof(Texture));
        string resourceString = string.Empty;
        CRLog.Log("ListLoadedTextures length: " + loadedObj.Length);
        for (int i = 0; i < loadedObj.Length; ++i) {
            resourceString += i.ToString() + ": " + loadedObj[i].name + "\n";
            if (i > 0 && i % 400 == 0) {
                CRLog.Log(resourceString);
                resourceString = string.Empty;
            }
        }
        CRLog.Log(resourceString);
    }

    /// <summary>
    /// Skips unnamed clips but keeps their original index in the output, so the numbering can have
    /// gaps.
    /// </summary>
    void ListLoadedAudio() {
        UnityEngine.Object[] loadedObj = Resources.FindObjectsOfTypeAll(typeof(AudioClip));
        string resourceString = string.Empty;
        CRLog.Log("ListLoadedAudio length: " + loadedObj.Length);
        for (int i = 0; i < loadedObj.Length; ++i) {
            if (loadedObj[i].name == string.Empty) {
                continue;
            }
            resourceString += i.ToString() + ": " + loadedObj[i].name + "\n";
        }
        CRLog.Log(resourceString);
    }

    /// <summary>
    /// Same listing for GameObjects: unnamed ones are skipped, and indexes stay those of the full
    /// search result.
    /// </summary>
    void ListLoadedGameObjects() {
        UnityEngine.Object[] loadedObj = Resources.FindObjectsOfTypeAll(typeof(GameObject));
        string resourceString = string.Empty;
        CRLog.Log("ListLoadedGameObjects length: " + loadedObj.Length);
        for (int i = 0; i < loadedObj.Length; ++i) {
            if (loadedObj[i].name == string.Empty) {
                continue;
            }
            resourceString += i.ToString() + ": " + loadedObj[i].name + "\n";
        }
        CRLog.Log(resourceString);
    }

    /// <summary>
    /// Same listing for SpriteRenderModeSetting objects from the sprite library.
    /// </summary>
    void ListLoadedRenderMode() {
        UnityEngine.Object[] loadedObj = Resources.FindObjectsOfTypeAll(typeof(SpriteRenderModeSetting));
        string resourceString = string.Empty;
        CRLog.Log("SpriteRenderModeSetting length: " + loadedObj.Length);
        for (int i = 0; i < loadedObj.Length; ++i) {
            if (loadedObj[i].name == string.Empty) {
                continue;
            }
            resourceString += i.ToString() + ": " + loadedObj[i].name + "\n";
        }
        CRLog.Log(resourceString);
    }

    /// <summary>
    /// Resets achievement state in common data, saves it immediately, then resets the manager's
    /// in-memory state.
    /// </summary>
    public void ResetAchievement() {
        if (_commonSaveData != null) {
            _commonSaveData.ResetAchievement();
        }
        SaveCommonData();

        AchievementManager.instance.Reset();
    }

    /// <summary>
    /// Re-runs static initialization, reloading common data from prefs and reapplying the language
    /// and font; this is the only way a found (not created) GlobalSingletons gets initialized.
    /// </summary>
    public void Init() {
        GameManager.InitStatic();
    }

    /// <summary>
    /// Unity callback after a level loads; it removes the loading tip and label texts that
    /// ShowLoadingTip created.
    /// </summary>
    void OnLevelWasLoaded() {
        HideLoadingTip();
    }

    /// <summary>
    /// Refreshes the helper singletons for the newly loaded main scene and blacks out the screen
    /// unless a splash is running. The first call creates all services through OnceRun; later calls
    /// only rebind the game center listener. Popups are recreated because SceneTransitionReal
    /// released them.
    /// </summary>
    public void MainMenuSceneRefresh(GameCenterListener gameCenterListener) {
        CameraUtil.instance.Refresh();
        ImageEffect.instance.Refresh();
        if (!_isRunSplash) {
            ImageEffect.instance.ScreenBlackOut(0, 0);
        }
        CoroutineProxy.instance.Refresh();

        if (_once == false) {
            _once = true;
            OnceRun(gameCenterListener);
        }
        else {
            GameCenterAdaptor.instance.listener = gameCenterListener;
        }

        CreatePopups();
    }

    /// <summary>
    /// Called after a non-main scene has loaded. It restores normal time, refreshes helpers, makes
    /// sure the three new-stage records exist, discards cached stage data and creates the effect
    /// pool for the scene type.
    /// </summary>
    public void DidFinishedSceneTransition() {
        CRLog.Log("=== DidFinishedSceneTransition LoadedLevel: " + Application.loadedLevelName);
        ListLoadedAssets();

        Time.timeScale = 1.0f;
        CameraUtil.instance.Refresh();
        ImageEffect.instance.Refresh();
        CoroutineProxy.instance.Refresh();

        if (_newOpenStages == null) {
            _newOpenStages = new NewOpenStageData[3] { new NewOpenStageData(), new NewOpenStageData(), new NewOpenStageData() };
        }

        _stageDataCollection = null;
        _isBattleDirection = false;
        // Battle scenes get an effect pool of 200, other scenes 20.
        int monsterPoolSize = 200;
        if (_isBattleScene == false) {
            monsterPoolSize = 20;
        }
        EffectManager.CreateSingleInstance(monsterPoolSize);
        // Playtime accrual resumes four seconds after this point, when LiftPlayingTimeCheck clears
        // _pendingAchievement.
        StartCoroutine(LiftPlayingTimeCheck());

        CreatePopups();
    }

    /// <summary>
    /// Logs device information, then creates the data pools and service singletons in a fixed
    /// order. SetMercHireCost comes last because it writes prices into character data that
    /// CharacterDataPool must already hold.
    /// </summary>
    void OnceRun(GameCenterListener gameCenterListener) {
        CRLog.Log("OnceRun");

        // 시스템 정보 출력
        // ------- device info --------------------------------------
        CRLog.Log("============================================================");
        CRLog.Log("\tdeviceModel:\t\t\t\t" + SystemInfo.deviceModel);
        CRLog.Log("\tdeviceName:\t\t\t\t\t" + SystemInfo.deviceName);
        CRLog.Log("\tdeviceType:\t\t\t\t\t" + SystemInfo.deviceType);
        CRLog.Log("\tdeviceUniqueIdentifier:\t\t" + SystemInfo.deviceUniqueIdentifier);
        CRLog.Log("------------------------------------------------------------");
        CRLog.Log("\tgraphicsDeviceID:\t\t\t" + SystemInfo.graphicsDeviceID);
        CRLog.Log("\tgraphicsDeviceName:\t\t\t" + SystemInfo.graphicsDeviceName);
        CRLog.Log("\tgraphicsDeviceVendor:\t\t" + SystemInfo.graphicsDeviceVendor);
        CRLog.Log("\tgraphicsDeviceVendorID:\t\t" + SystemInfo.graphicsDeviceVendorID);
        CRLog.Log("\tgraphicsDeviceVersion:\t\t" + SystemInfo.graphicsDeviceVersion);
        CRLog.Log("\tgraphicsMemorySize:\t\t\t" + SystemInfo.graphicsMemorySize);
        CRLog.Log("\tgraphicsPixelFillrate:\t\t" + SystemInfo.graphicsPixelFillrate);
        CRLog.Log("\tgraphicsShaderLevel:\t\t\t" + SystemInfo.graphicsShaderLevel);
        CRLog.Log("------------------------------------------------------------");
        CRLog.Log("\tsupportedRenderTargetCount:\t" + SystemInfo.supportedRenderTargetCount);
        CRLog.Log("\tsupportsAccelerometer:\t\t" + SystemInfo.supportsAccelerometer);
        CRLog.Log("\tsupportsGyroscope:\t\t\t" + SystemInfo.supportsGyroscope);
        CRLog.Log("\tsupportsImageEffects:\t\t" + SystemInfo.supportsImageEffects);
        CRLog.Log("\tsupportsLocationService:\t" + SystemInfo.supportsLocationService);
        CRLog.Log("\tsupportsRenderTextures:\t\t" + SystemInfo.supportsRenderTextures);
        CRLog.Log("\tsupportsShadows:\t\t\t" + SystemInfo.supportsShadows);
        CRLog.Log("\tsupportsVertexPrograms:\t\t" + SystemInfo.supportsVertexPrograms);
        CRLog.Log("\tsupportsVibration:\t\t\t" + SystemInfo.supportsVibration);
        CRLog.Log("------------------------------------------------------------");
        CRLog.Log("\toperatingSystem:\t\t\t" + SystemInfo.operatingSystem);
        CRLog.Log("\tprocessorCount:\t\t\t\t" + SystemInfo.processorCount);
        CRLog.Log("\tprocessorType:\t\t\t\t" + SystemInfo.processorType);
        CRLog.Log("\tsystemMemorySize:\t\t\t" + SystemInfo.systemMemorySize);
        CRLog.Log("------------------------------------------------------------");
        CRLog.Log("\tsystemLanguage:\t\t\t\t" + Application.systemLanguage);
        CRLog.Log("\tplatform:\t\t\t\t\t" + Application.platform);
        CRLog.Log("\ttargetFrameRate:\t\t\t" + Application.targetFrameRate);
        CRLog.Log("\ttemporaryCachePath:\t\t\t" + Application.temporaryCachePath);
        CRLog.Log("\tunityVersion:\t\t\t\t" + Application.unityVersion);
        CRLog.Log("============================================================");

        // debug_mode is a local false, so the per-step logging and asset listings below run only
        // if it is changed here.
        bool debug_mode = false; // 메모리 체크--
        SoundManager.CreateSingleInstance();
        if (debug_mode) {
            CRLog.Log("SoundManager Create");
            instance.ListLoadedAssets();
        }

        ProjectileDataPool.CreateSingleInstance();
        if (debug_mode) {
            CRLog.Log("ProjectileDataPool Create");
            instance.ListLoadedAssets();
        }

        EffectDataPool.Create();
        if (debug_mode) {
            CRLog.Log("EffectDataPool Create");
            instance.ListLoadedAssets();
        }

        SkillDataPool.CreateSingleInstance();
        if (debug_mode) {
            CRLog.Log("SkillDataPool Create");
            instance.ListLoadedAssets();
        }

        CharacterDataPool.CreateSingleInstance();
        if (debug_mode) {
            CRLog.Log("CharacterDataPool Create");
            instance.ListLoadedAssets();
        }

        CharacterModuleDataPool.CreateSingleInstance();
        if (debug_mode) {
            CRLog.Log("CharacterModuleDataPool Create");
            instance.ListLoadedAssets();
        }

        AchievementManager.CreateSingleInstance();

        IAPAdaptor.CreateSingleInstance();
        IAPAdaptor.instance.Init();

        GameCenterAdaptor.CreateSingleInstance();
        GameCenterAdaptor.instance.listener = gameCenterListener;
        GameCenterAdaptor.instance.Init();

        AdProxy.CreateSingleInstance();
        AdProxy.instance.Init();

        CRFlurryManager.CreateSingleInstance();
        CRFlurryManager.instance.StartSession();

        // Starts a timed analytics event for the main scene so the first SceneTransitionReal can
        // end it.
        _previousSceneName = "MainScene";
        CRFlurryManager.instance.LogEvent(_previousSceneName, true);

        SetMercHireCost();
    }

    /// <summary>
    /// Makes saveData the active slot profile and resets per-slot scene state. It then rebuilds the
    /// town or prologue state from the profile's prologue stage, refreshes item and character data,
    /// and starts the repeating playtime check.
    /// </summary>
    public void SetSaveFile(int slotIndex, SaveData saveData) {
        CRLog.Log("SetSaveFile");
        
        _playStartTime = Time.time;
        _currentSlot = slotIndex;
        // The previous profile is released before it is replaced; callers must not keep using the
        // old SaveData afterwards.
        if (_currentProfile != null) {
            _currentProfile.ReleaseSelf();
            _currentProfile = null;
        }
        _currentProfile = saveData;
        _nextSceneName = string.Empty;
        _townSceneArea = BuildingType.Street;
        _stageSelectSceneArea = StageSelectAreaType.AreaSelect;
        // Each direction entry is released individually before the array is dropped.
        if (_townDirectionData != null) {
            for (int i = 0, icnt = _townDirectionData.Length; i < icnt; ++i) {
                if (_townDirectionData[i] != null) {
                    _townDirectionData[i].ReleaseSelf();
                    _townDirectionData[i] = null;
                }
            }
            _townDirectionData = null;
        }
        if (_blockSpeechData != null) {
            _blockSpeechData.ReleaseSelf();
            _blockSpeechData = null;
        }
        _isBattleScene = false;
        _additionalGold = 0;
        _additionalSefirah = 0;
        _newOpenStages = null;

        // DirectionComplete replays the last progressed stage through SetTownDirectionSettings.
        // BattleComplete rebuilds the prologue stage and applies the same starting party and first
        // YG stage that the prologue branch of StageClear applies, but it does not save or mark a
        // new stage.
        if (_currentProfile._isProloguePlayed == ProlougeState.DirectionComplete) {
            SetTownDirectionSettings();
        } else if (_currentProfile._isProloguePlayed == ProlougeState.BattleComplete) {
            _currentGameStage = new GameStageData(true);
            _currentProfile._stageOpenNormalYG[0] = StageOpenType.Open;
            _townDirectionData = StageClearDirectionData(false);
            _currentProfile._entryMercenary[0] = MercenaryId.Aaron;
            _currentProfile._entryMercenary[1] = MercenaryId.Harry;
            _currentProfile._mercenariesHired[(int)MercenaryId.Aaron] = true;
            _currentProfile._mercenariesHired[(int)MercenaryId.Harry] = true;
            _currentProfile._mercenariesHirable[(int)MercenaryId.Aaron] = false;
            _currentProfile._mercenariesHirable[(int)MercenaryId.Harry] = false;
            _currentProfile._mercenariesHirableAlarm[(int)MercenaryId.Aaron] = false;
            _currentProfile._mercenariesHirableAlarm[(int)MercenaryId.Harry] = false;
        }

        // The buyable item list is refreshed for the new profile's progress before the character
        // data and achievements are reset.
        CRItemData.RefreshItemBuyableArray();
        CharacterDataPool.instance.ResetCharacterData(); // achievement state 후에 해야 한다
        AchievementManager.instance.Init();

        // Every call starts another self-restarting CheckPlayingTime loop.
        StartCoroutine(CheckPlayingTime());
    }

    /// <summary>
    /// Clears the per-battle gold and sefirah accumulators.
    /// </summary>
    void BattleSceneRestart() {
        _additionalGold = 0;
        _additionalSefirah = 0;
    }


    /// <summary>
    /// Runs for four scaled seconds, then lets CheckPlayingTime accrue time again.
    /// </summary>
    IEnumerator LiftPlayingTimeCheck() {
        yield return new WaitForSeconds(4);
        _pendingAchievement = false;
    }

    /// <summary>
    /// Every 10 scaled seconds, unless a transition is pending, adds the elapsed time and runs the
    /// playtime achievement check, then starts a fresh copy of itself to repeat.
    /// </summary>
    IEnumerator CheckPlayingTime() {
        yield return new WaitForSeconds(10);
        if (!_pendingAchievement) {
            AddPlayTime();
            AchievementManager.instance.CheckPlayTime();
        }
        StartCoroutine(CheckPlayingTime());
    }

    /// <summary>
    /// Maps the profile's progress level back to an area and stage number: 20 gives GDArea stage 5
    /// (20 - 15), 30 gives NFArea stage 2 (30 - 28), and 15 stays YGArea stage 15.
    /// </summary>
    void SetTownDirectionSettings() {
        int stageLevelForThis = _currentProfile._progressStageLevel;
        int mainStage = 0;
        StageSelectAreaType areaType;
        if (stageLevelForThis > 28) {
            mainStage = stageLevelForThis - 28;
            areaType = StageSelectAreaType.NFArea;
        }
        else if (stageLevelForThis > 15) {
            mainStage = stageLevelForThis - 15;
            areaType = StageSelectAreaType.GDArea;
        }
        else {
            mainStage = stageLevelForThis;
            areaType = StageSelectAreaType.YGArea;
        }

        // A progress of zero means no stage has been cleared, so the prologue stage is used
        // instead.
        if (mainStage > 0) {
            _currentGameStage = new GameStageData(false, false, false, areaType, StageType.Normal, mainStage, 0);
        }
        else {
            _currentGameStage = new GameStageData(true);
        }

        if (_newOpenStages == null) {
            _newOpenStages = new NewOpenStageData[3] { new NewOpenStageData(), new NewOpenStageData(), new NewOpenStageData() };
        }

        // Unlocks mercenaries for the current progress, then replays StageClear on the
        // reconstructed Normal stage. That stage is already Clear, so no counters change, but its
        // direction data is reloaded, any still-closed next stage is opened and the profile is
        // saved.
        SetHirableMerc();
        StageClear();
    }

    /// <summary>
    /// For the prologue, marks it DirectionComplete. For any other stage, promotes Clear to
    /// ClearMisun at index mainNum - 1, or subNum - 1 for Sub stages. It saves only when a state
    /// actually changes, and any other state is left as is.
    /// </summary>
    public void MisunClear() {
        if (_currentGameStage != null) {
            if (_currentGameStage.isPrologue) {
                _currentProfile._isProloguePlayed = ProlougeState.DirectionComplete;
                SaveProfile();
            } else {
                StageOpenType[] stageOpenDataArray = _currentProfile.GetStageOpenDataArray(_currentGameStage.areaType, _currentGameStage.stageType, _currentGameStage.mainNum);
                if (stageOpenDataArray != null) {
                    if (_currentGameStage.stageType != StageType.Sub) {
                        if (stageOpenDataArray[_currentGameStage.mainNum - 1] == StageOpenType.Clear) {
                            stageOpenDataArray[_currentGameStage.mainNum - 1] = StageOpenType.ClearMisun;
                            SaveProfile();
                        }
                    } else {
                        if (stageOpenDataArray[_currentGameStage.subNum - 1] == StageOpenType.Clear) {
                            stageOpenDataArray[_currentGameStage.subNum - 1] = StageOpenType.ClearMisun;
                            SaveProfile();
                        }
                    }
                }
            }
        }
    }

    public void DisableReceiveTouch() {
        _isAbleTouch = false;
    }

    public void ReadyToReceiveTouch() {
        _isAbleTouch = true;
    }

    /// <summary>
    /// Gold and sefirah go to the shared common data and the item to the slot profile. When AddItem
    /// returns a negative value, the item is not stored and an error is logged, but the currency is
    /// still granted and saved.
    /// </summary>
    public void ApplyReward(int gold, int sefirah, ItemIndexType itemIndex) {
        _commonSaveData._ownGolds += gold;
        _commonSaveData._ownSefirahs += sefirah;

        if (itemIndex != ItemIndexType.None) {
            int result = _currentProfile.AddItem(itemIndex);
            if (result < 0) {
                CRLog.Error("Bag is full");
            }
        }

        AchievementManager.instance.CheckGoldAcquisition();
        SaveProfile();
    }

    /// <summary>
    /// Loads the stage clear data on first use, then returns the prologue reward or the reward of
    /// the current stage; it returns null when no clear data matches. _currentGameStage must be
    /// set.
    /// </summary>
    public StageRewardData StageClearRewardData() {
        if (_stageDataCollection == null) {
            // The prefab is instantiated only to copy its component data; the instance is
            // destroyed straight away and only the copy is kept.
            GameObject dataColObj = (GameObject)GameObject.Instantiate(Resources.Load("GameData/StageClearData", typeof(GameObject)));
            StageDataCollection source = dataColObj.GetComponent<StageDataCollection>();
            _stageDataCollection = new StageDataCollectionCopy(source);
            GameObject.Destroy(dataColObj);
        }

        if (_currentGameStage.isPrologue) {
            return _stageDataCollection._prologue._reward;
        }
        else {
            StageClearData currentStageData = GetAfterClearData();
            if (currentStageData != null) {
                return currentStageData._reward;
            }
        }
        return null;
    }

    /// <summary>
    /// Maps the current stage to an episode number by area and stage number. For example, YG stage
    /// 7 gives 2, GD stage 10 gives 6, and NF Normal stage 19 gives 12. An area outside the three
    /// cases gives 0.
    /// </summary>
    public int GetEpisodeNum() {
        int episodeNum = 0;
        int mainNum = _currentGameStage.mainNum;
        switch (_currentGameStage.areaType) {
            case StageSelectAreaType.YGArea:
                if (mainNum <= 6)
                    episodeNum = 1;
                else if (mainNum <= 11)
                    episodeNum = 2;
                else
                    episodeNum = 3;
                break;

            case StageSelectAreaType.GDArea:
                if (mainNum <= 5)
                    episodeNum = 4;
                else if (mainNum <= 9)
                    episodeNum = 5;
                else
                    episodeNum = 6;
                break;

            case StageSelectAreaType.NFArea:
                // NF Infinite stage 1 gives 10 and stage 2 gives 11; any other Infinite number
                // leaves 0.
                if (_currentGameStage.stageType == StageType.Infinite) {
                    if (mainNum == 1)
                        episodeNum = 10;
                    else if (mainNum == 2)
                        episodeNum = 11;
                } else {
                    if (mainNum <= 5)
                        episodeNum = 7;
                    else if (mainNum <= 11)
                        episodeNum = 8;
                    else if (mainNum <= 18)
                        episodeNum = 9;
                    else
                        episodeNum = 12;
                }
                break;
        }

        return episodeNum;
    }

    /// <summary>
    /// Returns the direction data for the current stage. As side effects it sets _blockSpeechData
    /// and, for non-prologue stages, _ownerMissingArray. When ownerMissingOnly is true, those side
    /// effects still happen but null is returned.
    /// </summary>
    public StageDirectionData[] StageClearDirectionData(bool ownerMissingOnly) {
        if (_stageDataCollection == null) {
            GameObject dataColObj = (GameObject)GameObject.Instantiate(Resources.Load("GameData/StageClearData", typeof(GameObject)));
            StageDataCollection source = dataColObj.GetComponent<StageDataCollection>();
            _stageDataCollection = new StageDataCollectionCopy(source);
            GameObject.Destroy(dataColObj);
        }

        if (_currentGameStage.isPrologue) {
            _blockSpeechData = _stageDataCollection._prologue._blockSpeech;
            return _stageDataCollection._prologue._direction;
        }
        else {
            StageClearData currentStageData = GetAfterClearData();
            if (currentStageData != null) {
                _blockSpeechData = currentStageData._blockSpeech;
                _ownerMissingArray = currentStageData._ownerMissing;
                if (ownerMissingOnly) {
                    return null;
                }
                return currentStageData._direction;
            }
        }
        return null;
    }

    /// <summary>
    /// Looks up the clear data for the current stage: Normal and Boss stages index their area's
    /// array by mainNum - 1, and Infinite stages index the Infinite array the same way. Sub stages
    /// resolve only for specific main stages and return null when subNum is past the array's end;
    /// any other combination returns null.
    /// </summary>
    StageClearData GetAfterClearData() {
        if (_stageDataCollection == null) {
            return null;
        }

        StageClearData result = null;
        switch (_currentGameStage.areaType) {
            case StageSelectAreaType.YGArea:
                switch (_currentGameStage.stageType) {
                    case StageType.Normal:
                    case StageType.Boss:
                        result = _stageDataCollection._ygNormal[_currentGameStage.mainNum - 1];
                        break;

                    case StageType.Infinite:
                        result = _stageDataCollection._ygInfinite[_currentGameStage.mainNum - 1];
                        break;

                    case StageType.Sub:
                        // YG Sub data exists only under main stages 5 and 12.
                        switch (_currentGameStage.mainNum) {
                            case 5:
                                if ((_currentGameStage.subNum - 1) < _stageDataCollection._ygSub5.Length) {
                                    result = _stageDataCollection._ygSub5[_currentGameStage.subNum - 1];
                                }
                                break;

                            case 12:
                                if ((_currentGameStage.subNum - 1) < _stageDataCollection._ygSub12.Length) {
                                    result = _stageDataCollection._ygSub12[_currentGameStage.subNum - 1];
                                }
                                break;
                        }
                        break;
                }
                break;

            case StageSelectAreaType.GDArea:
                switch (_currentGameStage.stageType) {
                    case StageType.Normal:
                    case StageType.Boss:
                        result = _stageDataCollection._gdNormal[_currentGameStage.mainNum - 1];
                        break;

                    case StageType.Infinite:
                        result = _stageDataCollection._gdInfinite[_currentGameStage.mainNum - 1];
                        break;

                    case StageType.Sub:
                        switch (_currentGameStage.mainNum) {
                            // GD Sub data is looked up only under main stage 12, in the _gdSub10
                            // array.
                            case 12:
                                if ((_currentGameStage.subNum - 1) < _stageDataCollection._gdSub10.Length) {
                                    result = _stageDataCollection._gdSub10[_currentGameStage.subNum - 1];
                                }
                                break;
                        }
                        break;
                }
                break;

            case StageSelectAreaType.NFArea:
                switch (_currentGameStage.stageType) {
                    case StageType.Normal:
                    case StageType.Boss:
                        result = _stageDataCollection._nfNormal[_currentGameStage.mainNum - 1];
                        break;

                    case StageType.Infinite:
                        result = _stageDataCollection._nfInfinite[_currentGameStage.mainNum - 1];
                        break;

                    case StageType.Sub:
                        switch (_currentGameStage.mainNum) {
                            // NF Sub data exists only under main stages 2 and 7.
                            case 2:
                                if ((_currentGameStage.subNum - 1) < _stageDataCollection._nfSub2.Length) {
                                    result = _stageDataCollection._nfSub2[_currentGameStage.subNum - 1];
                                }
                                break;

                            case 7:
                                if ((_currentGameStage.subNum - 1) < _stageDataCollection._nfSub7.Length) {
                                    result = _stageDataCollection._nfSub7[_currentGameStage.subNum - 1];
                                    break;
                                }
                                break;
                        }
                        break;
                }
                break;
        }

        return result;
    }

    /// <summary>
    /// Offsets that turn an area-local stage number into a global progress level: YG adds 0, GD
    /// adds 15 and NF adds 28, so NF stage 3 is progress 31. SetStageLevel, IsMeetHirable and
    /// SetTownDirectionSettings use the same offsets.
    /// </summary>
    int GetStageNumberProgressValue(StageSelectAreaType areaType) {
        switch (areaType) {
            case StageSelectAreaType.YGArea:
                return 0;

            case StageSelectAreaType.GDArea:
                return 15;

            case StageSelectAreaType.NFArea:
                return 28;

            default:
                return 0;
        }
    }

    /// <summary>
    /// True when the global progress has reached the required stage. For example, GD stage 4
    /// requires progress 15 + 4 = 19. An area outside the three cases adds no offset.
    /// </summary>
    bool IsMeetHirable(int progressLevel, LocalAreaType areaType, int stageNum) {
        int progress = 0;
        switch (areaType) {
            case LocalAreaType.YGArea:
                progress = 0;
                break;

            case LocalAreaType.GDArea:
                progress = 15;
                break;

            case LocalAreaType.NFArea:
                progress = 28;
                break;
        }
        progress += stageNum;

        if (progressLevel >= progress) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Writes hire prices from the MercHireData prefab into character data. Entry i belongs to
    /// MercenaryId i, and a sefirah-only entry sets the sefirah price while the others set the gold
    /// price.
    /// </summary>
    void SetMercHireCost() {
        GameObject dataColObj = (GameObject)GameObject.Instantiate(Resources.Load("GameData/MercHireData", typeof(GameObject)));
        MercHireData source = dataColObj.GetComponent<MercHireData>();

        HirableData[] hireData = source._hirableData.ToArray();
        int hirableCount = hireData.Length;

        CharacterDataPool poolInstance = CharacterDataPool.instance;

        for (int i = 0; i < hirableCount; ++i) {
            if (hireData[i]._sefirahOnly) {
                poolInstance.GetCharacterData((MercenaryId)i).priceSefirah = hireData[i]._price;
            } else {
                poolInstance.GetCharacterData((MercenaryId)i).priceGold = hireData[i]._price;
            }
        }
        GameObject.Destroy(dataColObj);
    }
    
    /// <summary>
    /// Walks the profile's hirable array and uses the same index into the hire data list, so that
    /// list must have an entry for every mercenary slot.
    /// </summary>
    void SetHirableMerc() {
        int mercLength = _currentProfile._mercenariesHirable.Length;
        int progressLevel = _currentProfile._progressStageLevel;

        GameObject dataColObj = (GameObject)GameObject.Instantiate(Resources.Load("GameData/MercHireData", typeof(GameObject)));
        MercHireData source = dataColObj.GetComponent<MercHireData>();

        HirableData[] hirableCount = source._hirableData.ToArray();
        for (int i = 0; i < mercLength; ++i) {
            // Only mercenaries that are neither hirable nor hired can become hirable; they also
            // get the alarm flag. Flags that are already set are never cleared here.
            if (!_currentProfile._mercenariesHirable[i] && !_currentProfile._mercenariesHired[i]) {
                if (IsMeetHirable(progressLevel, hirableCount[i]._area, hirableCount[i]._stageNum)) {
                    _currentProfile._mercenariesHirable[i] = true;
                    _currentProfile._mercenariesHirableAlarm[i] = true;
                }
            }
        }
        GameObject.Destroy(dataColObj);
    }
    
    /// <summary>
    /// Handles area completion after a boss clear. YG stage 15 opens GD and GD stage 13 opens NF,
    /// each once, guarded by the area-open flag. NF stage 19 marks the game cleared. Each case logs
    /// a generic and an area-specific analytics event.
    /// </summary>
    void CheckAreaClear() {
        switch (_currentGameStage.areaType) {
            case StageSelectAreaType.YGArea:
                if (_currentGameStage.mainNum == 15 && _currentProfile._areaOpenGD == false) {
                    _currentProfile._areaOpenGD = true;
                    _currentProfile._currentStageArea = StageSelectAreaType.GDArea;
                    // Sets the stage select position the GD area starts from when it first opens.
                    _currentProfile._stageSelectGDPosX = 480;
                    _currentProfile._stageSelectGDPosY = 700;
                    _flurryParam.Clear();
                    _flurryParam.Add("AreaName", _currentGameStage.areaType.ToString());
                    CRFlurryManager.instance.LogEvent("AreaClear", _flurryParam);
                    _flurryParam.Clear();
                    // Play time is stored in seconds and bucketed into whole hours: 7300 seconds
                    // gives 2 and the label "2~3 hours".
                    int gameTime = (int)(_currentProfile._playingTime / 3600);
                    _flurryParam.Add("ClearTime", string.Format("{0}~{1} hours", gameTime.ToString(), (gameTime + 1).ToString()));
                    _flurryParam.Add("EntryAverageLevel", "lv" + GetAverageLevel(true));
                    _flurryParam.Add("HiredCount", _currentProfile.GetHiredMercenaryCount().ToString() + " hired");
                    CRFlurryManager.instance.LogEvent("YGAreaClear", _flurryParam);
                }
                break;

            case StageSelectAreaType.GDArea:
                if (_currentGameStage.mainNum == 13 && _currentProfile._areaOpenNF == false) {
                    _currentProfile._areaOpenNF = true;
                    _currentProfile._currentStageArea = StageSelectAreaType.NFArea;
                    _flurryParam.Clear();
                    _flurryParam.Add("AreaName", _currentGameStage.areaType.ToString());
                    CRFlurryManager.instance.LogEvent("AreaClear", _flurryParam);
                    _flurryParam.Clear();
                    int gameTime = (int)(_currentProfile._playingTime / 3600);
                    _flurryParam.Add("ClearTime", string.Format("{0}~{1} hours", gameTime.ToString(), (gameTime + 1).ToString()));
                    _flurryParam.Add("EntryAverageLevel", "lv" + GetAverageLevel(true));
                    _flurryParam.Add("HiredCount", _currentProfile.GetHiredMercenaryCount().ToString() + " hired");
                    CRFlurryManager.instance.LogEvent("GDAreaClear", _flurryParam);
                }
                break;

            case StageSelectAreaType.NFArea:
                // This branch has no once-only flag, so it sets the flag and logs its events on
                // every clear of NF stage 19.
                if (_currentGameStage.mainNum == 19) {
                    _currentProfile._gameCleared = true;
                    _flurryParam.Clear();
                    _flurryParam.Add("AreaName", _currentGameStage.areaType.ToString());
                    CRFlurryManager.instance.LogEvent("AreaClear", _flurryParam);
                    _flurryParam.Clear();
                    int gameTime = (int)(_currentProfile._playingTime / 3600);
                    _flurryParam.Add("ClearTime", string.Format("{0}~{1} hours", gameTime.ToString(), (gameTime + 1).ToString()));
                    _flurryParam.Add("EntryAverageLevel", "lv" + GetAverageLevel(true));
                    _flurryParam.Add("HiredCount", _currentProfile.GetHiredMercenaryCount().ToString() + " hired");
                    CRFlurryManager.instance.LogEvent("NFAreaClear", _flurryParam);
                }
                break;
        }
    }

    /// <summary>
    /// Applies a stage win. The prologue only advances the prologue state and starting party. Other
    /// stages update their open/clear arrays, counters, progress, analytics, next-stage unlocks and
    /// achievements, then save.
    /// </summary>
    public void StageClear() {
        if (_currentGameStage.isPrologue) {
            // Once the prologue is DirectionComplete, nothing changes here and nothing is saved.
            if (_currentProfile._isProloguePlayed != ProlougeState.DirectionComplete) {
                _currentProfile._isProloguePlayed = ProlougeState.BattleComplete;
                _townDirectionData = StageClearDirectionData(false);
                CRLog.Log("=== _currentProfile._stageOpenNormalYG[0]: " + _currentProfile._stageOpenNormalYG[0]);
                if (_currentProfile._stageOpenNormalYG[0] == StageOpenType.Close) {
                    _currentProfile._stageOpenNormalYG[0] = StageOpenType.Open;
                    NewStageOpenSet(StageSelectAreaType.YGArea, StageType.Normal, 0);
                }
                _currentProfile._entryMercenary[0] = MercenaryId.Aaron;
                _currentProfile._entryMercenary[1] = MercenaryId.Harry;
                _currentProfile._mercenariesHired[(int)MercenaryId.Aaron] = true;
                _currentProfile._mercenariesHired[(int)MercenaryId.Harry] = true;
                _currentProfile._mercenariesHirable[(int)MercenaryId.Aaron] = false;
                _currentProfile._mercenariesHirable[(int)MercenaryId.Harry] = false;
                _currentProfile._mercenariesHirableAlarm[(int)MercenaryId.Aaron] = false;
                _currentProfile._mercenariesHirableAlarm[(int)MercenaryId.Harry] = false;

                SaveProfile();
            }
        } else {
            // Remembers the area so stage select reopens on it.
            _currentProfile._currentStageArea = _currentGameStage.areaType;
            StageOpenType[] stageOpenDataArray = _currentProfile.GetStageOpenDataArray(_currentGameStage.areaType, _currentGameStage.stageType, _currentGameStage.mainNum);
            // With no open array for the stage, it logs and returns before any achievement check
            // or save.
            if (stageOpenDataArray == null) {
                CRLog.Error("wrong logic");
                return;
            }
            switch (_currentGameStage.stageType) {
                case StageType.Normal:
                    // A ClearMisun stage only reloads owner-missing data, which leaves
                    // _townDirectionData null. Any other state loads full direction data, and a
                    // first clear (not yet Clear) also counts, marks the stage and may raise
                    // progress.
                    if (stageOpenDataArray[_currentGameStage.mainNum - 1] != StageOpenType.ClearMisun) {
                        _townDirectionData = StageClearDirectionData(false);
                        if (stageOpenDataArray[_currentGameStage.mainNum - 1] != StageOpenType.Clear) {
                            IncreaseClearStageCount(_currentGameStage.areaType);
                            stageOpenDataArray[_currentGameStage.mainNum - 1] = StageOpenType.Clear;
                            // Progress only ever rises: clearing GD stage 3 sets progress to 18
                            // only if it is below 18, and only then do items, hiring and the
                            // first-clear analytics update.
                            if (_currentProfile._progressStageLevel < GetStageNumberProgressValue(_currentGameStage.areaType) + _currentGameStage.mainNum) {
                                _currentProfile._progressStageLevel = GetStageNumberProgressValue(_currentGameStage.areaType) + _currentGameStage.mainNum;
                                CRItemData.RefreshItemBuyableArray();
                                SetHirableMerc();

                                _flurryParam.Clear();
                                _flurryParam.Add("StageId", "StageId " + _currentProfile._progressStageLevel.ToString() + "(Normal)");
                                CRFlurryManager.instance.LogEvent("StageClearFirst", _flurryParam);
                                _flurryParam.Clear();
                                // Clear time uses real time since the Game transition, bucketed
                                // into minutes: 150 seconds gives 2 and the label "2~3 minutes".
                                float sceneEndTime = Time.realtimeSinceStartup;
                                int gameTime = (int)((sceneEndTime - _sceneStartTime) / 60);
                                _flurryParam.Add("ClearTime", string.Format("{0}~{1} minutes", gameTime.ToString(), (gameTime + 1).ToString()));
                                _flurryParam.Add("EntryAverageLevel", "lv" + GetAverageLevel(true));
                                string clearEvent = "Normal Stage" + _currentProfile._progressStageLevel.ToString() + " Clear First";
                                CRFlurryManager.instance.LogEvent(clearEvent, _flurryParam);
                                // Sends one extra event per entry mercenary, each carrying only
                                // that mercenary's id.
                                BaseCharacterData[] entryChars = GetOwnMercCharData(true);
                                foreach (BaseCharacterData bcd in entryChars) {
                                    _flurryParam.Clear();
                                    _flurryParam.Add("EntryMercenary", bcd.mercenaryId.ToString());
                                    CRFlurryManager.instance.LogEvent(clearEvent, _flurryParam);
                                }
                            }
                        }
                    } else {
                        _townDirectionData = StageClearDirectionData(true);
                    }
                    // Index mainNum is the next stage because the array is zero-based. For
                    // example, clearing YG stage 4 checks index 4 (stage 5), opens it if Close,
                    // and NewStageOpenSet records it as stage 5. Sub stage 1 under stage mainNum +
                    // 1 is opened the same way.
                    if (stageOpenDataArray.Length > _currentGameStage.mainNum) {
                        // first open next stage
                        if (stageOpenDataArray[_currentGameStage.mainNum] == StageOpenType.Close) {
                            stageOpenDataArray[_currentGameStage.mainNum] = StageOpenType.Open;
                            NewStageOpenSet(_currentGameStage.areaType, StageType.Normal, _currentGameStage.mainNum);
                        }
                        // first open next stage's sub stage #1
                        StageOpenType[] stageSubOpenDataArray = _currentProfile.GetStageOpenDataArray(_currentGameStage.areaType, StageType.Sub, _currentGameStage.mainNum + 1);
                        if (stageSubOpenDataArray != null && stageSubOpenDataArray.Length > 0) {
                            if (stageSubOpenDataArray[0] == StageOpenType.Close) {
                                stageSubOpenDataArray[0] = StageOpenType.Open;
                                NewStageOpenSet(_currentGameStage.areaType, StageType.Sub, _currentGameStage.mainNum, 0);
                            }
                        }
                    }
                    break;

                case StageType.Boss:
                    // Boss clears follow the same path as Normal; only the analytics labels and
                    // the stage type passed to NewStageOpenSet differ.
                    if (stageOpenDataArray[_currentGameStage.mainNum - 1] != StageOpenType.ClearMisun) {
                        _townDirectionData = StageClearDirectionData(false);
                        if (stageOpenDataArray[_currentGameStage.mainNum - 1] != StageOpenType.Clear) {
                            stageOpenDataArray[_currentGameStage.mainNum - 1] = StageOpenType.Clear;
                            IncreaseClearStageCount(_currentGameStage.areaType);
                            if (_currentProfile._progressStageLevel < GetStageNumberProgressValue(_currentGameStage.areaType) + _currentGameStage.mainNum) {
                                _currentProfile._progressStageLevel = GetStageNumberProgressValue(_currentGameStage.areaType) + _currentGameStage.mainNum;
                                CRItemData.RefreshItemBuyableArray();
                                SetHirableMerc();


                                _flurryParam.Clear();
                                _flurryParam.Add("StageId", "StageId " + _currentProfile._progressStageLevel.ToString() + "(Boss)");
                                CRFlurryManager.instance.LogEvent("StageClearFirst", _flurryParam);
                                _flurryParam.Clear();
                                float sceneEndTime = Time.realtimeSinceStartup;
                                int gameTime = (int)((sceneEndTime - _sceneStartTime) / 60);
                                _flurryParam.Add("ClearTime", string.Format("{0}~{1} minutes", gameTime.ToString(), (gameTime + 1).ToString()));
                                _flurryParam.Add("EntryAverageLevel", "lv" + GetAverageLevel(true));
                                string clearEvent = "Boss Stage" + _currentProfile._progressStageLevel.ToString() + " Clear First";
                                CRFlurryManager.instance.LogEvent(clearEvent, _flurryParam);

                                BaseCharacterData[] entryChars = GetOwnMercCharData(true);
                                foreach (BaseCharacterData bcd in entryChars) {
                                    _flurryParam.Clear();
                                    _flurryParam.Add("EntryMercenary", bcd.mercenaryId.ToString());
                                    CRFlurryManager.instance.LogEvent(clearEvent, _flurryParam);
                                }
                            }
                        }
                    } else {
                        _townDirectionData = StageClearDirectionData(true);
                    }
                    if (stageOpenDataArray.Length > _currentGameStage.mainNum) {
                        // first open next stage
                        if (stageOpenDataArray[_currentGameStage.mainNum] == StageOpenType.Close) {
                            stageOpenDataArray[_currentGameStage.mainNum] = StageOpenType.Open;
                            NewStageOpenSet(_currentGameStage.areaType, StageType.Boss, _currentGameStage.mainNum);
                        }
                        // first open next stage's sub stage #1
                        StageOpenType[] stageSubOpenDataArray = _currentProfile.GetStageOpenDataArray(_currentGameStage.areaType, StageType.Sub, _currentGameStage.mainNum + 1);
                        if (stageSubOpenDataArray != null && stageSubOpenDataArray.Length > 0) {
                            if (stageSubOpenDataArray[0] == StageOpenType.Close) {
                                stageSubOpenDataArray[0] = StageOpenType.Open;
                                NewStageOpenSet(_currentGameStage.areaType, StageType.Sub, _currentGameStage.mainNum, 0);
                            }
                        }
                    }

                    // In NF, a boss whose mainNum equals the array length minus one also opens
                    // every still-closed NF Infinite stage and marks each one as new.
                    if (_currentGameStage.areaType == StageSelectAreaType.NFArea) {
                        if ((stageOpenDataArray.Length - 1) == _currentGameStage.mainNum) {
                            StageOpenType[] stageSubOpenDataArray = _currentProfile.GetStageOpenDataArray(StageSelectAreaType.NFArea, StageType.Infinite, 0);
                            for (int i = 0, icount = stageSubOpenDataArray.Length; i < icount; ++i) {
                                if (stageSubOpenDataArray[i] == StageOpenType.Close)
                                {
                                    stageSubOpenDataArray[i] = StageOpenType.Open;
                                    NewStageOpenSet(StageSelectAreaType.NFArea, StageType.Infinite, i);
                                }
                            }
                        }
                    }
                    break;

                // Sub stages index their array by subNum - 1 and do not affect the progress level.
                case StageType.Sub:
                    if (stageOpenDataArray[_currentGameStage.subNum - 1] != StageOpenType.ClearMisun) {
                        _townDirectionData = StageClearDirectionData(false);
                        if (stageOpenDataArray[_currentGameStage.subNum - 1] != StageOpenType.Clear) {
                            stageOpenDataArray[_currentGameStage.subNum - 1] = StageOpenType.Clear;
                            IncreaseClearStageCount(_currentGameStage.areaType);
                        }
                    } else {
                        _townDirectionData = StageClearDirectionData(true);
                    }
                    
                    // Opens the following Sub stage under the same main stage, if one exists and
                    // is still Close.
                    if (stageOpenDataArray.Length > _currentGameStage.subNum) {
                        if (stageOpenDataArray[_currentGameStage.subNum] == StageOpenType.Close) {
                            stageOpenDataArray[_currentGameStage.subNum] = StageOpenType.Open;
                            NewStageOpenSet(_currentGameStage.areaType, StageType.Sub, _currentGameStage.mainNum, _currentGameStage.subNum);
                        }
                    }
                    break;

                // Infinite stages change no open state and load no direction data. Stage 2 also
                // bumps the shared arena clear count and updates the arena records.
                case StageType.Infinite:
                    // No direction (no story)
                    if (_currentGameStage.mainNum == 2) {
                        ++_commonSaveData._arena02ClearCount;
                        AchievementManager.instance.CheckGameClearCount();
                    }
                    
                    _flurryParam.Clear();
                    float _sceneEndTime = Time.realtimeSinceStartup;
                    int _gameTime = (int)((_sceneEndTime - _sceneStartTime) / 60);
                    _flurryParam.Add("ClearTime", string.Format("{0}~{1} minutes", _gameTime.ToString(), (_gameTime + 1).ToString()));
                    _flurryParam.Add("EntryAverageLevel", "lv" + GetAverageLevel(true));
                    // The best kill count is replaced only when this run beats it, and only then
                    // is it added to the analytics event.
                    if (_currentGameStage.mainNum == 2 && _commonSaveData._arena02BestKillCount < _stageMonsterKillNum) {
                        _commonSaveData._arena02BestKillCount = _stageMonsterKillNum;
                        _flurryParam.Add("BestKillCount", _stageMonsterKillNum.ToString());
                    }
                    string clearEvent01 = "Infinite Stage(" + _currentGameStage.areaType.ToString() + ") " + _currentGameStage.mainNum + " Clear";
                    CRFlurryManager.instance.LogEvent(clearEvent01, _flurryParam);

                    BaseCharacterData[] entryChars01 = GetOwnMercCharData(true);
                    foreach (BaseCharacterData bcd in entryChars01) {
                        _flurryParam.Clear();
                        _flurryParam.Add("EntryMercenary", bcd.mercenaryId.ToString());
                        CRFlurryManager.instance.LogEvent(clearEvent01, _flurryParam);
                    }

                    // The leaderboard receives this run's kill count on every stage 2 clear, not
                    // the stored best.
                    if (_currentGameStage.mainNum == 2) {
                        GameCenterAdaptor.instance.UpdateScore(LeaderboradId.Arena02BestKillCount, _stageMonsterKillNum);
                    }
                    break;
            }

            // Only boss clears can unlock a new area or finish the game.
            if (_currentGameStage.stageType == StageType.Boss) {
                CheckAreaClear();
            }

            AchievementManager.instance.CheckWinCount();
            AchievementManager.instance.CheckAllStageClear();
            SaveProfile();
        }
    }

    /// <summary>
    /// Increments the total clear count and the count for the given area; an area outside the three
    /// cases changes only the total.
    /// </summary>
    void IncreaseClearStageCount(StageSelectAreaType type) {
        ++_currentProfile._clearStageCountTotal;

        switch (type) {
            case StageSelectAreaType.YGArea:
                ++_currentProfile._clearStageCountYG;
                break;

            case StageSelectAreaType.GDArea:
                ++_currentProfile._clearStageCountGD;
                break;

            case StageSelectAreaType.NFArea:
                ++_currentProfile._clearStageCountNF;
                break;
        }
    }

    /// <summary>
    /// The prologue counts as finished whether it is won or lost: unless it is already
    /// DirectionComplete, it applies the same outcome as StageClear. A lost normal stage only
    /// records the area and increments the shared lose count. The profile is saved in every case.
    /// </summary>
    public void StageFail() {
        if (_currentGameStage.isPrologue) {
            if (_currentProfile._isProloguePlayed != ProlougeState.DirectionComplete) {
                _currentProfile._isProloguePlayed = ProlougeState.BattleComplete;
                _townDirectionData = StageClearDirectionData(false);
                CRLog.Log("=== _currentProfile._stageOpenNormalYG[0]: " + _currentProfile._stageOpenNormalYG[0]);
                if (_currentProfile._stageOpenNormalYG[0] == StageOpenType.Close) {
                    _currentProfile._stageOpenNormalYG[0] = StageOpenType.Open;
                    NewStageOpenSet(StageSelectAreaType.YGArea, StageType.Normal, 0);
                }
                _currentProfile._entryMercenary[0] = MercenaryId.Aaron;
                _currentProfile._entryMercenary[1] = MercenaryId.Harry;
                _currentProfile._mercenariesHired[(int)MercenaryId.Aaron] = true;
                _currentProfile._mercenariesHired[(int)MercenaryId.Harry] = true;
                _currentProfile._mercenariesHirable[(int)MercenaryId.Aaron] = false;
                _currentProfile._mercenariesHirable[(int)MercenaryId.Harry] = false;
                _currentProfile._mercenariesHirableAlarm[(int)MercenaryId.Aaron] = false;
                _currentProfile._mercenariesHirableAlarm[(int)MercenaryId.Harry] = false;
            }
        } else {
            _currentProfile._currentStageArea = _currentGameStage.areaType;
            ++_commonSaveData._loseCount;
            AchievementManager.instance.CheckLoseCount();
        }
        SaveProfile();
    }

    /// <summary>
    /// Passes -1 for subNum, which the private overload turns into 0.
    /// </summary>
    public void NewStageOpenSet(StageSelectAreaType areaType, StageType stageType, int mainNum) {
        NewStageOpenSet(areaType, stageType, mainNum, -1);
    }

    /// <summary>
    /// Converts the zero-based indexes from StageClear into one-based stage numbers. Numbers past
    /// an area's last stage are logged and ignored, and the rest are recorded in the matching
    /// _newOpenStages slot. _newOpenStages must already hold its three records.
    /// </summary>
    void NewStageOpenSet(StageSelectAreaType areaType, StageType stageType, int mainNum, int subNum) {
        if (stageType != StageType.Sub)
            mainNum += 1;
        subNum += 1;

        // 예외 처리
        switch (areaType) {
            case StageSelectAreaType.YGArea:
                switch (stageType) {
                    case StageType.Normal:
                    case StageType.Boss:
                    case StageType.Sub:
                        // Limits by area: YG stage numbers above 15, GD above 13 and NF above 19
                        // are refused, with separate Sub and Infinite limits below.
                        if (mainNum > 15) {
                            CRLog.Error("YG MAIN, End of Area, not anymore stage");
                            return;
                        }
                        else {
                            if (stageType == StageType.Sub) {
                                switch (mainNum) {
                                    case 5:
                                        if (subNum > 4) {
                                            CRLog.Error("YG SUB 5, End of Area, not anymore stage");
                                            return;
                                        }
                                        break;

                                    case 12:
                                        if (subNum > 5) {
                                            CRLog.Error("YG SUB 12, End of Area, not anymore stage");
                                            return;
                                        }
                                        break;
                                }
                            }
                        }
                        break;

                    case StageType.Infinite:
                        if (mainNum > 1) {
                            CRLog.Error("YG INFINIT, End of Area, not anymore stage");
                            return;
                        }
                        break;
                }
                break;

            case StageSelectAreaType.GDArea:
                switch (stageType) {
                    case StageType.Normal:
                    case StageType.Boss:
                    case StageType.Sub:
                        if (mainNum > 13) {
                            CRLog.Error("GD MAIN, End of Area, not anymore stage");
                            return;
                        }
                        else {
                            if (stageType == StageType.Sub) {
                                switch (mainNum) {
                                    case 12:
                                        if (subNum > 8) {
                                            CRLog.Error("GD SUB 12, End of Area, not anymore stage");
                                            return;
                                        }
                                        break;
                                }
                            }
                        }
                        break;

                    case StageType.Infinite:
                        if (mainNum > 1) {
                            CRLog.Error("GD INFINIT, End of Area, not anymore stage");
                            return;
                        }
                        break;
                }
                break;

            case StageSelectAreaType.NFArea:
                switch (stageType) {
                    case StageType.Normal:
                    case StageType.Boss:
                    case StageType.Sub:
                        if (mainNum > 19) {
                            CRLog.Error("NF MAIN, End of Area, not anymore stage");
                            return;
                        }
                        else {
                            if (stageType == StageType.Sub) {
                                switch (mainNum) {
                                    case 2:
                                        if (subNum > 3) {
                                            CRLog.Error("NF SUB 5, End of Area, not anymore stage");
                                            return;
                                        }
                                        break;

                                    case 7:
                                        if (subNum > 1) {
                                            CRLog.Error("NF SUB 12, End of Area, not anymore stage");
                                            return;
                                        }
                                        break;
                                }
                            }
                        }
                        break;

                    case StageType.Infinite:
                        if (mainNum > 2) {
                            CRLog.Error("NF INFINIT, End of Area, not anymore stage");
                            return;
                        }
                        break;
                }
                break;
        }

        switch (stageType) {
            case StageType.Normal:
                _newOpenStages[0].isNew = true;
                _newOpenStages[0].areaType = areaType;
                _newOpenStages[0].stageType = stageType;
                _newOpenStages[0].mainNum = mainNum;
                break;

            case StageType.Boss:
                _newOpenStages[0].isNew = true;
                _newOpenStages[0].areaType = areaType;
                _newOpenStages[0].stageType = stageType;
                _newOpenStages[0].mainNum = mainNum;
                break;

            case StageType.Sub:
                _newOpenStages[1].isNew = true;
                _newOpenStages[1].areaType = areaType;
                _newOpenStages[1].stageType = stageType;
                // For Sub stages mainNum is not incremented at the top, so a first sub of the next
                // stage arrives as, for example, (4, 0) and becomes 4 and 1. This line then
                // records stage 5, sub 1.
                if (subNum == 1) {
                    mainNum += 1;
                }
                _newOpenStages[1].mainNum = mainNum;
                _newOpenStages[1].subNum = subNum;
                break;

            // Each Infinite stage overwrites the same slot, so after an NF loop opens stages 1 and
            // 2, only stage 2 stays recorded.
            case StageType.Infinite:
                _newOpenStages[2].isNew = true;
                _newOpenStages[2].areaType = areaType;
                _newOpenStages[2].stageType = stageType;
                _newOpenStages[2].mainNum = mainNum;
                CRLog.L("Last : areaType-> " + areaType + "  / stageType-> " + stageType + "  / mainNum-> " + mainNum);
                break;

        }
    }

    /// <summary>
    /// Returns the open state of the given stage from the profile, indexed by mainNum - 1, or
    /// subNum - 1 for Sub stages.
    /// </summary>
    public StageOpenType GetStageClearType(GameStageData gameStageData) {
        return GetStageClearType(gameStageData.areaType, gameStageData.stageType, gameStageData.mainNum, gameStageData.subNum);
    }

    StageOpenType GetStageClearType(StageSelectAreaType areaType, StageType stageType, int mainNum, int subNum) {
        StageOpenType[] stageOpenDataArray = _currentProfile.GetStageOpenDataArray(areaType, stageType, mainNum);

        StageOpenType stageOpenType;

        if (stageType != StageType.Sub) {
            stageOpenType = stageOpenDataArray[mainNum - 1];
        } else {
            stageOpenType = stageOpenDataArray[subNum - 1];
        }

        return stageOpenType;
    }

    /// <summary>
    /// With entryOnly, it reads the first N entry slots, where N is the number of filled slots, so
    /// it relies on entries being packed at the front as PopEntry keeps them. Otherwise it returns
    /// data for every hired mercenary.
    /// </summary>
    public BaseCharacterData[] GetOwnMercCharData(bool entryOnly) {
        BaseCharacterData[] result;

        if (entryOnly) {
            int entryMerCount = GetNumberOfEntryMercenary();
            result = new BaseCharacterData[entryMerCount];
            for (int i = 0; i < entryMerCount; ++i) {
                BaseCharacterData data = CharacterDataPool.instance.GetCharacterData(_currentProfile._entryMercenary[i]);
                result[i] = data;
            }
        }
        else {
            MercenaryId[] ownMercenary = GetOwnMercenaries(true);
            int ownMerCount = ownMercenary.Length;
            result = new BaseCharacterData[ownMerCount];
            for (int i = 0; i < ownMerCount; ++i) {
                BaseCharacterData data = CharacterDataPool.instance.GetCharacterData(ownMercenary[i]);
                result[i] = data;
            }
        }
        return result;
    }

    /// <summary>
    /// Integer average of the selected mercenaries' levels, truncated: levels 5, 6 and 6 give 17 /
    /// 3 = 5.
    /// </summary>
    public int GetAverageLevel(bool entryOnly) {
        BaseCharacterData[] charArr = GetOwnMercCharData(entryOnly);
        int accuLev = 0;
        int count = charArr.Length;
        for (int i = 0; i < count; ++i) {
            accuLev += charArr[i].status.level;
        }
        int resultLev = accuLev / count;
        return resultLev;
    }

    /// <summary>
    /// Collects hired mercenary ids in enum order. When includeEntry is false, it skips any id
    /// found in the four entry slots. It returns null, not an empty array, when nothing qualifies.
    /// </summary>
    public MercenaryId[] GetOwnMercenaries(bool includeEntry) {
        List<MercenaryId> resultTempList = new List<MercenaryId>();
        int charDataCount = (int)MercenaryId.Max;
        int sucessCount = 0;
        MercenaryId[] entryMercenary = _currentProfile._entryMercenary;
        for (int i = 0; i < charDataCount; ++i) {
            if (_currentProfile._mercenariesHired[i]) {
                if (includeEntry) {
                    resultTempList.Add((MercenaryId)i);
                    ++sucessCount;
                } else {
                    bool isEntered = false;
                    for (int j = 0; j < 4; ++j) {
                        if (entryMercenary[j] == (MercenaryId)i)
                        {
                            isEntered = true;
                            break;
                        }
                    }
                    if (!isEntered) {
                        resultTempList.Add((MercenaryId)i);
                        ++sucessCount;
                    }
                }
            }
        }

        if (sucessCount > 0) {
            return resultTempList.ToArray();
        }

        return null;
    }

    /// <summary>
    /// Unlike GetOwnMercenaries, this returns an empty array when no mercenary is hirable.
    /// </summary>
    public MercenaryId[] GetHirableMercenaries() {
        List <MercenaryId> resultTempList = new List<MercenaryId>();
        bool[] mercenariesHirable = _currentProfile._mercenariesHirable;

        for (int i = 0, icount = (int)MercenaryId.Max; i < icount; ++i) {
            if (mercenariesHirable[i]) {
                resultTempList.Add((MercenaryId)i);
            }
        }
        return resultTempList.ToArray();
    }

    /// <summary>
    /// Play time is added first so both save blocks include it. Common data and the slot profile
    /// are then written, and PlayerPrefs.Save flushes prefs to storage.
    /// </summary>
    public void SaveProfile() {
        CRLog.Log("SaveProfile");
        AddPlayTime();

        SaveCommonData();
        Prefs.Save<SaveData>("PlayerPref" + _currentSlot, _currentProfile);
        PlayerPrefs.Save();
    }

    public void SaveCommonData() {
        CRLog.Log("SaveCommonData");
        Prefs.Save<CommonSaveData>("CommonSaveData", _commonSaveData);
    }




    /// <summary>
    /// Stores the state in common data and saves at once. A Clear state also submits the
    /// achievement point total to the leaderboard.
    /// </summary>
    public void SetAchievementState(AchievementId id, AchievementStateType state) {
        CRLog.Log("SetAchievement id: " + id + " state: " + state);
        _commonSaveData._achievements[(int)id] = state;

        SaveProfile();

        if (state == AchievementStateType.Clear) {
            int totalEarnedPoint = AchievementManager.instance.GetTotalEarnedPoint();
            GameCenterAdaptor.instance.UpdateScore(LeaderboradId.EarnedAchievementPoint, totalEarnedPoint);
        }
    }

    /// <summary>
    /// Adds the time since the last baseline to both the slot and the global totals, then moves the
    /// baseline: a baseline of 100 with Time.time at 160 adds 60 seconds.
    /// </summary>
    void AddPlayTime() {
        float newTime = Time.time;
        float sessionTime = newTime - _playStartTime;
        _playStartTime = newTime;
        _currentProfile._playingTime += sessionTime;
        _commonSaveData._totalPlayTime += sessionTime;
    }

    /// <summary>
    /// Blocks touch and starts a 0.2/1.0 blackout, then defers the real transition to a coroutine.
    /// </summary>
    public void SceneTransition(SceneParamData paramData) {
        CRLog.Log("SceneTransition");
        DisableReceiveTouch();

        // 씬 전환에 따른 화면효과
        ImageEffect.instance.ScreenBlackOut(true, 0.2f, 1.0f);

        StartCoroutine(SceneTransitionCaller(paramData));
    }

    /// <summary>
    /// Waits 0.8 scaled seconds, then retries in 0.8-second steps for as long as an achievement is
    /// showing, so an achievement display is never cut off by the scene change.
    /// </summary>
    IEnumerator SceneTransitionCaller(SceneParamData paramData) {
        yield return new WaitForSeconds(0.8f);
        if (AchievementManager.instance.isShowing) {
            StartCoroutine(SceneTransitionCaller(paramData));
        }
        else {
            SceneTransitionReal(paramData);
        }
    }

    /// <summary>
    /// Releases the dialogs and overlay that belong to the old scene and suspends playtime accrual.
    /// It then resolves _nextSceneName and stage state from the parameters and starts the loading
    /// scene, the banner ad and the analytics timed events.
    /// </summary>
    void SceneTransitionReal(SceneParamData paramData) {
        if (_selectionPopup != null) {
            _selectionPopup.ReleaseSelf();
            _selectionPopup = null;
        }
        if (_confirmationPopup != null) {
            _confirmationPopup.ReleaseSelf();
            _confirmationPopup = null;
        }

        // The overlay objects are parented to the old scene's camera, so they are destroyed here
        // and recreated in the next scene.
        if (null != _waitingBgObj)
        {
            Destroy(_waitingBgObj);
            _waitingBgObj = null;
        }
        if (null != _waitingAniObj)
        {
            Destroy(_waitingAniObj);
            _waitingAniObj = null;
        }

        _pendingAchievement = true;
        ImageEffect.instance.StopAllRoutines();
        SoundManager.instance.StopBgm();
        _isBattleScene = false;
        _stageLevel = 0;
        _needTip = paramData.withTip;

        // 다음 씬 이름 셋팅
        _currentScene = paramData.sceneType;
        switch (paramData.sceneType) {
            case SceneType.Main:
                _isBattleScene = false;
                _nextSceneName = "MainScene";
                // Stops the playtime loop by name when returning to the main menu.
                StopCoroutine("CheckPlayingTime");
                break;
            case SceneType.StageSelect:
                _isBattleScene = false;
                StageSelectSceneParamData stageSelectPD = (StageSelectSceneParamData)paramData;
                _stageSelectSceneArea = stageSelectPD.areaType;
                _nextSceneName = "StageSelectScene";
                break;
            case SceneType.Town:
                _isBattleScene = false;
                TownSceneParamData townSelectPD = (TownSceneParamData)paramData;
                _townSceneArea = townSelectPD.building;
                _nextSceneName = "TownScene";
                break;
            case SceneType.Prologue:
                _isBattleScene = true;
                _nextSceneName = "Prologue";
                _currentGameStage = new GameStageData(true);
                break;
            case SceneType.Game:
                // BattleSceneRestart already zeroes both accumulators, so the two assignments that
                // follow repeat that reset.
                BattleSceneRestart();
                _isBattleScene = true;
                _additionalGold = 0;
                _additionalSefirah = 0;
                GameSceneParamData gameScenePD = (GameSceneParamData)paramData;
                _currentSceneData = gameScenePD;
                switch (gameScenePD.areaType) {
                    case StageSelectAreaType.YGArea:
                        _nextSceneName = "YG_";
                        break;

                    case StageSelectAreaType.GDArea:
                        _nextSceneName = "GD_";
                        break;

                    case StageSelectAreaType.NFArea:
                        _nextSceneName = "NF_";
                        break;
                }

                bool isBossStage = false;
                switch (gameScenePD.stageType) {
                    case StageType.Normal:
                        // Builds the scene name from area prefix, two-digit stage and sub number:
                        // GD Boss stage 3 sub 0 gives "GD_03_0", and an NF Infinite stage 2 gives
                        // "NF_Arena_2".
                        _nextSceneName += gameScenePD.mainNum.ToString("00") + "_" + gameScenePD.subNum.ToString();
                        break;

                    case StageType.Boss:
                        isBossStage = true;
                        _nextSceneName += gameScenePD.mainNum.ToString("00") + "_" + gameScenePD.subNum.ToString();
                        break;

                    case StageType.Sub:
                        _nextSceneName += gameScenePD.mainNum.ToString("00") + "_" + gameScenePD.subNum.ToString();
                        break;

                    case StageType.Infinite:
                        _nextSceneName += "Arena_" + gameScenePD.mainNum.ToString();
                        break;
                }

                // isFirstClear ends up true for any state other than Open (for example Clear or
                // ClearMisun) and false for Open.
                StageOpenType stageClearType = GetStageClearType(gameScenePD.areaType, gameScenePD.stageType, gameScenePD.mainNum, gameScenePD.subNum);
                bool isFirstClear = false;
                if (stageClearType == StageOpenType.Open) {
                    isFirstClear = false;
                }
                else {
                    isFirstClear = true;
                }

                _currentGameStage = new GameStageData(false, isFirstClear, isBossStage, gameScenePD.areaType, gameScenePD.stageType, gameScenePD.mainNum, gameScenePD.subNum);
                // SetStageLevel reads _currentGameStage, so it must run after the new stage data
                // is assigned.
                SetStageLevel();

                BaseCharacterData[] entryChars = GetOwnMercCharData(true);
                foreach (BaseCharacterData bcd in entryChars) {
                    _flurryParam.Clear();
                    _flurryParam.Add("EntryMercenary", bcd.mercenaryId.ToString());
                    CRFlurryManager.instance.LogEvent("BattleInformation", _flurryParam);
                }

                // Start of the timer that StageClear turns into the minute bucket for clear time.
                _sceneStartTime = Time.realtimeSinceStartup;
                break;

            // CurrentScene reloads the loaded level synchronously only when no next scene name has
            // ever been set; either way, execution continues to the loading scene below.
            case SceneType.CurrentScene:
                _isBattleScene = true;
                if (_nextSceneName == null) {
                    Application.LoadLevel(Application.loadedLevel);
                }
                else {
                    break;
                }
                break;

            // An unknown scene type logs and returns before the loading scene, ad and analytics
            // steps, while the dialogs are already released and playtime accrual is suspended.
            default:
                CRLog.Error("wrong data");
                return;
        }


        _isSceneTransitioned = false;
        CRLog.Log("=== Loading Start");
        ListLoadedAssets();
        // The loading scene is added on top of the current one; the actual next scene is loaded
        // later by LoadLevelNext.
        Application.LoadLevelAdditive("LoadingScenePre");

        _sceneForAd = SceneTypeForAd.Loading;
        AdProxy.instance.ShowBannerAd(_sceneForAd);

        // Ends the previous scene's timed event and starts one for the next scene, so each scene's
        // duration is measured from one transition to the next.
        if (_previousSceneName != null) {
            CRFlurryManager.instance.EndTimedEvent(_previousSceneName);
        }
        CRFlurryManager.instance.LogEvent(_nextSceneName, true);
        _previousSceneName = _nextSceneName;
    }

    /// <summary>
    /// Combines the area offset, the stage number and, for Sub stages, the sub number: NF stage 2
    /// sub 3 gives 28 + 2 + 3 = 33, and GD Normal stage 5 gives 20.
    /// </summary>
    void SetStageLevel() {
        int areaValue = 0;
        switch (_currentGameStage.areaType) {
            case StageSelectAreaType.YGArea:
                areaValue = 0;
                break;

            case StageSelectAreaType.GDArea:
                areaValue = 15;
                break;

            case StageSelectAreaType.NFArea:
                areaValue = 28;
                break;
        }

        int stageLevel = areaValue + _currentGameStage.mainNum;
        if (_currentGameStage.stageType == StageType.Sub) {
            stageLevel += _currentGameStage.subNum;
        }

        _stageLevel = stageLevel;
    }


    /// <summary>
    /// Returns the first empty of the four entry slots; when all are full it returns 3, so the
    /// caller overwrites the last slot.
    /// </summary>
    public int GetEmptyEntrySlot() {
        for (int i = 0; i < 4; ++i) {
            if (_currentProfile._entryMercenary[i] == MercenaryId.None) {
                return i;
            }
        }

        return 3;
    }

    public bool IsEmptyEntry(int index) {
        if (_currentProfile._entryMercenary[index] == MercenaryId.None) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Assuming packed entries, returns the index of the last filled slot: [A, B, None, None]
    /// returns 1 and a full party returns 3. When slot 1 is empty it returns 0 without looking at
    /// slot 0.
    /// </summary>
    public int EndNumOfEntry() {
        for (int i = 0; i < 3; i++) {
            if (_currentProfile._entryMercenary[i + 1] == MercenaryId.None) {
                return i;
            }
        }
        return 3;
    }

    /// <summary>
    /// Clears the mercenary's slot and shifts the later entries left to keep the party packed. For
    /// example, popping B from [A, B, C, D] gives [A, C, D, None]. It returns the slot the
    /// mercenary occupied, and 0 when it was not found.
    /// </summary>
    public int PopEntry(MercenaryId mercenaryId) {
        bool needArrange = false;
        int resultSlotNum = 0;
        for (int i = 0; i < 4; ++i) {
            if (_currentProfile._entryMercenary[i] == mercenaryId) {
                _currentProfile._entryMercenary[i] = MercenaryId.None;
                resultSlotNum = i;
                // Removing the last slot leaves nothing to shift, so compaction is skipped.
                if (i != 3) {
                    needArrange = true;
                }
                break;
            }
        }

        if (needArrange) {
            for (int i = 0; i < 4; ++i) {
                if (_currentProfile._entryMercenary[i] == MercenaryId.None) {
                    if (i == 3) {
                        break;
                    }
                    _currentProfile._entryMercenary[i] = _currentProfile._entryMercenary[i + 1];
                    _currentProfile._entryMercenary[i + 1] = MercenaryId.None;
                }
            }
        }

        return resultSlotNum;
    }

    /// <summary>
    /// Writes the slot directly with no bounds or duplicate check; callers choose the slot with
    /// GetEmptyEntrySlot.
    /// </summary>
    public void SetEntryMerc(int slotNum, MercenaryId mercenaryId) {
        _currentProfile._entryMercenary[slotNum] = mercenaryId;
    }

    /// <summary>
    /// Counts non-empty slots among the four; GetOwnMercCharData uses it as the length of the
    /// packed party.
    /// </summary>
    public int GetNumberOfEntryMercenary() {
        int sucessCount = 0;
        for (int i = 0; i < 4; ++i) {
            if (_currentProfile._entryMercenary[i] != MercenaryId.None) {
                ++sucessCount;
            }
        }
        return sucessCount;
    }

    /// <summary>
    /// Returns null for ids outside 0 to Max - 1. Otherwise it loads the large or small portrait
    /// sprite asset and returns frame (int)id of its first sprite group, so frame order must match
    /// MercenaryId order.
    /// </summary>
    public EasyMotion2D.Sprite GetMercenaryPortrait(bool isBigSize, MercenaryId id) {
        if ((int)id >= (int)MercenaryId.Max || (int)id < 0) {
            return null;
        }

        string packageUrl;
        if (isBigSize) {
            packageUrl = "SpriteAssets/Mercenary_108_Assets";
        }
        else {
            packageUrl = "SpriteAssets/Mercenary_64_Assets";
        }

        SpriteAsset loadSprite = (SpriteAsset)Resources.Load(packageUrl, typeof(SpriteAsset));
        SpriteGroup[] group = loadSprite.spriteGroups;
        EasyMotion2D.Sprite[] frames = group[0].frames;
        return frames[(int)id];
    }

    /// <summary>
    /// Maps each mercenary to a class, two mercenaries per class; ids not listed return
    /// ClassType.None.
    /// </summary>
    public ClassType GetClassType(MercenaryId id) {
        ClassType result = ClassType.None;
        switch (id) {
            case MercenaryId.Aaron:
                result = ClassType.Swordman;
                break;

            case MercenaryId.Konrad:
                result = ClassType.Swordman;
                break;

            case MercenaryId.Harry:
                result = ClassType.Knight;
                break;

            case MercenaryId.Walter:
                result = ClassType.Knight;
                break;

            case MercenaryId.Olga:
                result = ClassType.Archer;
                break;

            case MercenaryId.Hilda:
                result = ClassType.Archer;
                break;

            case MercenaryId.Landora:
                result = ClassType.Mage;
                break;

            case MercenaryId.Angela:
                result = ClassType.Mage;
                break;

            case MercenaryId.Lisianthus:
                result = ClassType.Wizard;
                break;

            case MercenaryId.Azra:
                result = ClassType.Wizard;
                break;

            case MercenaryId.Kelvin:
                result = ClassType.Berserker;
                break;

            case MercenaryId.Ariana:
                result = ClassType.Berserker;
                break;

            case MercenaryId.Emily:
                result = ClassType.Assassin;
                break;

            case MercenaryId.Axmed:
                result = ClassType.Assassin;
                break;
        }

        return result;
    }

    /// <summary>
    /// Marks the mercenary hired and no longer hirable, clears its alarm and runs the hired-count
    /// achievement check. Only negative ids are rejected, and nothing is saved here.
    /// </summary>
    public void MercenaryHire(MercenaryId id) {
        int idIndex = (int)id;
        if (idIndex >= 0) {
            _currentProfile._mercenariesHirable[idIndex] = false;
            _currentProfile._mercenariesHirableAlarm[idIndex] = false;
            _currentProfile._mercenariesHired[idIndex] = true;

            AchievementManager.instance.CheckHiredCount();
        }
    }

    /// <summary>
    /// Dispatches by list type to a name lookup; None and unlisted types return an empty string.
    /// </summary>
    public string GetElementName(ListElementType type, int index) {
        string result = string.Empty;
        switch (type) {
            case ListElementType.None:
                break;

            case ListElementType.MercenaryEntry:
            case ListElementType.MercenaryOwn:
            case ListElementType.MercenaryHireList:
                result = GetMercenaryName(type, index);
                break;

            case ListElementType.Achievement:
                result = GetAchievementName(type, index);
                break;

            case ListElementType.ItemWeaponSword:
            case ListElementType.ItemWeaponKnight:
            case ListElementType.ItemWeaponBerserker:
            case ListElementType.ItemWeaponArcher:
            case ListElementType.ItemWeaponWizard:
            case ListElementType.ItemWeaponMage:
            case ListElementType.ItemWeaponAssasin:
            case ListElementType.ItemArmorHeavy:
            case ListElementType.ItemArmorLight:
            case ListElementType.ItemArmorRobe:
            case ListElementType.ItemAccessory:
                result = GetItemName(type, index);
                break;

            case ListElementType.SkillKnight:
            case ListElementType.SkillBerserker:
            case ListElementType.SkillArcher:
            case ListElementType.SkillWizard:
            case ListElementType.SkillMage:
            case ListElementType.SkillAssasin:
            case ListElementType.SkillPassive:
                result = GetSkillName(type, index);
                break;
        }
        return result;
    }

    /// <summary>
    /// Returns the enum name for the index, or the number as text when the index matches no member.
    /// </summary>
    string GetMercenaryName(ListElementType type, int index) {
        return ((MercenaryId)index).ToString();
    }

    string GetAchievementName(ListElementType type, int index) {
        string result = string.Empty;
        return result;
    }

    string GetItemName(ListElementType type, int index) {
        return ((ItemIndexType)index).ToString();
    }

    string GetSkillName(ListElementType type, int index) {
        return ((SkillId)index).ToString();
    }



    /// <summary>
    /// Dispatches by list type like GetElementName; each lookup below returns a fixed string
    /// whatever the index is.
    /// </summary>
    public string GetElementDescription(ListElementType type, int index) {
        string result = string.Empty;
        switch (type) {
            case ListElementType.None:
                break;
            case ListElementType.MercenaryEntry:
            case ListElementType.MercenaryOwn:
            case ListElementType.MercenaryHireList:
                result = GetMercenaryDescription(type, index);
                break;

            case ListElementType.Achievement:
                result = GetAchievementDescription(type, index);
                break;

            case ListElementType.ItemWeaponSword:
            case ListElementType.ItemWeaponKnight:
            case ListElementType.ItemWeaponBerserker:
            case ListElementType.ItemWeaponArcher:
            case ListElementType.ItemWeaponWizard:
            case ListElementType.ItemWeaponMage:
            case ListElementType.ItemWeaponAssasin:
            case ListElementType.ItemArmorHeavy:
            case ListElementType.ItemArmorLight:
            case ListElementType.ItemArmorRobe:
            case ListElementType.ItemAccessory:
                result = GetItemDescription(type, index);
                break;

            case ListElementType.SkillKnight:
            case ListElementType.SkillBerserker:
            case ListElementType.SkillArcher:
            case ListElementType.SkillWizard:
            case ListElementType.SkillMage:
            case ListElementType.SkillAssasin:
            case ListElementType.SkillPassive:
                result = GetSkillDescription(type, index);
                break;
        }
        return result;
    }

    string GetMercenaryDescription(ListElementType type, int index) {
        string result = "Mercenary description";
        return result;
    }

    string GetAchievementDescription(ListElementType type, int index) {
        string result = "Achievement description";
        return result;
    }

    string GetItemDescription(ListElementType type, int index) {
        string result = "Item description";
        return result;
    }

    string GetSkillDescription(ListElementType type, int index) {
        string result = "Skill description";
        return result;
    }

    /// <summary>
    /// Maps item class types to list types: weapon classes to their weapon lists, Common to
    /// accessories and the three armor types to armor lists; anything else returns None.
    /// </summary>
    public ListElementType GetListElementType(ItemUsingClassType usingType) {
        ListElementType listType = ListElementType.None;

        switch (usingType) {
            case ItemUsingClassType.Common:
                listType = ListElementType.ItemAccessory;
                break;
                
            case ItemUsingClassType.Swordman:
                listType = ListElementType.ItemWeaponSword;
                break;

            case ItemUsingClassType.Knight:
                listType = ListElementType.ItemWeaponKnight;
                break;

            case ItemUsingClassType.Berserker:
                listType = ListElementType.ItemWeaponBerserker;
                break;

            case ItemUsingClassType.Archer:
                listType = ListElementType.ItemWeaponArcher;
                break;

            case ItemUsingClassType.Wizard:
                listType = ListElementType.ItemWeaponWizard;
                break;

            case ItemUsingClassType.Mage:
                listType = ListElementType.ItemWeaponMage;
                break;

            case ItemUsingClassType.Assassin:
                listType = ListElementType.ItemWeaponAssasin;
                break;

            case ItemUsingClassType.AR_Heavy:
                listType = ListElementType.ItemArmorHeavy;
                break;

            case ItemUsingClassType.AR_Light:
                listType = ListElementType.ItemArmorLight;
                break;

            case ItemUsingClassType.AR_Robe:
                listType = ListElementType.ItemArmorRobe;
                break;
        }

        return listType;
    }

    /// <summary>
    /// Linear scan that returns true as soon as any line's illustration matches the speaker; an
    /// empty array returns false.
    /// </summary>
    public bool CheckSpeechDataIncludeSomeone(SpeechData[] speechData, IllustAssetGroupType speaker) {
        for (int i = 0, icount = speechData.Length; i < icount; ++i) {
            if (speechData[i]._illust == speaker) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Always hides the overlay. If this load was started by a resume from the ad site, it reads
    /// the total points and, when the total is above zero, shows the overlay again and spends all
    /// of them in one request.
    /// </summary>
    void OnLoadPoint() {
        instance.HideWaitingPopup();

        if (_isReadyToSpendAdPoint) {
            _isReadyToSpendAdPoint = false;
            _spendedPoint = AdProxy.instance.GetTotalPoint(_sceneForAd);
            if (0 < _spendedPoint) {
                instance.ShowWaitingPopup();
                AdProxy.instance.SpendPoint(_sceneForAd, _spendedPoint);
            }
        }
    }

    /// <summary>
    /// A failed load cancels the pending spend and zeroes the point count.
    /// </summary>
    void OnFailToLoadPoint() {
        instance.HideWaitingPopup();
        _isReadyToSpendAdPoint = false;
        _spendedPoint = 0;
    }

    /// <summary>
    /// A failed spend zeroes the count, so a later SpendAdPoint confirmation would show 0.
    /// </summary>
    void OnFailToSpendPoint() {
        instance.HideWaitingPopup();
        _spendedPoint = 0;
    }
}
