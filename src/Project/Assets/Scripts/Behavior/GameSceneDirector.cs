/*
 * Runs a stage's opening direction. It loads the stage data prefab chosen from the current game
 * stage and hands a copy to the camera's stage, character, touch and scroll components. If the
 * data asks for a direction, it plays the scenes, cuts and shots, then hands the stage to battle
 * through GetOutFromDirection. Scenes, cuts and shots are walked by a chain of coroutines that
 * each start the next one, using three index fields that start at -1 as cursors. A shot is started
 * by one of the control methods and ends when a completer coroutine, often started from a behavior
 * or image effect callback, clears _shortPending and decrements _spawnShortCounter. Start must
 * load the data before the first Update, because Init reads it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Implements the behavior module and image effect listener interfaces so that completion callbacks
/// from characters and screen effects can end the shot that started them.
/// </summary>
public class GameSceneDirector : MonoBehaviour, IBehaviorModuleListener, IImageEffectCallback {
    private GameSceneManager _gameSceneManager;
    private ParallaxScroll _parallaxScroll;
    private GameTouchInterface _gameTouchInterface;
    private CharacterManager _characterManager;
    /// <summary>
    /// Copy of the loaded stage data, set once in InitMapData and read by every later step.
    /// </summary>
    private StageDataCopy _stageData;
    private StageManager _stageManager;
    private GameManager _gameManager;

    /// <summary>
    /// These are aliases into _stageData's direction data, taken at the end of InitMapData.
    /// </summary>
    private DRDirectData _directionData;
    private DRCharcterData[] _directCharacterData;
    private List<DRScene> _scenesData;
    /// <summary>
    /// Scene and cut being played; each is replaced as its cursor advances.
    /// </summary>
    private DRScene _scene;
    private DRCut _cut;
    private DRShot _short;
    /// <summary>
    /// All three cursors start at -1 in Awake and are incremented before use, so the first scene,
    /// cut and shot are index 0; the shot cursor is reset to -1 at every new cut.
    /// </summary>
    private int _currentSceneIndex; // 씬 위치
    private int _currentCutIndex; // 컷 위치
    private int _currentShortIndex; // 샷 위치
    /// <summary>
    /// True while a shot is running; the generator, processor and checker coroutines poll it every
    /// 0.1 seconds and do not advance until a completer clears it.
    /// </summary>
    private bool _shortPending;
    private int _spawnShortCounter; // 동시에 발동되는 연출 Plan의 카운터 (최대값: DRCut-ShortFlowType의 SpawnToIndex)
	
    private SpeechDialog _speechDialog;
    private SpeechData[] _speechData;
    /// <summary>
    /// _isSpeeching gates StepUpDialog, and the page counters track which entry of _speechData is
    /// shown.
    /// </summary>
    private bool _isSpeeching = false;
    private int _currentDialogPage = 0;
    private int _totalDialogPage = 0;
	
    /// <summary>
    /// Makes Update run Init only once, on the first frame.
    /// </summary>
    private bool _once = false;


    /// <summary>
    /// Unity calls this when the object is destroyed, so the owned data is released even without an
    /// explicit ReleaseSelf call.
    /// </summary>
    void OnDestroy() {
        ReleaseSelf();
    } 
	
	/// <summary>
	/// Calls ReleaseSelf on each owned object and array element it still holds, then drops the
	/// reference; null entries are skipped, so a second call finds nothing left to release. Camera
	/// components are only dropped, except the scene and stage managers, which are released too.
	/// </summary>
	public void ReleaseSelf()
	{
		if (_gameSceneManager != null) {
			_gameSceneManager.ReleaseSelf();
			_gameSceneManager = null;	
		}
		_gameSceneManager = null;
		_parallaxScroll = null;
		_gameTouchInterface = null;
		_characterManager = null;
		_stageData = null;
		
		if (_stageManager != null) {
			_stageManager.ReleaseSelf();
			_stageManager = null;
		}
		_gameManager = null;
		
		if (_directionData != null) {
			_directionData.ReleaseSelf();
			_directionData = null;	
		}
		
		// Each element is released and nulled before the array itself is dropped.
		if (_directCharacterData != null) {
			for (int i = 0, max = _directCharacterData.Length; i < max; i++) {
				if (_directCharacterData[i] != null) {
					_directCharacterData[i].ReleaseSelf();
					_directCharacterData[i] = null;					
				}
			}
			_directCharacterData = null;
		}
		
		if (_scenesData != null) {
			for (int i = 0, max = _scenesData.Count; i < max; i++) {
				if (_scenesData[i] != null) {
					_scenesData[i].ReleaseSelf();
					_scenesData[i] = null;					
				}
			}
			_scenesData = null;
		}
		
		if (_scene != null) {
			_scene.ReleaseSelf();
			_scene = null;
		}
		
		if (_cut != null) {
			_cut.ReleaseSelf();
			_cut = null;
		}
		
		if (_short != null) {
			_short.ReleaseSelf();
			_short = null;
		}
	
		if (_speechDialog != null) {
			_speechDialog.ReleaseSelf();
			_speechDialog = null;
		}
			
		if (_speechData != null) {
			for (int i = 0, max = _speechData.Length; i < max; i++) {
				if (_speechData[i] != null) {
					_speechData[i].ReleaseSelf();
					_speechData[i] = null;
				}
			}
			_speechData = null;
		}
	}
	
	/// <summary>
	/// Read-only access to the loaded stage copy; it is null until Start has run InitMapData.
	/// </summary>
	public StageDataCopy stageData {
		get { return _stageData; }
	}
	
	/// <summary>
	/// Fetches the components from the main camera, so they must be attached to it before this
	/// object wakes.
	/// </summary>
	void Awake()
	{
		GameManager.instance.DidFinishedSceneTransition();

        Camera mainCamera = Camera.main;
		_gameManager = GameManager.instance;
		_parallaxScroll = mainCamera.GetComponent<ParallaxScroll>();
		_gameSceneManager = mainCamera.GetComponent<GameSceneManager>();
		_gameTouchInterface = mainCamera.GetComponent<GameTouchInterface>();
		_characterManager = mainCamera.GetComponent<CharacterManager>();
		_stageManager = mainCamera.GetComponent<StageManager>();
		
		// -1 lets the first increment in each generator land on index 0.
		_currentSceneIndex = _currentCutIndex = _currentShortIndex = -1;
		_shortPending = false;
	}
	
	void Start()
	{
		// Loads the stage data before any Update, so Init on the first frame can read it.
		InitMapData();
		ProjectileManager.CreateSingleInstance();
	}
	
	void Update()
	{
		// Init runs on the first Update instead of in Start, after Start has loaded the stage
		// data; touch input is enabled only after Init.
		if(!_once) {
			_once = true;		
			Init();
			GameManager.instance.ReadyToReceiveTouch();			
		}
	}
	
	/// <summary>
	/// Builds a Resources path from the current game stage, instantiates that prefab, copies its
	/// StageData and destroys the instance, then shares the copy with the camera components.
	/// Example: area GDArea, main 3, sub 2, not Infinite and not replay gives
	/// GameData/MapData/1_GD/03_2_DR; with Infinite it becomes 1_GD/Arena/03_2_DR, and a replay
	/// ends in _RE instead.
	/// </summary>
	private void InitMapData()
	{
		string mapDataName = "GameData/MapData/";
		
		//=====Load & relaease ================================================
		if (_gameManager.currentGameStage == null) {
			// With no current stage, the data is picked by the name of the loaded level under
			// TestSceneData, with no _DR or _RE suffix.
			mapDataName += "TestSceneData/" + Application.loadedLevelName;
			GameObject obj = (GameObject)GameObject.Instantiate(Resources.Load(mapDataName, typeof(GameObject)));
			StageData data = obj.GetComponent<StageData>();
			_stageData = new StageDataCopy(data);
			GameObject.Destroy(obj);			
		}
		else {
			// Prologue stages hide the in-game menu icon; PrologueStoryCompleter shows it again.
			if (_gameManager.currentGameStage.isPrologue) {
				_gameSceneManager.SetInGameMenuIconVisible(false);
			}
			
			string areaName = string.Empty;
			switch (_gameManager.currentGameStage.areaType) {
				case StageSelectAreaType.YGArea:
					areaName = "0_YG";
					break;
				case StageSelectAreaType.GDArea:
					areaName = "1_GD";
					break;
				case StageSelectAreaType.NFArea:
					areaName = "2_NF";
					break;
			}
			
			// A prologue path skips the area and numbers, giving GameData/MapData/Prologue_DR or
			// Prologue_RE.
			if (_gameManager.currentGameStage.isPrologue) {
				mapDataName += "Prologue";
			}
			else {
				switch (_gameManager.currentGameStage.stageType) {
					case StageType.Infinite:
						areaName += "/Arena";
						break;
				}
				// mainNum is padded to two digits, so 3 becomes 03; subNum is not padded.
				string mainNum = _gameManager.currentGameStage.mainNum.ToString("00");
				string subNum = _gameManager.currentGameStage.subNum.ToString();
				mapDataName += areaName + "/" + mainNum + "_" + subNum;
			}
			
			if (!_gameManager.currentGameStage.replay) {
				mapDataName += "_DR";
				GameObject obj = (GameObject)GameObject.Instantiate(Resources.Load(mapDataName, typeof(GameObject)));
				StageData data = obj.GetComponent<StageData>();
				_stageData = new StageDataCopy(data);
				GameObject.Destroy(obj);	
			}
			else {
				mapDataName += "_RE";
				// Only the replay of GD area stage 5 turns off the bg_ob child of 1_BattleField
				// before loading.
				if (_gameManager.currentGameStage.areaType == StageSelectAreaType.GDArea
					&& _gameManager.currentGameStage.mainNum == 5) {
					GameObject.Find("1_BattleField").transform.Find("bg_ob").gameObject.SetActiveRecursively(false);
				}
				GameObject obj = (GameObject)GameObject.Instantiate(Resources.Load(mapDataName, typeof(GameObject)));
				StageData data = obj.GetComponent<StageData>();
				_stageData = new StageDataCopy(data);
				GameObject.Destroy(obj);
			}
		}
		CRLog.Log("mapDataName: " + mapDataName);

		// Every component receives the same copy, so they share one stage state.
		_stageManager.SetStageData(_stageData);
		_characterManager.SetStageData(_stageData);
		_gameTouchInterface.SetStageData(_stageData);
		_parallaxScroll.SetStageData(_stageData);
		//====================================================================

		// 연출 데이터 포인터 확보
		_directionData = _stageData._directionData;
		// The character and scene lists are aliases of the stage copy's direction data;
		// ReleaseSelf releases them through these fields.
		_directCharacterData = _directionData._characters;
		_scenesData = _directionData._scenes;
		
		// Mercenaries are loaded for every stage, with or without a direction.
		_characterManager.LoadMercenaries();
	}
	
	/// <summary>
	/// Scrolls the camera to the stage's start position, then either starts the direction or hands
	/// straight over to battle. Finally it plays the direction BGM and calls BlackOut as the data
	/// asks.
	/// </summary>
	private void Init()
	{
		float currentPosition = CameraUtil.instance.CurrentPositionX();
		float destPosition = _stageData._cameraStartPosition;
		// The scroll takes a relative offset: a camera at 100 and a start position of 300 give a
		// scroll of 200, issued with speed 0.
		float xPos = destPosition - currentPosition;
		// Only logs if a scroll is still running; the new scroll is issued anyway.
		if (_parallaxScroll.isRunning) {
			CRLog.Error("camera control module under using.");
		}
		_parallaxScroll.BgScroll(xPos, ScrollingType.Sinerp, 0.0f);
		_gameSceneManager.endingStory = _stageData._endingData._type;
				
		if (_directionData._direction) {
			_gameManager.isBattleDirection = true;
			InitDirection();
		}
		else {
			// Without a direction, the same hand-over as after the last scene runs here:
			// supporting actors leave, the speech dialog (possibly null) is passed on, and battle
			// begins.
			SupportingActorLeave(false);
			_gameSceneManager.speechDialog = _speechDialog;
			_gameSceneManager.GetOutFromDirection(_stageData);
			_gameManager.isBattleDirection = false;
		}
		
		if (_directionData != null) {
			if (_directionData._direction) {
				if (_stageData != null && _directionData._bgm != null) {
					_directionData._bgm.type = SoundType.BGM;
					SoundManager.instance.Play(_directionData._bgm);
				}
				// BlackOut is skipped only when a direction sets _remainScreenBlack; every other
				// path calls it.
				if (!_directionData._remainScreenBlack) {
					_gameSceneManager.BlackOut();
				}
			}
			else {
				_gameSceneManager.BlackOut();
			}
		}
		else {
			_gameSceneManager.BlackOut();			
		}
	}
	
	/// <summary>
	/// Loads the direction characters when the data lists any, then starts the first scene; with no
	/// scenes it goes to battle at once.
	/// </summary>
	private void InitDirection()
	{
		CRLog.Log("InitDirection");
		// 연출에서 사용할 캐릭터라면
		if (_directionData._characters.Length > 0) {
			PrepareCharacters();				
		}	
        // 씬 디렉팅을 시작해라
        if (_scenesData.Count > 0) {
            SceneGenerator();
        }
        else {
		    SupportingActorLeave(false);
		    _gameSceneManager.speechDialog = _speechDialog;
		    _gameSceneManager.GetOutFromDirection(_stageData);
		    _gameManager.isBattleDirection = false;
        }
	}
	
	// 대사에 등장하는 캐릭터 준비하기
	private void PrepareCharacters()
	{
		CRLog.Log("PrepareCharacters");
		// Sets the flag that SupportingActorLeave checks first, so its list rebuilding only
		// happens for stages that loaded direction characters.
		_stageManager.enemyAlreadyMake = true;
		_characterManager.LoadDirectionCharacters();
		_characterManager.LoadSegmentEnemies();
	}
	
	// Scene 실행기 (각 Scene에 대한 데이터는 모두 생성되어 있음)
	private void SceneGenerator()
	{
		CRLog.Log("SceneGenerator");
		// Advances the scene cursor; once it passes the last scene, the direction ends and the
		// stage switches to battle.
		_currentSceneIndex++;
		
		if (_scenesData.Count > _currentSceneIndex) {
			_scene = _scenesData[_currentSceneIndex];
			// Scene data are already built, so a scene only groups cuts, which CutGenerator plays.
			StartCoroutine(CutGenerator());
		}
		else {
			SupportingActorLeave(false);
			_gameSceneManager.speechDialog = _speechDialog;
			_gameSceneManager.GetOutFromDirection(_stageData);
			_gameManager.isBattleDirection = false;
		}
	}
	
	/// <summary>
	/// Stops every coroutine on this object, which ends the direction's polling chain wherever it
	/// is.
	/// </summary>
	public void StopBattle()
	{
		StopAllCoroutines();
	}
	
	// 우군, 중립편, 중립악 캐릭터들의 퇴장 처리
	private void SupportingActorLeave(bool forceLeave)
	{
		// StageManager에서 Enemy의 생성을 명령하지 않았다면 종료.
		if (_stageManager.enemyAlreadyMake == false) {
			return;
		}

		// The three side lists are rebuilt from scratch from the direction characters that stay.
		_stageManager.enemies.Clear();
		_stageManager.neutralGoods.Clear();
		_stageManager.neutralEvils.Clear();		
		
		// _directCharacterData and _stageManager.directionCharacters are walked with the same
		// index, so entry i of each must describe the same character, and the second list must be
		// at least as long.
		for (int i = 0, max = _directCharacterData.Length; i < max; i++) {
			// 우군, 중립편, 중립악 캐릭터들
			DRCharacterPostBehaviorType charPostBehaviorType = _directCharacterData[i]._linkToSegment;
			// 연출 캐릭터와 연결되어 있다면...
			if (charPostBehaviorType != DRCharacterPostBehaviorType.Keep) {
				// forceLeave overrides the data's exit behavior with FadeOut; every call in this
				// class passes false.
				if (forceLeave) {
					_stageManager.CharacterGoneOut(_stageManager.directionCharacters[i], DRCharacterPostBehaviorType.FadeOut);
				}
				else {
					_stageManager.CharacterGoneOut(_stageManager.directionCharacters[i], charPostBehaviorType);
				}
			}
			else {
				// Characters marked Keep stay on stage and join the list for their side unless
				// dead; a Mercenary needs no list here.
				switch (_stageManager.directionCharacters[i].belongForceType) {
					case DRBelongForceType.Mercenary:
						break;
					case DRBelongForceType.Enemy:
						if (_stageManager.directionCharacters[i].currentCondition != ConditionType.Died) {
							CRLog.Log("enemies add " + _stageManager.directionCharacters[i].name);
							_stageManager.enemies.Add(_stageManager.directionCharacters[i]);
						}
						break;
					case DRBelongForceType.NeutralGood:
						if (_stageManager.directionCharacters[i].currentCondition != ConditionType.Died) {
							_stageManager.neutralGoods.Add(_stageManager.directionCharacters[i]);	
						}
						break;
					case DRBelongForceType.NeutralEvil:
						if (_stageManager.directionCharacters[i].currentCondition != ConditionType.Died) {
							_stageManager.neutralEvils.Add(_stageManager.directionCharacters[i]);							
						}
						break;
				}
			}
			// 전투 관련 세팅
			CharacterBehaviorController charController = _stageManager.directionCharacters[i];
			charController.SetBattleMode();
		}		
	}	
	
	// Cut 실행기
	private IEnumerator CutGenerator()
	{
		CRLog.Log("CutGenerator\t\t\t" + _currentSceneIndex);
		// While a shot is pending, this waits 0.1 seconds and restarts itself instead of looping;
		// each restart is a new coroutine.
		if (_shortPending) {
			yield return new WaitForSeconds(0.1f);		
			StartCoroutine(CutGenerator());
		}
		else {
			_currentCutIndex++;
			// A new cut starts its shots at -1 so the first increment gives 0.
			_currentShortIndex = -1;
			if (_scene._cuts.Count > _currentCutIndex) {
				_cut = _scene._cuts[_currentCutIndex];
				StartCoroutine(ShortGenerator());
			}
			else {
				// After the last cut, the scene is done and the next scene is tried.
				SceneGenerator();
			}					
		}
	}
	
	// Short 실행기
	private IEnumerator ShortGenerator()
	{
		CRLog.Log("ShortGenerator\t\t" + _currentSceneIndex + " / " + _currentCutIndex);
		if (_shortPending) {
			yield return new WaitForSeconds(0.1f);		
			StartCoroutine(ShortGenerator());
		}
		else {
			if (_cut._shots.Count > _currentShortIndex) {
				// Waits the cut's delay, then plays its shots one at a time for Sequence and all
				// at once for any other flow type.
				yield return new WaitForSeconds(_cut._delay);

				if (_cut._flowType == DRFlowType.Sequence) {
					StartCoroutine(ShortSerialProcessor());
				}
				else {
					ShortSpawn();
				}
			}
			else {
				StartCoroutine(CutGenerator());
			}			
		}
	}
	
	// Short Serial 플로우 처리기
	private IEnumerator ShortSerialProcessor()
	{
		CRLog.Log("ShortSerialProcessor");
		if (_shortPending) {
			yield return new WaitForSeconds(0.1f);
			StartCoroutine(ShortSerialProcessor());
		}
		else {
			// Advances to the next shot and marks it pending before playing it; when none are
			// left, control goes back to CutGenerator for the next cut.
			_currentShortIndex++;
			if (_cut._shots.Count > _currentShortIndex) {
				_shortPending = true;
				StartCoroutine(ShortSerialPlayer());
			}
			else {
				StartCoroutine(CutGenerator());
			}			
		}
	}
	
	// Short Serial Player
	private IEnumerator ShortSerialPlayer()
	{
		CRLog.Log("ShortSerialPlayer\t\t" + _currentSceneIndex + " / " + _currentCutIndex + " / " + _currentShortIndex);
		// Reads the shot at the cursor before waiting its delay; the processor does not advance
		// the cursor while _shortPending is true.
		DRShot shortData = _cut._shots[_currentShortIndex];
		CRLog.Log("ShortSerialPlayer " + shortData._shotName);
		yield return new WaitForSeconds(shortData._delay);
		// Each control method starts the shot, and its completer clears _shortPending later.
		switch(shortData._controlType) {
			case DRShortControlType.CameraControl:
				CameraControl(shortData._cameraControlData);
				break;
			case DRShortControlType.SpeechControl:
				SpeechControl(shortData._speechControlData);
				break;
			case DRShortControlType.CharacterControl:
				CharacterControl(shortData._characterControlData);
				break;
			case DRShortControlType.EffectControl:
				EffectControl(shortData._effectControlData);
				break;
			case DRShortControlType.TitleBar:
				TitleBarControl(shortData._titleBarData);
				break;
			case DRShortControlType.PrologueStory:
				PrologueStoryControl();
				break;
		}
		// The checker polls every 0.1 seconds and resumes the processor once the shot has
		// completed.
		StartCoroutine(ShortSerialPlayerChecker());
	}
	
	private IEnumerator ShortSerialPlayerChecker()
	{
		if (_shortPending) {
			yield return new WaitForSeconds(0.1f);
			StartCoroutine(ShortSerialPlayerChecker());	
		}
		else {
			StartCoroutine(ShortSerialProcessor());
		}
	}
	
	/// <summary>
	/// Starts every shot of the cut at once. StartCoroutine runs a coroutine up to its first yield
	/// before returning, so each ShortSpawnPlayer reads _currentShortIndex right after it is
	/// incremented: with three shots and the cursor at -1, the players take shots 0, 1 and 2.
	/// </summary>
	private void ShortSpawn()
	{
		CRLog.Log("ShortSpawnPlayer\t\t" + _currentSceneIndex + " / " + _currentCutIndex + " / " + (_currentShortIndex + 1) + "~" + (_cut._shots.Count -1));
		_shortPending = true;
		List<DRShot> shots = _cut._shots;
		// The counter is set to the shot count, and each completer decrements it once; the cut
		// ends when the counter reaches zero.
		_spawnShortCounter = shots.Count;
		for (int i = 0; i < _spawnShortCounter; i++) {
			_currentShortIndex ++;
			StartCoroutine(ShortSpawnPlayer());
		}
		StartCoroutine(ShortSpawnCompleteChecker());
	}
	
	/// <summary>
	/// Polls every 0.1 seconds until all spawned shots have completed, then moves to the next cut.
	/// </summary>
	private IEnumerator ShortSpawnCompleteChecker()
	{
		if (_spawnShortCounter > 0) {
			yield return new WaitForSeconds(0.1f);
			StartCoroutine(ShortSpawnCompleteChecker());
		}
		else {
			StartCoroutine(CutGenerator());			
		}
	}
	
	private IEnumerator ShortSpawnPlayer()
	{
		// The index is read before the yield, so later increments in ShortSpawn do not change
		// which shot this player runs.
		DRShot shortData = _cut._shots[_currentShortIndex];
		yield return new WaitForSeconds(shortData._delay);
		CRLog.Log("ShortSpawnPlayer " + shortData._shotName);
		// Same dispatch as the serial player, without the PrologueStory case.
		switch(shortData._controlType) {
			case DRShortControlType.CameraControl:
				CameraControl(shortData._cameraControlData);
				break;
			case DRShortControlType.SpeechControl:
				SpeechControl(shortData._speechControlData);
				break;
			case DRShortControlType.CharacterControl:
				CharacterControl(shortData._characterControlData);
				break;
			case DRShortControlType.EffectControl:
				EffectControl(shortData._effectControlData);
				break;
			case DRShortControlType.TitleBar:
				TitleBarControl(shortData._titleBarData);
				break;
		}
	}	
	
	/// <summary>
	/// Builds a two-line stage description title (main line, then sub line) and schedules its fade
	/// in and fade out; the fade out receives the caller's duration.
	/// </summary>
	private void MakeTitleBar(string title, string subTitle, bool containBG, float duration)
	{
		List<string> titleStrings = new List<string>();		
		titleStrings.Add(title);
		titleStrings.Add(subTitle);
		StageTitle stageTitle = new StageTitle(TitleType.StageDescription, containBG, titleStrings);
		IEFadeData iEData = new IEFadeData (
			ImageObjectType.Sprite, 
			null, 
			null, 
			0.2f, 
			1.0f, 
			0, 
			false, 
			true);
		stageTitle.FadeIn(iEData);
			
		IEFadeData iEData2 = new IEFadeData (
			ImageObjectType.Sprite, 
			null, 
			null, 
			0.4f, 
			0, 
			duration, 
			true, 
			true);
		stageTitle.FadeOut(iEData2);
	}

	/// <summary>
	/// Scrolls by the distance from the camera's current X to the shot's position, then waits for
	/// the scroll to finish. A camera at 500 with a target of 200 gives a scroll of -300.
	/// </summary>
	private void CameraControl(DRCameraControlData data)
	{
		CRLog.Log("CameraControl data._scrollingSpeed: " + data._scrollingSpeed);
		float currentPosition = CameraUtil.instance.CurrentPositionX();
		float destPosition = data._position;
		float xPos = destPosition - currentPosition;
		_parallaxScroll.BgScroll(xPos, data._scrollingType, data._scrollingSpeed);	
		StartCoroutine(CameraControlCompleter());
	}
	
	/// <summary>
	/// Completes the shot once the parallax scroll stops, checking every 0.1 seconds.
	/// </summary>
	private IEnumerator CameraControlCompleter()
	{
		if (_parallaxScroll.isRunning) {
			yield return new WaitForSeconds(0.1f);
			StartCoroutine(CameraControlCompleter());	
		}
		else {
			// Next
			_shortPending = false;
			_spawnShortCounter--;
		}
	}
	
	/// <summary>
	/// Shows the first speech page, reusing the dialog when it already exists, and pauses the game
	/// unless the stage is calm. The shot stays pending until StepUpDialog has gone past the last
	/// page.
	/// </summary>
	private void SpeechControl(SpeechData[] data)
	{
		CRLog.Log("SpeechControl");
		_gameSceneManager.SetInGameMenuIconVisible(false);
		_shortPending = true;
		_speechData = data;
		_currentDialogPage = 0;
		// At least one page is required, since index 0 is read below.
		_totalDialogPage = data.Length;
		
		if (_speechDialog == null) {
			// This call resolves to the overload taking a Color: width 940, a dark background and
			// a start alpha of 1.
			_speechDialog = MakeSpeechDialog(SpeechDialogType.BattleSpeech, _speechData[0], 940, new Color(0.16f, 0.12f, 0.1f, 1f), 1);		
		}
		else {
			_speechDialog.selfTransform.gameObject.SetActiveRecursively(true);
			_speechDialog.ForceFadeIn();
			_speechDialog.SetSpeechData(_speechData[0]);
		}
		_isSpeeching = true;
		
		// A first page that is a screen fade with a destination of 0 or less is skipped at once.
		if (_speechData[0]._type == DRSpeechType.ScreenFade
			&& _speechData[0]._destValue <= 0) {
			StepUpDialog();
		}
		
		if (_stageManager.IsCalm() == false){
			if (_gameSceneManager.inGameMenu != null) {
				_gameSceneManager.inGameMenu.ForceHide();
			}
			_gameSceneManager.Pause();
		}
	}
	
	/// <summary>
	/// Same as the overload below, with a dark grey background.
	/// </summary>
	private SpeechDialog MakeSpeechDialog(SpeechDialogType type, SpeechData speechData, float width, float startAlpha)
	{
		return MakeSpeechDialog(type, speechData, width, new Color(0.2f, 0.2f, 0.2f, 1f), startAlpha);
	}
	
	private SpeechDialog MakeSpeechDialog(SpeechDialogType type, SpeechData speechData, float width, Color bgColor, float startAlpha)
	{
		float fixedHeight = 128;
		// Centers the dialog horizontally: a fixed width of 1000 and a dialog width of 940 give
		// left = 30; the top is 0 and the height is 128.
		float left = (CameraUtil.instance.fixedScreenWidth - width) * 0.5f;
		SpeechDialog speechDialog = new SpeechDialog(
			type, 
			speechData,
			new Rect(left, 0, width, fixedHeight),
			bgColor,
			startAlpha);
		
		return speechDialog;
	}
	
	/// <summary>
	/// Advances the dialog, first by pushing the current page's remaining text, then by paging.
	/// With three pages, the third call that finds no text left raises the page to 3. That ends the
	/// speech, hides the dialog, resumes the game and completes the shot.
	/// </summary>
	public void StepUpDialog()
	{
		// Ignored outside a speech shot or before any dialog exists.
		if (_isSpeeching == false || _speechDialog == null) {
			return;
		}
		
		if (_speechDialog.IsTextRemain()) {
			_speechDialog.PushText();	
		}
		else {
			_currentDialogPage++;
			if (_currentDialogPage >= _totalDialogPage) {
				
				_isSpeeching = false;
				_speechDialog.Deactivate();
				_gameSceneManager.Resume();
				// The menu icon is shown again only when the screen width equals the fixed width.
				if (CameraUtil.instance.screenWidth == CameraUtil.instance.fixedScreenWidth) {
					_gameSceneManager.SetInGameMenuIconVisible(true);
				}
				StartCoroutine(SpeechControlCompleter());
			}			
			else {
				SpeechData speechData = _speechData[_currentDialogPage];
				_speechDialog.PageTo(speechData);
				// A following page that is a screen fade to 0 or less is skipped by recursing,
				// which can skip several pages in a row.
				if (speechData._type == DRSpeechType.ScreenFade
					&& speechData._destValue <= 0) {
					StepUpDialog();
				}
			}
		}
	}
	
	private IEnumerator SpeechControlCompleter()
	{
		// A zero-second wait resumes on a later frame, so the shot never completes inside the call
		// that ended it.
		yield return new WaitForSeconds(0f);
		CRLog.Log("SpeechControlCompleter");
		_gameSceneManager.Resume();
		// Every completer clears both fields, so one completion works for either flow.
		_shortPending = false;
		_spawnShortCounter--;
	}

	/// <summary>
	/// Applies one character action, selecting by _characterIndex a direction character when
	/// _additionCharacter is set and a mercenary slot otherwise. Walk, Run, Teleport and Attack
	/// complete later through this listener's callbacks. The other actions, and any case with a
	/// missing or dead character, complete right away.
	/// </summary>
	private void CharacterControl(DRCharacterControlData data)
	{
		int index = 0;
		CRLog.Log("CharacterControl: " + data._actSettings._type + " _characterIndex: " + data._characterIndex);
		
		// A mercenary index past the slot array completes the shot with no action.
		if (data._additionCharacter == false
			&& data._characterIndex >= _stageManager.slotMercenaries.Length) {
			StartCoroutine(CharacterControlCompleter());
			return;
		}
		
		switch(data._actSettings._type) {
		case DRCharacterActType.Walk:
			CharacterBehaviorController character = null;
			if (data._additionCharacter) {
				index = data._characterIndex;
				character = _stageManager.directionCharacters[index];
			}
			else {
				index = data._characterIndex;
				character = _stageManager.slotMercenaries[index];
			}
			
			if (character != null) {
				if (character.currentCondition != ConditionType.Died) {
					character.ReleaseTarget();
					// Passing this as listener lets CompleteMove or CancelBehavior end the shot
					// when the move finishes or is cancelled.
					character.OnWalk(data._actSettings._moveData._position, this);					
				}
				else {
					StartCoroutine(CharacterControlCompleter());
				}
			}
			else {
				StartCoroutine(CharacterControlCompleter());
			}
			break;
		case DRCharacterActType.Run:
			CharacterBehaviorController runCharacter = null;
			if (data._additionCharacter) {
				index = data._characterIndex;
				runCharacter = _stageManager.directionCharacters[index];
			}
			else {
				index = data._characterIndex;
				runCharacter = _stageManager.slotMercenaries[index];
			}
			if (runCharacter != null) {
				if (runCharacter.currentCondition != ConditionType.Died) {
					runCharacter.ReleaseTarget();
					runCharacter.OnRun(data._actSettings._runData._position, this);					
				}
				else {
					StartCoroutine(CharacterControlCompleter());
				}
			}
			else {
				StartCoroutine(CharacterControlCompleter());
			}					
			break;
		case DRCharacterActType.Teleport:
			CharacterBehaviorController teleCharacter = null;
			if (data._additionCharacter) {
				index = data._characterIndex;
				teleCharacter = _stageManager.directionCharacters[index];
			}
			else {
				index = data._characterIndex;
				teleCharacter = _stageManager.slotMercenaries[index];
			}
			
			if (teleCharacter != null) {
				if (teleCharacter.currentCondition != ConditionType.Died) {
					teleCharacter.ReleaseTarget();
					teleCharacter.OnTeleport(data._actSettings._teleportData._position, this);
				}else {
					StartCoroutine(CharacterControlCompleter());
				}
			}
			else {
				StartCoroutine(CharacterControlCompleter());
			}					
			break;
		case DRCharacterActType.Attack:
			CharacterBehaviorController attackCharacter = null;
			if (data._additionCharacter) {
				index = data._characterIndex;
				attackCharacter = _stageManager.directionCharacters[index];
			}
			else {
				index = data._characterIndex;
				attackCharacter = _stageManager.slotMercenaries[index];
			}
			
			if (attackCharacter != null) {
				if (attackCharacter.currentCondition != ConditionType.Died) {
					// The target comes from the direction characters or the mercenary slots by the
					// attack data's own flag, and it must be alive; otherwise the shot completes
					// without attacking.
					int targetIndex = data._actSettings._attackData._target;
					Transform target = null;
					
					if (data._actSettings._attackData._additionCharacter) {
						target = _stageManager.directionCharacters[targetIndex].transform;
					}
					else {
						target = _stageManager.slotMercenaries[targetIndex] != null ? _stageManager.slotMercenaries[targetIndex].transform : null;
					}
					
					if (target != null && target.GetComponent<CharacterBehaviorController>().currentCondition != ConditionType.Died) {
						// Completion arrives through OnOneAttaking, or through CancelBehavior with
						// Attacking.
						attackCharacter.OnAttack(target, this);
					}
					else {
						StartCoroutine(CharacterControlCompleter());
					}
				}
				else {
					StartCoroutine(CharacterControlCompleter());
				}
			}
			else {
				StartCoroutine(CharacterControlCompleter());
			}					
			break;
		case DRCharacterActType.Skill:
			CharacterBehaviorController skillCharacter = null;
			if (data._additionCharacter) {
				index = data._characterIndex;
				skillCharacter = _stageManager.directionCharacters[index];
			}
			else {
				index = data._characterIndex;
				skillCharacter = _stageManager.slotMercenaries[index];
			}
			
			if (skillCharacter != null) {
				if (skillCharacter.currentCondition != ConditionType.Died) {
					Transform target = null;
				
					if (data._actSettings._skillData._additionCharacter) {
						target = _stageManager.directionCharacters[data._actSettings._attackData._target].transform;
					}
					else {
						target = _stageManager.slotMercenaries[data._actSettings._attackData._target] != null ? _stageManager.slotMercenaries[data._actSettings._attackData._target].transform : null;
					}
					
					// The skill is fired without a listener, so the shot completes right after it
					// starts, target or not.
					if (target != null) {
						skillCharacter.OnSkill(target, data._actSettings._skillData._activeSkillId);
					}
					StartCoroutine(CharacterControlCompleter());					
				}
				else {
					StartCoroutine(CharacterControlCompleter());
				}
			}
			else {
				StartCoroutine(CharacterControlCompleter());
			}		
			break;
		case DRCharacterActType.StateChange:
			switch(data._actSettings._stateChangeData._state) {
			case DRStateChangeType.Normal:
				break;
			case DRStateChangeType.Confuse:
				CharacterBehaviorController changeCharacter = null;
				if (data._additionCharacter) {
					index = data._characterIndex;
					changeCharacter = _stageManager.directionCharacters[index];
				}
				else {
					index = data._characterIndex;
					changeCharacter = _stageManager.slotMercenaries[index];
				}
				
				if (changeCharacter != null) {
					if (changeCharacter.currentCondition != ConditionType.Died) {
						// Confusion flips the side by tag: Mercenary and NoBrain become Enemy,
						// Enemy becomes Mercenary, NeutralGood becomes NeutralEvil and NeutralEvil
						// becomes NeutralGood. Those turned to Enemy or NeutralEvil get a (0.25,
						// 0, 0) brightness tint, the others (0.25, 0.25, 0). The tint is also
						// stored as the original color and render mode.
						string charType = changeCharacter.transform.tag;
						if (charType == "Mercenary") {
							Color color = new Color(0.25f, 0f, 0f, 1f);
							changeCharacter.originalColor = color;
							changeCharacter.originalRenderMode = SpriteRenderModeType.Brightness;
							changeCharacter.ChangeColor(color, SpriteRenderModeType.Brightness);
							changeCharacter.ChangeBelongForce(DRBelongForceType.Enemy);
						}
						else if (charType == "NeutralGood") {
							Color color = new Color(0.25f, 0f, 0f, 1f);
							changeCharacter.originalColor = color;
							changeCharacter.originalRenderMode = SpriteRenderModeType.Brightness;
							changeCharacter.ChangeColor(color, SpriteRenderModeType.Brightness);
							changeCharacter.ChangeBelongForce(DRBelongForceType.NeutralEvil);
						}
						else if (charType == "NeutralEvil") {
							Color color = new Color(0.25f, 0.25f, 0f, 1f);
							changeCharacter.originalColor = color;
							changeCharacter.originalRenderMode = SpriteRenderModeType.Brightness;
							changeCharacter.ChangeColor(color, SpriteRenderModeType.Brightness);
							changeCharacter.ChangeBelongForce(DRBelongForceType.NeutralGood);
						}
						else if (charType == "Enemy") {
							Color color = new Color(0.25f, 0.25f, 0f, 1f);
							changeCharacter.originalColor = color;
							changeCharacter.originalRenderMode = SpriteRenderModeType.Brightness;
							changeCharacter.ChangeColor(color, SpriteRenderModeType.Brightness);
							changeCharacter.ChangeBelongForce(DRBelongForceType.Mercenary);
						}
						else if (charType == "NoBrain") {
							Color color = new Color(0.25f, 0f, 0f, 1f);
							changeCharacter.originalColor = color;
							changeCharacter.originalRenderMode = SpriteRenderModeType.Brightness;
							changeCharacter.ChangeColor(color, SpriteRenderModeType.Brightness);
							changeCharacter.ChangeBelongForce(DRBelongForceType.Enemy);
						}
					}
				}
				break;
			}
			// Reached for every state change, Normal included, so this action always completes its
			// shot.
			StartCoroutine(CharacterControlCompleter());
			break;
		case DRCharacterActType.HealthPoint:
			CharacterBehaviorController hpCharacter = null;
			if (data._additionCharacter) {
				index = data._characterIndex;
				hpCharacter = _stageManager.directionCharacters[index];
			}
			else {
				index = data._characterIndex;
				hpCharacter = _stageManager.slotMercenaries[index];
			}
			if (hpCharacter != null) {
				// Current HP and the bar maximum are both set to the given value; a dead character
				// is not skipped here.
				hpCharacter.statusData.currentHp = data._actSettings._healthPoint;
				hpCharacter.hpBar.ForceSetMaxValue(data._actSettings._healthPoint);
			}
			StartCoroutine(CharacterControlCompleter());
			break;
		case DRCharacterActType.FaceTo:
			CharacterBehaviorController faceToCharacter = null;
			if (data._additionCharacter) {
				index = data._characterIndex;
				faceToCharacter = _stageManager.directionCharacters[index];
			}
			else {
				index = data._characterIndex;
				faceToCharacter = _stageManager.slotMercenaries[index];
			}
			
			if (faceToCharacter != null) {
				// The face direction enum is passed as its integer value.
				faceToCharacter.ChangeDirection((int)data._actSettings._faceDirection);
			}
			StartCoroutine(CharacterControlCompleter());	
			break;
		case DRCharacterActType.Emoticon:
			CharacterBehaviorController emoticonCharacter = null;
			if (data._additionCharacter) {
				index = data._characterIndex;
				emoticonCharacter = _stageManager.directionCharacters[index];
			}
			else {
				index = data._characterIndex;
				emoticonCharacter = _stageManager.slotMercenaries[index];
			}
			
			if (emoticonCharacter != null) {
				emoticonCharacter.ShowEmoticon(data._actSettings._emoticon);
			}
			StartCoroutine(CharacterControlCompleter());	
			break;
		case DRCharacterActType.AntiEffect:
			CharacterBehaviorController antiEffectCharacter = null;
			if (data._additionCharacter) {
				index = data._characterIndex;
				antiEffectCharacter = _stageManager.directionCharacters[index];
			}
			else {
				index = data._characterIndex;
				antiEffectCharacter = _stageManager.slotMercenaries[index];
			}
			
			if (antiEffectCharacter != null) {
				// Only sets the flag on the hit module; nothing here turns it back off.
				antiEffectCharacter.hitModule.isAntiEffect = true;
			}
			StartCoroutine(CharacterControlCompleter());	
			break;
		}
	}
	
	private IEnumerator CharacterControlCompleter()
	{
		yield return new WaitForSeconds(0f);
		CRLog.Log("CharacterControlCompleter");
		_shortPending = false;
		_spawnShortCounter--;
	}
	
	/// <summary>
	/// Starts a screen effect with this object as the callback. BlackOut, WhiteOut and the zooms
	/// complete the shot in their callbacks; any other type completes it right away.
	/// </summary>
	private void EffectControl(DREffectControlData data)
	{
		CRLog.Log("EffectControl: " + data._type);
		// Next
		switch(data._type) {
		case DREffectType.BlackOut:
			// _destValue is scaled by 0.01, so 50 becomes 0.5.
			ImageEffect.instance.ScreenBlackOut(
				data._duration, 
				data._destValue * 0.01f, 
				this);
			break;
		case DREffectType.WhiteOut:
			ImageEffect.instance.ScreenWhiteOut(
				data._duration, 
				data._destValue * 0.01f, 
				this);
			break;
		case DREffectType.ZoomIn:
			// Zoom in hides the menu icon; CompleteZooming shows it again only after a zoom out.
			_gameSceneManager.SetInGameMenuIconVisible(false);
			CallbackParamData zoomInData = new CallbackParamData(CallbackHandleType.IndirectZoomIn);
			// Both zooms center on (480, 320). The duration goes in the third argument for zoom in
			// and in the fifth for zoom out, with the other two time slots at 0.
			ZoomData zoomData = new ZoomData(
				new Vector3(480f, 320f, 0f),
				data._destValue,
				data._duration,
				0f,
				0f,
				true,
				this,
				zoomInData
			);
			ImageEffect.instance.ScreenZoom(zoomData);
			break;
		case DREffectType.ZoomOut:
			CallbackParamData zoomOutData = new CallbackParamData(CallbackHandleType.IndirectZoomOut);
			ZoomData zoomData2 = new ZoomData(
				new Vector3(480f, 320f, 0f),
				data._destValue,
				0f,
				0f,
				data._duration,
				true,
				this,
				zoomOutData
			);
			ImageEffect.instance.ScreenZoom(zoomData2);			
			break;
		default:
			StartCoroutine(EffectControlCompleter());
			break;
		}
	}
		
	/// <summary>
	/// Spawns the story teller prefab, starts the prologue story and completes the shot once the
	/// story ends, polling every 0.1 seconds.
	/// </summary>
	private void PrologueStoryControl()
	{
		CRLog.Log("PrologueStoryControl");
		string prefabName = "Prefab/Prototype/StoryTellerObj";
		Transform storyTellerObj = ((GameObject)GameObject.Instantiate(Resources.Load(prefabName, typeof(GameObject)))).transform;
		StoryTeller storyTeller = storyTellerObj.GetComponent<StoryTeller>();
		storyTeller.StartStory(StoryTellerType.Prologue);
		StartCoroutine(PrologueStoryCompleteCheck(storyTeller));
	}
	
	private IEnumerator PrologueStoryCompleteCheck(StoryTeller storyTeller)
	{
		yield return new WaitForSeconds(0.1f);
		if (storyTeller.isStoryEnd) {
			StartCoroutine(PrologueStoryCompleter());
		}
		else {
			StartCoroutine(PrologueStoryCompleteCheck(storyTeller));
		}
	}
	
	private IEnumerator PrologueStoryCompleter()
	{
		yield return new WaitForSeconds(0f);
		CRLog.Log("PrologueStoryCompleter");
		_gameSceneManager.SetInGameMenuIconVisible(true);
		_shortPending = false;
		_spawnShortCounter--;
	}
	
	/// <summary>
	/// Only the Normal type builds a title; in every case the shot completes on a later frame
	/// without waiting for the title's fades.
	/// </summary>
	private void TitleBarControl(DRTitleBarData data)
	{
		CRLog.Log("TitleBarControl");
		// Next
		DRTitleBarType type = data._type;
		switch(type) {
		case DRTitleBarType.Normal:
			MakeTitleBar(
				TextManager.GetText(data._mainString), 
				TextManager.GetText(data._subString),
				data._containBG,
				data._duration);
			break;
		}
		StartCoroutine(TitleBarCompleter());
	}
	
	private IEnumerator EffectControlCompleter()
	{
		yield return new WaitForSeconds(0f);
		CRLog.Log("EffectControlCompleter");
		_shortPending = false;
		_spawnShortCounter--;
	}
	
	private IEnumerator TitleBarCompleter()
	{
		yield return new WaitForSeconds(0f);
		CRLog.Log("TitleBarCompleter");
		_shortPending = false;
		_spawnShortCounter--;
	}
	
	#region Callback processor
	/// <summary>
	/// Only GameObjectDisable is handled: the faded object is disabled through a delayed process
	/// with 0.4 as its delay.
	/// </summary>
	public void CompleteFading(CallbackParamData param) 
	{		
		switch(param._type) {
		case CallbackHandleType.GameObjectDisable:
			GameObject gameObject = param._object.selfTransform.gameObject;
			GameObjectDelayProcessData data = new GameObjectDelayProcessData(
				0.4f, 
				gameObject, 
				GameObjectDelayProcessType.Disable);
			ImageEffect.instance.GameObjectDelayProcess(data);
			break;
		}
	}
	
	/// <summary>
	/// Callbacks with empty bodies, here and below, take no part in ending shots.
	/// </summary>
	public void CompleteBlinking(CallbackParamData param)
	{
		
	}
	
	/// <summary>
	/// Ends an effect shot started by ZoomIn or ZoomOut; a zoom out also brings back the menu icon
	/// hidden at zoom in.
	/// </summary>
	public void CompleteZooming(CallbackParamData param)
	{
		if (param._type == CallbackHandleType.IndirectZoomOut) {
			_gameSceneManager.SetInGameMenuIconVisible(true);
		}
		StartCoroutine(EffectControlCompleter());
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
	
	/// <summary>
	/// Black and white fades end their effect shot here.
	/// </summary>
	public void CompleteBlackOut(CallbackParamData param)
	{
		StartCoroutine(EffectControlCompleter());
	}
	
	public void CompleteWhiteOut(CallbackParamData param)
	{
		StartCoroutine(EffectControlCompleter());
	}
	
	public void CompleteTextElevator( CallbackParamData param )
	{
	
	}
	
	public void CompleteNumberElevator( CallbackParamData param )
	{
	
	}
	
	/// <summary>
	/// Ends a walk, run or teleport shot: the character returns to Standby and is detached from
	/// this listener so later moves do not call back here.
	/// </summary>
	public void CompleteMove(CharacterBehaviorController characterBehaviorController)
	{
		characterBehaviorController.ChangeCondition(ConditionType.Standby);
		characterBehaviorController.moveModule.behaviorListerner = null;
		StartCoroutine(CharacterControlCompleter());
	}
	
	public void CompleteOneAttack(CharacterBehaviorController characterBehaviorController)
	{
	}
	
	public void ChangeCondition(ConditionType condition)
	{
		
	}	
	
	public void CompleteHit(CharacterBehaviorController hittedController)
	{
		
	}
	
	public void CompleteAppear(CharacterBehaviorController selfController)
	{
		
	}
	
	public void CompleteSkill(CharacterBehaviorController invokerController, SkillId skillId)
	{
	}
	
	public void StartSkill(CharacterBehaviorController invokerController, SkillId skillId, int skillEntryNumber, bool isUnbeatable)
	{
	}
	
	/// <summary>
	/// Ends an attack shot after its first attack; the listener is detached first.
	/// </summary>
	public void OnOneAttaking(CharacterBehaviorController invokerController)
	{
		invokerController.attackModule.behaviorListerner = null;
		StartCoroutine(CharacterControlCompleter());
	}
	
	/// <summary>
	/// A cancelled move or attack still completes its shot, so the direction does not stall; other
	/// conditions are ignored.
	/// </summary>
	public void CancelBehavior(CharacterBehaviorController invokerController, ConditionType condition)
	{
		switch(condition) {
		case ConditionType.Attacking:
			invokerController.attackModule.behaviorListerner = null;
			StartCoroutine(CharacterControlCompleter());
			break;
		case ConditionType.Moving:
			invokerController.moveModule.behaviorListerner = null;
			StartCoroutine(CharacterControlCompleter());
			break;
		}
	}
	#endregion
}
