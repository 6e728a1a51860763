/*
 * Runs one battle scene as a state machine that only moves forward: camera scroll into the first
 * segment, speech dialogs, segment-by-segment combat, the clear or fail ribbon, the reward screen
 * and finally the scene change. GetOutFromDirection supplies the stage data and sets
 * _stateTransitionable. Update then handles the Idle, Something_0 and Something_1 steps, and
 * coroutines started from StateTransitionTo drive the later steps. _currentSegmentNumber is shared
 * by every path: it holds a segment index during play, -1 after a win and -2 after a loss. Battle
 * timers, image effects and the in-game menu call back into the same methods, and Time.timeScale
 * goes to 0 for pauses and back to 1 before any timed wait that must run.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 게임 씬 상황 관리. 핵심.
/// </summary>
public class GameSceneManager : MonoBehaviour, IBattleTimerCallback, IImageEffectCallback, IModalDialogListener
{
	/// <summary>
	/// Cleared by Update on the first frame, so the banner-ad calls run once for each instance of
	/// this component.
	/// </summary>
	private bool _isFirstUpdate						= true;

	// 참조 자원.
    private	GameManager						_gameManager;					// 게임 매니저. 싱글톤.
	private GameSceneDirector				_gameSceneDirector;				// 표시 지시자.
	private ImageEffect						_imageEffect;					// 이미지 효과 매니저. 싱글톤.
	private	Transform						_uiContainer;					// GUI 컨테이너 객체.
    private TouchHelperSet                  m_TouchHelpIcon;                // 터치도움말

    // 매니저 자원.
    private GameSceneStateType				_state; // 상태가 변할 가능성이 있는 애들은 멤버초기화에서 제외.
	/// <summary>
	/// Set when Update should act on the current state next frame; Update clears it before acting,
	/// so each Idle, Something_0 or Something_1 step runs once per setting.
	/// </summary>
	private	bool							_stateTransitionable;			// 상태 변환 가능 여부. 비동기 호출때문에 있는거임..
	private ParallaxScroll					_parallaxScroll;				// 패럴럭스 스크롤 객체.
	private StageManager					_stageManager;					// 스테이지 매니저.
	private	bool							_stageReady;					// 스테이지 준비 여부.
	private	bool							_isSpeeching;					// 대화중인지 여부.
	private bool							_ableToControl;					// 유닛 컨트롤 가능한지 여부.
	/// <summary>
	/// Set true by the title runners and cleared when the title fade completes or when the title
	/// text is empty; WaitForTitleEnd polls it before any dialog or segment starts.
	/// </summary>
	private bool							_titleHolding;					// 타이틀 표현 중인지 여부.
	private Segment[]						_segments;						// 분할 데이터 배열.
	/// <summary>
	/// An index into _segments during play; -1 marks a win and -2 a loss, and Result_End,
	/// Report_Start and Report_End branch on those values.
	/// </summary>
	private	int								_currentSegmentNumber;			// 현재 분할 번호.
	private float							_previousViewPosition;			// 이전 카메라 X축 위치. 원경계산에 필요함.
	private float							_currentViewPosition;			// 현재 카메라 X축 위치.
	private	SpeechDialog					_speechDialog;					// 대화 표현 객체.
	private	int								_currentDialogPage;				// 현재 표시되는 대화 페이지 번호.
	private int								_totalDialogPage;				// 강의 대화 페이지 총계.
	private bool							_isClearSpeech;					// 클리어 대화였는지 여부.
	private EasyMotion2D.SpriteRenderer		_gradationRenderer;				// 그라데이션 렌더러.
	private GameObject						_stageClearRibbon;				// 스테이지 클리어 리본.
	/// <summary>
	/// Reward screen objects collected in MakeBattleResult; PlayEnding hides them when the ending
	/// story starts.
	/// </summary>
	private	System.Collections.Generic.List<GameObject> _battleRewardObj;	// 리본 등의 객체 관리.
	private	ConfirmDialog					_inGameMenu;					// 인게임 메뉴 다이얼로그.
	private	CameraUtil						_cameraUtil;					// 카메라 유틸리티.
	private GameTouchInterface				_gameTouchInterface;			// 터치 인터페이스.
	private bool							_isShowInGameMenu;				// 인게임 메뉴가 떠있는지 여부.
	private	EasyMotion2D.SpriteRenderer		_inGameMenuIconRenderer;		// 인게임 메뉴 아이콘 렌더러.
	private bool							_ableToShowMenuIcon;			// 메뉴 아이콘 표시 가능 여부.
	private StageTitle						_stageTitle;					// 스테이지 타이틀.
	private StageTitle						_segmentTitle;					// 분할 타이틀.

    private BattleTimer                     _battleTimer;                   // 배틀 제한시간 타이머
    /// <summary>
    /// Created only when the stage data has a nonzero m_AllTimer, and whether it exists changes how
    /// TimeComplete handles a timer expiry.
    /// </summary>
    private BattleTimer                     m_AllTimer;                     // 전체시간 타이머
    private StageDataCopy                   _stageData;                     // 스테이지 정보.
	/// <summary>
	/// Counts the EXP number animations still running; CompleteNumberElevator decrements it and
	/// moves to Result_End when it reaches zero.
	/// </summary>
	private	int								_pendingExpMercNum;				// 처리 중인 용병 경험치 개수.
	private StoryTellerType					_endingStory;					// 최종 스테이지 엔딩 스토리(from데이터).
    private bool                            _externalSpeech;                // 대화가 엠비셔스에서 실행됐는지.
    private SpeechData[]                    _externalSpeechData;            // 대화가 엠비셔스에서 실행됐다면 대화 데이터.
    private BoundingText                    _boundingText;                  // 바인딩 텍스트.
    /// <summary>
    /// Pool of 25 damage labels, built in Awake only when damage view is enabled and null
    /// otherwise.
    /// </summary>
    private DamageNumber[]                  m_DmgNumber;                    // 데미지 텍스트
    private GameObject                      m_DamageBank;
    private MonsterKillCount                m_MonsterKillCount;
	
    private	SpriteEffecter					_touchMessageEffecter;			// 터치하라는 메시지.
	
	#region Implementation
	/// <summary>
	/// Releases held references when Unity destroys the component.
	/// </summary>
	private void OnDestroy()
	{
		ReleaseSelf();
	}
	/// <summary>
	/// Drops references and calls ReleaseSelf or Clear on owned helper objects; every step is
	/// null-guarded, so a repeat call, such as OnDestroy after an explicit call, only re-nulls
	/// fields.
	/// </summary>
	public void ReleaseSelf()
	{
		// 참조 객체 해제.
		_gameManager			= null;
		_imageEffect			= null;
		_uiContainer			= null;
		
		if (_gameSceneDirector != null)
		{
			_gameSceneDirector	= null;
		}
		
		if (_parallaxScroll != null)
		{
			_parallaxScroll.ReleaseSelf();
			_parallaxScroll		= null;
		}
		
		if (_stageManager != null)
		{
			_stageManager		= null;
		}
		
		// Each segment releases its own data before the array reference is dropped.
		if (_segments != null)
		{
			for (int i = 0, iMax = _segments.Length; i < iMax; ++i)
			{
				if (_segments[i] != null)
				{
					_segments[i].ReleaseSelf();
					_segments[i]= null;
				}
			}
			_segments			= null;
		}
		
		if (_speechDialog != null)
		{
			_speechDialog.ReleaseSelf();
			_speechDialog		= null;
		}
		
		if (_gradationRenderer != null)
		{
			_gradationRenderer.Clear();
			_gradationRenderer	= null;
		}
		
		_stageClearRibbon		= null;
		
		// Clears the list slots without destroying the reward GameObjects.
		if (_battleRewardObj != null)
		{
			for (int i = 0, iMax = _battleRewardObj.Count; i < iMax; ++i)
			{
				_battleRewardObj[i]	= null;
			}
			_battleRewardObj		= null;
		}
		
		if (_inGameMenu != null)
		{
			_inGameMenu.ReleaseSelf();
			_inGameMenu = null;
		}
		
		_cameraUtil					= null;
		_gameTouchInterface			= null;
		
		if (_inGameMenuIconRenderer != null)
		{
			_inGameMenuIconRenderer.Clear();
			_inGameMenuIconRenderer	= null;
		}
		
		if (_stageTitle != null)
		{
			_stageTitle.ReleaseSelf();
			_stageTitle	= null;
		}
		
		if (_segmentTitle != null)
		{
			_segmentTitle.ReleaseSelf();
			_segmentTitle	= null;
		}
		
		if (_battleTimer != null)
		{
			_battleTimer.ReleaseSelf();
			_battleTimer = null;
		}
        if (m_AllTimer != null)
        {
            m_AllTimer.ReleaseSelf();
            m_AllTimer = null;
        }

        if(_stageData != null)
        {
            _stageData.ReleaseSelf();
            _stageData = null;
        }

		if (_externalSpeechData != null)
        {
			for (int i = 0, iMax = _externalSpeechData.Length; i < iMax; ++i)
			{
				if (_externalSpeechData[i] != null)
				{
					_externalSpeechData[i].ReleaseSelf();
					_externalSpeechData[i]	= null;
				}
			}
			_externalSpeechData	= null;
        }

        // The pooled DamageNumber slots are cleared but the array itself is kept.
        if (m_DmgNumber != null)
        {
            for (int i = 0, iMax = m_DmgNumber.Length; i < iMax; i++ )
            {
                m_DmgNumber[i] = null;
            }
        }

        m_DamageBank = null;

		if (_boundingText != null)
		{
			_boundingText.ReleaseSelf();
			_boundingText = null;
		}

		if (null != _touchMessageEffecter)
		{
			_touchMessageEffecter.ReleaseSelf();
			_touchMessageEffecter = null;
		}
	}
	#endregion

	#region Property
	public SpeechDialog speechDialog
	{
		get
		{
			return _speechDialog;
		}
		set
		{
			_speechDialog = value;
		}
	}
	public ConfirmDialog inGameMenu
	{
		get
		{
			return _inGameMenu;
		}
	}
	public bool stageReady
	{
		get
		{
			return _stageReady;
		}
	}
	public bool ableToControl
	{
		get
		{
			return _ableToControl;
		}
	}
	public bool ableToShowMenuIcon
	{
		get
		{
			return _ableToShowMenuIcon;
		}
	}
	public bool speechHolding
	{
		get
		{
			return _isSpeeching;
		}
	}
	public float previousViewPosition
	{
		get
		{
			return _previousViewPosition;
		}
	}
	public float currentViewPosition
	{
		get
		{
			return _currentViewPosition;
		}
	}
	public GameSceneStateType state
	{
		get
		{
			return _state;
		}
	}
	public StoryTellerType endingStory
	{
		get
		{
			return _endingStory;
		}
		set
		{
			_endingStory = value;
		}
	}
    public TouchHelperSet touchHelperSet
    {
        get
        {
            return m_TouchHelpIcon;
        }
    }
    public MonsterKillCount MonsterKillCount
    {
        get
        {
            return m_MonsterKillCount;
        }
    }

	#endregion
	
	#region Unity
	/// <summary>
	/// Collects singletons and camera components, resets the control flags to off and the state to
	/// Idle, then positions the camera and menu icon. It also builds the touch help set, the menu
	/// icon sprite, the hidden title bars and, when damage view is on, the damage-number pool. The
	/// GUICamera, UIContainer and InGameMenuIcon objects must exist, or the Find chain hits a null
	/// transform.
	/// </summary>
	private void Awake()
	{
		_cameraUtil				= CameraUtil.instance;
		_imageEffect			= ImageEffect.instance;
		
        // GameSceneDirector, ParallaxScroll and StageManager are looked up on the main camera's
        // GameObject; GetComponent returns null for any that is absent.
        Transform	cameraTransform = Camera.main.transform;
        _gameSceneDirector      = cameraTransform.GetComponent<GameSceneDirector>();
        _parallaxScroll         = cameraTransform.GetComponent<ParallaxScroll>();
        _stageManager           = cameraTransform.GetComponent<StageManager>();
		
		_gameTouchInterface		= _cameraUtil.gameTouchInterface;
		_stageReady				= false;
		_ableToControl = _ableToShowMenuIcon = false;
		_isSpeeching			= false;
		_isShowInGameMenu = _stateTransitionable = false;
		
		_state					= GameSceneStateType.Idle;
		_currentSegmentNumber	= 0;
		
		_gameManager			= GameManager.instance;
		_uiContainer			= GameObject.Find("GUICamera").transform.Find("UIContainer").transform;
		
		// Centres the camera on the screen and places the menu icon before its sprite is attached
		// below.
		SetValuesWithScreenRelative();

        this.gameObject.AddComponent<TouchHelperSet>();
        m_TouchHelpIcon         = this.gameObject.GetComponent<TouchHelperSet>();
        // Init followed by Hide keeps the touch help hidden until ApplyBattleInitData or
        // SetSelectedCharactersUI shows it.
        m_TouchHelpIcon.Init();
        m_TouchHelpIcon.Hide();

        Transform			inGameMenuIconTransform	= _uiContainer.Find("InGameMenuIcon").transform;
		// The menu icon takes a fixed frame from a fixed group of the scene UI sprite asset and is
		// drawn at depth 13.
		EasyMotion2D.SpriteAsset    spriteAsset = (EasyMotion2D.SpriteAsset)Resources.Load("SpriteAssets/GameSceneUIAssets", typeof(EasyMotion2D.SpriteAsset));
		EasyMotion2D.SpriteGroup[]  spriteGroups = spriteAsset.spriteGroups;
		EasyMotion2D.Sprite[]        sprites = spriteGroups[2].frames;
        EasyMotion2D.Sprite					inGameMenuSprite		= sprites[40];
		_inGameMenuIconRenderer									= inGameMenuIconTransform.GetComponent<EasyMotion2D.SpriteRenderer>();
		_inGameMenuIconRenderer.depth							= 13;
		_inGameMenuIconRenderer.Clear();
		_inGameMenuIconRenderer.AttachSprite(inGameMenuSprite);
		_inGameMenuIconRenderer.visible							= true;
		
		MakeTitleBar();
		
		_battleRewardObj		= new System.Collections.Generic.List<GameObject>();

        // IsDamageView is read only here; if it turns on later, m_DmgNumber stays null and
        // ShowDemageText shows nothing.
        if (m_TouchHelpIcon.IsDamageView == true)
        {
            m_DmgNumber = new DamageNumber[25];
            // Reuses a DamageNumberList holder already in the scene, or creates one, so all 25
            // labels sit under a single parent.
            m_DamageBank = GameObject.Find("DamageNumberList");
            if (m_DamageBank == null)
            {
                m_DamageBank = new GameObject("DamageNumberList");
            }
            for (int i = 0; i < m_DmgNumber.Length; i++)
            {
                GameObject tmp = (GameObject)Instantiate(Resources.Load("Prefab/Prototype/DamageNumber", typeof(GameObject)));
                tmp.transform.parent = m_DamageBank.transform;
                m_DmgNumber[i] = tmp.GetComponent<DamageNumber>();
            }
        }
        else
        {
            m_DmgNumber = null;
        }
	}
	private void Start()
	{
		// Gives ParallaxScroll a back reference; Unity runs this after every Awake in the scene
		// has finished.
		_parallaxScroll.gameSceneManager = this;
	}
	/// <summary>
	/// Begins play: stores the stage data, takes its segment array and sets the flag so the next
	/// Update runs the Idle step. Until this call, Update has nothing to act on.
	/// </summary>
	public void GetOutFromDirection(StageDataCopy stageData)
	{
        _stageData				= stageData;
        _segments               = _stageData._segments;
        _stateTransitionable    = true;
	}
	/// <summary>
	/// Acts only when _stateTransitionable is set and clears it first, so each state step below
	/// runs once. Something_2 also sets the flag but has no case here, so that setting simply
	/// lapses.
	/// </summary>
	private void Update()
	{
		if (_stateTransitionable == true)
		{
			_stateTransitionable	= false;
			
			switch (_state)
			{
				// Plays the stage BGM if there is one, loads enemies and the optional line-up only
				// when the current segment has waves, then moves to Something_0, which sets the
				// flag again for the next frame.
				case GameSceneStateType.Idle:
                    if (null != _stageData && null != _stageData._mainBGM)
                    {
                        _stageData._mainBGM.type = SoundType.BGM;
						SoundManager.instance.Play(_stageData._mainBGM);
                    }

                    // _segments must be non-null and have an entry at the current index, which
                    // Awake sets to 0.
                    if(0 < _segments[_currentSegmentNumber]._waves.Length)
                    {
                        // 적군 표시 시작.
                        _stageManager.LoadEnemies();
                        if (_stageData._enemyLineUp == true)
                        {
                            _stageManager.PrepareLineUp(_stageData._enemyLineUpInvert);
                        }
                    }

                    StateTransitionTo(GameSceneStateType.Something_0);
					break;
				case GameSceneStateType.Something_0:
					// Starts the background scroll toward the segment start; WaitScrolling then
					// polls until the scroll ends before the title and dialog run.
					StartCameraWork();			// 카메라 연출 시작.
					StartCoroutine(WaitScrolling());
					break;
				case GameSceneStateType.Something_1:
					// Something_1 is reached when the first segment's dialog ends or when there is
					// none; this step applies the preset unit selection and hides the enemy
					// line-up.
					ApplyBattleInitData();		// 배치 배틀 준비.
					if (_stageData._enemyLineUp == true)
					{
						HideEnemyLineUp();			// 적군 대형 감춤.
					}
					StateTransitionTo(GameSceneStateType.Something_2);
					break;
			}
		}

		// NOTE: 초기 업데이트시 광고 처리.
		if (_isFirstUpdate == true)
		{
			_isFirstUpdate = false;
			AdProxy.instance.HideBannerAd(SceneTypeForAd.Loading);
			AdProxy.instance.RefreshBannerAd(SceneTypeForAd.Loading);
		}
	}
	#endregion
	
	#region Public
	/// <summary>
	/// 상태 변환.
	/// </summary>
	/// <param name='state'>
	/// State.
	/// </param>
	public void StateTransitionTo(GameSceneStateType state)
	{
		// Forward-only guard: a target equal to or before the current state is ignored. Repeated
		// calls, such as StateTransitionTo(Something_1) at every segment, take effect only once,
		// and a late call cannot pull the flow back.
		if (_state >= state)
		{
			return;
		}
		
		_state 					= state;
		// Cleared first so that a state with no case below does not inherit a pending Update step.
		_stateTransitionable	= false;
		
		switch (_state)
		{
			case GameSceneStateType.Idle:
				break;
			case GameSceneStateType.Something_0:
				_stateTransitionable = true;
				break;
			case GameSceneStateType.Something_1:
				_stateTransitionable = true;
				break;
			case GameSceneStateType.Something_2:
				_stateTransitionable = true;
				break;
			case GameSceneStateType.Something_3:
				break;
			// Ribbon_End follows the clear ribbon shown by StageClear2; after 2 seconds
			// Result_Start removes the ribbon and builds the reward screen.
			case GameSceneStateType.Ribbon_End:
				StartCoroutine(StateTo(new StateTransitionData(GameSceneStateType.Result_Start, 2f)));
				break;
			case GameSceneStateType.Result_Start:
				ClearRibbonSkip();
				MakeBattleResult();
				break;
			case GameSceneStateType.Result_End:
				// On a win the touch message starts and the flow does not advance from this
				// method; on a loss the report follows at once.
				if(-1 == _currentSegmentNumber)
				{
					// 터치 계속하기..
					if(null != _touchMessageEffecter)
					{
						_touchMessageEffecter.Run();
					}
				}
				else
				{
					StartCoroutine(StateTo(new StateTransitionData(GameSceneStateType.Report_Start, 0f)));
				}
				break;
			// Reports the outcome to GameManager, which happens once per scene because the state
			// cannot re-enter, then schedules Report_End. Outside the prologue a win first runs
			// the special-clear achievement check on the slot mercenaries.
			case GameSceneStateType.Report_Start:
				// 이하, 클리어 처리.
				if(-1 == _currentSegmentNumber)		// 승리(-1)
				{
					if (!_gameManager.currentGameStage.isPrologue)
						AchievementManager.instance.CheckSpecialClear(_stageManager.slotMercenaries);
					_gameManager.StageClear();

					if(null != _touchMessageEffecter)
					{
						_touchMessageEffecter.Stop();					
					}
				}
				else if(-2 == _currentSegmentNumber)	// 패배(-2)
				{
					_gameManager.StageFail();
				}
				else
				{
					CRLog.Error("Wrong logic _currentSegmentNumber: " + _currentSegmentNumber);
				}
				// 이상.
				StartCoroutine(StateTo(new StateTransitionData(GameSceneStateType.Report_End, 0f)));
				break;
			case GameSceneStateType.Report_End:
				// The ending story plays only after a win with an ending set; StoryCompleteCheck
				// later moves to Complete.
				if(-1 == _currentSegmentNumber && _endingStory != StoryTellerType.None)
				{
					PlayEnding();
				}
				else
				{
					StartCoroutine(StateTo(new StateTransitionData(GameSceneStateType.Complete, 0f)));
				}
				break;
			// Picks the next scene in this order: external dialog returns to Main, a prologue goes
			// to the town barrack, pending town direction data goes to the town street, and
			// anything else goes to stage select for the profile's current area.
			case GameSceneStateType.Complete:
				// 여기서 씬전환.
				if (_externalSpeech == true)
				{
					// 대사창 종료
					GameManager.instance.SceneTransition(new SceneParamData(SceneType.Main, true));
				}
				else if (_gameManager.currentGameStage.isPrologue == true)
				{
					GameManager.instance.SceneTransition(new TownSceneParamData(SceneType.Town, false, BuildingType.Barrack));
				}
				else if(null != _gameManager.townDirectionData && _gameManager.townDirectionData.Length > 0)
				{
					GameManager.instance.SceneTransition(new TownSceneParamData(SceneType.Town, true, BuildingType.Street));
				}
				else
				{
					StageSelectAreaType stageSelectArea = GameManager.instance.currentProfile._currentStageArea;
					GameManager.instance.SceneTransition(new StageSelectSceneParamData(SceneType.StageSelect, true, stageSelectArea));
				}
				break;
			case GameSceneStateType.Busy:
				break;
		}
	}
	#endregion
	
	#region Private
	/// <summary>
	/// Waits data.delay and then transitions; WaitForSeconds counts scaled time, so the wait stalls
	/// while Pause holds timeScale at 0.
	/// </summary>
	private IEnumerator StateTo(StateTransitionData data)
	{
		yield return new WaitForSeconds(data.delay);
		StateTransitionTo(data.state);
	}
	private void BlackIn()
	{
		BlackIn(0f);
	}
	private void BlackIn(float duration)
	{
		_imageEffect.ScreenBlackOut(duration, 1f);
	}
	public void BlackOut()
	{
		_imageEffect.ScreenBlackOut(1f, 0f);
	}
	/// <summary>
	/// Pre-selects the stage's configured units for the player and switches every slot mercenary to
	/// battle mode. Selection entry i maps to directionCharacters[i] when _additionCharacter is set
	/// and to slotMercenaries[i] otherwise, so both arrays must be at least as long as the
	/// selection.
	/// </summary>
	private void ApplyBattleInitData()
	{
		BattleInitSelectUnitData[] belectedUnits = _stageData._battleInitData._selectedUnits;
		int selectedCount						= belectedUnits.Length;
		
		if (0 < selectedCount)
		{
			Transform[]	selectedGrabUnit		= new Transform[selectedCount];
			// NOTE: 아래 for는 배치배틀에 참가할 용병을 한정하는 코드이다,
			if (0 < belectedUnits.Length)
			{
				for (int i = 0; i < selectedCount; ++i)
				{
					if (belectedUnits[i]._additionCharacter == true)
					{
						selectedGrabUnit[i] = _stageManager.directionCharacters[i].transform;
					}
					else
					{
						selectedGrabUnit[i] = _stageManager.slotMercenaries[i].transform;
					}
				}
			}
			_gameTouchInterface.SelectUnitFromExternal(selectedGrabUnit);
			m_TouchHelpIcon.Show();
		}
		
		// 강제로 슬롯 용병들을 대기상태에서 전투상태로 전환한다.
		selectedCount	= _stageManager.slotMercenaries.Length;
		// This loop covers all slots, skipping null ones, whether or not a selection exists.
		for (int i = 0; i < selectedCount; ++i)
		{
			if (_stageManager.slotMercenaries[i] != null)
			{
				_stageManager.slotMercenaries[i].SetBattleMode();
			}
		}
	}
	/// <summary>
	/// Centres the main camera on the screen by placing it at half the screen width and height, and
	/// sets the menu icon's local position to the full width and height.
	/// </summary>
	private void SetValuesWithScreenRelative()
	{
		float					halfWidth					= _cameraUtil.halfScreenWidth;
		float					halfHeight					= _cameraUtil.halfScreenHeight;
		float					width						= _cameraUtil.screenWidth;
		float					height						= _cameraUtil.screenHeight;
		Transform				cameraTransform				= Camera.main.transform;
		Vector3					cameraPosition				= cameraTransform.position;
		cameraPosition.x									= halfWidth;
		cameraPosition.y									= halfHeight;
		cameraTransform.position							= cameraPosition;
		
		Transform				inGameMenuIconTransform		= GameObject.Find("UIContainer").transform.Find("InGameMenuIcon").transform;
		Vector3					inGameMenuIconPosition		= inGameMenuIconTransform.position;
		inGameMenuIconPosition.x							= width;
		inGameMenuIconPosition.y							= height;
		inGameMenuIconTransform.localPosition				= inGameMenuIconPosition;
	}
	/// <summary>
	/// Does nothing until InitGradation has created the renderer.
	/// </summary>
	private void GradationFadeOut(float duration)
	{
		if (_gradationRenderer != null)
		{
			IEFadeData		gradationFadeData	= new IEFadeData(ImageObjectType.Sprite, _gradationRenderer, null, duration, 0f, 0f, true, true);
			_imageEffect.FadeOut(gradationFadeData);
		}
	}
	private void HideEnemyLineUp()
	{
		_stageManager.HideEnemyLineUp();
	}
	/// <summary>
	/// The scroll distance is the segment start minus the camera's current X. For example, a start
	/// of 1200 with the camera at 480 scrolls 720, using the segment's scrolling type and speed;
	/// both view positions are stored for parallax use.
	/// </summary>
	private void StartCameraWork()
	{
		_currentViewPosition		= _segments[_currentSegmentNumber]._startPosition;
		_previousViewPosition       = CameraUtil.instance.CurrentPositionX();
		
		Segment				segment			= _segments[_currentSegmentNumber];
		float				distance		= _currentViewPosition - _previousViewPosition;
		ScrollingData		scrollingData	= segment._clearData._scrollingData;
      
        _parallaxScroll.BgScroll(distance, scrollingData._scrollingType, scrollingData._scrollingSpeed);
	}
	/// <summary>
	/// Starts play of the current segment. It starts the all-time timer when the stage has one,
	/// starts the segment timer for timer clear conditions, hands the segment to StageManager and
	/// enables control only when the segment has waves.
	/// </summary>
	private void StartSegment()
	{
        // 전체 시간 설정
        if (_stageData.m_AllTimer != 0f)
        {
            // The kill counter and all-time timer are created once and reused; the timer restarts
            // from the stage value each time a segment starts.
            if (m_MonsterKillCount == null)
            {
                GameObject tmp = (GameObject)Instantiate(Resources.Load("Prefab/Prototype/MonsterKillCount", typeof(GameObject)));
                tmp.transform.parent = GameObject.Find("GUICamera").transform;
                tmp.transform.localPosition = new Vector3(350.0f, 250.0f, 0.0f);
                m_MonsterKillCount = tmp.GetComponent<MonsterKillCount>();
            }

            if (m_AllTimer == null)
            {
                m_AllTimer = new BattleTimer(this, "AllTimer", true);
            }
            m_AllTimer.Start("Arena2", _stageData.m_AllTimer, true);
        }

		Segment			segment			= _segments[_currentSegmentNumber];
		ClearCondition	clearCondition	= segment._clearData._clearCondition;
		
		// Both timer conditions share the lazily created _battleTimer; Timer passes true and
		// TimerHide passes false as the last Start argument.
		if (clearCondition == ClearCondition.Timer || clearCondition == ClearCondition.TimerHide)
		{
			if (_battleTimer == null)
			{
				_battleTimer = new BattleTimer(this, "BattleTimer", false);
			}
			
			if (clearCondition == ClearCondition.Timer)
			{
				_battleTimer.Start(TextManager.GetText(segment._clearData._timerTitle), segment._clearData._time, true);
			}
			else if (clearCondition == ClearCondition.TimerHide)
			{
				_battleTimer.Start(TextManager.GetText(segment._clearData._timerTitle), segment._clearData._time, false);
			}
		}
		
		// 화면 조작 시작.
		_stageManager.StartSegment(segment);
		// A segment with no waves leaves control off. Control and the menu icon are switched on
		// here and switched off by DeactivateControl and the finish paths.
		if(null!=segment._waves && segment._waves.Length > 0)
		{
			SetSelectedCharactersUI(true);
			_ableToControl = true;
			_ableToShowMenuIcon = true;
		}		
	}
	/// <summary>
	/// Overload that forwards to the full version with a dark grey background.
	/// </summary>
	public SpeechDialog MakeSpeechDialog(SpeechDialogType type, SpeechData speechData, float width, float startAlpha)
	{
		return MakeSpeechDialog(type, speechData, width, new Color(0.2f, 0.2f, 0.2f, 1f), startAlpha);
	}
	/// <summary>
	/// Centres a dialog 128 high horizontally on the fixed screen width; with a fixed width of 960
	/// and a width of 940, x is (960-940)*0.5 = 10.
	/// </summary>
	public SpeechDialog MakeSpeechDialog(SpeechDialogType type, SpeechData speechData, float width, Color bgColor, float startAlpha)
	{
		float			width2		= CameraUtil.instance.fixedScreenWidth;
		float			xPosition	= (width2 - width) * 0.5f;
		SpeechDialog	dialog		= new SpeechDialog(type, speechData, new Rect(xPosition, 0f, width, 128f), bgColor, startAlpha);
		return dialog;
	}
	/// <summary>
	/// Checks ParallaxScroll after 0.1 seconds and then every 0.2 seconds by restarting itself
	/// rather than looping. Once the scroll stops, it marks the stage ready and runs the stage
	/// title if that title still exists. CompleteFading destroys the stage title after its first
	/// fade, so later segments rely on the segment title that SegmentTransition has already
	/// started.
	/// </summary>
	private IEnumerator WaitScrolling()
	{
		yield return new WaitForSeconds(0.1f);
		if (_parallaxScroll.isRunning == true)
		{
			yield return new WaitForSeconds(0.1f);
			StartCoroutine(WaitScrolling());
		}
		else
		{
			_stageReady = true;
			if (_stageTitle != null)
			{
				StageTitleRun();
			}
			StartCoroutine(WaitForTitleEnd());
		}
	}
	/// <summary>
	/// Polls _titleHolding in the same way, then reads the segment's speech pages. Non-clear speech
	/// waits the segment's speech delay and opens the dialog, pausing only if StageManager reports
	/// it is not calm. With no pages, or with clear speech, play starts at once and the dialog is
	/// not opened here.
	/// </summary>
	private IEnumerator WaitForTitleEnd()
	{
		yield return new WaitForSeconds(0.1f);
		if (_titleHolding == true)
		{
			yield return new WaitForSeconds(0.1f);
			StartCoroutine(WaitForTitleEnd());
		}
		else
		{
			_totalDialogPage	= _segments[_currentSegmentNumber]._speechData.Length;
			_isClearSpeech		= _segments[_currentSegmentNumber]._isClearSpeech;
			
			if (_totalDialogPage > 0 && _isClearSpeech == false)
			{
				_ableToShowMenuIcon			= false;
				yield return new WaitForSeconds(_segments[_currentSegmentNumber]._speechDelay);
				StartDialog(!_stageManager.IsCalm());
			}
			else
			{
				// 이어서 할말이 없으면 바로 훈련시작.
				// NOTE: 별로 구리지만 의존성 때문에 참고.
				StateTransitionTo(GameSceneStateType.Something_1);
				// Resume undoes any pause before StartSegment; the Something_1 transition above
				// takes effect only the first time.
				Resume();
				_isSpeeching		= false;
				StartSegment();
			}
		}
	}
    /// <summary>
    /// Plays a dialog from a passed-in array instead of segment data; the array needs at least one
    /// entry. _externalSpeech makes StepUpDialog read pages from this array and go to Complete
    /// after the last page, which leads to the Main scene. Unlike StartDialog, it resumes time
    /// instead of pausing.
    /// </summary>
    public void StartDialogFromExternal(SpeechData[] speechDataSet)
    {
		_imageEffect.ScreenBlackOutFromDark(0.8f, 0.0f);

        _externalSpeech = true;
        _externalSpeechData = speechDataSet;
        _totalDialogPage = speechDataSet.Length;
        _currentDialogPage = 0;
		SpeechData		speechData			= _externalSpeechData[_currentDialogPage];
		_isSpeeching						= true;

        if (_speechDialog == null)
        {
            _speechDialog					= MakeSpeechDialog(SpeechDialogType.BattleSpeech, speechData, 940f, new Color(0.16f, 0.12f, 0.1f, 1.0f), 1f);
        }
        else
        {
			_speechDialog.ForceFadeIn();
            _speechDialog.selfTransform.gameObject.SetActiveRecursively(true);
			_speechDialog.SetSpeechData(speechData);
        }
		
		_speechDialog.ActivateNameTag(false);
        if (_inGameMenu != null)
        {
            _inGameMenu.ForceHide();
        }

		SetInGameMenuIconVisible(false);
		Resume();
    }
	/// <summary>
	/// Opens the current segment's dialog at page 0; the segment needs at least one speech page. An
	/// existing SpeechDialog is reused by fading it in and swapping its data. The menu icon stays
	/// hidden until StepUpDialog finishes the last page.
	/// </summary>
	public void StartDialog(bool pause)
	{
		SetInGameMenuIconVisible(false);
		
		_currentDialogPage					= 0;
		SpeechData		speechData			= _segments[_currentSegmentNumber]._speechData[_currentDialogPage];
		_totalDialogPage					= _segments[_currentSegmentNumber]._speechData.Length;
		_isClearSpeech						= _segments[_currentSegmentNumber]._isClearSpeech;
		_isSpeeching						= true;
		
		if (_speechDialog == null)
		{
			_speechDialog					= MakeSpeechDialog(SpeechDialogType.BattleSpeech, speechData, 940f, new Color(0.16f, 0.12f, 0.1f, 1.0f), 1f);
		}
		else
		{
			_speechDialog.ForceFadeIn();
			_speechDialog.selfTransform.gameObject.SetActiveRecursively(true);
			_speechDialog.SetSpeechData(speechData);
		}
		
		// A ScreenFade page with a destination of 0 or less is passed over at once through
		// StepUpDialog.
		if (speechData._type == DRSpeechType.ScreenFade && speechData._destValue <= 0f)
		{
			StepUpDialog();
		}
		
		// Pause sets timeScale to 0, which freezes coroutine waits until StepUpDialog resumes
		// after the final page; the in-game menu is force-hidden first.
		if (pause == true)
		{
			if (_inGameMenu != null)
			{
				_inGameMenu.ForceHide();
			}
			
			Pause();
		}
	}
	/// <summary>
	/// Called for each player tap. It first finishes any text still being revealed on the page, and
	/// otherwise moves to the next page. With 3 pages, taps on pages 0 and 1 page forward, and the
	/// tap after page 2 makes _currentDialogPage 3, which ends the dialog.
	/// </summary>
	public void StepUpDialog()
	{
		if (_speechDialog == null)
		{
			return;
		}
		
		// NOTE: 대화말이 남았는지 먼저 체크. 남았다면 한번에 나오게 만든다.
		if (_speechDialog.IsTextRemain() == true)
		{
			_speechDialog.PushText();
		}
		else
		{
			_currentDialogPage++;
			
			// End of dialog. For segment dialogs it resumes time, restores the menu icon and hides
			// the dialog, then either starts the segment or, for clear speech, tells StageManager
			// the speech has ended.
			if (_currentDialogPage >= _totalDialogPage)
			{
				if (_externalSpeech == true)
				{
					StartCoroutine(StateTo(new StateTransitionData(GameSceneStateType.Complete, 0f)));
				}
				else
				{
					StateTransitionTo(GameSceneStateType.Something_1);
					Resume();
					SetInGameMenuIconVisible(true);
					_speechDialog.Deactivate();
					
					if (_isClearSpeech == true)
					{
						_stageManager.endSpeech			= true;
					}
					else
					{
						StartSegment();
					}
					_isSpeeching = false;
				}
			}
			else
			{
				SpeechData		speechData;
				if (_externalSpeech == true)
				{
					speechData	= _externalSpeechData[_currentDialogPage];
				}
				else
				{
					speechData	= _segments[_currentSegmentNumber]._speechData[_currentDialogPage];
				}
				_speechDialog.PageTo(speechData);
				
				// The recursive call treats a ScreenFade page with a destination of 0 or less as
				// another tap, so such pages are passed over and the last one can end the dialog.
				if (speechData._type == DRSpeechType.ScreenFade && speechData._destValue <= 0f)
				{
					StepUpDialog();
				}
			}
		}
	}

	/// <summary>
	/// 게임 하류부터 아예 까버림.
	/// </summary>
	public void DeactivateControl()
	{
		// Turns off player control and the menu icon, unselects the held characters, stops enemy
		// AI and clears pending touch commands; StartSegment turns control back on.
		_ableToControl			= false;
		_ableToShowMenuIcon		= false;
		SetSelectedCharactersUI(false);
		_stageManager.EnemyAITurn(false);
		_gameTouchInterface.ClearCmdLine();
	}
	/// <summary>
	/// UI 처음부터? 포인트 움직이지 않고.
	/// </summary>
	public void SegmentTransition()
	{
		SegmentTransition(0f, false);
	}
	/// <summary>
	/// Ends the current segment: stops the segment timer, removes control unless continuousAction
	/// is set, and follows the segment's _clearSegment. A value of 0 or more names the next
	/// segment: the camera and mercenaries move by the start-position difference, the segment title
	/// runs, and WaitScrolling leads back to dialog and StartSegment. A value of -1 leads to
	/// StageClear after waitTime, and -2 leads to StageFail.
	/// </summary>
	public void SegmentTransition(float waitTime, bool continuousAction = false)
	{
		CRLog.Log("SegmentTransition _currentSegmentNumber: " + _currentSegmentNumber);
		if (_battleTimer != null && _battleTimer.isRunning == true)
		{
			_battleTimer.Stop();
			_battleTimer.Hide();
		}
		
		if (continuousAction == false)
		{
			DeactivateControl();	
		}
		
		// Needs a valid index; after a win or loss the number is already negative, so the call
		// only logs an error.
		if (_currentSegmentNumber >= 0 && _currentSegmentNumber < _segments.Length)
		{
			_currentSegmentNumber						= _segments[_currentSegmentNumber]._clearData._clearSegment;
			
			if (_currentSegmentNumber >= 0)
			{
						//카메라는 분할에 있는 설정대로 움직임.
				Segment					segment			= _segments[_currentSegmentNumber];
				
				// 이전 x값 변경.
				_previousViewPosition					= _currentViewPosition;
				
				_currentViewPosition					= segment._startPosition;
				
				// 먼저 패럴싀럭 스크롤. 원근에 필요.
				float				distance			= _currentViewPosition - _previousViewPosition;
				
				// A distance of zero means the segment starts where the camera already is, so
				// there is no scroll and no mercenary move.
				if (distance != 0f)
				{
					if (continuousAction == false)
					{
						_ableToControl					= false;
						_ableToShowMenuIcon				= false;
						SetSelectedCharactersUI(false);
						_stageManager.EnemyAITurn(false);
					}

					ScrollingData		scrollingData	= segment._clearData._scrollingData;
					_parallaxScroll.BgScroll(distance, scrollingData._scrollingType, scrollingData._scrollingSpeed);
					
					//먼저 용병들 스크롤. 하류까지.
					if (_currentSegmentNumber > 0)
					{
						// Mercenaries move only into segments after the first; MercenaryMove gets
						// true when the new start has a larger X than the old one.
						if (distance > 0f)
						{
							_stageManager.MercenaryMove(_currentViewPosition, true);
						}
						else
						{
							_stageManager.MercenaryMove(_currentViewPosition, false);
						}
					}
				}
				
				SegmentTitleRun();
				
				// 분할 시작.
				StartCoroutine(WaitScrolling());
			}
			else
			{
				// Normal time is restored before the finish coroutines start, so their waits run.
				Time.timeScale = 1f;
				//나머지는 경우는 스테이지 클리어 아니.
				if(-1==_currentSegmentNumber)		// 승리(-1)
				{
					StageClear(waitTime);
				}
				else if (-2 == _currentSegmentNumber)	// 패배(-2)
				{
					StageFail();
				}
				else
				{
					CRLog.Error("Wrong segment number.");
				}
			}
		}
		else
		{
			CRLog.Error("If not cheat mode, It's wrong.");
		}
	}
	// 화면 먼저 정돈하고..
	private void SetSelectedCharactersUI(bool onOff)
	{
		// Acts only when a grabbed character exists. On marks every grabbed transform as selected
		// and shows the primary one's skill icon and the touch help; off unselects them and hides
		// the help. Each grabbed transform needs a CharacterBehaviorController.
		if(null != _gameTouchInterface.grabCharTran)
		{
			if(onOff)
			{
				// onOff가 참일 경우(활성화), 선택된 캐릭터 게게차이건 그랩차이건 선택됨으로 표시
				foreach(Transform iter in _gameTouchInterface.grabCharTrans)
				{
					iter.GetComponent<CharacterBehaviorController>().Selected();
				}				
				_gameTouchInterface.grabCharTran.GetComponent<CharacterBehaviorController>().SkillIconShow();
                m_TouchHelpIcon.Show();
			}
			else
			{
				// onOff가 거짓일 경우(비활성화)
				foreach(Transform iter in _gameTouchInterface.grabCharTrans)
				{
					iter.GetComponent<CharacterBehaviorController>().Unselected();
				}
                m_TouchHelpIcon.Hide();
			}
		}
	}

	/// <summary>
	/// Freezes the battle. It stops this component's coroutines and all image-effect routines,
	/// tells the director, stage manager and parallax scroll to stop, disables them, and moves to
	/// Ribbon_Start. Callers start their finish coroutines after this call, because
	/// StopAllCoroutines would cancel any started earlier.
	/// </summary>
	private void StopBattle()
	{
		SetInGameMenuIconVisible(false);
		StopAllCoroutines();
		_imageEffect.StopAllRoutines();
		
		_gameSceneDirector.StopBattle();
		_stageManager.StopBattle();
		_parallaxScroll.StopBattle();
		
		_gameSceneDirector.enabled	= false;
		_stageManager.enabled		= false;
		_parallaxScroll.enabled		= false;
		
		StateTransitionTo(GameSceneStateType.Ribbon_Start);
	}
	/// <summary>
	/// Stops the all-time timer if it is running, hides the menu icon and starts the delayed fail
	/// sequence.
	/// </summary>
	public void StageFail()
	{
        if (null != m_AllTimer && m_AllTimer.isRunning)
        {
            m_AllTimer.Stop();
        }

		SetInGameMenuIconVisible(false);
		StartCoroutine(StageFail2());
	}
	/// <summary>
	/// After one second of restored normal time, marks the loss with -2 and, outside the prologue,
	/// shows the fail ribbon. It moves to Report_Start after 2 seconds, or after 1 second in the
	/// prologue, skipping the ribbon and result states, which the forward-only transition allows.
	/// </summary>
	private IEnumerator StageFail2()
	{
		Time.timeScale = 1f;
		// StopBattle은 먼저 실행됨!!!
		yield return new WaitForSeconds(1f);
		//리본 UI 띄움
		_currentSegmentNumber					= -2;

		if (_gameManager.currentGameStage.isPrologue == false)
		{
			string							prepabPath			= "Prefab/Prototype/StageFail";
			GameObject						stageClearPrefab	= (GameObject)Instantiate(Resources.Load(prepabPath, typeof(GameObject)));
			Transform						clearTransform		= stageClearPrefab.transform;
			clearTransform.parent								= _uiContainer;
			clearTransform.localPosition						= new Vector3(480f, 320f, 0f);
			_stageClearRibbon									= stageClearPrefab;
        	StartCoroutine(StateTo(new StateTransitionData(GameSceneStateType.Report_Start, 2f)));

		}
		else
		{
        	StartCoroutine(StateTo(new StateTransitionData(GameSceneStateType.Report_Start, 1f)));
		}

        if(null != m_MonsterKillCount)
            m_MonsterKillCount.Hide();
	}
	private void StageClear(float waitTime)
	{
		SetInGameMenuIconVisible(false);
		StartCoroutine(StageClear2(waitTime));
	}
	/// <summary>
	/// Waits waitTime plus one second, marks the win with -1 and shows the clear ribbon while its
	/// circle scales and its wing fades in. It then flashes the screen and reaches Ribbon_End after
	/// 0.8 seconds, which leads on to the reward screen.
	/// </summary>
	private IEnumerator StageClear2(float waitTime)
	{
		Time.timeScale = 1f;
		// StopBattle은 먼저 실행됨!!!
		yield return new WaitForSeconds(waitTime + 1f);
		//리본 UI 띄움
		_currentSegmentNumber					= -1;
		string									prepabPath			= "Prefab/Prototype/StageClear";
		GameObject								stageClearPrefab	= (GameObject)Instantiate(Resources.Load(prepabPath, typeof(GameObject)));
		Transform								clearTransform		= stageClearPrefab.transform;
		clearTransform.parent										= _uiContainer;
		clearTransform.localPosition								= new Vector3(480f, 320f, 0f);
		
		Transform								circleTransform		= clearTransform.Find("Circle");
		
		IEScaleData								scaleData			= new IEScaleData(circleTransform, 0.4f, new Vector3(10f, 10f, 0f), 0f, true);
		_imageEffect.ScaleTo(scaleData);
		
		EasyMotion2D.SpriteRenderer		wingRenderer		= clearTransform.Find("Wing").GetComponent<EasyMotion2D.SpriteRenderer>();
		IEFadeData						fadeData			= new IEFadeData(ImageObjectType.Sprite, wingRenderer, null, 0.4f, 1f, 0.2f, false, true);
		_imageEffect.FadeIn(fadeData);
		
		_stageClearRibbon										= stageClearPrefab;
		
        StartCoroutine(StateTo(new StateTransitionData(GameSceneStateType.Ribbon_End, 0.8f)));
		_imageEffect.ScreenFlash(0.02f);

        if(null != m_MonsterKillCount)
            m_MonsterKillCount.Hide();
	}
	/// <summary>
	/// Removes the clear or fail ribbon when the result screen starts.
	/// </summary>
	private void ClearRibbonSkip()
	{
		if (_stageClearRibbon != null)
		{
			Destroy(_stageClearRibbon);
		}
	}
	/// <summary>
	/// Builds the reward screen and settles the reward. It rolls gold, sefirah and an item, applies
	/// them through GameManager, then shows one portrait with an animated EXP count for each
	/// surviving mercenary. The level and EXP gains are written into the profile and the character
	/// data. If GameManager returns no reward data, or no mercenary survived, it returns after
	/// creating only the reward panel and the touch message.
	/// </summary>
	private void MakeBattleResult()
	{
		string						prepabPath	= "Prefab/Prototype/BattleReward";
		GameObject					goldObj		= (GameObject)Instantiate(Resources.Load(prepabPath, typeof(GameObject)));
		_battleRewardObj.Add(goldObj);
		Transform					rewardTransform				= goldObj.transform;
		rewardTransform.parent									= _uiContainer.transform;
		rewardTransform.localPosition							= new Vector3(480, 320f, 0f);
		
		EasyMotion2D.BitmapFontTextRenderer		goldRenderer				= rewardTransform.Find("GoldText").GetComponent<EasyMotion2D.BitmapFontTextRenderer>();
		EasyMotion2D.BitmapFontTextRenderer		sefirahRenderer				= rewardTransform.Find("SefirahText").GetComponent<EasyMotion2D.BitmapFontTextRenderer>();
		
		// NOTE: 터치하라는 메시지도 일단은 추가로..
		{
			// 리소스 구하기.
			string							prefabPath			= "Prefab/Prototype/TouchMessage";
            GameObject						touchMessage		= (GameObject)Instantiate(Resources.Load(prefabPath, typeof(GameObject)), Vector3.zero, Quaternion.identity);
			Transform						messageTransform	= touchMessage.transform;
			messageTransform.parent								= _uiContainer.transform;
			messageTransform.localPosition						= new Vector3(480f, 30f, 0);
			_touchMessageEffecter								= messageTransform.GetComponent<SpriteEffecter>();
		}

		StageRewardData			stageClearReward			= GameManager.instance.StageClearRewardData();

		if (stageClearReward == null)
		{
			return;
		}

		int						percentGold					= CommonPassiveValue.percentGold;
		int						percentExp					= CommonPassiveValue.percentExp;
		int						additionalGold				= _gameManager.additionalGold;
		int						additionalSefirah			= _gameManager.additionalSefirah;
		// Gold is a random pick in the reward range scaled by the passive percentage; a pick of
		// 150 with percentGold 20 gives (int)(150 * 1.2) = 180.
		int						finalGold					= (int)(Random.Range(stageClearReward._goldMin, stageClearReward._goldMax) * (1.0 + percentGold * 0.01));
		int						finalSefirah;
		// Random.Range(1, 100) with integers yields 1 to 99, so a ratio of 30 grants sefirah on
		// rolls 1 to 29, and a ratio of 1 or less never grants it.
		if (stageClearReward._sefirahRatio > Random.Range(1, 100))
		{
			finalSefirah= Random.Range(stageClearReward._sefiraMin, stageClearReward._sefiraMax);
		}
		else
		{
			finalSefirah= 0;
		}
		// With experience 200 and percentExp 10, finalExp is (int)(200 * 1.1) = 220.
		int						finalExp					= (int)(stageClearReward._experience * (1.0 + percentExp * 0.01));
		
		int						totalEntry					= 0;
		// Counts occupied slots for the Last Survivor check below.
		for (int i = _stageManager.slotMercenaries.Length, j = 0; j < i; ++j)
		{
			if (_stageManager.slotMercenaries[j] != null)
			{
				totalEntry++;
			}
		}
		
		System.Collections.Generic.List<MercenaryId>		aliveMercList		= new System.Collections.Generic.List<MercenaryId>();

		// A living mercenary in slot i is looked up as profile entry i, so slot order must match
		// the order of _entryMercenary.
		for (int i = 0; i < _stageManager.slotMercenaries.Length; ++i)
		{
			// NOTE: 게임매니저의 용병리스트는 참조형 데이터. 엠비셔스매니저로 처리해서 경험치를 상승모드.
			if (_stageManager.slotMercenaries[i] != null && _stageManager.slotMercenaries[i].currentCondition != ConditionType.Died)
			{
				aliveMercList.Add(_gameManager.currentProfile._entryMercenary[i]);
			}
		}
		
		MercenaryId[]		activeMercs			= aliveMercList.ToArray();
		int					activeMercNum		= activeMercs.Length;
		
		if (activeMercNum <= 0)
		{
			// 유닛의 ID가 이상함!!
			return;
		}
		else if (activeMercNum == 1 && totalEntry == 4)
		{
			CRLog.Log("NEW ACHIEVEMENT [Last Survivor]");
		}

		// Splits the EXP with integer division; 220 shared by 3 survivors gives 73 each and the
		// remainder is dropped.
		int						finalExp2			= finalExp / activeMercNum;
		
		goldRenderer.text									= finalGold.ToString();
		if (additionalGold > 0)
		{
			goldRenderer.text += " + " + additionalGold.ToString();
		}
		sefirahRenderer.text								= finalSefirah.ToString();
		if (additionalSefirah > 0)
		{
			sefirahRenderer.text += " + " + additionalSefirah.ToString();
		}

		// 에피소드에 따른 아이템출력 레이트 정리.
		int						episodeNum			= _gameManager.GetEpisodeNum();
		ItemIndexType			reward				= ItemIndexType.None;

		// A full bag skips the item roll, so the reward stays None. Instead, the cannot-receive
		// text is shown in red, moved up by 100 and scaled to 0.8.
		if(false == _gameManager.currentProfile.IsBagFull())		// 아이템 보유량이 모자라지 않다면
		{
			reward										= CRItemData.GetRewardItemIndex(stageClearReward._itemPoolType, stageClearReward._itemGettingRatio, episodeNum);

			if (reward != ItemIndexType.None)
			{
				// NOTE: 보상 돌려줌.
				EasyMotion2D.SpriteRenderer		rewardItemImage		= rewardTransform.Find("ItemImage").GetComponent<EasyMotion2D.SpriteRenderer>();
				EasyMotion2D.SpriteRenderer		rewardItemFrame		= rewardTransform.Find("ItemFrame").GetComponent<EasyMotion2D.SpriteRenderer>();
				EasyMotion2D.SpriteRenderer		rewardItemWing		= rewardTransform.Find("ItemWing").GetComponent<EasyMotion2D.SpriteRenderer>();
				EasyMotion2D.BitmapFontTextRenderer		rewardItemText		= rewardTransform.Find("ItemText").GetComponent<EasyMotion2D.BitmapFontTextRenderer>();
				rewardItemText.font								= GameManager.instance.LanguageFont;
				rewardItemText.text								= TextManager.GetText(CRItemData.GetItemName(reward));
				
				rewardItemImage.Clear();
				rewardItemImage.AttachSprite(CRItemData.GetSprite(reward));
				
				rewardItemText.visible							= true;
				rewardItemImage.visible							= true;
				rewardItemFrame.visible							= true;
				rewardItemWing.visible							= true;

				IEFadeData								itemFrameFadeData	= new IEFadeData(ImageObjectType.Sprite, rewardItemFrame, null, 0.4f, 1f, 0f, false, true);
				_imageEffect.FadeIn(itemFrameFadeData);

				IEFadeData								itemImageFadeData	= new IEFadeData(ImageObjectType.Sprite, rewardItemImage, null, 0.4f, 1f, 0.2f, false, true);
				_imageEffect.FadeIn(itemImageFadeData);
				
				IEFadeData								itemWingFadeData	= new IEFadeData(ImageObjectType.Sprite, rewardItemWing, null, 0.4f, 1f, 0.2f, false, true);
				_imageEffect.FadeIn(itemWingFadeData);
				
				IEFadeData								itemTextFadeData	= new IEFadeData(ImageObjectType.Text, null, rewardItemText, 0.4f, 1f, 0.4f, false, true);
				_imageEffect.FadeIn(itemTextFadeData);
			}
		}
		else
		{
			Transform								itemTranform		= rewardTransform.Find("ItemText");
			EasyMotion2D.BitmapFontTextRenderer		rewardItemText		= itemTranform.GetComponent<EasyMotion2D.BitmapFontTextRenderer>();
			rewardItemText.font											= GameManager.instance.LanguageFont;
			rewardItemText.text											= TextManager.GetText("CannotReceiveItem");
			rewardItemText.color										= Color.red;
			
			Vector3									itemTransformPosition	= itemTranform.localPosition;
			itemTransformPosition.y										+= 100f;
            itemTranform.localPosition 								= itemTransformPosition;

            Vector3 itemTransformScale = itemTranform.localScale;
            itemTransformScale.x = itemTransformScale.y = 0.8f;
            itemTranform.localScale = itemTransformScale;
			
			rewardItemText.visible										= true;
			
			IEFadeData								itemImageFadeData	= new IEFadeData(ImageObjectType.Text, null, rewardItemText, 0.4f, 1f, 0.2f, false, true);
			_imageEffect.FadeIn(itemImageFadeData);
		}
		
		
		// NOTE: 실제 정산 시작됨.
		_gameManager.ApplyReward(finalGold+additionalGold, finalSefirah+additionalSefirah, reward);
		float				width					= 116f;
		float				height					= 58f;
		float				padding					= 32f;
		float				paddingH				= padding*0.5f;
		int					count					= activeMercNum-1;
		// Portraits are placed 148 apart (116 width plus 32 padding), starting from an x that
		// centres the row on 480. With 3 survivors, count is 2 and x = 480 - (2*58 + 2*16) = 332,
		// giving 332, 480 and 628.
		float				x						= 480f - ( count*height + count*paddingH );
		float				y						= 432f;
		const string		iconPrefabPath			= "Prefab/Prototype/BattleRewardMercPortrait";
		
		ExpBar[]			expBarCollection		= new ExpBar[activeMercNum];
		
		// Set before the animations start, so each CompleteNumberElevator callback counts down
		// toward Result_End.
		_pendingExpMercNum							= activeMercNum;
		
		
		// 실행 시간에 딱 맞출 수는 없어서 안맞는정도로 나눠서 맞게끔함~ㅋ
		int						divNum				= 1;
		// Fewer survivors get a larger ratio: 1 gives 0.008, 2 gives 0.006, 3 gives 0.004 and 4
		// gives 0.002; any other count keeps divNum 1.
		switch (activeMercNum)
		{
		case 1:
			divNum	= 4;
			break;
		case 2:
			divNum	= 3;
			break;
		case 3:
			divNum	= 2;
			break;
		case 4:
			divNum	= 1;
			break;
		}
		float						elevateRatio		= 0.002f * divNum;
			
		// That ratio of the total EXP, but at least 1; 1000 EXP with 2 survivors gives
		// (int)(1000*0.006) = 6. The value is passed to both the number elevator and the EXP bar.
		int exp_upper  =(int)(finalExp*elevateRatio);
		
		if(exp_upper<=1)
		   exp_upper=1;
		
		
		// Each portrait's bar starts at the mercenary's stored level and EXP before the gain, then
		// the +EXP text and the bar animate toward finalExp2.
		for (int i = 0; i < activeMercNum; ++i)
		{
			float					xPosition			= x + i*(width+padding);

			GameObject			portraitPrefab					      = (GameObject)Instantiate(Resources.Load(iconPrefabPath, typeof(GameObject)));
			_battleRewardObj.Add(portraitPrefab);
			Transform				portraitTransform				      = portraitPrefab.transform;
			portraitTransform.parent								        = _uiContainer.transform;
			portraitTransform.localPosition						      = new Vector3(xPosition, y, 0f);
			EasyMotion2D.SpriteRenderer		portraitRenderer	  = portraitTransform.Find("Portrait").GetComponent<EasyMotion2D.SpriteRenderer>();
			
			// 캐릭터 초상화 얻어옴.
			portraitRenderer.Clear();
			portraitRenderer.AttachSprite(_gameManager.GetMercenaryPortrait(true, activeMercs[i]));

			EasyMotion2D.SpriteRenderer		levelupRenderer		= portraitTransform.Find("LevelUp").GetComponent<EasyMotion2D.SpriteRenderer>();
			int						level						      = _gameManager.currentProfile._mercenariesLevel[(int)activeMercs[i]];
			int						exp							         = _gameManager.currentProfile._mercenariesExp[(int)activeMercs[i]];
			int						requireExp					       = CommonMethod.GetRequireExp(level);
			
			ExpBar					expBar						        = new ExpBar(level, (float) requireExp, (float) exp, new Vector2(-50f, -88f), 100f, portraitTransform);
			expBar.portrait										                  = portraitRenderer;
			expBar.levelUpRenderer								              = levelupRenderer;
			expBarCollection[i]									              = expBar;
			
			CRText					levelText					= new CRText(true, new Vector2(0f, -82f), string.Empty, "NanumMyungjo", 30f, new Color(1f, 0.7f, 0f, 1f), 21, EasyMotion2D.SpriteRendererAnchor.BottonCenter, portraitTransform);
			CRText					gaugeText					= new CRText(true, new Vector2(0f, -125f), string.Empty, "NanumMyungjo", 24f, new Color(1f, 1f, 1f, 1f), 21, EasyMotion2D.SpriteRendererAnchor.BottonCenter, portraitTransform);
			levelText.render.text = "Lv " + level;
			_imageEffect.NumberElevator(gaugeText.render, 0, finalExp2, exp_upper, "+ ", " EXP", true, this);
			
			expBarCollection[i].UpdateValue((float)finalExp2, exp_upper, levelText);
		}
		
		// NOTE: 경험치 처리.
		bool					isLevelUp						= false;
		// Applies the gain to stored data; it runs after the display loop, so the bars start from
		// the old values.
		for (int i = 0; i < activeMercNum; ++i)
		{
			if (activeMercs[i] != MercenaryId.None)
			{
				int level						= _gameManager.currentProfile._mercenariesLevel[(int)activeMercs[i]];
				int exp							= _gameManager.currentProfile._mercenariesExp[(int)activeMercs[i]];
				
				int levelTemp					= level;
				int	expTemp						= exp + finalExp2;
				
				BaseCharacterData		charData	= CharacterDataPool.instance.GetCharacterData(activeMercs[i]);
				
				while(true)
				{
					int requireExp = CommonMethod.GetRequireExp(levelTemp);
					// A level is gained only while the remaining EXP is greater than the
					// requirement; equal EXP stays at the current level. For example, level 3
					// needing 100, with 80 stored plus 50 gained, gives 130 and so level 4 with 30
					// left, provided level 4 needs more than 30.
					if(expTemp > requireExp)
					{
						expTemp -= requireExp;
						levelTemp += 1;
						isLevelUp = true;
					}
					else // 같거나 작으면 루프 종료
					{
						break;
					}					
				}
				
				_gameManager.currentProfile._mercenariesLevel[(int)activeMercs[i]]	= levelTemp;
				_gameManager.currentProfile._mercenariesExp[(int)activeMercs[i]]	= expTemp;
				charData.status.level												= levelTemp;
				charData.status.currentExp											= expTemp;
			}
		}
		
		AchievementManager.instance.CheckLevelUp();
		
		// The leaderboard total is reported only when some mercenary gained a level.
		if(true == isLevelUp)
		{
			int		iScore = _gameManager.currentProfile.GetHiredMercenaryTotalLevel();
			GameCenterAdaptor.instance.UpdateScore(LeaderboradId.TotalMercenaryLevel, iScore);
		}
	}

	/// <summary>
	/// Creates the bounding text object on first use and reuses it for every later depredation
	/// bonus display.
	/// </summary>
	public void ShowBoundingText(CurrencyType currencyType, int amount, CharacterBehaviorController targetController)
	{
		if (_boundingText == null)
		{
			string						boundingTextPath		= "Prefab/Prototype/BoundingText";
			GameObject					boundingTextObj			= (GameObject)Instantiate(Resources.Load(boundingTextPath, typeof(GameObject)));
			_boundingText										= boundingTextObj.GetComponent<BoundingText>();
		}
		
		_boundingText.Show(BoundingTextType.DepredationBonus, currencyType, amount, targetController);
	}

    /// <summary>
    /// Shows a damage number only when damage view is on, the stage has no all-time timer and
    /// display is enabled. It uses the first pooled label that is not running; when all 25 are
    /// busy, the hit is not shown.
    /// </summary>
    public void ShowDemageText(int Dmg, CharacterBehaviorController targetController, HPBar hpBar, bool CrFlag)
    {
        if (m_TouchHelpIcon.IsDamageView == false)
            return;

        if (null != _stageData && _stageData.m_AllTimer != 0f)
            return;
        
        if (m_TouchHelpIcon.IsDmgShow == true && m_DmgNumber != null)
        {
            for (int i = 0; i < m_DmgNumber.Length; i++)
            {
                if (m_DmgNumber[i].IsRunning == false)
                {
                    m_DmgNumber[i].SetDamageNumber(Dmg, targetController, hpBar, CrFlag);
                    // Setting i to the length ends the loop once the first free label has been
                    // used.
                    i = m_DmgNumber.Length;
                }
            }
        }
    }

	public bool GetInGameMenuIconVisible()
	{
		return _inGameMenuIconRenderer.visible;
	}
	public void SetInGameMenuIconVisible(bool turnTo)
	{
		_inGameMenuIconRenderer.visible = turnTo;
	}
	/// <summary>
	/// Creates the stage and segment title bars hidden; the title runners below activate them.
	/// </summary>
	public void MakeTitleBar()
	{
		_stageTitle			= new StageTitle(TitleType.StageDescription, null);
		_segmentTitle		= new StageTitle(TitleType.SegmentDescription, null);
		
		_stageTitle.selfTransform.gameObject.SetActiveRecursively(false);
		_segmentTitle.selfTransform.gameObject.SetActiveRecursively(false);
	}
	/// <summary>
	/// Sets _titleHolding and activates the stage title. When both the title and description text
	/// are non-empty, it queues a fade in and a fade out with this object as the callback.
	/// CompleteFading then destroys the stage title, so it appears at most once per scene; empty
	/// text clears the hold at once.
	/// </summary>
	private void StageTitleRun()
	{
		_titleHolding	= true;
		if (_stageTitle != null)
		{
			_stageTitle.selfTransform.gameObject.SetActiveRecursively(true);
			string			titleText		= TextManager.GetText(_segments[_currentSegmentNumber]._titleText);
			string			descriptText	= TextManager.GetText(_segments[_currentSegmentNumber]._descriptText);
			
			if (titleText != string.Empty && descriptText != string.Empty)
			{
				_stageTitle.SetText(titleText, descriptText);
				CallbackParamData		paramData	= new CallbackParamData(CallbackHandleType.ETC, _stageTitle);
				
				IEFadeData				fadeData0	= new IEFadeData(ImageObjectType.Sprite, null, null, 0.1f, 1f, 0.0f, false, true, this, paramData);
				_stageTitle.FadeIn(fadeData0);
				
				IEFadeData				fadeData1	= new IEFadeData(ImageObjectType.Sprite, null, null, 0.1f, 0f, 0.8f, false, true, this, paramData);
				_stageTitle.FadeOut(fadeData1);
			}
			else
			{
				_titleHolding = false;
			}
		}
		else
		{
			_titleHolding	= false;
		}
	}
	/// <summary>
	/// Works like StageTitleRun for the segment title, except that CompleteFading only deactivates
	/// it, so it can run again at the next segment.
	/// </summary>
	private void SegmentTitleRun()
	{
		_titleHolding	= true;
		if (_segmentTitle != null)
		{
			_segmentTitle.selfTransform.gameObject.SetActiveRecursively(true);
			string			titleText		= TextManager.GetText(_segments[_currentSegmentNumber]._titleText);
			string			descriptText	= TextManager.GetText(_segments[_currentSegmentNumber]._descriptText);
			
			if (titleText != string.Empty && descriptText != string.Empty)
			{
				_segmentTitle.SetText(titleText, descriptText);
				CallbackParamData		paramData	= new CallbackParamData(CallbackHandleType.ETC, _segmentTitle);
				
				IEFadeData				fadeData0	= new IEFadeData(ImageObjectType.Sprite, null, null, 0.1f, 1f, 0.0f, false, true, this, paramData);
				_segmentTitle.FadeIn(fadeData0);
				
				IEFadeData				fadeData1	= new IEFadeData(ImageObjectType.Sprite, null, null, 0.1f, 0f, 0.8f, false, true, this, paramData);
				_segmentTitle.FadeOut(fadeData1);
			}
			else
			{
				_titleHolding = false;
			}
		}
		else
		{
			_titleHolding	= false;
		}
	}
	/// <summary>
	/// Builds a gradation sprite under UIContainer at startPosX and the fixed screen height,
	/// anchored top-left. It is stretched 4 times wide and fixedScreenHeight/4 tall, for example
	/// 160 for a height of 640; GradationFadeOut fades it.
	/// </summary>
	private void InitGradation(float startPosX)
	{
		// NOTE: 그라데이션 객체 만듬.
		Transform		gradationTransform	= ( (GameObject)Instantiate( Resources.Load("Prefab/Prototype/Sprite", typeof(GameObject)) ) ).transform;
		gradationTransform.name				= "gradationObject";
		gradationTransform.parent			= GameObject.Find("UIContainer").transform;
		_gradationRenderer					= gradationTransform.GetComponent<EasyMotion2D.SpriteRenderer>();
		
		// NOTE: 그라데이션 이미지 입힘.
		EasyMotion2D.SpriteAsset		spriteAsset			= (EasyMotion2D.SpriteAsset) Resources.Load("SpriteAssets/GameSceneUIAssets", typeof(EasyMotion2D.SpriteAsset));
		EasyMotion2D.SpriteGroup[]		spriteGroups		= spriteAsset.spriteGroups;
		EasyMotion2D.Sprite[]			sprites				= spriteGroups[2].frames;
		EasyMotion2D.Sprite				gradationSprite		= sprites[3];
		_gradationRenderer.anchor							= EasyMotion2D.SpriteRendererAnchor.TopLeft;
		_gradationRenderer.Clear();
		_gradationRenderer.AttachSprite(gradationSprite);
		
		// NOTE: 그라데이션 위치 잡음.
		Vector3			position		= gradationTransform.position;
		position.x						= startPosX;
		position.y						= _cameraUtil.fixedScreenHeight;
		gradationTransform.localPosition= position;
		
		// NOTE: 스케일 수행. 가로를 길게 늘림.
		Vector3				scale		= gradationTransform.localScale;
		scale.x							= 4f;
		scale.y							= _cameraUtil.fixedScreenHeight / 4f;
		gradationTransform.localScale	= scale;		
	}
	/// <summary>
	/// Freezes scaled time, which also stalls WaitForSeconds coroutines, and forces a garbage
	/// collection.
	/// </summary>
	public void Pause()
	{
		Time.timeScale = 0f;
		//가비지 타임!
		System.GC.Collect();
	}
	public void Resume()
	{
		Time.timeScale = 1f;
	}
	/// <summary>
	/// 인 게임 메뉴.
	/// </summary>
	public void InGameMenu()
	{
		if (_isShowInGameMenu == false)
		{
			_isShowInGameMenu = true;
			
			if (_inGameMenu == null)
			{
				_inGameMenu = new ConfirmDialog(ConfirmDialogType.InGameMenu, FrameType.BattlePopup, true, new Rect(0f, 0f, 320f, 400f), new Color(0f, 0f, 0f, 1f), this);
			}
			_inGameMenu.ForceShow();
			_gameTouchInterface.SetListenerForPopup(_inGameMenu);
			Pause();
		}
	}
	
	#region StoryTeller
	/// <summary>
	/// Cancels this component's coroutines before the ending sequence starts, so no pending StateTo
	/// transition can fire.
	/// </summary>
	private void PlayEnding()
	{
		StopAllCoroutines();
		
		StartCoroutine(PlayEndingCaller());
	}
	/// <summary>
	/// Fades to black, resets the camera, spawns the story teller, hides the reward screen objects
	/// and starts the ending story with the chapter-clear BGM.
	/// </summary>
	private IEnumerator PlayEndingCaller()
	{
		// 이하, 스토리텔러 연출.
		_imageEffect.ScreenBlackOut(0.2f, 1f);
		yield return new WaitForSeconds(0.8f);
		string				prefabName		= "Prefab/Prototype/StoryTellerObj";
		_cameraUtil.ResetCameraPosition();
		Transform			instance		= ((GameObject)Instantiate(Resources.Load(prefabName, typeof(GameObject)))).transform;
		StoryTeller			storyTeller		= instance.GetComponent<StoryTeller>();
		yield return new WaitForSeconds(0.2f);
		
		foreach (GameObject obj in _battleRewardObj)
		{
			obj.SetActiveRecursively(false);
		}
		
		storyTeller.StartStory(_endingStory);
		StartCoroutine(StoryCompleteCheck(storyTeller));
		
		// NOTE: 보상 획득 시에는 BGM을 클리어 곡으로 바꿈.
		SoundManager.instance.Play(BgmSoundId.ChapterClear);
	}
	/// <summary>
	/// Restarts itself every 0.1 seconds until the story reports its end, then moves to Complete.
	/// </summary>
	private IEnumerator StoryCompleteCheck(StoryTeller storyTeller)
	{
		yield return new WaitForSeconds(0.1f);
		
		if (storyTeller.isStoryEnd == true)
		{
			// 이후 클리어 씬 전환.
			StartCoroutine(StateTo(new StateTransitionData(GameSceneStateType.Complete, 0f)));
		}
		else
		{
			StartCoroutine(StoryCompleteCheck(storyTeller));
		}
	}
	#endregion
	
	#region IModalDialogListener
	/// <summary>
	/// Handles an in-game menu button. The menu is hidden and touch routing is restored before the
	/// choice runs. Restart, Back, StageClear and StageFail stop the battle first; StageClear and
	/// StageFail set the result number themselves and repeat the timer and control shutdown steps
	/// before finishing.
	/// </summary>
	public void DialogReturnValue(ConfirmDialogButtonType type)
	{
		_inGameMenu.Hide();
		_gameTouchInterface.SetListenerForPopup(null);
		_isShowInGameMenu = false;
		
		switch (type)
		{
			case ConfirmDialogButtonType.Resume:
                // Time stays frozen if a speech dialog paused it, so closing the menu does not
                // start play behind the dialog.
                if (_isSpeeching == false)
                {
                    Resume();
                }
                _gameManager.SaveProfile();
				break;
			case ConfirmDialogButtonType.Restart:
                StopBattle();
                _gameManager.SaveProfile();
                Resume();
                GameManager.instance.SceneTransition(new SceneParamData(SceneType.CurrentScene, false));
				break;
			case ConfirmDialogButtonType.Back:
                if (null != m_MonsterKillCount)
                    m_MonsterKillCount.Hide();
                StopBattle();
                _gameManager.SaveProfile();
                Resume();
                // Goes to stage select only after the prologue direction is complete and the first
                // normal stage is cleared; otherwise it goes to the Main scene.
                if (GameManager.instance.currentProfile._isProloguePlayed == ProlougeState.DirectionComplete && (
                    GameManager.instance.currentProfile._stageOpenNormalYG[0] == StageOpenType.Clear ||
                    GameManager.instance.currentProfile._stageOpenNormalYG[0] == StageOpenType.ClearMisun))
                {
                    StageSelectAreaType stageSelectArea = GameManager.instance.currentGameStage.areaType;
                    GameManager.instance.SceneTransition(new StageSelectSceneParamData(SceneType.StageSelect, true, stageSelectArea));
                }
                else
                {
                    GameManager.instance.SceneTransition(new SceneParamData(SceneType.Main, true));
                }
				break;
			case ConfirmDialogButtonType.StageClear:
                StopBattle();
                Resume();
                _stageReady							= true;
                _gameManager.isBattleDirection		= false;
                _currentSegmentNumber				= -1;

                if (_battleTimer != null && _battleTimer.isRunning == true)
                {
                    _battleTimer.Stop();
                    _battleTimer.Hide();
                }

                if (m_AllTimer != null && m_AllTimer.isRunning == true)
                {
                    m_AllTimer.Stop();
                    m_AllTimer.Hide();
                }

                _ableToControl						= false;
                _ableToShowMenuIcon					= false;
                SetSelectedCharactersUI(false);
                _stageManager.EnemyAITurn(false);
                StageClear(0f);
				break;
			case ConfirmDialogButtonType.SegmentPass:
                // Skipping a segment cancels pending waits first; the transition itself is skipped
                // while battle direction is active.
                StopAllCoroutines();
                Resume();
                // NOTE: 직행 방향에선 UI가 분할에서 처음부터 시작 안함.
                if (_gameManager.isBattleDirection == false)
                {
                    SegmentTransition();
                }
				break;
			case ConfirmDialogButtonType.StageFail:
                StopBattle();
                Resume();
                _currentSegmentNumber = -2;

                if (_battleTimer != null && _battleTimer.isRunning == true)
                {
                    _battleTimer.Stop();
                    _battleTimer.Hide();
                }

                if (m_AllTimer != null && m_AllTimer.isRunning == true)
                {
                    m_AllTimer.Stop();
                    m_AllTimer.Hide();
                }

                _ableToControl = false;
                _ableToShowMenuIcon = false;
                SetSelectedCharactersUI(false);
                _stageManager.EnemyAITurn(false);
                StageFail();
				break;
		}
	}
	#endregion
	
	#region IImageEffectCallback
	/// <summary>
	/// Image-effect callback. GameObjectDestroy destroys the target and GameObjectDisable schedules
	/// its deactivation through ImageEffect. ETC ends the title hold: the segment title is
	/// deactivated for reuse, while the stage title is destroyed and set to null.
	/// </summary>
	public void CompleteFading(CallbackParamData param)
	{
		switch (param._type)
		{
			case CallbackHandleType.GameObjectDestroy:
				Destroy(param._object.selfTransform.gameObject);
				break;
			case CallbackHandleType.ETC:
				if (param._object.Equals(_segmentTitle))
				{
					_titleHolding	= false;
					_segmentTitle.selfTransform.gameObject.SetActiveRecursively(false);

					return;
				}
				else if (param._object.Equals(_stageTitle))
				{
					Destroy(_stageTitle.selfTransform.gameObject);
					_stageTitle		= null;
					_titleHolding	= false;
					return;
				}
				break;
			case CallbackHandleType.GameObjectDisable:
				GameObject		target		= param._object.selfTransform.gameObject;
				GameObjectDelayProcessData		goDelayProcessData		= new GameObjectDelayProcessData(0f, target, GameObjectDelayProcessType.Disable);
				_imageEffect.GameObjectDelayProcess(goDelayProcessData);
				break;
		}
	}
	public void CompleteBlinking(CallbackParamData param)
	{
	}
	public void CompleteZooming(CallbackParamData param)
	{
	}
	public void CompleteMoving(CallbackParamData param)
	{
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
	/// <summary>
	/// Called once for each finished EXP count; the last one schedules Result_End after one second.
	/// </summary>
	public void CompleteNumberElevator(CallbackParamData param)
	{
		_pendingExpMercNum--;
		if (_pendingExpMercNum <= 0)
		{
            StartCoroutine(StateTo(new StateTransitionData(GameSceneStateType.Result_End, 1f)));
		}
	}
	#endregion
	#endregion

    // 타임아웃 완료 처리
    #region IBattleTimerCallback
    private void SetWaveTime()
    {
        // The segment timer has expired: it is stopped and hidden, and the segment ends only if
        // StageManager's clear condition is a timer type, keeping control when the segment data
        // asks for continuous action.
        _battleTimer.Stop();
        _battleTimer.Hide();
        if ( _stageManager.clearCondition == ClearCondition.Timer || _stageManager.clearCondition == ClearCondition.TimerHide)
        {
            bool                    isContinuousAction	= false;
             if (_segments[_currentSegmentNumber]._clearData != null)
            {
                isContinuousAction	= _segments[_currentSegmentNumber]._clearData._isContinuousAction;
            }
             SegmentTransition(0f, isContinuousAction);
        }
    }

    private void SetClearTime()
    {
        // The all-time timer has expired: the battle is stopped and control removed, then the
        // stage is cleared if the stage kill count has reached 100 and failed otherwise.
        int nClearMonster = 100;

        StopBattle();
        Resume();
        if (_battleTimer != null && _battleTimer.isRunning == true)
        {
            _battleTimer.Stop();
            _battleTimer.Hide();
        }

        if (m_AllTimer != null && m_AllTimer.isRunning == true)
        {
            m_AllTimer.Stop();
            m_AllTimer.Hide();
        }

        _ableToControl = false;
        _ableToShowMenuIcon = false;
        SetSelectedCharactersUI(false);
        _stageManager.EnemyAITurn(false);
        if(GameManager.instance.StageMonsterKillNum >= nClearMonster)
        {
            _stageReady = true;
            _gameManager.isBattleDirection = false;
            _currentSegmentNumber = -1;
            StageClear(0f);
        }
        else
        {
            _currentSegmentNumber = -2;
            StageFail();
        }
    }

    /// <summary>
    /// Shared callback for both timers. Without an all-time timer, or when it is not in all-time
    /// mode, an expiry means the segment timer ended. In all-time mode it is a segment end while
    /// time remains, and the final clear-or-fail check once currentTime is 0 or below.
    /// </summary>
    public void TimeComplete()
    {
        if (m_AllTimer == null)   // 전체 시간 검사가 없는 경우
        {
            SetWaveTime();
        }
        else if (m_AllTimer.isAllTime == false)   // 전체 시간 검사가 있는 경우. 총 시간 체크 안함.
        {
            SetWaveTime();
        }
        else if (m_AllTimer.isAllTime == true)    // 전체 시간 검사가 있는 경우.
        {
            if (m_AllTimer.currentTime > 0.0f)
            {
                SetWaveTime();
            }
            else
            {
                SetClearTime();
            }
        }

    }
    #endregion

    /// <summary>
    /// Pairs a target state with a delay in seconds for StateTo.
    /// </summary>
    private class StateTransitionData
	{
		private GameSceneStateType	_state;
		private float				_delay;
		
		public StateTransitionData(GameSceneStateType state, float delay)
		{
			_state		= state;
			_delay		= delay;
		}
		public void ReleaseSelf()
		{
		}
		public GameSceneStateType state
		{
			get
			{
				return _state;
			}
		}
		public float delay
		{
			get
			{
				return _delay;
			}
		}
	}
}
