/*
 * Tracks every battle character of a stage in four allegiance lists and runs the enemy spawning of
 * a segment, its clear and fail checks, and scripted scenes with runners and a stone golem. Awake
 * fetches collaborators from the main camera, SetStageData sizes the slot arrays, and StartSegment
 * loads the segment's clear data and starts RepeatEnemyWave. That coroutine waits out each wave
 * delay and hands off to RepeatEnemyPhase, which spawns one phase per call and restarts itself.
 * Deaths arrive through CharacterDown, which updates the lists and calls NextStepPhase.
 * NextStepPhase either begins the next wave or reaches CheckStableTransition, which ends the
 * segment through GameSceneManager.SegmentTransition. The wave and phase indices and the
 * _phaseClear gate are shared by these coroutine chains, so StartSegment stops all coroutines
 * before resetting them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EasyMotion2D;
using SpriteRenderer = EasyMotion2D.SpriteRenderer;

/// <summary>
/// Acts as the IBehaviorModuleListener for characters it sends to appear, run or walk away, so
/// arrivals come back through CompleteMove and appearances through CompleteAppear; the other
/// listener callbacks do nothing here.
/// </summary>
public class StageManager : MonoBehaviour, IBehaviorModuleListener
{
	/// <summary>
	/// Replaced in SetStageData by the scene director's copy and released in ReleaseSelf.
	/// </summary>
	private StageDataCopy _stageData;
	
	private GameSceneDirector _gameSceneDirector;
	private GameSceneManager _gameSceneManager;
	private CharacterManager _characterManager;
	private GameTouchInterface _gameTouchInterface;
	private GameManager _gameManager;
	
	/// <summary>
	/// The four allegiance lists; ChangeBelongForce removes a character from the other three before
	/// adding it, so it leaves the character in exactly one of them.
	/// </summary>
	private List<CharacterBehaviorController> _mercenaries;
	private List<CharacterBehaviorController> _enemies;
	private List<CharacterBehaviorController> _neutralGoods;
	private List<CharacterBehaviorController> _neutralEvils;
	/// <summary>
	/// Scratch list that GetAllCharacterList clears and refills on each call, returning an array
	/// copy so callers get a snapshot.
	/// </summary>
	private List<CharacterBehaviorController> _allCharacterList;
	private List<CharacterBehaviorController> _opponentList;
	private List<CharacterBehaviorController> _friendlyList;
	/// <summary>
	/// Mercenaries go here when RemoveFromBelongForceList takes them out; RevivalHandled moves them
	/// back into _mercenaries.
	/// </summary>
	private List<CharacterBehaviorController> _revivalList;
	
	/// <summary>
	/// Sized in SetStageData from the stage slot count, or from the profile's entry mercenaries
	/// when the stage defines none.
	/// </summary>
	private CharacterBehaviorController[] _slotMercenaries;	// entry mercenaries
	private CharacterBehaviorController[] _directionCharacters;
	
	private CameraUtil _cameraUtil;
	/// <summary>
	/// One third of the field's height span. MakeBornPosition uses it and twice its value as
	/// absolute Y band limits, e.g. min 0 and max 300 give 100, so bottom is 0 to 100, middle 100
	/// to 200, top 200 to 300.
	/// </summary>
	private float _areaFactorY;
	private float _screenWidth;
	private float _screenHeight;
	private float _fieldWidth;
	private float _fieldHeightMin;
	private float _fieldHeightMax;
	
	// for segment data
	private Segment _segment;

	/// <summary>
	/// Index into _waves; it is advanced only by NextStepPhase and never past _waves.Length.
	/// </summary>
	private Wave[] _waves;
	private int _currentWaveIndex;
	
	/// <summary>
	/// Phases of the current wave; _currentPhaseIndex moves forward after each successful spawn,
	/// and setting it to _phases.Length marks the wave's spawning as done.
	/// </summary>
	private Phase[] _phases;
	private int _currentPhaseIndex;
    /// <summary>
    /// Copied from the wave in RepeatEnemyWave. Random without boss draws phases from m_RandomSet,
    /// and random with boss picks a random phase index.
    /// </summary>
    private bool _isRandomMonster;
    private bool m_isRandomBossMonster;
    /// <summary>
    /// Last boss picked in a random boss wave, so that Troll_Hero, Stone_Golem or Skeleton_Hero is
    /// not picked twice in a row.
    /// </summary>
    private CharacterType _previousRandomBoss = CharacterType.None;
	private int _phaseCount;
	/// <summary>
	/// Gate for RepeatEnemyWave: a wave starts only while this is true, and it is cleared at wave
	/// start. It is set again by StartSegment and by NextStepPhase once the wave's phases are
	/// exhausted.
	/// </summary>
	private bool _phaseClear;

	/// <summary>
	/// Phases from SpawnEnemy, walked by SpawnEnemyPhase as a chain separate from the wave phases.
	/// </summary>
	private Phase[] _spawnPhases;
	private int _spawnPhaseIndex;
	
	/// <summary>
	/// When true, LoadEnemies skips loading the segment's enemies.
	/// </summary>
	private bool _enemyAlreadyMake;

	// clear data
	private ClearCondition _clearCondition;
	/// <summary>
	/// Character whose death clears a TargetDied segment. Once it dies, _isClearTargetDied stops
	/// the spawn and recycling chains from making more enemies.
	/// </summary>
	private CharacterType _snipeTarget;
	private bool _isClearTargetDied;
	
	/// <summary>
	/// Set by RemoveFromBelongForceList to the death clip length when the last member of a force
	/// falls, then passed to SegmentTransition and reset to zero.
	/// </summary>
	private float _waitTimeForNextWave;
	
	
	// 캐릭터의 차원에 따른 임의 동작 없음....
	private CharacterBehaviorController _ariana;
	/// <summary>
	/// Set when ArianaRunning starts the run and cleared in CompleteMove when the runner arrives.
	/// </summary>
	private bool _arianaRunningStarted;		// 아리안나 달리기 시작
	/// <summary>
	/// Set by ArianaRunRunRun; CheckStableTransition consumes it once in place of a segment
	/// transition.
	/// </summary>
	private bool _arianaSegmentKipper;		// 아리안나 다음 자동으로 못넘어가게 하기
    /// <summary>
    /// Built per random non-boss wave from the wave's phases and m_OutMonsterNum; RepeatEnemyPhase
    /// treats a null from OneMonsterSet as the end of the wave.
    /// </summary>
    private RandomDungeon m_RandomSet;

	private CharacterBehaviorController _stoneGolem;
	/// <summary>
	/// Injected from outside; StoneGolemWakeUp acts on it when a non-random wave reaches a
	/// Stone_Golem phase.
	/// </summary>
	public CharacterBehaviorController stoneGolem { set { _stoneGolem = value; } }
	/// <summary>
	/// Counts the golem's completed appearances in CompleteAppear. At zero, StoneGolemWakeUp plays
	/// the appear action; after that, it switches the golem to Enemy and turns its AI on.
	/// </summary>
	private int _stoneGolemAppearLevel;
	
	/// <summary>
	/// Set by OcurusRunRunRun and cleared by OculusRunningComplete; while it is set, further calls
	/// to OcurusRunRunRun are ignored.
	/// </summary>
	private CharacterBehaviorController _ocurusRunner;
	private bool _ocurusRunningStarted;
	private bool _ocurusSegmentKipper;

	private CharacterBehaviorController _ocurusBoss;
	/// <summary>
	/// Must be set before a wave reaches an Oculus phase, because RepeatEnemyPhase reads its
	/// transform there.
	/// </summary>
	public CharacterBehaviorController ocurusBoss { set { _ocurusBoss = value; } }

	
	// direction speech
	private bool _existClearSpeech;
	private bool _endSpeech;
	/// <summary>
	/// Set from outside when the clear dialog ends; CheckStableTransition polls it to know when to
	/// stop waiting.
	/// </summary>
	public bool endSpeech { get { return _endSpeech; } set { _endSpeech = value; } }
	
	/// <summary>
	/// Seconds CheckStableTransition waits before it opens the clear dialog.
	/// </summary>
	private float _speechDelay;
	
	

	
	/// <summary>
	/// Destroying the component releases everything it holds.
	/// </summary>
	void OnDestroy()
	{
		this.ReleaseSelf();
	}
	
	/// <summary>
	/// Releases every owned object and nulls the fields. Each step is null-checked, so a second
	/// call finds the fields empty and does nothing. The director, touch interface, game manager
	/// and camera util references are only dropped, not released.
	/// </summary>
	public void ReleaseSelf()
	{
		if(_stageData != null)
		{
			_stageData.ReleaseSelf();
			_stageData = null;
		}
		if(_gameSceneDirector != null)
		{
			_gameSceneDirector = null;
		}
		if(_gameSceneManager != null)
		{
			_gameSceneManager.ReleaseSelf();
			_gameSceneManager = null;
		}
		if(_characterManager != null)
		{
			_characterManager.ReleaseSelf();
			_characterManager = null;
		}
		
		_gameTouchInterface		= null;
		_gameManager			= null;
		
		// The count is read once before the loop; each entry is released and nulled, then the list
		// itself is dropped.
		if(_mercenaries != null)
		{
			int cnt = _mercenaries.Count;
			for(int i=0; i<cnt; i++)
			{
				if(_mercenaries[i] != null)
				{
					_mercenaries[i].ReleaseSelf();
					_mercenaries[i] = null;
				}
			}
			_mercenaries = null;
		}
		
		if(_enemies != null)
		{
			int cnt = _enemies.Count;
			for(int i=0; i<cnt; i++)
			{
				if(_enemies[i] != null)
				{
					_enemies[i].ReleaseSelf();
					_enemies[i] = null;
				}
			}
			_enemies = null;
		}
		
		if(_neutralGoods != null)
		{
			int cnt = _neutralGoods.Count;
			for(int i=0; i<cnt; i++)
			{
				if(_neutralGoods[i] != null)
				{
					_neutralGoods[i].ReleaseSelf();
					_neutralGoods[i] = null;
				}
			}
			_neutralGoods = null;
		}
		
		if(_neutralEvils != null)
		{
			int cnt = _neutralEvils.Count;
			for(int i=0; i<cnt; i++)
			{
				if(_neutralEvils[i] != null)
				{
					_neutralEvils[i].ReleaseSelf();
					_neutralEvils[i] = null;
				}
			}
			_neutralEvils = null;
		}
		
		if(_allCharacterList != null)
		{
			int cnt = _allCharacterList.Count;
			for(int i=0; i<cnt; i++)
			{
				if(_allCharacterList[i] != null)
				{
					_allCharacterList[i].ReleaseSelf();
					_allCharacterList[i] = null;
				}
			}
			_allCharacterList = null;
		}
		
		if(_opponentList != null)
		{
			int cnt = _opponentList.Count;
			for(int i=0; i<cnt; i++)
			{
				if(_opponentList[i] != null)
				{
					_opponentList[i].ReleaseSelf();
					_opponentList[i] = null;
				}
			}
			_opponentList = null;
		}
		
		if(_friendlyList != null)
		{
			int cnt = _friendlyList.Count;
			for(int i=0; i<cnt; i++)
			{
				if(_friendlyList[i] != null)
				{
					_friendlyList[i].ReleaseSelf();
					_friendlyList[i] = null;
				}
			}
			_friendlyList = null;
		}
		
		if(_revivalList != null)
		{
			int cnt = _revivalList.Count;
			for(int i=0; i<cnt; i++)
			{
				if(_revivalList[i] != null)
				{
					_revivalList[i].ReleaseSelf();
					_revivalList[i] = null;
				}
			}
			_revivalList = null;
		}
		
		if(_slotMercenaries != null)
		{
			int size = _slotMercenaries.Length;
			for(int i=0; i<size; i++)
			{
				if(_slotMercenaries[i] != null)
				{
					_slotMercenaries[i].ReleaseSelf();
					_slotMercenaries[i] = null;
				}
			}
			_slotMercenaries = null;
		}
		
		if(_directionCharacters != null)
		{
			int size = _directionCharacters.Length;
			for(int i=0; i<size; i++)
			{
				if(_directionCharacters[i] != null)
				{
					_directionCharacters[i].ReleaseSelf();
					_directionCharacters[i] = null;
				}
			}
			_directionCharacters = null;
		}
		
		_cameraUtil = null;
		
		if(_segment != null)
		{
			_segment.ReleaseSelf();
			_segment = null;
		}
		
		if(_waves != null)
		{
			int size = _waves.Length;
			for(int i=0; i<size; i++)
			{
				if(_waves[i] != null)
				{
					_waves[i].ReleaseSelf();
					_waves[i] = null;
				}
			}
			_waves = null;
		}
		
		if(_phases != null)
		{
			int size = _phases.Length;
			for(int i=0; i<size; i++)
			{
				if(_phases[i] != null)
				{
					_phases[i].ReleaseSelf();
					_phases[i] = null;
				}
			}
			_phases = null;
		}

		if(_spawnPhases != null)
		{
			int size = _spawnPhases.Length;
			for(int i=0; i<size; i++)
			{
				if(_spawnPhases[i] != null)
				{
					_spawnPhases[i].ReleaseSelf();
					_spawnPhases[i] = null;
				}
			}
			_spawnPhases = null;
		}
		
		if(_ariana != null)
		{
			_ariana.ReleaseSelf();
			_ariana = null;
		}
		
		if(_stoneGolem != null)
		{
			_stoneGolem.ReleaseSelf();
			_stoneGolem = null;
		}
		
		if(_ocurusRunner != null)
		{
			_ocurusRunner.ReleaseSelf();
			_ocurusRunner = null;
		}
		
		if(_ocurusBoss != null)
		{
			_ocurusBoss.ReleaseSelf();
			_ocurusBoss = null;
		}
	}
	
	
	/// <summary>
	/// Returns the live list rather than a copy, so changes a caller makes affect this manager's
	/// tracking.
	/// </summary>
	public List<CharacterBehaviorController> mercenaries
	{
		get { return this._mercenaries; }
	}
	
	public List<CharacterBehaviorController> enemies
	{
		get { return this._enemies; }
	}
	
	public List<CharacterBehaviorController> neutralGoods
	{
		get { return this._neutralGoods; }
	}
	
	public List<CharacterBehaviorController> neutralEvils
	{
		get { return this._neutralEvils; }
	}
	
	public List<CharacterBehaviorController> revivalList
	{
		get { return this._revivalList; }
	}
	
	public CharacterBehaviorController[] slotMercenaries
	{
		get { return this._slotMercenaries; }
	}
	
	public CharacterBehaviorController[] directionCharacters
	{
		get { return this._directionCharacters; }
	}
	
	public StageDataCopy stageData
	{
		get { return _stageData; }
	}
	
	public ClearCondition clearCondition
	{
		get { return _clearCondition; }
	}
	
	/// <summary>
	/// Checked by LoadEnemies; it is only reset to false in Awake.
	/// </summary>
	public bool enemyAlreadyMake
	{
		get { return _enemyAlreadyMake; }
		set { _enemyAlreadyMake = value; }
	}
	
	
	
	
	
	
	
	// Use this for initialization
	void Awake()
	{
		// Resets the stage counters; GenerationCount minus StageMonsterKillNum is the live monster
		// count that RepeatEnemyPhase caps at 15.
		_gameManager = GameManager.instance;

		_gameManager.StageMonsterKillNum = 0;	// 현재 몬스터 죽인 갯수
		_gameManager.GenerationCount = 0;		// 현제 몬스터 출동 갯수

		// GameSceneDirector, GameSceneManager and CharacterManager must be components on
		// Camera.main, since later calls dereference them without checks.
		Camera _mainCamera = Camera.main;
		
		_gameSceneDirector 		= _mainCamera.GetComponent<GameSceneDirector>();
		_gameSceneManager		= _mainCamera.GetComponent<GameSceneManager>();
		_characterManager		= _mainCamera.GetComponent<CharacterManager>();

		
		this._mercenaries		= new List<CharacterBehaviorController>();
		this._neutralGoods		= new List<CharacterBehaviorController>();
		this._neutralEvils		= new List<CharacterBehaviorController>();
		
		this._enemies			= new List<CharacterBehaviorController>();
		
		_opponentList			= new List<CharacterBehaviorController>();
		_friendlyList			= new List<CharacterBehaviorController>();
		_revivalList			= new List<CharacterBehaviorController>();
		_allCharacterList		= new List<CharacterBehaviorController>();
		
		this._enemyAlreadyMake 	= false;
		// Starts open so the first RepeatEnemyWave call can start wave 0.
		this._phaseClear		= true;
		
		this._cameraUtil 		= CameraUtil.instance;
		_gameTouchInterface		= _cameraUtil.gameTouchInterface;
		
		_spawnPhases			= null;
	}
	
	/// <summary>
	/// The argument is stored, then immediately overwritten by the director's stage data, so the
	/// director's copy is what the field sizes and slot arrays use.
	/// </summary>
	public void SetStageData(StageDataCopy stageData)
	{
		this._stageData = stageData;
		
		this._stageData = _gameSceneDirector.stageData;
		
		this._screenWidth		= this._cameraUtil.screenWidth;
		this._fieldWidth		= _stageData._fieldWidth;
		this._fieldHeightMin	= _stageData._fieldHeightMin;
		this._fieldHeightMax	= _stageData._fieldHeightMax;
		
		// Worked example: heights 40 to 340 give (340 - 40) / 3 = 100.
		this._areaFactorY		= (this._fieldHeightMax - this._fieldHeightMin)/3.0f;
		
		
		MercenaryId[] entryMercenary = GameManager.instance.currentProfile._entryMercenary;

		// A stage with 3 slot mercenaries gets 3 slots; a stage with none falls back to the length
		// of the profile's entry list, e.g. 5 entries give 5 slots.
		int slotSize = _stageData._slotMercenaries.Length;
		if(slotSize > 0)
		{
			this._slotMercenaries = new CharacterBehaviorController[slotSize];
		}
		else	// USE DEFAULT
		{
			int size = entryMercenary.Length;
			this._slotMercenaries = new CharacterBehaviorController[size];
		}
		
		// One slot per character in the stage's direction data.
		this._directionCharacters = new CharacterBehaviorController[this._stageData._directionData._characters.Length];
	}
	
	// GameSceneManager에서 -> ScenarioDirector가 이벤트 만들기 전에
	public void LoadEnemies()
	{
		// Skipped once enemies are marked as already made, so the segment's enemies are not loaded
		// twice.
		if(!this._enemyAlreadyMake)
		{
			this._characterManager.LoadSegmentEnemies();
		}
	}
	
	public void PrepareLineUp(bool invert)
	{
		this._characterManager.PrepareLineUp(invert);
	}
	
	public void HideEnemyLineUp()
	{
		this._characterManager.HideEnemyLineUp();
	}
	
	/// <summary>
	/// Only enemies and neutral evils count; mercenaries and neutral goods never make the stage
	/// non-calm.
	/// </summary>
	public bool IsCalm()
	{
		bool result = true;
		if(this._enemies.Count > 0 || this._neutralEvils.Count > 0)
		{
			result = false;
		}
		
		return result;
	}
	
	public void MakeMercenaries()
	{
	}
	
	/// <summary>
	/// Re-enables mercenary colliders that CheckStableTransition turned off. Unless a scripted
	/// runner is mid-run, it also loads the segment's clear data, restarts the wave chain from
	/// zero, or transitions right away when the segment has no waves.
	/// </summary>
	public void StartSegment(Segment segment)
	{
		this._isClearTargetDied = false;
		
		if(this._mercenaries != null)
		{
			int cnt = this._mercenaries.Count;
			for(int i=0; i<cnt; i++)
			{
				this._mercenaries[i].selfCollider.enabled = true;
			}
		}
		
		// While Ariana or Ocurus is running, the current segment and its wave state are kept, and
		// the new segment is not loaded.
		if(!this._arianaRunningStarted && !this._ocurusRunningStarted)
		{
			this._segment = segment;
			this.EnemyAITurn(true);
			
			this._clearCondition = segment._clearData._clearCondition;
			
			this._existClearSpeech = segment._isClearSpeech;
			this._endSpeech = false;
			this._speechDelay = segment._speechDelay;
			
			if(_clearCondition == ClearCondition.TargetDied)
			{
				this._snipeTarget = segment._clearData._snipeTarget;
			}
		
			// STOP ALL COROUTINE
			StopAllCoroutines();
			
			// StopAllCoroutines above runs first so that no chain from the previous segment keeps
			// advancing these freshly reset indices.
			_currentWaveIndex = 0;
			_currentPhaseIndex = 0;
			_phaseClear = true;
		
			if(this._segment._waves.Length > 0)
			{
				this._waves = this._segment._waves;
				StartCoroutine(RepeatEnemyWave());
			}
			else
			{
				// A segment with no waves transitions at once, using any death-animation wait left
				// from the previous segment, and then clears that wait.
				this._gameSceneManager.SegmentTransition(this._waitTimeForNextWave);
				this._waitTimeForNextWave = 0.0f;
			}
		}
		
		// Checked after the segment branch, so the second part of the Ocurus run starts on the
		// first StartSegment after OcurusRunning_1 set the flag.
		if(this._ocurusRunningStarted)
		{
			StartCoroutine(OcurusRunning_2());
		}
	}
	
	
	/// <summary>
	/// Runs only when _phaseClear is open and closes it first, so a second call during a running
	/// wave does nothing. With waves left, it waits the wave delay, sets the random mode and
	/// phases, and starts the phase chain. Past the last wave, it goes to CheckStableTransition. An
	/// empty phase list starts no phase chain.
	/// </summary>
	private IEnumerator RepeatEnemyWave()
	{
		CRLog.Log("RepeatEnemyWave: " + _currentWaveIndex + "/" + _waves.Length);
		if(this._phaseClear)
		{
			this._phaseClear = false;
			
			if(this._currentWaveIndex < this._waves.Length)
			{
				Wave wave = this._waves[this._currentWaveIndex];
				float delay = wave._waveDelay;
	            yield return new WaitForSeconds(delay);

				this._currentPhaseIndex = 0;

                this._isRandomMonster = wave._isRandom;
                this.m_isRandomBossMonster = wave.m_isRandomBoss;
                // Only random waves without a boss use the RandomDungeon draw; random boss waves
                // pick from _phases directly further on.
                if (this._isRandomMonster == true && this.m_isRandomBossMonster == false)
                {
                    this.m_RandomSet = new RandomDungeon(wave._phases, wave.m_OutMonsterNum);
                }

				this._phases = wave._phases;
				if(this._phases.Length > 0)
				{
					StartCoroutine(RepeatEnemyPhase());
				}
			}
			else
			{
				StartCoroutine(CheckStableTransition());
			}
		}
	}
	
	/// <summary>
	/// Used by the Oculus phase to transition two seconds after the boss starts fading.
	/// </summary>
	private IEnumerator DelayTransition(float delay)
	{
        yield return new WaitForSeconds(delay);
		this._gameSceneManager.SegmentTransition();
	}

	/// <summary>
	/// Each call spawns at most one character and then starts a fresh instance of itself. The chain
	/// pauses when a spawn has to wait for recycling, and WaitForRecycling resumes it. The chain
	/// stops when no phases remain. With 15 or more monsters alive, it rechecks every second
	/// without spawning.
	/// </summary>
	private IEnumerator RepeatEnemyPhase()
	{
        CRLog.L("RenerationCount : " + _gameManager.GenerationCount +
                "  / KillCount : " + _gameManager.StageMonsterKillNum +
                "      / MaxView : " + (_gameManager.GenerationCount - _gameManager.StageMonsterKillNum));
		
		// Example: 20 generated and 6 killed leaves 14 alive, so a monster spawns; 21 generated
		// and 6 killed leaves 15, so it waits one second and checks again.
		if((_gameManager.GenerationCount - _gameManager.StageMonsterKillNum) >= 15)
		{
			yield return new WaitForSeconds(1.0f);
			StartCoroutine(RepeatEnemyPhase());
		}
        else
        {
            // Random non-boss branch: _currentPhaseIndex is not used for progress here, because
            // m_RandomSet hands out phases until it returns null.
            if (_isRandomMonster == true && m_isRandomBossMonster == false)
            {
                Phase phase = m_RandomSet.OneMonsterSet();

                if (phase != null)
                {
                    // Spawns half a second sooner than the phase delay says.
                    float delay = phase._phaseDelay - 0.5f;
                    yield return new WaitForSeconds(delay);
                    
                    int type = (int)phase._characterType;
                    DRBelongForceType forceType = phase._forceType;

                    EnemyType enemyType = (EnemyType)type;
                    if (type >= 200)
                    {
                        // GenerationCount is raised only in this random branch.
                        _gameManager.GenerationCount++;

                        Vector3 bornPosition = MakeBornPosition(phase);

                        bool randomAppear = false;
                        if (phase._position == TopMiddleBottom.RandomAppear)
                        {
                            randomAppear = true;
                        }
						
						// Moves a random Stone_Golem 200 further off-screen: a left spawn in
						// camera-200 to camera-100 ends up in camera-400 to camera-300.
						if(enemyType == EnemyType.Stone_Golem && this._isRandomMonster)
						{
							if(phase._position == TopMiddleBottom.LeftTop || phase._position == TopMiddleBottom.LeftMiddle || phase._position == TopMiddleBottom.LeftBottom)
							{
								bornPosition.x -= 200.0f;
							}
							else if(phase._position == TopMiddleBottom.RightTop || phase._position == TopMiddleBottom.RightMiddle || phase._position == TopMiddleBottom.RightBottom)
							{
								bornPosition.x += 200.0f;
							}
						}
						
                        int level = phase.m_Level;
                        Transform charTransform = this._characterManager.PutEnemyReal(enemyType, bornPosition, randomAppear, true, forceType, false, level);
                        if (charTransform != null)
                        {
                            // Restarts without advancing the index, since m_RandomSet tracks how
                            // many monsters remain.
                            StartCoroutine(RepeatEnemyPhase());
                        }
                        else
                        {
                            // No monster could be placed, so WaitForRecycling retries and restarts
                            // this chain once one is placed.
                            EnemyRecycleWaitingData enemyRecycleWaitingData = new EnemyRecycleWaitingData(enemyType, forceType, bornPosition, randomAppear, false);
                            StartCoroutine(WaitForRecycling(enemyRecycleWaitingData, level));
                        }
                    }
                }
                else
                {
                    // Marks the phases as exhausted so NextStepPhase can close the wave once the
                    // field is free of hostiles.
                    _currentPhaseIndex = _phases.Length;
                    NextStepPhase();
                    CRLog.L("Next!!!");
                }
            }
            else
            {
                CRLog.Log("RepeatEnemyPhase: " + _currentPhaseIndex + "/" + _phases.Length);
                if (this._currentPhaseIndex < this._phases.Length)
                {
                    // Phases normally spawn in order; a random boss wave replaces this with a
                    // random index.
                    int tempIndex = this._currentPhaseIndex;
                    if (_isRandomMonster == true && m_isRandomBossMonster == true)
                    {
                        CharacterType currentCharacter = CharacterType.None;
                        bool retry = false;
                        // Draws until the pick differs from the previous boss, when that previous
                        // boss was Troll_Hero, Stone_Golem or Skeleton_Hero; any other previous
                        // value accepts the first draw.
                        while (true)
                        {
                            retry = false;
                            tempIndex = UnityEngine.Random.Range(0, _phases.Length);
                            currentCharacter = _phases[tempIndex]._characterType;

                            switch (_previousRandomBoss)
                            {
                                case CharacterType.Troll_Hero:
                                case CharacterType.Stone_Golem:
                                case CharacterType.Skeleton_Hero:
                                    if (_previousRandomBoss == currentCharacter)
                                    {
                                        retry = true;
                                    }
                                    break;
                            }

                            if (!retry)
                            {
                                break;
                            }
                        }//while (true)

                        _previousRandomBoss = currentCharacter;
                        // Moves the index to the last phase so the single increment after the boss
                        // spawns ends the wave, e.g. with 4 phases the index becomes 3 and then 4.
                        _currentPhaseIndex = _phases.Length - 1;
                    }


                    Phase phase = this._phases[tempIndex];
                    float delay = phase._phaseDelay;
                    yield return new WaitForSeconds(delay);

                    int type = (int)phase._characterType;
                    DRBelongForceType forceType = phase._forceType;

                    EnemyType enemyType = (EnemyType)type;
                    // In a non-random wave, a Stone_Golem phase wakes the golem already placed on
                    // the field instead of spawning one.
                    if (enemyType == EnemyType.Stone_Golem && this._isRandomMonster == false)
                    {
                        StoneGolemWakeUp();

                        _currentPhaseIndex++;
                        StartCoroutine(RepeatEnemyPhase());
                    }
                    else if (enemyType == EnemyType.Oculus)
                    {
                        // Fades the boss sprite, its EffectChannel(Clone) child if present, and
                        // its Shadow child over 0.4 s, then transitions after 2 s. Replays skip
                        // all of this, but the index still advances in both cases.
                        Transform ocurusTransform = _ocurusBoss.selfTransform;
                        if (!GameManager.instance.currentGameStage.replay)
                        {
                            IEFadeData fadeData = new IEFadeData(ImageObjectType.Sprite, ocurusTransform.GetComponent<SpriteRenderer>(), null, 0.4f, 0.0f, 0.0f, false, true);
                            ImageEffect.instance.FadeOut(fadeData);

                            Transform inanna = ocurusTransform.Find("EffectChannel(Clone)");
                            if (inanna != null)
                            {
                                fadeData = new IEFadeData(ImageObjectType.Sprite, inanna.GetComponent<SpriteRenderer>(), null, 0.4f, 0.0f, 0.0f, false, true);
                                ImageEffect.instance.FadeOut(fadeData);
                            }

                            fadeData = new IEFadeData(ImageObjectType.Sprite, ocurusTransform.Find("Shadow").GetComponent<SpriteRenderer>(), null, 0.4f, 0.0f, 0.0f, false, true);
                            ImageEffect.instance.FadeOut(fadeData);

                            StartCoroutine(DelayTransition(2.0f));
                        }
                        _currentPhaseIndex++;
                        StartCoroutine(RepeatEnemyPhase());
                    }
                    else if (type >= 200)
                    {
                        Vector3 bornPosition = MakeBornPosition(phase);

                        bool randomAppear = false;
                        if (phase._position == TopMiddleBottom.RandomAppear)
                        {
                            randomAppear = true;
                        }

						// Reached for a Stone_Golem only in random boss waves, where it spawns
						// like other monsters but 200 further off-screen.
						if(enemyType == EnemyType.Stone_Golem && this._isRandomMonster)
						{
							if(phase._position == TopMiddleBottom.LeftTop || phase._position == TopMiddleBottom.LeftMiddle || phase._position == TopMiddleBottom.LeftBottom)
							{
								bornPosition.x -= 200.0f;
							}
							else if(phase._position == TopMiddleBottom.RightTop || phase._position == TopMiddleBottom.RightMiddle || phase._position == TopMiddleBottom.RightBottom)
							{
								bornPosition.x += 200.0f;
							}
						}
						
                        int level = phase.m_Level;
                        Transform charTransform = this._characterManager.PutEnemyReal(enemyType, bornPosition, randomAppear, true, forceType, false, level);
                        if (charTransform != null)
                        {
                            _currentPhaseIndex++;
                            StartCoroutine(RepeatEnemyPhase());
                        }
                        else
                        {
                            EnemyRecycleWaitingData enemyRecycleWaitingData = new EnemyRecycleWaitingData(enemyType, forceType, bornPosition, randomAppear, false);
                            StartCoroutine(WaitForRecycling(enemyRecycleWaitingData, level));
                        }
                    }
                    else
                    {
                        // Types below 200 are mercenaries. They are spawned, given the phase's
                        // force and walked onto the field. This branch calls NextStepPhase itself
                        // when the phases run out, while monster phases reach NextStepPhase
                        // through BadManDown when monsters die.
                        MercenaryType mercenaryType = (MercenaryType)type;
                        CRLog.Log("mercenaryType: " + mercenaryType + " position: " + phase._position);

                        Vector3 bornPosition = MakeBornPosition(phase);

                        Transform charTransform = this._characterManager.PutMercenary(mercenaryType, bornPosition).transform;
                        if (charTransform != null)
                        {
                            CharacterBehaviorController mercenaryController = charTransform.GetComponent<CharacterBehaviorController>();
                            mercenaryController.ChangeBelongForce(forceType);

                            Vector3 destPosition = this._characterManager.MakeDestPosition(bornPosition);
                            mercenaryController.OnMove(destPosition, (IBehaviorModuleListener)this._characterManager);

                            this._currentPhaseIndex++;
                            StartCoroutine(RepeatEnemyPhase());

                            if (this._currentPhaseIndex >= this._phases.Length)
                            {
                                NextStepPhase();
                            }
                        }
                        else
                        {
                            CRLog.Error("Wrong logic.");
                        }
                    }
                }
            }
        }
	}
	
	/// <summary>
	/// Replaces any previous spawn list and restarts it from its first phase.
	/// </summary>
	public void SpawnEnemy(Phase[] phases)
	{
		this._spawnPhases = phases;
		this._spawnPhaseIndex = 0;
		
		StartCoroutine(SpawnEnemyPhase());
	}
	
	/// <summary>
	/// Walks _spawnPhases one entry per call after each phase delay. The chain stops at a null
	/// phase, at the end of the list, or once the snipe target has died. Spawns always use the
	/// Enemy force, while the recycling data records the phase's own force.
	/// </summary>
	private IEnumerator SpawnEnemyPhase()
	{
		if(_spawnPhases != null)
		{
			if(this._spawnPhaseIndex < this._spawnPhases.Length)
			{
				Phase phase = this._spawnPhases[this._spawnPhaseIndex];
				if(phase != null)
				{
					float delay = phase._phaseDelay;
		            yield return new WaitForSeconds(delay);
					
					if(!_isClearTargetDied)		// 오켈로스가 보낸 적은 timed mother 특성상 같이 죽이지 않는다.
					{
						int type = (int)phase._characterType;

						EnemyType enemyType = (EnemyType)type;
						
						Vector3 bornPosition = MakeBornPosition(phase);
						
						bool randomAppear = false;
						if(phase._position == TopMiddleBottom.RandomAppear)
						{
							randomAppear = true;
						}
						int level = phase.m_Level;
						Transform charTransform = this._characterManager.PutEnemyReal(enemyType, bornPosition, randomAppear, true, DRBelongForceType.Enemy, false, level);
						if(charTransform != null)
						{
							this._spawnPhaseIndex++;
							StartCoroutine(SpawnEnemyPhase());
						}
						else
						{
							EnemyRecycleWaitingData enemyRecycleWaitingData = new EnemyRecycleWaitingData(enemyType, phase._forceType, bornPosition, randomAppear, true);
							StartCoroutine(WaitForRecycling(enemyRecycleWaitingData, level));
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Retries a failed spawn every 0.1 s. On success it advances whichever chain _isSpawn names.
	/// After _tryCount climbs past 10, it calls ForceMakeEnemy and advances that chain anyway. Once
	/// the snipe target has died, it stops without advancing either chain.
	/// </summary>
	private IEnumerator WaitForRecycling(EnemyRecycleWaitingData enemyRecycleWaitingData, int level)
	{
		yield return new WaitForSeconds(0.1f);
		
		if(!_isClearTargetDied)
		{
			Transform enemy = this._characterManager.PutEnemyReal(enemyRecycleWaitingData._enemyType, enemyRecycleWaitingData._bornPosition, enemyRecycleWaitingData._randomAppear, true, false, level);
			
			if(enemy != null)
			{
				if(enemyRecycleWaitingData._isSpawn)
				{
					this._spawnPhaseIndex++;
					StartCoroutine(SpawnEnemyPhase());
				}
				else
				{
					this._currentPhaseIndex++;
					StartCoroutine(RepeatEnemyPhase());
				}
			}
			else
			{
				enemyRecycleWaitingData._tryCount += 1;
				
				if(enemyRecycleWaitingData._tryCount > 10)		// COMMENT : 적이 다 죽어버린 경우 -> 이런 경우가 생긴다면 다시 몹을 생성.....
				{
					// The chain advances after this call whether or not ForceMakeEnemy managed to
					// create a monster.
					ForceMakeEnemy(enemyRecycleWaitingData, level);
					
					if(enemyRecycleWaitingData._isSpawn)
					{
						this._spawnPhaseIndex++;
						StartCoroutine(SpawnEnemyPhase());
					}
					else
					{
						this._currentPhaseIndex++;
						StartCoroutine(RepeatEnemyPhase());
					}
				}
				else
				{
					StartCoroutine(WaitForRecycling(enemyRecycleWaitingData, level));
				}
			}
		}
	}
	
	/// <summary>
	/// Halts every chain and every character. The enemy and neutral lists are emptied, while
	/// mercenaries are stopped but stay tracked.
	/// </summary>
	public void StopBattle()
	{
		StopAllCoroutines();
		
		if(_enemies != null)
		{
			foreach(CharacterBehaviorController controller in _enemies)
			{
				controller.StopBehavior();
			}
			_enemies.Clear();
		}
		
		if(_neutralEvils != null)
		{
			foreach(CharacterBehaviorController controller in _neutralEvils)
			{
				controller.StopBehavior();
			}
			_neutralEvils.Clear();
		}
		
		if(_neutralGoods != null)
		{
			foreach(CharacterBehaviorController controller in _neutralGoods)
			{
				controller.StopBehavior();
			}
			_neutralGoods.Clear();
		}

		if (_mercenaries != null)
        {
			foreach (CharacterBehaviorController controller in _mercenaries)
            {
				controller.StopBehavior();
			}
        }
	}

	/// <summary>
	/// Creates a fresh enemy outside the recycling path and adds it to the pool under its pool
	/// index, creating that list when the index is new. It then sets force, battle mode, position,
	/// level and reset before choosing how the enemy enters. ilevel only goes into MakeEnemy; the
	/// status level comes from the monster settings.
	/// </summary>
	private void ForceMakeEnemy(EnemyRecycleWaitingData enemyRecycleWaitingData, int ilevel)
	{
		List<EnemyReusable> list;
		int enemyPoolIndex = this._characterManager.GetEnemyPoolIndex(enemyRecycleWaitingData._enemyType);
		
		if(this._characterManager.enemyPool.ContainsKey(enemyPoolIndex))
		{
			list = this._characterManager.enemyPool[enemyPoolIndex];
		}
		else
		{
			list = new List<EnemyReusable>();	// 비어 있는 리스트가 한개 더 생김.....
		}
		
		Transform enemyTransform = this._characterManager.MakeEnemy(enemyRecycleWaitingData._enemyType, ilevel);
		if(enemyTransform != null)
		{
			CharacterBehaviorController enemyController = enemyTransform.GetComponent<CharacterBehaviorController>();
			enemyController.ChangeBelongForce(enemyRecycleWaitingData._forceType);
			enemyController.SetBattleMode();
			
			EnemyReusable enemyReusable = new EnemyReusable(true, enemyTransform, enemyController);
			list.Add(enemyReusable);
			
			// Writes the list back so a newly created list ends up in the pool; an existing list
			// is the same reference.
			this._characterManager.enemyPool[enemyPoolIndex] = list;
			
			enemyTransform.position = enemyRecycleWaitingData._bornPosition;
			
			int level = this._characterManager.GetEnemyLevelInMonstersSettings(enemyRecycleWaitingData._enemyType);
			enemyController.statusData.level = level;
			
			enemyController.Reset();
			
			AttackRangeType attackRangeType = enemyController.characterData.attackRangeType;
			
			// Random appearances play the appear action and get AI from CompleteAppear; a golem
			// spins with AI on; ranged units walk to a destination with AI off; melee units get AI
			// on at once.
			if(enemyRecycleWaitingData._randomAppear)
			{
				CRLog.Log("=== ForceMakeEnemy Appear");
				enemyController.OnAppear(enemyRecycleWaitingData._bornPosition, this);
			}
			else if(enemyRecycleWaitingData._enemyType == EnemyType.Stone_Golem)
			{
				enemyController.OnSkill(null, ActiveSkillId.StoneGolemSpin);
				enemyController.ActivateAI();
			}
			else
			{
				if(attackRangeType == AttackRangeType.Range)
				{
					enemyController.DeactivateAI();
					Vector3 pos = this._characterManager.MakeDestPosition(enemyRecycleWaitingData._bornPosition);
					enemyController.OnMove(pos, (IBehaviorModuleListener)this._characterManager);
				}
				else
				{
					enemyController.ActivateAI();
				}
			}
		}
	}
	
	/// <summary>
	/// Picks X from the camera position and Y from the phase's band. The X choice depends on enum
	/// order, so any value at or above RightTop counts as the right side. Example with camera 1000
	/// and screen width 960: right gives 2060 to 2160, left gives 800 to 900, and RandomAppear
	/// gives 1100 to 1860.
	/// </summary>
	private Vector3 MakeBornPosition(Phase phase)
	{
		TopMiddleBottom location = phase._position;
		
		Vector3 bornPosition = Vector3.zero;
		float cameraPosition;

		// X
		if(location == TopMiddleBottom.RandomAppear)
		{
			cameraPosition = _cameraUtil.CurrentPositionX();
			
			bornPosition.x = Random.Range(cameraPosition + 100.0f, cameraPosition + 860.0f);
		}
		else if(location >= TopMiddleBottom.RightTop)
		{
			cameraPosition = (this._cameraUtil.CurrentPositionX() + this._screenWidth);
			bornPosition.x = Random.Range(cameraPosition + 100.0f, cameraPosition + 200.0f);
		}
		else
		{
			cameraPosition = this._cameraUtil.CurrentPositionX();
			// The bounds are given high-to-low, so the result lies between camera-200 and
			// camera-100, left of the view.
			bornPosition.x = Random.Range(cameraPosition - 100.0f, cameraPosition - 200.0f);
		}
		
		// Y
		if(location == TopMiddleBottom.LeftTop || location == TopMiddleBottom.RightTop)
		{
			bornPosition.y = Random.Range(this._areaFactorY * 2.0f, this._fieldHeightMax);
		}
		else if(location == TopMiddleBottom.LeftMiddle || location == TopMiddleBottom.RightMiddle)
		{
			bornPosition.y = Random.Range(this._areaFactorY, this._areaFactorY * 2.0f);
		}
		else if(location == TopMiddleBottom.LeftBottom || location == TopMiddleBottom.RightBottom)
		{
			bornPosition.y = Random.Range(this._fieldHeightMin, this._areaFactorY);
		}
		else if(location == TopMiddleBottom.RandomAppear)
		{
			if(phase._fixedPosition)
			{
				// A fixed position replaces the whole vector, X included.
				bornPosition = phase._positionValue;
			}
			else
			{
				// Keeps random appearances 32 units inside the field's top and bottom edges.
				bornPosition.y = Random.Range(this._fieldHeightMin + 32.0f, this._fieldHeightMax - 32.0f);
			}
		}
		
		return bornPosition;
	}
	
	/// <summary>
	/// Deselects the target, hides its skill icon, moves it into the list for the new force, and
	/// recolors its HP bar and SelectRound ring. NeutralGood shares the Mercenary bar color and
	/// NeutralEvil the Enemy color. A force value not listed below only gets the deselect and icon
	/// hide.
	/// </summary>
	public void ChangeBelongForce(CharacterBehaviorController target, DRBelongForceType force)
	{
		target.Unselected();
		target.SkillIconHide();
		
		switch(force)
		{
		case DRBelongForceType.Mercenary :
			this._enemies.Remove(target);
			this._neutralGoods.Remove(target);
			this._neutralEvils.Remove(target);
			if(!this._mercenaries.Contains(target))
			{
				this._mercenaries.Add(target);
			}
			
			target.hpBar.ChangeColor(ForceType.Mercenary);
			target.transform.Find("SelectRound").GetComponent<SpriteRenderer>().color = Color.green;
			break;
		case DRBelongForceType.Enemy :
			this._mercenaries.Remove(target);
			this._neutralGoods.Remove(target);
			this._neutralEvils.Remove(target);
			if(!this._enemies.Contains(target))
			{
				this._enemies.Add(target);
			}
			
			target.hpBar.ChangeColor(ForceType.Enemy);
			target.transform.Find("SelectRound").GetComponent<SpriteRenderer>().color = Color.red;
			break;
		case DRBelongForceType.NeutralGood :
			this._mercenaries.Remove(target);
			this._enemies.Remove(target);
			this._neutralEvils.Remove(target);
			if(!this._neutralGoods.Contains(target))
			{
				this._neutralGoods.Add(target);
			}
			
			target.hpBar.ChangeColor(ForceType.Mercenary);
			target.transform.Find("SelectRound").GetComponent<SpriteRenderer>().color = Color.yellow;
			break;
		case DRBelongForceType.NeutralEvil :
			this._mercenaries.Remove(target);
			this._enemies.Remove(target);
			this._neutralGoods.Remove(target);
			if(!this._neutralEvils.Contains(target))
			{
				this._neutralEvils.Add(target);
			}
			
			target.hpBar.ChangeColor(ForceType.Enemy);
			target.transform.Find("SelectRound").GetComponent<SpriteRenderer>().color = new Color(1.0f, 0.5f, 0.0f, 1.0f);	// orange
			break;
		}
	}
	
	/// <summary>
	/// Removes from belong force list and push in revival list if target is mercenary
	/// </summary>
	private void RemoveFromBelongForceList(CharacterBehaviorController characterBehaviorController)
	{
		// Chooses the list by tag rather than by membership. The last-alive test counts before
		// removal, so a count of 1 means this was the force's last member. In that case, the wait
		// before the next segment becomes the length of the clip at index 2 of the default
		// animations; any other removal resets it to zero.
		bool islastAlive = false;
		
		if(characterBehaviorController.transform.tag.Equals("Mercenary"))
		{
			if(_mercenaries.Count == 1)
			{
				islastAlive = true;
			}
			this._mercenaries.Remove(characterBehaviorController);
			_revivalList.Add(characterBehaviorController);
		}
		else if(characterBehaviorController.transform.tag.Equals("Enemy"))
		{
			if(_enemies.Count == 1)
			{
				islastAlive = true;
			}
			this._enemies.Remove(characterBehaviorController);
		}
		else if(characterBehaviorController.transform.tag.Equals("NeutralGood"))
		{
			if(_neutralGoods.Count == 1)
			{
				islastAlive = true;
			}
			this._neutralGoods.Remove(characterBehaviorController);
		}
		else if(characterBehaviorController.transform.tag.Equals("NeutralEvil"))
		{
			if(_neutralEvils.Count == 1)
			{
				islastAlive = true;
			}
			this._neutralEvils.Remove(characterBehaviorController);
		}
		
		if(islastAlive)
		{
			_waitTimeForNextWave = characterBehaviorController.defaultAniDataArray[2].animationClip.length;
		}
		else
		{
			_waitTimeForNextWave = 0.0f;
		}
	}
	
	
	/// <summary>
	/// Order matters. Every tracked character first drops the corpse as a target, including the
	/// corpse itself since it is still listed. The corpse is then removed, so the fail and phase
	/// checks that follow see updated counts. Last, the body is recalled by kind.
	/// </summary>
	public void CharacterDown(CharacterBehaviorController corpse, bool forceErase)
	{
		// ALL RELEASE TARGET
		foreach(CharacterBehaviorController controller in this.GetAllCharacterList())
		{
			controller.ReleaseTarget(corpse);
		}
		
		RemoveFromBelongForceList(corpse);
		corpse.HPBarHide();
		corpse.ResetColor();

		if(corpse.transform.tag.Equals("Mercenary") || corpse.transform.tag.Equals("NeutralGood"))	// FRIENDLY
		{
			GoodManDown(corpse);
		}
		else if(corpse.transform.tag.Equals("Enemy") || corpse.transform.tag.Equals("NeutralEvil"))		// HOSTILE
		{
			BadManDown(corpse);
		}
		
		if((int)corpse.characterType >= 200)	// monster
		{
			// A normal monster is always recalled; a boss is recalled only in an Infinite stage
			// and otherwise stays on the field.
			if(!corpse.characterData.isBoss ||
                (_gameManager.currentGameStage != null && 
                _gameManager.currentGameStage.stageType == StageType.Infinite)) {
				_characterManager.RecallMonsterCorpse(corpse.transform);
			}
		}
		else if(!corpse.transform.tag.Equals("Mercenary"))
		{
			// Non-mercenary humans, such as neutral goods, are always erased; mercenaries use the
			// caller's forceErase.
			_characterManager.RecallMercenaryCorpse(corpse.transform, true);
		}
		else
		{
			_characterManager.RecallMercenaryCorpse(corpse.transform, forceErase);
		}
	}
	
	private void GoodManDown(CharacterBehaviorController corpse)
	{
		// Runs after the corpse left its list, so a count of zero means the whole force is gone
		// and the stage fails. A NeutralSurvivor stage also fails when the last neutral good
		// falls.
		_gameTouchInterface.ReleaseGrapCharacter(corpse);
		
		if(_mercenaries.Count <= 0)
		{
			_gameSceneManager.StageFail();
		}
		else
		{
			if(_clearCondition == ClearCondition.NeutralSurvivor)
			{
				if(_neutralGoods.Count <= 0)
				{
					_gameSceneManager.StageFail();
				}
			}
		}
	}
	
	private void BadManDown(CharacterBehaviorController corpse)
	{
		// Killing the snipe target kills every remaining enemy; neutral evils are not affected.
		if(_clearCondition == ClearCondition.TargetDied)
		{
			if(corpse.characterType == _snipeTarget)
			{
				_isClearTargetDied = true;
				RemoveAllEnemy();
			}
		}
		
		if(!_gameManager.isBattleDirection)	// gdsF2 일 경우 다음 page가 넘어가는 것 막기 위한 코드
		{
			NextStepPhase();
		}
	}
	
	private void RemoveAllEnemy()
	{
		// Works on a copy so the loop is unaffected if _enemies changes while ChangeCondition
		// runs.
		CharacterBehaviorController[] enemies = _enemies.ToArray();
		int cnt = enemies.Length;
		for(int i=0; i<cnt; i++)
		{
			enemies[i].ChangeCondition(ConditionType.Died);
			enemies[i] = null;
		}
		enemies = null;
	}
	
	public void ArianaRunRunRun(CharacterBehaviorController runner)
	{
		// Only the first runner is taken; later calls are ignored until CompleteMove clears
		// _ariana.
		if(_ariana == null)
		{
			_ariana = runner;
			_arianaSegmentKipper = true;
			StartCoroutine(ArianaRunning(runner));
		}
	}
	
	public void OcurusRunRunRun(CharacterBehaviorController runner)
	{
		if(_ocurusRunner == null)
		{
			_ocurusRunner = runner;
			_ocurusSegmentKipper = true;
			StartCoroutine(OcurusRunning_1());
		}
	}
	
	private void StoneGolemWakeUp()
	{
		// The golem must have been set through the stoneGolem property, otherwise nothing happens.
		if(_stoneGolem != null)
		{
			if(_stoneGolemAppearLevel <= 0)
			{
				_stoneGolem.OnAppear(_stoneGolem.selfTransform.position, this);
			}
			else
			{
				_stoneGolem.ChangeBelongForce(DRBelongForceType.Enemy);
				_stoneGolem.ActivateAI();
			}
		}
	}
	
	private IEnumerator ArianaRunning(CharacterBehaviorController runner)
	{
		// After 0.4 s the run flag goes up and the segment transitions. After another 0.2 s the
		// runner heads 100 past the field's right edge and becomes untouchable, and CompleteMove
		// finishes the run when it arrives.
		yield return new WaitForSeconds(0.4f);
		
		_arianaRunningStarted = true;
		
		this._gameSceneManager.SegmentTransition();
		
		yield return new WaitForSeconds(0.2f);
		
		Vector3 positionRight = new Vector3(_fieldWidth + 100.0f, runner.selfTransform.position.y, 0.0f);
		runner.OnRun(positionRight, this);

		runner.UntouchableEscaper();
		
		yield return new WaitForSeconds(0.2f);
	}
	
	private IEnumerator OcurusRunning_1()
	{
		// After 0.4 s, marks the run as started, makes the runner untouchable and transitions. The
		// next StartSegment sees the flag and runs OcurusRunning_2.
		yield return new WaitForSeconds(0.4f);
		
		_ocurusRunningStarted = true;
		
		_ocurusRunner.UntouchableEscaper();
		_ocurusRunner.UntouchableEscaperHandler();
		
		this._gameSceneManager.SegmentTransition();
	}
	
	private IEnumerator OcurusRunning_2()
	{
		// Fades the runner over 1.2 s and its shadow over 0.6 s, removes it at once with a forced
		// erase, and clears the run state 1.4 s later through OculusRunningComplete.
		IEFadeData fadeData = new IEFadeData(ImageObjectType.Sprite, _ocurusRunner.selfTransform.GetComponent<SpriteRenderer>(), null, 1.2f, 0.0f, 0.0f, false, true);
		ImageEffect.instance.FadeOut(fadeData);

		fadeData = new IEFadeData(ImageObjectType.Sprite, _ocurusRunner.selfTransform.Find("Shadow").GetComponent<SpriteRenderer>(), null, 0.6f, 0.0f, 0.0f, false, true);
		ImageEffect.instance.FadeOut(fadeData);

		CharacterDown(_ocurusRunner, true);

		yield return new WaitForSeconds(1.0f);
		
		StartCoroutine(OculusRunningComplete());
	}
	
	private IEnumerator OculusRunningComplete()
	{
		yield return new WaitForSeconds(0.4f);
		
		_ocurusRunningStarted = false;
		_ocurusRunner = null;
	}
	
	// Check phase end & clear
	private void NextStepPhase()
	{
		// Does nothing until wave data exists. While hostiles remain, it hands off to
		// CheckUnableToKillTarget, which calls back here once they are gone. With the field clear
		// and phases exhausted, it opens the gate and moves to the next wave. With phases left, it
		// checks only whether all waves are done. Example: with 2 waves at index 1, the index
		// becomes 2, and RepeatEnemyWave then goes to CheckStableTransition.
		CRLog.L(_waves + " / " + _phases + " / " + _enemies.Count + " / " + _neutralEvils.Count);
		if(_waves != null && _phases != null)
		{
			if(_enemies.Count <= 0 && _neutralEvils.Count <= 0)
			{
				if(this._currentPhaseIndex >= this._phases.Length)
				{
					this._phaseClear = true;
					
					if(this._currentWaveIndex < this._waves.Length)
					{
						this._currentWaveIndex++;
						StartCoroutine(RepeatEnemyWave());
					}
				}
				else
				{
					if(this._currentWaveIndex >= this._waves.Length)
					{
						StartCoroutine(CheckStableTransition());
					}
				}
			}
			else
			{
				StartCoroutine(CheckUnableToKillTarget(0));
			}
		}
	}
	
	/// <summary>
	/// Check the enemies remain or not
	/// </summary>
	private IEnumerator CheckUnableToKillTarget(int count)
	{
		// After 0.1 s, counts active hostiles and drops inactive ones from their lists. When none
		// are left, it calls NextStepPhase again; otherwise it stops, and a later death starts a
		// new check.
		yield return new WaitForSeconds(0.1f);
		
		int remainCount = 0;
		
		
		CharacterBehaviorController[] remainEnemies = _enemies.ToArray();
		CharacterBehaviorController[] remainEvils = _neutralEvils.ToArray();
		
		int cnt = remainEnemies.Length;
		for(int i=0; i<cnt; i++)
		{
			if(remainEnemies[i].gameObject.active)
			{
				remainCount++;
			}
			else
			{
				_enemies.Remove(remainEnemies[i]);
			}
		}
		
		cnt = remainEvils.Length;
		for(int i=0; i<cnt; i++)
		{
			if(remainEvils[i].gameObject.active)
			{
				remainCount++;
			}
			else
			{
				_neutralEvils.Remove(remainEvils[i]);
			}
		}
		
		if(remainCount == 0)
		{
			NextStepPhase();
		}
	}
	
	// Check clear transition
	private IEnumerator CheckStableTransition()
	{
		// Polls every 0.1 s while a zoom runs. With a clear speech, it locks control, disables
		// mercenary colliders, waits the speech delay and opens the dialog, then keeps polling
		// until endSpeech clears the speech flag. Finally it either consumes the Ariana flag once
		// or disables colliders and transitions.
		yield return new WaitForSeconds(0.1f);
		
		if(ImageEffect.instance.isRunningZoom)	// ZOOM 끝난후 SEGMENT TRANSITION
		{
			StartCoroutine(CheckStableTransition());
		}
		else
		{
			if(_existClearSpeech)	// MAKE DIRECTION SPEECH
			{
				if(_endSpeech)
				{
					_existClearSpeech = false;
				}
				else
				{
					_gameSceneManager.DeactivateControl();	// gdsF2 에서 touchReset 되어지는 것 막기
					if(_mercenaries != null)
					{
						int size = _mercenaries.Count;
						for(int i=0; i<size; i++)
						{
							_mercenaries[i].selfCollider.enabled = false;
						}
					}
					
					yield return new WaitForSeconds(_speechDelay);
					_gameSceneManager.StartDialog(true);
				}
				StartCoroutine(CheckStableTransition());
			}
			else if(_arianaSegmentKipper && !_ocurusSegmentKipper)	// 아리안나 segment에서 다음으로 전환 안되게 막기
			{
				_arianaSegmentKipper = false;
				_ocurusSegmentKipper = false;
			}
			else
			{
				if(_mercenaries != null)
				{
					int size = _mercenaries.Count;
					for(int i=0; i<size; i++)
					{
						_mercenaries[i].selfCollider.enabled = false;
					}
				}
				
				_gameSceneManager.SegmentTransition(_waitTimeForNextWave);
				this._waitTimeForNextWave = 0.0f;
			}
		}
	}
	
	// Command
	public void MercenaryMove(float currentViewPosition, bool moveRight)
	{
		// Keeps each mercenary's Y and picks a new X around the view position plus half the screen
		// width. Example with view 1000 and half width 480: moving right gives 1352 to 1544,
		// moving left gives 1416 to 1608. Reserved actions are cancelled first so the move takes
		// effect.
		int cnt = _mercenaries.Count;
		for(int i=0; i<cnt; i++)
		{
			CharacterBehaviorController controller = _mercenaries[i];
			Vector3 destPos = controller.transform.position;
			
			float halfScreenWidth = _cameraUtil.fixedHalfScreenWidth;

			// 클리어 스테이지에서 캐릭터들이 화면 끝에서 이동할 때, 빨리 움직이는 경우가 있는 이슈 TF-101
			// Y 값의 경우에는, 서로 조금씩 다른 값을 가지므로 없앴음
			if(moveRight)
			{
				destPos.x = currentViewPosition + Random.Range(halfScreenWidth - 128.0f, halfScreenWidth + 64.0f);
			}
			else
			{
				destPos.x = currentViewPosition + Random.Range(halfScreenWidth - 64.0f, halfScreenWidth + 128.0f);
			}

			controller.CancelAllReserved();
			controller.OnMove(destPos);
		}
	}
	
	/// <summary>
	/// StartSegment turns AI on. Turning it off also drops current targets and puts enemies,
	/// neutral evils and neutral goods on standby; mercenaries are never touched here.
	/// </summary>
	public void EnemyAITurn(bool onOff)
	{
		if(onOff)
		{
			foreach(CharacterBehaviorController controller in _enemies)
			{
				controller.ActivateAI();
			}
			
			foreach(CharacterBehaviorController controller in _neutralEvils)
			{
				controller.ActivateAI();
			}
			
			foreach(CharacterBehaviorController controller in _neutralGoods)
			{
				controller.ActivateAI();
			}
		}
		else
		{
			foreach(CharacterBehaviorController controller in _enemies)
			{
				controller.DeactivateAI();
				controller.ReleaseTarget();
				controller.ChangeCondition(ConditionType.Standby);
			}
			
			foreach(CharacterBehaviorController controller in _neutralEvils)
			{
				controller.DeactivateAI();
				controller.ReleaseTarget();
				controller.ChangeCondition(ConditionType.Standby);
			}
			
			foreach(CharacterBehaviorController controller in _neutralGoods)
			{
				controller.DeactivateAI();
				controller.ReleaseTarget();
				controller.ChangeCondition(ConditionType.Standby);
			}
		}
	}
	
	// Select character
	public CharacterBehaviorController[] GetAllCharacterList()
	{
		// Order is mercenaries, enemies, neutral goods, neutral evils; each call returns a new
		// array.
		this._allCharacterList.Clear();

		foreach(CharacterBehaviorController controller in _mercenaries)
		{
			this._allCharacterList.Add(controller);
		}
		
		foreach(CharacterBehaviorController controller in _enemies)
		{
			this._allCharacterList.Add(controller);
		}
		
		foreach(CharacterBehaviorController controller in _neutralGoods)
		{
			this._allCharacterList.Add(controller);
		}
		
		foreach(CharacterBehaviorController controller in _neutralEvils)
		{
			this._allCharacterList.Add(controller);
		}
		
		return _allCharacterList.ToArray();
	}
	
	/// <summary>
	/// Neutral evils count as opponents of every force, including Enemy, and enemies are opponents
	/// of NeutralEvil. Mercenaries and neutral goods share one opponent set.
	/// </summary>
	public CharacterBehaviorController[] GetOpponentCharacterList(DRBelongForceType forceType)
	{
		_opponentList.Clear();
		
		switch(forceType)
		{
		case DRBelongForceType.Mercenary :
		case DRBelongForceType.NeutralGood :
			foreach(CharacterBehaviorController controller in _enemies)
			{
				this._opponentList.Add(controller);
			}
			
			foreach(CharacterBehaviorController controller in _neutralEvils)
			{
				this._opponentList.Add(controller);
			}
			break;
		case DRBelongForceType.Enemy :
			foreach(CharacterBehaviorController controller in _mercenaries)
			{
				this._opponentList.Add(controller);
			}
			
			foreach(CharacterBehaviorController controller in _neutralGoods)
			{
				this._opponentList.Add(controller);
			}
			
			foreach(CharacterBehaviorController controller in _neutralEvils)
			{
				this._opponentList.Add(controller);
			}
			break;
		case DRBelongForceType.NeutralEvil :
			foreach(CharacterBehaviorController controller in _enemies)
			{
				this._opponentList.Add(controller);
			}
			
			foreach(CharacterBehaviorController controller in _mercenaries)
			{
				this._opponentList.Add(controller);
			}
			
			foreach(CharacterBehaviorController controller in _neutralGoods)
			{
				this._opponentList.Add(controller);
			}
			break;
		}
		
		return _opponentList.ToArray();
	}
	
	/// <summary>
	/// Mercenaries and neutral goods are friendly to each other; enemies and neutral evils each
	/// have only themselves as friends.
	/// </summary>
	public CharacterBehaviorController[] GetFriendlyCharacterList(DRBelongForceType forceType)
	{
		_friendlyList.Clear();
		
		switch(forceType)
		{
		case DRBelongForceType.Mercenary :
		case DRBelongForceType.NeutralGood :
			foreach(CharacterBehaviorController controller in _mercenaries)
			{
				this._friendlyList.Add(controller);
			}
			
			foreach(CharacterBehaviorController controller in _neutralGoods)
			{
				this._friendlyList.Add(controller);
			}
			break;
		case DRBelongForceType.Enemy :
			foreach(CharacterBehaviorController controller in _enemies)
			{
				this._friendlyList.Add(controller);
			}
			break;
		case DRBelongForceType.NeutralEvil :
			foreach(CharacterBehaviorController controller in _neutralEvils)
			{
				this._friendlyList.Add(controller);
			}
			break;
		}
		
		return _friendlyList.ToArray();
	}
	
	public CharacterBehaviorController[] GetRevivalList()
	{
		return _revivalList.ToArray();
	}
	
	public void RevivalHandled()
	{
		// Every waiting unit goes back into _mercenaries, and the revival list is emptied.
		CharacterBehaviorController[] revivalUnits = _revivalList.ToArray();
		
		int cnt = revivalUnits.Length;
		for(int i=0; i<cnt; i++)
		{
			_mercenaries.Add(revivalUnits[i]);
		}
		
		_revivalList.Clear();
	}
	
	// Character's behavior
	public void CharacterGoneOut(CharacterBehaviorController characterBehaviorController, DRCharacterPostBehaviorType goneType)
	{
		// Escapes and fade-outs remove the character without GoodManDown or BadManDown, so they
		// never fail the stage or advance a phase; a mercenary removed this way still lands in the
		// revival list. Escapers walk to -halfScreenWidth on the left or to field width plus
		// halfScreenWidth on the right.
		switch(goneType)
		{
		case DRCharacterPostBehaviorType.Keep :
			break;
		case DRCharacterPostBehaviorType.EscapeToLeft :
			RemoveFromBelongForceList(characterBehaviorController);
			Vector3 posLeft = new Vector3(-_cameraUtil.fixedHalfScreenWidth, characterBehaviorController.selfTransform.position.y, 0.0f);
			characterBehaviorController.OnWalk(posLeft, this);
			characterBehaviorController.UntouchableEscaper();
			break;
		case DRCharacterPostBehaviorType.EscapeToRight :
			RemoveFromBelongForceList(characterBehaviorController);
			Vector3 posRight = new Vector3(_fieldWidth + _cameraUtil.fixedHalfScreenWidth, characterBehaviorController.selfTransform.position.y, 0.0f);
			characterBehaviorController.OnWalk(posRight, this);
			characterBehaviorController.UntouchableEscaper();
			break;
		case DRCharacterPostBehaviorType.FadeOut :
			RemoveFromBelongForceList(characterBehaviorController);
			characterBehaviorController.GoneWithFadeOut();
			// Clears only the local parameter; the caller's reference is untouched.
			characterBehaviorController = null;
			break;
		}
	}
	
	// IBehaviorModuleListener 
	public void CompleteOneAttack(CharacterBehaviorController invokerController)
	{
	}
	
	/// <summary>
	/// This and the other empty callbacks exist only to satisfy IBehaviorModuleListener.
	/// </summary>
	public void OnOneAttaking(CharacterBehaviorController invokerController)
	{
	}
	
	public void CompleteMove(CharacterBehaviorController moverController)
	{
		// Ariana's arrival removes her with a forced erase, clears her state and transitions;
		// Ocurus's runner is removed and its state is cleared after 0.4 s. Every mover, scripted
		// or not, then has UntouchableEscaperHandler called.
		if(moverController == _ariana && _arianaRunningStarted)
		{
			CharacterDown(moverController, true);
			_arianaRunningStarted = false;
			_ariana = null;
			
			this._gameSceneManager.SegmentTransition();
		}
		else if(moverController == _ocurusRunner && _ocurusRunningStarted)
		{
			CharacterDown(moverController, true);
			
			StartCoroutine(OculusRunningComplete());
		}
		
		moverController.UntouchableEscaperHandler();
		moverController = null;
	}
	
	public void CompleteHit(CharacterBehaviorController hittedController)
	{
	}
	
	public void CompleteAppear(CharacterBehaviorController selfController)
	{
		// Each golem appearance raises its level count and transitions the segment; any other
		// character that appeared gets its AI turned on.
		if(selfController.characterType == CharacterType.Stone_Golem)
		{
			_stoneGolemAppearLevel += 1;
			this._gameSceneManager.SegmentTransition();
		}
		else
		{
			selfController.ActivateAI();
		}
	}
	
	/// <summary>
	///  complete
	/// </summary>
	public void CompleteSkill(CharacterBehaviorController invokerController, SkillId skillId)
	{
	}
	
	/// <summary>
	/// start
	/// </summary>
	public void StartSkill(CharacterBehaviorController invokerController, SkillId skillId, int skillEntryNumber, bool isUnbeatable)
	{
	}
	
	public void CancelBehavior(CharacterBehaviorController invokerController, ConditionType condition)
	{
	}
	
	public void ChangeCondition(ConditionType condition)
	{
	}
}
