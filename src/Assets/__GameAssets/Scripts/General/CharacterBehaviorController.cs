/*
 * Coordinates one battle character. Awake collects the animation, AI, move, attack, skill, hit and
 * buff modules. Setting characterType loads the data for that type and hands it to the modules.
 * Init then registers animation clips, initializes the modules and derives the force from the
 * GameObject tag. Move, attack, skill and hit requests go through the On* methods; while the
 * character cannot act, most requests become reservations that the CheckState coroutine replays
 * every 0.1 seconds. ChangeCondition is the central state switch: each ConditionType sets the
 * _cannotAction lock, pauses or resumes modules and picks an animation. Calls must come in this
 * order: Awake, then the characterType setter, then Init, and HP bar, select round and command
 * line must be assigned before Reset, Revive or Selected.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Acts as an animation listener only for the death clip: ChangeCondition(Died) passes this object
/// to AnimationModule.Play when remain animations exist, and ReceiveAnimationEvent then chains the
/// remain animation.
/// </summary>
public class CharacterBehaviorController : MonoBehaviour, IAnimationModuleListener {

	///////////////////////////////////////////////////////////////////////////
	//
	// 멤버 변수
	//
	///////////////////////////////////////////////////////////////////////////

	private static EffectExecuter _exclamationMark;
	/// <summary>
	/// Both emoticon executers are static, so one instance of each is shared by every character and
	/// created lazily by ShowEmoticon.
	/// </summary>
	private static EffectExecuter _questionMark;
	/// <summary>
	/// Indexed by position in the code below: [0] is played for Standby and after each attack, [1]
	/// for Stun and [2] for Died.
	/// </summary>
	private CherryAnimationData[] _defaultAniDataArray;
	private AppearAnimationData[] _appearAniDataArray;
	private RemainAnimationData[] _remainAniDataArray;
	/// <summary>
	/// Holds only the first entry of the module data's dyingEffects, or null when that array is
	/// null.
	/// </summary>
	private EffectExecuter _dyingEffect;

	/// <summary>
	/// Set by OnAppear and notified by WaitAppearance once the appear animation has finished.
	/// </summary>
	private IBehaviorModuleListener _appearListener;

	private BaseCharacterData _characterData;
	private Transform _selfTransform;
	private Transform _targetTransform;
	private CharacterController _selfCollider;
	private EasyMotion2D.SpriteRenderer _selfBodyRenderer;
	private EasyMotion2D.SpriteRenderer _selfShadowRenderer;

	private AnimationModule _animationModule;
	private BaseAIController _aiController;
	private MoveModule _moveModule;
	private AttackModule _attackModule;
	private SkillModule _skillModule;
	private HitModule _hitModule;
	private BuffModule _buffModule;
	private OverlapPositionChecker _overlapChecker;
	private AttackedLocationDisposer _attackedLoactionDisposer;

	private ConditionType _currentCondition;
	/// <summary>
	/// ChangeCondition copies the current condition here before overwriting it, so this always
	/// holds the state just left.
	/// </summary>
	private ConditionType _beforeCondition;

	/// <summary>
	/// Starts true, so CheckState replays no reservations until ChangeCondition(Standby) or
	/// WaitAppearance clears it.
	/// </summary>
	private bool _cannotAction = true;
	/// <summary>
	/// Set by CheckState itself and cleared only in OnDisable, so Start and OnEnable cannot start a
	/// second polling loop.
	/// </summary>
	private bool _isActivated = false;
	/// <summary>
	/// Set by ReleaseTarget when the target is dropped during a skill or an attack animation;
	/// StopAttacking clears it once the deferred release is carried out.
	/// </summary>
	private bool _reservedReleaseTarget = false;
	private bool _isBattleMode = false;
	private bool _isInvisible = false;
	/// <summary>
	/// True only between StartSkill and CompleteSkill; while set, OnHit ignores every hit whose
	/// invoker data is not forced.
	/// </summary>
	private bool _isUnbeatableSkill = false;
	/// <summary>
	/// Ensures the remain animation starts only once after the death clip ends; Init, Reset,
	/// OnAppear and Died clear it.
	/// </summary>
	private bool _isPlayingRemainAnimation = false;
	private bool _isForcedTarget = false;

	private CharacterType _characterType = CharacterType.None;
	private DRBelongForceType _belongForceType;
	/// <summary>
	/// ResetColor restores these original values; currentColor and _renderModeType track what was
	/// last applied.
	/// </summary>
	private Color _originalColor;
	private SpriteRenderModeType _originalRenderMode;
	private Color _currentColor;
	private SpriteRenderModeType _renderModeType;

	private StageManager _stageManager;
	private GameSceneManager _gameSceneManager;
	private SelectRound _selectRound;
	private CmdLine _cmdLine;
	private SkillIconSet _skillIconSet;
	private HPBar _hpBar;
	private GameTouchInterface _gameTouchInterface;

    private WeaponChange m_WpChange;

	///////////////////////////////////////////////////////////////////////////
	//
	// 정의
	//
	///////////////////////////////////////////////////////////////////////////

	#region getter 와 setter

	public CherryAnimationData[] defaultAniDataArray {
		get { return this._defaultAniDataArray; }
	}
	public Transform selfTransform {
		get { return this._selfTransform; }
	}
	public Transform targetTransform {
		get { return this._targetTransform; }
		set { this._targetTransform = value; }
	}
	public CharacterController selfCollider {
		get { return this._selfCollider; }
	}
	public EasyMotion2D.SpriteRenderer selfRenderer {
		get { return this._selfBodyRenderer; }
	}

	public AnimationModule animationModule {
		get { return this._animationModule; }
	}
	public MoveModule moveModule {
		get { return this._moveModule; }
	}
	public AttackModule attackModule {
		get { return this._attackModule; }
	}
	public SkillModule skillModule {
		get { return this._skillModule; }
	}
	public HitModule hitModule {
		get { return this._hitModule; }
	}
	public BuffModule buffModule {
		get { return this._buffModule; }
	}
	public AttackedLocationDisposer attackedLocationDisposer {
		get { return this._attackedLoactionDisposer; }
	}
	public StageManager stageManager {
		get { return this._stageManager; }
	}
	public GameSceneManager gameSceneManager {
		get { return this._gameSceneManager; }
	}

	public ConditionType currentCondition {
		get { return this._currentCondition; }
	}
	public ConditionType beforeCondition {
		get { return this._beforeCondition; }
	}
	public BaseCharacterData characterData {
		get { return this._characterData; }
	}
	public StatusData statusData {
		// Reads through _characterData, so it is usable only after the characterType setter has
		// loaded data.
		get { return this._characterData.status; }
	}

	public bool isBattleMode {
		get { return this._isBattleMode; }
	}
	public bool isInvisible {
		get { return this._isInvisible; }
		set { this._isInvisible = value; }
	}
	public bool isUnbeatableSkill {
		get { return this._isUnbeatableSkill; }
	}
	public bool isForcedTarget {
		get { return this._isForcedTarget; }
		set { this._isForcedTarget = value; }
	}

	public DRBelongForceType belongForceType {
		get { return this._belongForceType; }
	}
	public CharacterType characterType {
		get { return this._characterType; }
		// Assigning a type immediately loads and distributes that type's data, so the modules
		// fetched in Awake must already exist.
		set {
			this._characterType = value;
			SetCharacterData(this._characterType);
		}
	}
	public int sizeX {
		// The size is scaled by the absolute local scale because a negative scale.x only flips the
		// facing. For example, sizeX 101 with localScale.x -0.75 gives (int)75.75 = 75.
		get { return (int)(this._characterData.sizeX * Mathf.Abs(this._selfTransform.localScale.x)); }
	}
	public int sizeY {
		get { return (int)(this._characterData.sizeY * Mathf.Abs(this._selfTransform.localScale.y)); }
	} 
	public int halfSizeX {
		get { return (int)(this._characterData.halfSizeX * Mathf.Abs(this._selfTransform.localScale.x)); } 
	}
	public int halfSizeY {
		get { return (int)(this._characterData.halfSizeY * Mathf.Abs(this._selfTransform.localScale.y)); } 
	}

	public SkillIconSet skillIconSet {
		get { return this._skillIconSet; }
	}
	public Vector3 destination {
		// Forwards to the move module's current destination.
		get { return this._moveModule.destination; }
	}

	public bool cannotAction {
		get { return this._cannotAction; }
	}

	public SelectRound selectRound {
		set { this._selectRound = value; }
	}

	public HPBar hpBar {
		get { return this._hpBar; }
	}
	/// <summary>
	/// The same bar is shared with the hit and move modules so they can update it directly.
	/// </summary>
	public void SetHPBar(HPBar hpBar) {
		this._hpBar = hpBar;
		this._hitModule.hpBar = hpBar;
		this._moveModule.hpBar = hpBar;
	}

	public CmdLine cmdLine {
		set { this._cmdLine = value; }
	}
	
	public Color originalColor {
		get { return this._originalColor; }
		set { this._originalColor = value;}
	}
	public SpriteRenderModeType originalRenderMode {
		get { return this._originalRenderMode; }
		set { this._originalRenderMode = value;}
	}
	public Color currentColor {
		get { return this._currentColor; }
		// Writes through to the body renderer at once; ChangeColor uses this setter.
		set {
			this._currentColor = value;
			this._selfBodyRenderer.color = this._currentColor;
		}
	}
	public SpriteRenderModeType renderModeType {
		get { return this._renderModeType; }
	}
	#endregion

	#region MonoBehaviour 콜백

	/// <summary>
	/// Gets AnimationModule, AI and collider from this object and the other modules from its
	/// children. The managers come from the main camera. The children "Shadow" and "Modules" must
	/// exist, because Find is dereferenced without a check.
	/// </summary>
	void Awake() {
		this._selfTransform = base.transform;
		this._selfCollider = this._selfTransform.GetComponent<CharacterController>();
		this._selfBodyRenderer = this._selfTransform.GetComponent<EasyMotion2D.SpriteRenderer>();

		this._animationModule = this._selfTransform.GetComponent<AnimationModule>();
		this._aiController = this._selfTransform.GetComponent<BaseAIController>();
		this._moveModule = this._selfTransform.GetComponentInChildren<MoveModule>();
		this._attackModule = this._selfTransform.GetComponentInChildren<AttackModule>();
		this._skillModule = this._selfTransform.GetComponentInChildren<SkillModule>();
		this._hitModule = this._selfTransform.GetComponentInChildren<HitModule>();
		this._buffModule = this._selfTransform.GetComponentInChildren<BuffModule>();
		this._stageManager = Camera.main.GetComponent<StageManager>();
		this._gameSceneManager = Camera.main.GetComponent<GameSceneManager>();
		this._selfShadowRenderer = this._selfTransform.Find("Shadow").gameObject.GetComponent<EasyMotion2D.SpriteRenderer>();
		this._skillIconSet = this._selfTransform.Find("Modules").GetComponent<SkillIconSet>();
		this._gameTouchInterface = CameraUtil.instance.gameTouchInterface;

		_attackedLoactionDisposer = new AttackedLocationDisposer(this);
		_overlapChecker = new OverlapPositionChecker();
		// The original render mode defaults to AlphaBlend; ResetColor falls back to it until a
		// caller sets another mode.
		_originalRenderMode = SpriteRenderModeType.AlphaBlend;

        m_WpChange = new WeaponChange();
	}

	/// <summary>
	/// On first activation OnEnable runs before Start; StartCoroutine runs CheckState up to its
	/// first yield, which sets _isActivated, so Start then skips.
	/// </summary>
	void Start() {
		if(!this._isActivated)
			StartCoroutine(CheckState());
    }
	
	void OnEnable() {
		if(!this._isActivated)
			StartCoroutine(CheckState());
    }

	/// <summary>
	/// Only when the GameObject itself is inactive are the coroutines stopped and the flag cleared;
	/// the next OnEnable then restarts CheckState. Reset relies on this through its
	/// SetActiveRecursively(false/true) pair.
	/// </summary>
	void OnDisable() {
		if(!gameObject.active) {
			StopAllCoroutines();
			_isActivated = false;
		}
    }

	void OnDestroy() {
		ReleaseSelf();
	}
	/// <summary>
	/// Stops the coroutines of this object and of every module, releases the helper objects and the
	/// data, clears both renderers and drops all references. Afterwards any method that touches
	/// modules or data must not be called; OnDestroy calls it.
	/// </summary>
	public void ReleaseSelf() {
		
		StopAllCoroutines();
		if(null != _aiController) {
        	this._aiController.StopAllCoroutines();
			this._aiController = null;
		}
		if(null != _animationModule) {
			this._animationModule.StopAllCoroutines();
			this._animationModule = null;
		}
		if(null != _skillModule) {
        	this._skillModule.StopAllCoroutines();
			this._skillModule = null;
		}
		if(null != _attackModule) {
	        this._attackModule.StopAllCoroutines();
			this._attackModule = null;
		}
		if(null != _moveModule) {
        	this._moveModule.StopAllCoroutines();
			this._moveModule = null;
		}
		if(null != _hitModule) {			
	        this._hitModule.StopAllCoroutines();
			this._hitModule = null;
		}

		if(null != _buffModule) {
        	this._buffModule.StopAllCoroutines();
			this._buffModule = null;
		}

		if(null != _overlapChecker) {
			this._overlapChecker.ReleaseSelf();
			this._overlapChecker = null;
		}
		if(null != _attackedLoactionDisposer) {
			this._attackedLoactionDisposer.ReleaseSelf();
			this._attackedLoactionDisposer = null;
		}

		if(null != _characterData) {
			// Active status is cleared before the module data is released, while the status object
			// is still reachable.
			this._characterData.status.ClearActiveStatus();			
			this._characterData.ReleaseModuleData();
			this._characterData = null;
		}

		if(null != _selfBodyRenderer) {
			this._selfBodyRenderer.Clear();
			this._selfBodyRenderer = null;
		}
		if(null != _selfShadowRenderer) {
			this._selfShadowRenderer.Clear();
			this._selfShadowRenderer = null;
		}

		this._selfTransform = null;
		this._selfCollider = null;
		this._targetTransform = null;

        this._defaultAniDataArray = null;
        this._appearAniDataArray = null;
        this._remainAniDataArray = null;
        this._dyingEffect = null;
        this._appearListener = null;

		this._stageManager = null;
		this._gameSceneManager = null;
		this._gameTouchInterface = null;
        this._selectRound = null;
		this._cmdLine = null;
        this._skillIconSet = null;
		this._hpBar = null;
	}

	// 일정 주기 마다 캐릭터 상태를 체크한다.
	IEnumerator CheckState() {
		this._isActivated = true;
		while(true) {
			yield return new WaitForSeconds(0.1f);
			if(!this._cannotAction) {
				// Priority is skill, then attack, then move; a reserved skill fires even during an
				// attack animation, while attack and move wait until that animation ends.
				if(this._skillModule.isReserved) { // 스킬예약이 최우선
					this._skillModule.InvokeReserved();
				} else if(this._attackModule.isReserved && !this._attackModule.isAttackingAnimation) { // 공격예약이 그 다음
					// Movement is stopped first so the character does not keep walking while the
					// reserved attack starts.
					this._moveModule.Stop();
					this._attackModule.InvokeReserved();
				} else if(this._moveModule.isReserved && !this._attackModule.isAttackingAnimation) {
					// Moving is set before the move starts, so ChangeCondition launches the
					// repeating CorrectPosition loop for this move.
					ChangeCondition(ConditionType.Moving);
					this._attackModule.Stop();
					this._moveModule.MoveReserved(_characterData.status);
				}
			}
		}
	}

	// 다른 캐릭터들과 겹친 영역에 있으면 밀어낸다.
	IEnumerator CorrectPosition(bool isRepeated) {
		if(DRBelongForceType.Mercenary == this._belongForceType && null != _overlapChecker) {
			if(isRepeated) {
				while(true) {
					yield return new WaitForSeconds(0.2f);
					this._overlapChecker.ProcessOverlap();
				}
			} else {
				this._overlapChecker.ProcessOverlap();
                yield return null;
			}
		}
	}

	#endregion

	///////////////////////////////////////////////////////////////////////////
	//
	// 캐릭터 관련 프로퍼티 설정
	//
	///////////////////////////////////////////////////////////////////////////

	private void SetCharacterData(CharacterType type) {
		// Types marked cloneAvailable get a private copy so per-character state is not shared;
		// otherwise every character of that type uses the pooled instance.
		BaseCharacterData characterData = CharacterDataPool.instance.GetCharacterData(type);
		if(characterData.cloneAvailable) {
			this._characterData = characterData.Clone();
		} else {
			this._characterData = characterData;
		}
		// The AI controller is optional; the attack, hit and buff modules are assumed present.
		if(null != this._aiController) {
			this._aiController.statusData = this._characterData.status;
		}
		this._attackModule.characterData = this._characterData;
		this._hitModule.statusData = this._characterData.status;
        this._buffModule.statusData = this._characterData.status;
	}

	#region 캐릭터 정보 초기화

	/// <summary>
	/// Requires character data from the characterType setter. Registers default, appear and remain
	/// clips, picks the dying effect, initializes four modules, applies passive abilities, derives
	/// the force from the tag, enters Standby and finally sets the weapon image.
	/// </summary>
	public void Init() {
		this._isPlayingRemainAnimation = false;
		this._characterData.Reset();
		this._renderModeType = SpriteRenderModeType.AlphaBlend;

		// AnimationModule 설정
		this._defaultAniDataArray = this._characterData.moduleData.defaultAnimations;
		// The default animation array is iterated without a null check, so every character's
		// module data must provide it; appear and remain arrays are optional.
		foreach(CherryAnimationData aniData in this._defaultAniDataArray) {
			this._animationModule.AddClip(aniData);
		}
		this._appearAniDataArray = this.characterData.moduleData.appearAnimations;
		if(null != this._appearAniDataArray) {
			foreach(AppearAnimationData appearAniData in this._appearAniDataArray) {
				this._animationModule.AddClip(appearAniData.animationData);
			}
		}
		this._remainAniDataArray = this.characterData.moduleData.remainAnimations;
		if(null != this._remainAniDataArray) {
			foreach(RemainAnimationData remainAniData in this._remainAniDataArray) {
				this._animationModule.AddClip(remainAniData.animationData);
			}
		}

		// Dying effect 설정.
		this._dyingEffect = null;
		EffectExecuter[] dyingEffects = this.characterData.moduleData.dyingEffects;
		if(null != dyingEffects) {
			this._dyingEffect = dyingEffects[0];
		}

		// 각 모듈 초기화.
		this._attackModule.Init(this._characterData.moduleData);
		this._moveModule.Init(this._characterData.moduleData);
		this._hitModule.Init(this._characterData.moduleData);
		this._skillModule.Init(this._characterData.moduleData);

		// 패시브어빌리티 초기화.
		foreach(DynamicPassiveAbilitySet abilitySet in this._characterData.dynamicPassiveAbilityList) {
			PassiveAbility ability = abilitySet.ability;
			switch(ability.abilityType) {
				case PassiveAbilityType.AntiStun: 
					this._hitModule.isAntiStun = true;
					break;
				case PassiveAbilityType.Regeneration:
					this._buffModule.SetPassiveBuff(this, ability);
					break;
			}
		}
		this._buffModule.RunPassiveBuff();

		// 소속 정의.
		if(this.gameObject.tag.Equals("Mercenary")) {
			this._belongForceType = DRBelongForceType.Mercenary;
			this._overlapChecker.Init(this);
			this._overlapChecker.isActivated = true;
		} else if(this.gameObject.tag.Equals("Enemy")) {
			this._belongForceType = DRBelongForceType.Enemy;
		} else if(this.gameObject.tag.Equals("NeutralGood")) {
			this._belongForceType = DRBelongForceType.NeutralGood;
		} else if(this.gameObject.tag.Equals("NeutralEvil")) {
			this._belongForceType = DRBelongForceType.NeutralEvil;
		} else if(this.gameObject.tag.Equals("NoBrain")) {
			this._belongForceType = DRBelongForceType.NoBrain;
		}

		// Standby clears _cannotAction and plays the idle clip, which makes the character
		// controllable.
		ChangeCondition(ConditionType.Standby);

        //카레이스 사용무기변경
        if ((int)_characterType >= (int)CharacterType.Swordman_Aaron_M && (int)_characterType <= (int)CharacterType.Assassin_Axmed_F)
        {
            if (_characterData.ItemWeapon != null)
            {
                m_WpChange.SetWeaponChange(this._selfBodyRenderer, _characterType, _characterData.ItemWeapon.ImageId);
            }else{
                m_WpChange.SetWeaponChange(this._selfBodyRenderer, _characterType, 0);
            }
        }

    }
	// 리셋. 버튼 Exit 클럭으로 리셋.
	public void Reset() {
		// Deactivating and reactivating the object makes OnDisable stop all coroutines, including
		// CheckState, and OnEnable start CheckState again.
		this.gameObject.SetActiveRecursively(false);
		this._isPlayingRemainAnimation = false;

        ImageEffect.instance.StopFade(this._selfBodyRenderer);
        ImageEffect.instance.StopFade(this._selfShadowRenderer);
		this._selfBodyRenderer.color.a = 1f;
		this._selfShadowRenderer.color.a = 1f;
		this.ResetColor();
		this.statusData.ClearActiveStatus();
		this.statusData.currentHp = this.statusData.totalMaxHp;
		this._hpBar.Reset(true, this.statusData.totalMaxHp);
		// HP bar direction follows the sign of scale.x: positive gives 1, zero or negative gives
		// -1.
		if(this._selfTransform.localScale.x > 0) {
			this._hpBar.ChangeDirection(1);
		} else {
			this._hpBar.ChangeDirection(-1);
		}
		this._selectRound.ForceHide();
		this._targetTransform = null;
		this._skillIconSet.ResetCoolTime(true);
		this._moveModule.Stop();
		if(DRBelongForceType.Mercenary == this._belongForceType) {
			this._overlapChecker.isActivated = true;
		}
		this.gameObject.SetActiveRecursively(true);
		// The collider must be enabled before ChangeCondition(Standby), because ChangeCondition
		// refuses to leave Died while the collider is disabled.
		this._selfCollider.enabled = true;
        this._buffModule.RunPassiveBuff();
        this.ChangeCondition(ConditionType.Standby);
	}
	
	// 부활
	public void Revive(Vector3 position, int recoveryHp) {
		this._characterData.status.currentHp = recoveryHp;
		this._hpBar.UpdateValue(recoveryHp);
		this._selfTransform.position
			= position;
		this._selfTransform.localScale 
			= CommonMethod.CheckScale(position.y);
		this._selfBodyRenderer.depth 
			= CommonMethod.CheckDepth(position.y);
		this.Reset();
		// Started by name with false, so the overlap correction runs a single pass and can still
		// be stopped by name.
		StartCoroutine("CorrectPosition", false);
		if(null != this._aiController) {
			this._aiController.RunSupportBehavior();
		}
	}

	#endregion

	///////////////////////////////////////////////////////////////////////////
	//
	// 외부 호출을 통한 캐릭터 반응 정의
	//
	///////////////////////////////////////////////////////////////////////////

	#region 동작, 공격, 스킬발동, 피격 외부 호출 메서드 정의

	#region 출연(OnAppear)

	public void OnAppear(Vector3 appearPosition, IBehaviorModuleListener listener) {
		this.OnAppear(appearPosition, false, listener);
	}

	/// <summary>
	/// Does nothing when the character has no appear animations. Otherwise it locks actions and
	/// disables the collider, which makes OnHit ignore hits, stops all behavior, moves the
	/// character and plays the first appear clip. With pause the clip is paused and WaitAppearance
	/// is not started, so this method leaves the lock and collider as set here.
	/// </summary>
	public void OnAppear(Vector3 appearPosition, bool pause, IBehaviorModuleListener listener) {
		if(null == _appearAniDataArray) {
			return;
		}
		this._cannotAction = true;
		this._selfCollider.enabled = false;
		this._isPlayingRemainAnimation = false;
		DeactivateAI();
		this._moveModule.Stop();
		this._attackModule.Stop();
		this._skillModule.Stop();
		this._attackedLoactionDisposer.ResetAllLocation();
		this._selectRound.ForceHide();
		this._targetTransform = null;

		// 캐릭터 위치, 크기, 깊이값 정의.
		this._selfTransform.position
			= appearPosition;
		this._selfBodyRenderer.depth 
			= CommonMethod.CheckDepth(appearPosition.y);

		// 출연 load animation 실행.
		this._appearListener = listener;
		_animationModule.Stop();
		_animationModule.Play(_appearAniDataArray[0].animationData, null);

		if(pause) {
			_animationModule.Pause();
		} else {

			// 출연 effect 실행.
			if(null != this._appearAniDataArray[0].appearEffects) {
				// Only the first appear effect is shown, at the body's depth minus 1, with scale
				// and direction computed from the appear position and current facing.
				this._appearAniDataArray[0].appearEffects[0].Show(
					appearPosition,
					CommonMethod.CheckScale(appearPosition.y),
					CommonMethod.CheckDirection(this._selfTransform.localScale.x),
					this._selfBodyRenderer.depth - 1,
					null
				);
			}

			// 출연 animation 실행 및 대기.
			StartCoroutine(WaitAppearance());
		}
	}
	IEnumerator WaitAppearance() {
		// Waits the clip length plus 0.2 s; a 1.5 s clip unlocks the character after 1.7 s.
		float waitTime = this._appearAniDataArray[0].animationData.animationClip.length + 0.2f;
		yield return new WaitForSeconds(waitTime);
		// Unlocks actions and the collider before switching to Standby, then reports completion to
		// the stored listener.
		this._cannotAction = false;
		this._selfCollider.enabled = true;
		ChangeCondition(ConditionType.Standby);
		if(null != this._appearListener) {
			this._appearListener.CompleteAppear(this);
		}
	}

	#endregion

    #region 텔레포트(OnTeleport)

    public void OnTeleport(Vector3 destination, IBehaviorModuleListener listener)
    {
        // Teleporting is delegated entirely to the move module; condition and targets are left
        // unchanged here.
        this._moveModule.Teleport(destination, listener);
    }

    #endregion

	#region 특정위치로 이동(OnRun, OnWalk, OnMove)

	/// <summary>
	/// All public overloads forward to the private OnMove, differing only in MovingType, the group
	/// flag and the listener.
	/// </summary>
	public void OnRun(Vector3 destination, IBehaviorModuleListener listener) {
		this.OnMove(destination, MovingType.Run, false, listener);
	}
	public void OnWalk(Vector3 destination, IBehaviorModuleListener listener) {
		this.OnMove(destination, MovingType.Walk, false, listener);
	}
	public void OnMove(Vector3 destination) {
		this.OnMove(destination, MovingType.Default, false, null);
	}
	public void OnMove(Vector3 destination, IBehaviorModuleListener listener) {
		this.OnMove(destination, MovingType.Default, false, listener);
	}
	public void OnMove(Vector3 destination, bool groupMoving) {
		this.OnMove(destination, MovingType.Default, groupMoving, null);
	}
	public void OnMove(Vector3 destination, bool groupMoving, IBehaviorModuleListener listener) {
		this.OnMove(destination, MovingType.Default, groupMoving, listener);
	}


	// 캐릭터를 목적지까지 이동시킨다.
	private void OnMove(Vector3 destination, MovingType movingType, bool groupMoving, IBehaviorModuleListener listener) {
		// Default uses totalMov, Run uses defaultRunMov and Walk uses defaultMov from the status
		// data.
		int currentMov = this._characterData.status.totalMov;
		switch(movingType) {
			case MovingType.Run:
				currentMov = this._characterData.status.defaultRunMov;
				break;
			case MovingType.Walk:
				currentMov = this._characterData.status.defaultMov;
				break;
		}
		// Moves at once only when actions are allowed and no attack animation is playing;
		// otherwise it drops any reserved attack and reserves the move for CheckState.
		if(!this._cannotAction && !this._attackModule.isAttackingAnimation) {
			this._targetTransform = null;
			this._attackModule.Stop();
			this._moveModule.Move(destination, currentMov, movingType, listener);
			ChangeCondition(ConditionType.Moving);
			// A group move also pushes this character out of overlaps with the rest of the group.
			if(groupMoving && null != this._overlapChecker) {
				this._overlapChecker.ProcessGroupMovingOverlap();
			}
		} else {
			this._attackModule.CancelReserved();
			this._moveModule.Reserve(destination, movingType, listener);
		}
	}

	#endregion

	#region 기본공격 요청(OnAttack)
	
	// 상대방에게 기본 공격한다.
	public void OnAttack(Transform target) {
		this.OnAttack(target, null);
	}
  	public void OnAttack(Transform target, IBehaviorModuleListener listener) {
		// Ignores a null target and any target whose collider is disabled, such as one that is
		// dead or still appearing.
		if(null != target && target.GetComponent<CharacterController>().enabled) {
			if(!this._cannotAction) {
				// A pending non-target skill takes the attack command's target and fires instead
				// of a normal attack.
				if(this._skillModule.isNonTarget) {
					this._skillModule.Invoke(target);
				} else if(!this._attackModule.isAttackingAnimation) {
					this._moveModule.Stop();
					// A manual attack turns off the skill module's automatic mode before
					// attacking.
					this._skillModule.DeactivateAuto();
					this._attackModule.Invoke(target, listener);
				} else {
					// Mid-animation, the attack is reserved and any move reservation is cancelled,
					// so CheckState starts the attack after the animation ends.
					this._moveModule.CancelReserved();
					this._attackModule.Reserve(target, listener);
				}
			} else {
				// While locked, an existing skill reservation only receives the new target, a
				// non-target skill is reserved with the current skill number, and anything else
				// becomes an attack reservation.
				if(this._skillModule.isReserved) {
					this._skillModule.Reserve(target);
				} else if(this._skillModule.isNonTarget) {
					this._skillModule.Reserve(target, this._skillModule.currentSkillNumber);
				} else {
					this._moveModule.CancelReserved();
					this._attackModule.Reserve(target, listener);
				}
			}
		}
	}

	#endregion

	#region 스킬발동 요청(OnSkill)

	// 타겟이 없는 경우 - 해당 캐릭터를 대상으로
	public void OnSkill(int skillNumber) {
		// Skills aimed at Enemy or AllCharacters take the attack module's current target; other
		// skill kinds are sent with a null target.
		Transform target = null;
		if(null == target) {
			SkillInvokableTarget skillInvokableTarget = this._skillModule.skillControllers[skillNumber].skillData.invokableTarget;
			switch(skillInvokableTarget) {
				case SkillInvokableTarget.Enemy:
				case SkillInvokableTarget.AllCharacters:						
					target = this._attackModule.targetTransform;
					break;
			}
		}
		this.OnSkill(target, skillNumber, null);
	}
	
	// 타겟이 있는 경우 - 해당 캐릭터의 가장 가까운 타겟을 기준으로
	public void OnSkill(Transform target) {
		this.OnSkill(target, this._skillModule.currentSkillNumber, null);
	}

	// 스킬 아이디로 스킬을 발동
	public void OnSkill(Transform target, ActiveSkillId skillId) {
		// Linear search by skill id; the first matching index is invoked, and no match does
		// nothing.
		int index = -1;
		int length = this._skillModule.skillControllers.Count;
		for(int i=0; i<length; ++i) {
			if((int)skillId == (int)this._skillModule.skillControllers[i].skillData.skillId) {
				index = i;
				this.OnSkill(target, index, null);
				break;
			}
		}
	}

	// 타겟과 스킬순서 번호를 기준으로 스킬을 발동
	public void OnSkill(Transform target
		, int skillNumber) {

		this.OnSkill(target, skillNumber, null);
	}

	// 타겟과 스킬순서 번호를 기준으로 스킬을 발동
	public void OnSkill(Transform target
		, int skillNumber
		, IBehaviorModuleListener listener) {

		// A skill still cooling down in the icon set is never invoked; while locked, a new
		// reservation is made only if none exists yet.
		if(!this._cannotAction) {
			
			// 쿨타임이 다 된 스킬인지 체크.
			if(!_skillIconSet.IsRunning(skillNumber)) {
				this._skillModule.Invoke(target, skillNumber, listener);
			}
		} else { // 스킬대기 예약은 출연중에만 가능
			if(!this._skillModule.isReserved && !_skillIconSet.IsRunning(skillNumber)) {
				this._skillModule.Reserve(target, skillNumber, listener);
			}
		}
	}
	#endregion

	#region 피격, 피드백 요청(OnHit, OnFeedback)

	// 피격. override 형태로 구현.
	public void OnHit(InvokerData invokerData) {
		this.OnHit(invokerData, null);
	}
	public void OnHit(InvokerData invokerData, IBehaviorModuleListener listener) {
		// Hits are ignored while the collider is disabled, and non-forced hits are ignored during
		// an unbeatable skill.
		if(!this._selfCollider.enabled || ((!invokerData.isforced) && this._isUnbeatableSkill)) {
			return;
		}

		this._hitModule.Hit(invokerData, listener);

		//PvP에서는 공격이 들어오면 대기상태가 되더라도 반격시 타겟을 고를수 있도록 예외처리.
		if(!GameManager.instance.isBattleDirection && invokerData.type == InvokerDataType.Attacking) {
			_attackModule.CheckInLimitedArea();
		}

		// In battle mode and outside skills, Enemy and NeutralEvil characters switch to a visible
		// Mercenary or NeutralGood attacker whose totalAggro exceeds the current target's.
		// Attacker 30 against target 20 switches; 20 against 20 keeps the target.
		if(this._isBattleMode && this._currentCondition != ConditionType.Skill) {
			if(DRBelongForceType.Enemy == this._belongForceType
				|| DRBelongForceType.NeutralEvil == this._belongForceType) {

				if(DRBelongForceType.Mercenary == invokerData.invokerController.belongForceType
					|| DRBelongForceType.NeutralGood == invokerData.invokerController.belongForceType) {

					if(null != this._attackModule.targetTransform
						&& !invokerData.invokerTransform.Equals(this._attackModule.targetTransform)
						&& !invokerData.invokerController.isInvisible) {
                        
						CharacterBehaviorController invokerController = invokerData.invokerController;
	
						int invokerAggro = invokerController.statusData.totalAggro;
						int currentTargetAggro = this._attackModule.targetController.statusData.totalAggro;
						
						if(invokerAggro > currentTargetAggro) { //어그로가 높을때만.
							OnAttack(invokerData.invokerTransform);
						}
	                }
                }
            }

			// An idle Mercenary counterattacks any attacker whose force is its opponent.
			if(ConditionType.Standby == this._currentCondition) {
				if(DRBelongForceType.Mercenary == this._belongForceType) {
					if (invokerData.invokerController.IsOpponent(this._belongForceType)) {
						OnAttack(invokerData.invokerTransform);
					}
				}
            }
        }
	}
	
	// 캐릭터가 쳐맞은후 발생하는 피드백(진동, 플래쉬(번쩍함)) 처리하는 버프. 
	// 출연중이거나, d연지 상태에는 발생되어선 안되므로 처리.
	public void OnFeedback(InvokerData feedbackData) {
		// Feedback goes through the same hit module path, but unlike OnHit it ignores the
		// unbeatable-skill flag and only checks for death and a disabled collider.
		if(this._currentCondition != ConditionType.Died && this._selfCollider.enabled) {
			this._hitModule.Hit(feedbackData, null);
		}
	}
	#endregion

	#endregion

	///////////////////////////////////////////////////////////////////////////
	//
	// 캐릭터 상태 지정
	//
	///////////////////////////////////////////////////////////////////////////

	#region 동작 관련 메서드 정의

	// 캐릭터 행동 제한. GameSceneManager에서 보스등장 연출하기 위해 사용.
	public void StopBehavior() {
		// StopAllCoroutines also ends CheckState; because _isActivated stays true, the loop
		// restarts only after the object is deactivated and enabled again.
		this._selfCollider.enabled = false;
		this._hitModule.StopAllBuff();
		this.DeactivateAI();
		this.StopAllCoroutines();
		this.CancelAllReserved();
		this.ReleaseTarget();
	}

	// 자신의 타겟 캐릭터를 해제한다.
	public void ReleaseTarget() {
		if(null != this._targetTransform) {
			// Resolves the controller on the current target transform and releases it through the
			// overload below.
			this.ReleaseTarget(this._targetTransform.GetComponent<CharacterBehaviorController>());
		}
	}
	// 특정 캐릭터를 타겟 후보에서 제거한다.(자신이나 다른 캐릭터가 killedDown 일 경우 해제 하기 위한 것)
	public void ReleaseTarget(CharacterBehaviorController target) {
		if(null == target) {
			return;
		}

		CharacterBehaviorController targetController = this._attackModule.targetController;
		// Only the attack module's current target is dropped here. During a skill or an attack
		// animation the release is deferred through _reservedReleaseTarget; otherwise
		// StopAttacking runs now.
		if(null != targetController && targetController.Equals(target)) { // 특정 캐릭터를 타겟으로 하고 있는 경우
			targetController.RoundHide();
			if(this._currentCondition == ConditionType.Skill //스킬을 쓰는 중에는 스킬 동작이 끝난 후 대기 상태로 전환.
				|| (this._currentCondition == ConditionType.Attacking && this._attackModule.isAttackingAnimation)) { //공격 에니메이션 하는 중에는 에니메이션 끝난 후 대기 상태로 전환.
				this._reservedReleaseTarget = true;
			} else {
				this.StopAttacking(); // 지금 대기 상태로 전환.
			}
		}
		// The target's attack location is freed and both sides are relocated even when it was not
		// the current target.
		this._attackedLoactionDisposer.ResetLocation(target); // 타겟 위치 해제.
		this._attackedLoactionDisposer.RelocateLeft();
		this._attackedLoactionDisposer.RelocateRight();
	}

	// 모든 예약된 동작 해제.
	public void CancelAllReserved() {
		// Besides the reservations themselves, the attack module's skill mode and skill controller
		// are cleared so no pending skill attack survives.
		this._attackModule.isSkillMode = false;
		this._attackModule.skillController = null;
		this._skillIconSet.CancelReserved();
		this._skillModule.CancelReserved();
		this._attackModule.CancelReserved();
		this._moveModule.CancelReserved();
	}

	// 특정 조건만족시 공격을 중단한다.
	private void StopAttacking() {
		// Clearing the deferred flag first means CompleteSkill, CompleteOneAttack or Standby
		// cannot run this twice for the same release.
		this._reservedReleaseTarget = false;
		this._skillModule.DeactivateAuto();
		this._attackModule.Stop();
		this._targetTransform = null;
		if(null != this._aiController) {
			// Tells the AI to pick a new target on its next pass.
			this._aiController.resetTarget = true;
		}
		// Standby is entered only when unlocked, not moving and not already idle, so Standby's
		// side effects are not retriggered.
		if(!this._cannotAction && !this._moveModule.isMoving && ConditionType.Standby != this._currentCondition) {
			ChangeCondition(ConditionType.Standby);
		}
	}

	#endregion

	#region 방향 전환, 아군/적군 체크, 소속/상태 변경 라는 메서드 정의
	// 좌우 방향전환.
	public void ChangeDirection(int direction) {
		// The direction should be 1 or -1; only the sign changes. For example, scale.x -0.8 with
		// direction 1 becomes 0.8.
		Vector3 scale = _selfTransform.localScale;
		scale.x = Mathf.Abs(scale.x) * direction;
		this._selfTransform.localScale = scale;
		// The HP bar is assigned after Awake, so it may still be null here.
		if(null != this._hpBar) {
			this._hpBar.ChangeDirection(direction);
		}
	}

	// 아군 캐릭터인지 체크.
	public bool IsFriendly(DRBelongForceType otherForceType) {
		// Mercenary and NeutralGood are friendly to each other; Enemy only to Enemy and
		// NeutralEvil only to NeutralEvil. NoBrain and any other force are friendly to none.
		bool isFriendly = false;
		switch(this._belongForceType) {
			case DRBelongForceType.Mercenary:
			case DRBelongForceType.NeutralGood:
				switch(otherForceType) {
					case DRBelongForceType.Mercenary:
					case DRBelongForceType.NeutralGood:
						isFriendly = true;
						break;
				}
				break;
			case DRBelongForceType.Enemy:
				switch(otherForceType) {
					case DRBelongForceType.Enemy:
						isFriendly = true;
						break;
				}
				break;
			case DRBelongForceType.NeutralEvil:
				switch(otherForceType) {
					case DRBelongForceType.NeutralEvil:
						isFriendly = true;
						break;
				}
				break;
		}
		return isFriendly;
	}

	// 대조군 캐릭터인지 체크.
	public bool IsOpponent(DRBelongForceType otherForceType) {
		// Mercenary/NeutralGood oppose Enemy and NeutralEvil, and Enemy and NeutralEvil oppose
		// each other, so the relation is symmetric. NoBrain is neither opponent nor friend of
		// anyone.
		bool isEnemy = false;
		switch(this._belongForceType) {
			case DRBelongForceType.Mercenary:
			case DRBelongForceType.NeutralGood:
				switch(otherForceType) {
					case DRBelongForceType.Enemy:
					case DRBelongForceType.NeutralEvil:
						isEnemy = true;
						break;
				}
				break;
			case DRBelongForceType.Enemy:
				switch(otherForceType) {
					case DRBelongForceType.Mercenary:
					case DRBelongForceType.NeutralGood:
					case DRBelongForceType.NeutralEvil:
						isEnemy = true;
						break;
				}
				break;
			case DRBelongForceType.NeutralEvil:
				switch(otherForceType) {
					case DRBelongForceType.Mercenary:
					case DRBelongForceType.Enemy:
					case DRBelongForceType.NeutralGood:
						isEnemy = true;
						break;
				}
				break;
		}
		return isEnemy;
	}
	
	// 캐릭터의 소속 포스를 변경함
	public void ChangeBelongForce(DRBelongForceType belongForceType) {
		// StageManager is called while _belongForceType still holds the old force. The attack and
		// reservations are then dropped, and the tag is updated so tag-based checks agree; NoBrain
		// leaves the tag unchanged.
		this._stageManager.ChangeBelongForce(this, belongForceType);
		this._belongForceType = belongForceType;
		this._attackModule.Stop();
		this._targetTransform = null;
		this._attackModule.CancelReserved();
		this._moveModule.CancelReserved();
		switch(belongForceType) {
		case DRBelongForceType.Mercenary: this._selfTransform.tag = "Mercenary"; break;
		case DRBelongForceType.Enemy: this._selfTransform.tag = "Enemy"; break;
		case DRBelongForceType.NeutralGood: this._selfTransform.tag = "NeutralGood"; break;
		case DRBelongForceType.NeutralEvil: this._selfTransform.tag = "NeutralEvil"; break;
		}
	}

	#endregion

	#region 색과 렌더 모드 변경 및 돌아가기 메서드 정의(ResetColor, ChangeColor)

	public void ResetColor() {
		this.ChangeColor(this._originalColor, this._originalRenderMode);
	}

	public void ChangeColor(Color color) {
		this.currentColor = color;
	}

	public void ChangeColor(Color color, SpriteRenderModeType renderMode) {
		this.currentColor = color;
		EasyMotion2D.SpriteRenderModeSetting renderModeSetting = null;
		this._renderModeType = renderMode;
		// Any mode outside these three falls back to AlphaBlend, but _renderModeType still records
		// the requested mode.
		switch(renderMode) {
			case SpriteRenderModeType.AlphaBlend:
				renderModeSetting = Values.RenderModeAlphaBlend;
				break;
			case SpriteRenderModeType.Additive:
				renderModeSetting = Values.RenderModeAdditive;
				break;
			case SpriteRenderModeType.Brightness:
				renderModeSetting = Values.RenderModeBrightness;
				break;
			default:
				renderModeSetting = Values.RenderModeAlphaBlend;
				break;
		}
		this._selfBodyRenderer.renderMode = renderModeSetting;
	}
	#endregion
	
	#region 캐릭터 이모티콘 이펙트 관리(ShowEmoticon)

	public void ShowEmoticon(Emoticon mark) {
		// The mark is placed 100 units above the collider height, as a vertical offset from this
		// transform.
		float y = _selfCollider.height + 100.0f;
		switch(mark) {
			case Emoticon.ExclamationMark:
				// offsetY is overwritten on every call because the single static executer is
				// shared by characters of different heights.
				if(_exclamationMark == null) {
					_exclamationMark  = new EffectExecuter(EffectId.ExclamationMark, 0f, 0f);
				}
				_exclamationMark.offsetY = y;
				_exclamationMark.Show(Vector3.zero, this._selfTransform, null);
				break;
			case Emoticon.QuestionMark:
				if(_questionMark == null) {
					_questionMark = new EffectExecuter(EffectId.QuestionMark, 0f, 0f);
				}
				_questionMark.offsetY = y;
				_questionMark.Show(Vector3.zero, this._selfTransform, null);
				break;
		}
	}

	#endregion

	#region 전투모드 설정 메서드 정의

	/// <summary>
	/// Director mode turns off battle-only reactions, such as OnHit retargeting and Standby's
	/// return to the screen, and stops AI support behavior.
	/// </summary>
	public void SetDirectorMode() {
		this._isBattleMode = false;
		if(null != this._aiController) {
			this._aiController.StopSupportBehavior();
		}
	}
	public void SetBattleMode() {
		this._isBattleMode = true;
		// Entering battle mode clears the hit module's isAntiEffect flag.
		this._hitModule.isAntiEffect = false;
		if(null != this._aiController) {
			this._aiController.RunSupportBehavior();
		}
	}

	#endregion

	#region 주어진 캐릭터의 스킬순서와 스킬 남은 쿨타임 리턴 메서드 정의

	public int[] GetSkillIndex() {
		// Both queries are answered entirely by the skill module.
		return this._skillModule.GetSkillIndex();
	}
	public float[] GetSkillCoolTimes() {
		return this._skillModule.GetSkillCoolTimes();
	}
	#endregion

	#region 캐릭터 상태 알림 메서드 정의

	// 캐릭터 상태를 알려준다(hit받아 연출시 특정 조건에 필요).
	public bool IsAlive() {
		// Only the Died condition counts as dead; Stun and other states are alive.
		if(ConditionType.Died == this._currentCondition) {
			return false;
		} else {
			return true;
		}
	}
	// 캐릭터 검색
	public bool IsAvailableTarget() {
		bool isAvailableTarget = true;
		// During battle direction every character is a valid target. Otherwise the character is
		// excluded when dead, when its collider is disabled, or when outside the view area by x,
		// measured with the unscaled halfSizeX.
		if(!GameManager.instance.isBattleDirection) {
			if(this._currentCondition == ConditionType.Died
			   || 
			   	!_selfCollider.enabled
			   ||
                !CommonMethod.IsInViewAreaX(_selfTransform.position, _characterData.halfSizeX)) {
			   	isAvailableTarget = false;
			   }
		}
		return isAvailableTarget;
	}

	// AI를 활성화, deactivate 상태로 만든다.
	public void ActivateAI() {
		// Mercenary AI is never activated here, but DeactivateAI below applies to every force.
		if(null != this._aiController
			&& DRBelongForceType.Mercenary != this._belongForceType) {
			this._aiController.Activate();
			this._aiController.RunSupportBehavior();
		}
	}
	public void DeactivateAI() {
		if(null != this._aiController) {
			this._aiController.Deactivate();
			this._aiController.StopSupportBehavior();
		}
	}

	#endregion

	#region 캐릭터 선택, 라운드표시, 스킬모음, 체력바 메서드 정의

	// 캐릭터 선택됐을때 효과.
	public void Selected() {
		Color fadeColor = new Color(0.6f, 0.6f, 0.4f, 0f);
		// Blinks the body between a fixed fade color and the current color, then shows the HP bar
		// and the force-colored round.
		BlinkData blinking = new BlinkData(_selfBodyRenderer, 0.1f, fadeColor, _currentColor, true, this);
		ImageEffect.instance.Blink(blinking);
		HPBarShow();
		RoundShow(true);
	}
	public void Unselected() {
		HPBarHide();
		RoundHide();
		SkillIconHide();
		CmdHide();
	}

	// HP 바
	public void HPBarShow() {
		this._hpBar.Show();
	}
	public void HPBarHide() {
		this._hpBar.Hide();
	}

	// 라운드 표시
	public void RoundShow(bool useOrgColor) {
		// Dead characters never show the round. With useOrgColor the color depends on the force
		// (green, red, yellow, orange, white); otherwise Mercenary and NeutralGood get blue and
		// all others white.
		if(this._currentCondition == ConditionType.Died) {
			return;
		}
		Color roundColor;
		if(useOrgColor) {
			if(this._belongForceType.Equals(DRBelongForceType.Mercenary)) {
				roundColor = Color.green;
			} else if(this._belongForceType.Equals(DRBelongForceType.Enemy)) {
				roundColor = Color.red;
			} else if(this._belongForceType.Equals(DRBelongForceType.NeutralGood)) {
				roundColor = Color.yellow;
			} else if(this._belongForceType.Equals(DRBelongForceType.NeutralEvil)) {
				roundColor = new Color(1.0f, 0.5f, 0, 1.0f);
			} else if(this._belongForceType.Equals(DRBelongForceType.NoBrain)) {
				roundColor = Color.white;
			} else {
				roundColor = Color.white;
			}
		} else {
			if(this._belongForceType.Equals(DRBelongForceType.Mercenary)) {
				roundColor = Color.blue;
			} else if(this._belongForceType.Equals(DRBelongForceType.NeutralGood)) {
				roundColor = Color.blue;
			} else {
				roundColor = Color.white;
			}
		}
		
		this._selectRound.SetColor(roundColor);
		this._selectRound.Show();
	}
	
	public void RoundHide() {
		this._selectRound.Hide();
	}

	// 커맨드 모음
	public void CmdShow(Transform nextCharacter) {
		// The command line is optional and may never be assigned.
		if(this._cmdLine != null) {
			this._cmdLine.Show(nextCharacter);
		}
	}
	public void CmdHide() {
		if(this._cmdLine != null) {
			this._cmdLine.Hide();
		}
	}
	
	// 스킬모음
	public void SkillIconShow() {
		this._skillIconSet.Show();
	}
	public void SkillIconHide() {
		this._skillIconSet.Hide();
	}

	#endregion

	#region 캐릭터위치 기준으로 굵직한 연출(UntouchableEscaper, GoneWithFadeOut)

	// 위치계산 무시하고, AI 를 정지시킨다.
	public void UntouchableEscaper() {
		// Stops position correction, AI, attack, skill and buffs, frees attack locations, hides
		// the round and disables the collider. It then makes every character on the stage drop
		// this one as a target, but does not lock actions; UntouchableEscaperHandler does that.
		StopCoroutine("CorrectPosition");
		this.DeactivateAI();
		this._attackModule.Stop();
		this._attackModule.CancelReserved();
		this._skillModule.Stop();
		this._skillModule.CancelReserved();
		this._buffModule.RemoveAllBuff();

		if(null != this._attackedLoactionDisposer) {
			this._attackedLoactionDisposer.ResetAllLocation();
		}
		this._selectRound.ForceHide();
		this._selfCollider.enabled = false;
		CharacterBehaviorController[] allList = this._stageManager.GetAllCharacterList();
		foreach(CharacterBehaviorController allCharacter in allList) {
			allCharacter.ReleaseTarget(this);
		}
	}

	// 주인공 K 의 별빛에 의해 튕김 연출.
	public void UntouchableEscaperHandler() {
		// Locks actions and halts movement without touching the collider or other characters'
		// targets.
		this._cannotAction = true;
		this._moveModule.Stop();
		this._targetTransform = null;
	}

	// 보스끝판들이 등장시 주인공들을 FadeOut 해버림.
	// 원핵 UntouchableEscaper() 과 동일하나, 별도로 지정하기 위해 신규로 만듬.
	public void GoneWithFadeOut() {
		// Like UntouchableEscaper it stops correction and AI, frees attack locations and disables
		// the collider. It also locks actions, cancels movement and reports the character down,
		// but keeps buffs and does not ask others to release it.
		StopCoroutine("CorrectPosition");
		this.DeactivateAI();
		this._cannotAction = true;
		this._moveModule.Stop();
		this._moveModule.CancelReserved();
		this._attackModule.Stop();
		this._attackModule.CancelReserved();
		this._skillModule.Stop();
		this._skillModule.CancelReserved();
		
		if(null != this._attackedLoactionDisposer) {
			this._attackedLoactionDisposer.ResetAllLocation();
		}
		this._selectRound.ForceHide();
		this._selfCollider.enabled = false;
		this._stageManager.CharacterDown(this, true);
		this._targetTransform = null;
	}
	#endregion

	#region 스킬발동처리 컨트롤러 메서드 정의(StartSkill, CompleteSkill)

	public void StartSkill(CharacterBehaviorController invokerController, SkillId skillId
		, int skillEntryNumber, bool isUnbeatable) {
		// Skill cooldown icons are started only for Mercenary characters.
		if(DRBelongForceType.Mercenary == this._belongForceType) {
			this._skillIconSet.StartCooling(skillEntryNumber);
		}
		// Entering the Skill condition locks actions; the unbeatable flag then shields the
		// character from non-forced hits until CompleteSkill.
		this._skillModule.Reset();
		ChangeCondition(ConditionType.Skill);
		this._isUnbeatableSkill = isUnbeatable;
	}

	public void CompleteSkill(CharacterBehaviorController invokerController, SkillId skillId) {
		// If a release was deferred, StopAttacking runs first. It cannot switch to Standby yet
		// because Skill keeps _cannotAction true, so the Skill check below performs that switch.
		this._isUnbeatableSkill = false;
		if(this._reservedReleaseTarget) {
			this.StopAttacking(); //예약된 타겟해제가 있으면 대기 상태로 전환. 
			
		}
		if(ConditionType.Skill == this._currentCondition) { //스킬 발동중 일때.
			ChangeCondition(ConditionType.Standby);
		} else {
			if(!this._cannotAction) { //대기상태라면.(스킬 발동중 죽을 수도 있으므로 cannot action 이 아닐때만 resume)
				// Outside the Skill condition, attack and movement resume only when the character
				// is unlocked.
				this._attackModule.Resume();
				this._moveModule.Resume();
			}
		}
	}

	#endregion
	
	#region 공격, 이동처리 컨트롤러 메서드 정의

	// 이동 완료.
	public void CompleteMove(CharacterBehaviorController moverController) {
		// Ignored unless the character is still Moving, so a move ending after an attack or skill
		// began changes nothing.
		if(this._currentCondition != ConditionType.Moving) {
			return;
		}
		if(!this._cannotAction) {
			this._targetTransform = null;
			ChangeCondition(ConditionType.Standby);
		}
	}
		
	// 기본공격 1회 완료(hit animation 끝난 시점)
	public void CompleteOneAttack(CharacterBehaviorController invokerController
		, bool randomTarget) {
		// A deferred target release ends the attack here; otherwise an unlocked character returns
		// to the idle clip without changing its condition.
		if(this._reservedReleaseTarget) { // 예약된 타겟해제가 있으면 대기 상태로 전환. 
            this.StopAttacking(); 
        } else {
			if(!this._cannotAction) { // 대기상태이면 대기 애니메이션 실행.
				_animationModule.Play(this._defaultAniDataArray[0], null); // 대기상태
			}
			// Non-Mercenary AI re-chooses its target after each attack only when the caller asks
			// for a random target.
			if(DRBelongForceType.Mercenary != this.belongForceType // 대기상태면 후보를 재탐색 한다.
				&& null != this._aiController
				&& randomTarget) {
				this._aiController.resetTarget = true;
			}
		}
	}
    #endregion

	#region 캐릭터 상태 전환(ChangeCondition)

	// condition 을 변경한다.
	public void ChangeCondition(ConditionType condition) {
		
		// 캐릭터가 사망했으나, 콜라이더가 활성화 되어있지 않으면(아직 Reset 이 되지 않았다는 것) 상태 변경 불가.
		if(this._currentCondition == ConditionType.Died && !_selfCollider.enabled) {
			return;
		}

		// Any correction pass is stopped on every change; Standby and Moving restart it in single
		// or repeating mode.
		StopCoroutine("CorrectPosition");
		// Reads through the property before the field is overwritten, so beforeCondition gets the
		// state being left.
		this._beforeCondition = this.currentCondition;
		this._currentCondition = condition;
		switch(condition) {
			
			// 대기 상태로 전환. 행동제한 해제.
		    case ConditionType.Standby:
		    {
			    if(this._reservedReleaseTarget) {
					this.StopAttacking();
				}
				_animationModule.Play(this._defaultAniDataArray[0], null); // 대기상태				
				this._cannotAction = false;
				this._attackModule.Resume();
				this._moveModule.Resume();
				// One correction pass pushes an idle Mercenary out of overlaps.
				StartCoroutine("CorrectPosition", false);
				
				// 일정 범위를 넘어선 메르세나리 캐릭터는 자동으로 범위 내로 돌아오게 한디(연출시 씬에 이탈한 캐릭터를 인게임으로 안전하게 유도하기 위함.)
				if(this._isBattleMode && this._gameSceneManager.ableToControl
					&& this.gameObject.tag.Equals("Mercenary")) {
					// With camera x 1000 and halfSizeX 40, a character off the left edge walks to
					// x 1090; off the right edge it walks to 1000 + screenWidth - 90, keeping y
					// and z.
					if(CommonMethod.IsInLeftOut(this._selfTransform.position, 0)) {
						Vector3 destination
							= new Vector3(
								CameraUtil.instance.CurrentPositionX() + (this.characterData.halfSizeX + 50)
								, this._selfTransform.position.y
								, this._selfTransform.position.z);
						this.OnMove(destination);
					} else if(CommonMethod.IsInRightOut(this._selfTransform.position, 0)) {
						Vector3 destination
							= new Vector3(
								CameraUtil.instance.CurrentPositionX()
									+ CameraUtil.instance.screenWidth
									- (this.characterData.halfSizeX + 50)
								, this._selfTransform.position.y
								, this._selfTransform.position.z);
						this.OnMove(destination);
					}
				}
				
				// The AI re-chooses a target only when no attack is in progress.
				if(null != this._aiController && !this._attackModule.isAttacking) {
					this._aiController.resetTarget = true;
				}
		        break;
		    }
		    case ConditionType.Stun:
		    {
				// Stun pauses attack and move so they can resume later, but stops the skill
				// outright.
				this._cannotAction = true;
				this._attackModule.Pause();
				this._moveModule.Pause();
				this._skillModule.Stop();
				_animationModule.Play(this._defaultAniDataArray[1], null); // Stun 애니메이션				
		        break;
		    }
		    case ConditionType.Died:
		    {
				// The death sequence locks actions, disables the collider and overlap checks,
				// makes every opponent drop this target, cancels all modules and buffs, zeroes HP
				// and reports the character down.
				this.DeactivateAI();
				if(null != this._aiController) {
					this._aiController.Reset();
				}
				StopAllCoroutines();
				this._cannotAction = true;
				this._selfCollider.enabled = false;
				this._overlapChecker.isActivated = false;
				this._isInvisible = false;
				CharacterBehaviorController[] targetCharacters
					= this._stageManager.GetOpponentCharacterList(this._belongForceType);
				int listCount = targetCharacters.Length;
				for(int i=0; i<listCount; ++i) {
					targetCharacters[i].ReleaseTarget(this);
					// Each list entry is cleared after use.
					targetCharacters[i] = null;
				}
				targetCharacters = null;
				this._attackedLoactionDisposer.ResetAllLocation();
				this.CancelAllReserved();
				this._skillModule.Stop(true);
				this._moveModule.Stop();
				this._attackModule.Stop();
				this._hitModule.StopAllBuff();				
				this._selectRound.ForceHide();
				this._selfBodyRenderer.renderMode = Values.RenderModeAlphaBlend;
				this._characterData.status.ClearActiveStatus();
				this._characterData.status.currentHp = 0;
				_targetTransform = null;
				// CharacterDown's second argument mirrors the isBattleDirection flag.
				if(GameManager.instance.isBattleDirection) {
					this._stageManager.CharacterDown(this, true);
				} else {
					this._stageManager.CharacterDown(this, false);
				}
				
				//캐릭터 죽을 때 이펙트표시 유무. 
				if(_dyingEffect != null) {
					// The dying effect is skipped only for the Oculus type while the current stage
					// is a replay.
					if(_characterType != CharacterType.Oculus || !GameManager.instance.currentGameStage.replay) {
						_dyingEffect.Show(Vector3.zero, this._selfTransform, null);
					}
				}

				// Registering this object as listener only when remain animations exist makes
				// ReceiveAnimationEvent chain the remain clip after the death clip.
				if(_remainAniDataArray != null) {
					_animationModule.Play(this._defaultAniDataArray[2], this);
				} else {
					_animationModule.Play(this._defaultAniDataArray[2], null);
				}
				this._isPlayingRemainAnimation = false;
 		        break;
		    }
		    case ConditionType.Skill:
		    {
				// Skill needs no animation of its own; it locks actions and clears the non-target
				// skill flag.
				this._cannotAction = true;
				// animation 없어도 됨.
				this._skillModule.isNonTarget = false;
		        break;
		    }
		    case ConditionType.Moving:
		    {
				// Moving runs the overlap correction repeatedly, every 0.2 s, until the next
				// condition change stops it.
				StartCoroutine("CorrectPosition", true);
		        break;
		    }
		    case ConditionType.Attacking:
		    {
				// The target is copied from the attack module. When this is the character
				// currently grabbed through the touch interface, the target's select round is
				// shown unless the target is dead.
				this._targetTransform = this.attackModule.targetTransform;
		 		if(this._selfTransform.Equals(this._gameTouchInterface.grabCharTran)) {
		 			CharacterBehaviorController target = (this._targetTransform.GetComponent<CharacterBehaviorController>());
		 			if(target.currentCondition != ConditionType.Died) {
		 				target._selectRound.Show();
		 			}
		 		}
		    	break;
		    }
        }
    }
    #endregion

	public void ReceiveAnimationEvent(CherryAnimationEvent evt, CherryAnimationData aniData) {
		CherryEventType eventType = evt.eventType;
		switch(eventType) {
			case CherryEventType.End:
				// Only the End event of the death clip is handled, and the flag keeps the first
				// remain animation from restarting; the remaining listener callbacks below have
				// empty bodies.
				if(!this._isPlayingRemainAnimation && aniData.Equals(_defaultAniDataArray[2])) {
					_animationModule.Play(this._remainAniDataArray[0].animationData, null);
					this._isPlayingRemainAnimation = true;
				}
				break;
		}
	}

    #region 모듈 리스너 구현 메서드 정의

	// hit 모듈로 부터 hit 이 완료을 전달 받음.
	public void CompleteHit(CharacterBehaviorController hittedController) {}

	// appear 모듈로 부터 appear 이 완료 되었음을 전달 받음.
	public void CompleteAppear(CharacterBehaviorController selfController) {}
	
	// attack(기본공격) 으로 부터 CallbackOneAttack 을 전달 받음.
	public void OnOneAttaking(CharacterBehaviorController invokerController) {}

	// skill 으로 부터 CallbackCancelSkill을 전달 받음.
	public void CancelBehavior(CharacterBehaviorController invokerController, ConditionType condition) {}
#endregion
}
