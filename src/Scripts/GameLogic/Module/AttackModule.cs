/*
 * Runs a character's basic attack: it holds one current target, walks to a computed attack
 * position, plays a normal or critical attack animation, and applies damage and status effects
 * when that animation signals a hit. Invoke picks the target and, for melee units, claims a slot
 * around it from the target's attackedLocationDisposer. CheckState is a coroutine that polls every
 * 0.1 s, moves the character until IsAttackableRange passes, then starts a swing through
 * PlayAnimation or hands off to the skill controller. Animation events arrive at
 * ReceiveAnimationEvent: Collision and Fire fill the shared _sendingData through SetSendingData
 * and deliver it, while Cancel and End report the finished attack and start the swing delay. Awake
 * must run and characterData must be set before Init, because SetDynamicAbility reads both.
 */
using UnityEngine;
using System.Collections;
using EasyMotion2D;

public sealed class AttackModule : MonoBehaviour, IAnimationModuleListener, IBehaviorModuleListener
{
    /// <summary>
    /// Per-axis tolerance in IsAttackableRange when the target stands still, and extra width added
    /// to the area size in IsInAttackableArea.
    /// </summary>
    private const int ATTACKABLE_POSITION_TOLERANCE = 10;  // 공격 가능 범위 내 대상을 적의 위 아래 어느 위치에나 완전하게 받아들이기 위한 y축 오차 (ATTACKABLE_POSITION_TOLERANCE * 2 만큼 공격 가능)
    /// <summary>
    /// Added only to the Y size of the area in IsInAttackableArea, where the X size gets the full
    /// tolerance instead.
    /// </summary>
    private const int ATTACKABLE_POSITION_TOLERANCE_HALF = 5; // 위 값의 양 수치를 인정하되 대상이 마지막으로 정해진 영역을 실제로 벗어났을 때의 허들 y축 높이
    /// <summary>
    /// Random.Range with int arguments excludes the upper bound, so rolls run 0 to 99; a totalCri
    /// of 30 passes for rolls 0 to 29, which is 30 chances in 100.
    /// </summary>
    private const int ADDITION_LIMITED_AREA_OFFSET = 100;     // 무작위로 추출된 값 1 ~ 100을 치명타 여부 결정 시 판단용 값으로 쓰기 위한 기능적 오프셋 수치 (Random.Range(0, ADDITION_LIMITED_AREA_OFFSET) EX. < 50, >= 50)

    /// <summary>
    /// 공격에 사용되는 애니메이션 데이타 배열을 캐싱 (0: 일반, 1: 치명타, 2: 차징 사용 시 추가 - 타입별로 필요한 애니메이션만 설정되어 있는 경우, 그 외 타입을 설정해도 실행되지 않음)
    /// </summary>
	private AttackAnimationData[] _attackAniDataArray;

    /// <summary>
    /// 일반, 치명타, 차징의 범위 타입을 캐싱 (_attackAniDataArray를 사용하도록 검사 로직에서 사용함)
    /// </summary>
    private bool[] _isSplashArray;

    /// <summary>
    /// When set, ShowHitEffect uses it instead of a random effect from the attack data; it is
    /// cleared by the timer started in SetSpecialHitEffect and on deactivation.
    /// </summary>
    private EffectExecuter _specialHitEffect;
    /// <summary>
    /// Taken from the parent in Awake, so this module lives on a child object of the character it
    /// drives.
    /// </summary>
    private Transform _invokerTransform;
    private CharacterBehaviorController _invokerController;
    /// <summary>
    /// The target fields from here to _targetController are set together in Invoke, restored
    /// together if no slot is found, and cleared together in Stop.
    /// </summary>
    private Transform _targetTransform;
    private CharacterController _targetCollider;
    private EasyMotion2D.SpriteRenderer _targetSpriteRenderer;
    private CharacterBehaviorController _targetController;
    /// <summary>
    /// Read from the parent character; _moveModule, by contrast, comes from this module's own
    /// object.
    /// </summary>
    private AnimationModule _animationModule;
    private MoveModule _moveModule;
    private IBehaviorModuleListener _behaviorListener;   // 행동을 유발한 부모의 상태 변경을 위한 델리게이터

    /// <summary>
    /// Copied from characterData.status when characterData is assigned; supplies attack, critical,
    /// speed, range and movement values.
    /// </summary>
    private StatusData _statusData;
    private BaseCharacterData _characterData;
    /// <summary>
    /// One payload object reused for every hit and projectile. After Awake its effect list is
    /// [default damage, critical stun]; SetDynamicAbility inserts status and poison entries in
    /// front and appends stun entries.
    /// </summary>
    private InvokerData _sendingData;
    private ConditionEffectData _defaultEffectData;      // 일반 공격 타입에 효과를 추가하고 싶은 경우 이 데이타를 사용하고 없는 경우 새로 만들기로 함
    private ConditionEffectData _stunEffectData;         // 치명타 타격 시 최소한의 이득 체감을 위해 스턴 효과를 추가
    /// <summary>
    /// Created only when a DrainBlood feedback exists, then carried inside the feedback InvokerData
    /// of _sendingData.
    /// </summary>
    private ConditionEffectData _feedbackCurrentHpData;
    /// <summary>
    /// First default animation from Init, played while the character waits in range or is held in
    /// place.
    /// </summary>
    private CherryAnimationData _standbyAniData;

    private AttackedLocationData _locationData;         // 캐릭터의 공격 방향과 위치에 대한 참조용 데이타
    /// <summary>
    /// Rewritten by every IsAttackableRange call and used by CheckState as the move destination.
    /// </summary>
    private Vector3 _attackablePosition;                // 적에게 공격이 가능하기 위한 자신의 위치 (자신의 위치와는 차이가 존재)

    private float _attackSpeed;

    private bool _attackDirection;                       // 자신의 공격하는 방향, true = left / false = right
    private bool _isAttacking;                           // 공격 중일 때 true
    /// <summary>
    /// Set when CheckState starts a swing and cleared by CheckAttackDelay after totalSpd seconds.
    /// </summary>
    private bool _isAttackDelay;                         // 공격 RPS 무시하고 공격 마치자마자 바로 다음 공격이 나가는 현상 방지용 체크 flag
    private bool _isPaused;                              // 일시정지 상태면 true가 되어 애니메이션 갱신을 중단
    private bool _isAttackingAnimation;                  // 공격 애니메이션 재생 중일 때 true
    private bool _isCritical;                            // 생성되는 난수에 의해 치명 타격 판정이 되면 true
    /// <summary>
    /// Cleared for one second by PauseMoving after CheckInLimitedArea nudges the character back
    /// inside the field.
    /// </summary>
    private bool _isMovable;                             // 이동 가능한 상태라면 true
    private bool _isSkillMode;                           // 스킬을 사용하기 위한 상태라면 true
    private bool _isActivated;                           // 코루틴 동작이 설정되어 있는 상태라면 true

    /// <summary>
    /// Reserve fills these three fields; InvokeReserved clears them and replays them through
    /// Invoke.
    /// </summary>
    private bool _isReserved;
    private Transform _reservedTarget;
    private IBehaviorModuleListener _reservedListener;   // 행동을 유발한 시점이 예약되어 있는 상태였다면 행동 호출 시 실행를 위해 예약되어 있던 부모의 리스너


    /// <summary>
    /// Called from CheckState once the target is in range in skill mode; its skillData can also
    /// replace the range used by IsAttackableRange.
    /// </summary>
    private BaseSkillController _skillController;

    private ProjectileSet _projectileSet;                // 원거리 공격의 경우의 데이타



    /// <summary>
    /// Built once in Awake and reused for every projectile launched in the Fire event.
    /// </summary>
    private FireData _fireData;


    /// <summary>
    /// 공격 캐릭터의 Transform
    /// </summary>
    public Transform invokerTransform
    {
        get { return _invokerTransform; }
    }

    /// <summary>
    /// 타격 대상의 Transform
    /// </summary>
    public Transform targetTransform
    {
        get { return _targetTransform; }
    }

    /// <summary>
    /// 타겟의 BehaviorController
    /// </summary>
    public CharacterBehaviorController targetController
    {
        get { return _targetController; }
    }

    /// <summary>
    /// 타격 시 출력할 이펙트 배열
    /// </summary>
    public EffectExecuter[] hitEffects
    {
        // Returns the effects of entry 0, the normal attack, and never the critical set.
        get { return _attackAniDataArray[0].hitEffects; }
    }

    /// <summary>
    /// 공격 중일 때 true
    /// </summary>
    public bool isAttacking
    {
        get { return _isAttacking; }
    }

    /// <summary>
    /// 일시정지 상태면 true
    /// </summary>
    public bool isPaused
    {
        get { return _isPaused; }
    }

    /// <summary>
    /// 행동 예약 상태면 true
    /// </summary>
    public bool isReserved
    {
        get { return _isReserved; }
    }

    /// <summary>
    /// Write-only. When true, CheckState calls the skill controller instead of swinging once in
    /// range, and IsAttackableRange may use the skill's invokingRange.
    /// </summary>
    public bool isSkillMode
    {
        set { _isSkillMode = value; }
    }

    public BaseSkillController skillController
    {
        set { _skillController = value; }
    }

    /// <summary>
    /// 공격 애니메이션 재생 중일 때 true
    /// </summary>
    public bool isAttackingAnimation
    {
        get { return _isAttackingAnimation; }
    }

    /// <summary>
    /// 캐릭터의 공격 위치, 방향에 대한 참조용 데이타
    /// </summary>
    public AttackedLocationData locationData
    {
        get { return _locationData; }
        // CheckState and Invoke treat a null value here as "no slot around the target" and drop or
        // roll back the engagement.
        set { _locationData = value; }
    }

    /// <summary>
    /// 최종적으로 위치해야 하는 자신의 공격 가능 위치
    /// </summary>
    public Vector3 attackablePosition
    {
        get { return _attackablePosition; }
    }

    /// <summary>
    /// Overwritten by every successful Invoke with that call's listener.
    /// </summary>
    public IBehaviorModuleListener behaviorListerner
    {
        set { _behaviorListener = value; }
    }

    /// <summary>
    /// Must be set before Init, because SetDynamicAbility and the range and damage calculations
    /// read _characterData and _statusData.
    /// </summary>
    public BaseCharacterData characterData
    {
        set
        {
            _characterData = value;
            _statusData = _characterData.status;
        }
    }

    public ProjectileSet projectileSet
    {
        get { return _projectileSet; }
    }


    private void Awake()
    {
        // The controller and animation module are read from the parent; the move module comes from
        // this same object.
        _invokerTransform = transform.parent;
        _invokerController = _invokerTransform.GetComponent<CharacterBehaviorController>();
        _animationModule = _invokerTransform.GetComponent<AnimationModule>();
        _moveModule = transform.GetComponent<MoveModule>();

        _attackablePosition = Vector3.zero;
        _isMovable = true;

        // The payload is created once here and keeps living across targets; only its effect values
        // and activation flags change per hit.
        _sendingData = new InvokerData(_invokerController, InvokerDataType.Attacking);
        _defaultEffectData = new ConditionEffectData(ConditionEffectType.Status, StatusType.CurrentHp, 0f, 0f);
        // Lasts 2 seconds. SetSendingData is the only place that switches it on, and only for
        // critical hits by non-mercenary attackers.
        _stunEffectData = new ConditionEffectData(ConditionEffectType.Stun, StatusType.None, 2f, 0f);
        _sendingData.conditionEffectList.Add(_defaultEffectData);
        _sendingData.conditionEffectList.Add(_stunEffectData);


        _fireData = new FireData();
        _fireData.sendingData = _sendingData;
    }

    private void Start()
    {
        // Both Start and OnEnable can run when the object first becomes active; CheckState sets
        // _isActivated before its first yield, so only one loop starts.
        if (_isActivated == false)
        {
            StartCoroutine(CheckState());
        }
    }

    private void OnEnable()
    {
        if (_isActivated == false)
        {
            StartCoroutine(CheckState());
        }
    }

    private void OnDisable()
    {
        // Resets only when the whole game object is inactive. Stopping every coroutine would
        // strand the flags that CheckAttackDelay and PauseMoving were due to restore, so they are
        // reset here, and the next OnEnable restarts CheckState.
        if (gameObject.active == false)
        {
            StopAllCoroutines();
            _isActivated = false;
            _isAttackDelay = false;
            _isMovable = true;
            _specialHitEffect = null;
        }
    }


    private void OnDestroy()
    {
        ReleaseSelf();
    }


    /// <summary>
    /// Frees the pooled data objects this module created and drops every reference; after it, code
    /// that touches _sendingData, _fireData or the effect data finds them null.
    /// </summary>
    public void ReleaseSelf()
    {
        StopAllCoroutines();


        if (_fireData != null)
        {
            _fireData.ReleaseSelf();
            _fireData = null;
        }


        if (_sendingData != null)
        {
            _sendingData.ReleaseSelf();
            _sendingData = null;
        }

        if (_defaultEffectData != null)
        {
            _defaultEffectData.ReleaseSelf();
            _defaultEffectData = null;
        }

        if (_stunEffectData != null)
        {
            _stunEffectData.ReleaseSelf();
            _stunEffectData = null;
        }

        if (_feedbackCurrentHpData != null)
        {
            _feedbackCurrentHpData.ReleaseSelf();
            _feedbackCurrentHpData = null;
        }

        _attackAniDataArray = null;
        _skillController = null;
        _projectileSet = null;
        _isSplashArray = null;
        _specialHitEffect = null;
        _invokerTransform = null;
        _invokerController = null;
        _targetTransform = null;
        _targetCollider = null;
        _targetSpriteRenderer = null;
        _targetController = null;
        _animationModule = null;
        _moveModule = null;
        _behaviorListener = null;
        _statusData = null;
        _characterData = null;
        _standbyAniData = null;
        _locationData = null;
        _reservedListener = null;
        _reservedTarget = null;
    }


    /// <summary>
    /// 보병의 공격 속도가 달라 일정 시간을 대기하는 루틴
    /// </summary>
    private IEnumerator CheckAttackDelay()
    {
        // Waits totalSpd seconds, so totalSpd acts as the pause between swings. Both the Cancel
        // and End animation events start it.
        yield return new WaitForSeconds(_statusData.totalSpd);
        _isAttackDelay = false;
    }


    /// <summary>
    /// Overlapping calls each run their own timer, so whichever timer ends first clears the
    /// override that is set at that moment.
    /// </summary>
    private IEnumerator CheckSpecialHitEffectTime(float time)
    {
        yield return new WaitForSeconds(time);
        _specialHitEffect = null;
    }

    /// <summary>
    /// 공격 대기 상태 여부 체크 루틴, 대상을 향해 공격 사거리만큼 이동 후 타격할 수 있는 위치로 이동한다
    /// </summary>
    private IEnumerator CheckState()
    {
        // Set before the first yield, so when OnEnable starts this loop, the check in Start
        // already sees it active.
        _isActivated = true;
        while (true)
        {
            yield return new WaitForSeconds(0.1f);

            // Acts only while an attack is engaged, no swing animation is running, the module
            // isn't paused and a target exists.
            if (_isAttacking == true && _isAttackingAnimation == false && _isPaused == false && (null != _targetTransform))
            {
                // A dead target ends the engagement. Stop frees the slot and clears the target,
                // then both this character and the listener return to Standby.
                if (_targetController.currentCondition == ConditionType.Died)
                {
                    _targetTransform = null;
                    Stop();
                    _invokerController.ChangeCondition(ConditionType.Standby);
                    if (_behaviorListener != null)
                    {
                        _behaviorListener.ChangeCondition(ConditionType.Standby);
                    }
                    continue;
                }

                if (_characterData.attackRangeType == AttackRangeType.Melee)
                {
                    // 대상이 바뀌었는지 체크할 수 있는 공격 방향 체크 루틴
                    bool attackDirection = false;

                    // True means the attacker is at or to the right of the target and so attacks
                    // leftward; for example, attacker x 120 and target x 100 gives true.
                    if (_invokerTransform.position.x >= _targetTransform.position.x)
                    {
                        attackDirection = true;
                    }

                    // The slot moves to the new side only when the side has flipped and the
                    // attacker's own disposer returns no location data for this target.
                    if (attackDirection != _attackDirection && _invokerController.attackedLocationDisposer.GetAssignedLocationData(_targetController) == null)
                    {
                        _attackDirection = attackDirection;
                        _targetController.attackedLocationDisposer.ChangeLocationByDirection(_invokerController, attackDirection);
                        if (_locationData != null)
                        {
                            UpdateDirection();
                        }
                    }

                    // A melee attacker with no slot can't compute its position, so the engagement
                    // is dropped.
                    if (_locationData == null)
                    {
                        Stop();
                        continue;
                    }
                }


                // 공격 가능 영역에 진입 체크
                if (IsAttackableRange(_targetController))
                {
                    // The flag is cleared first so the skill fires once. The target is saved
                    // before Stop, because Stop nulls _targetTransform for units that can't
                    // basic-attack.
                    if (_isSkillMode == true)
                    {
                        _isSkillMode = false;

                        Transform skillTarget = _targetTransform;
                        if (_characterData.attackable == false)
                        {
                            Stop();
                        }

                        if (null != _skillController)
                        {
                            _skillController.Invoke(skillTarget, _behaviorListener);
                        }
                    }
                    else
                    {
                        // A swing starts only after the previous delay has elapsed and while no
                        // skill is reserved. Movement stops first so the character doesn't slide
                        // during the animation.
                        if (_isAttackDelay == false)
                        {
                            if (_invokerController.skillModule.isReserved == false)
                            {
                                // 캐릭터 유형에 따른 공격 결과 루틴
                                _moveModule.Stop();
                                PlayAnimation();
                                _isAttackDelay = true;
                            }
                        }
                        else
                        {
                            // During the delay, a character that has stopped or paused turns to
                            // the target and idles.
                            if (_moveModule.isMoving == false || _moveModule.isPaused == true)
                            {
                                CheckDirection();
                                _animationModule.Play(_standbyAniData, null);
                            }
                        }
                    }
                }
                else
                {
                    // 고립 상태라면 잠시 이동을 멈추고 기다리고 있도록
                    if (_isMovable == false)
                    {
                        // While _isMovable is false after a boundary nudge, the approach is paused
                        // and the standby pose is shown.
                        _moveModule.Pause();
                        _animationModule.Play(_standbyAniData, null);
                    }
                    else
                    {
                        // Walks toward _attackablePosition at totalMov. This module is passed as
                        // the move listener, but its CompleteMove is empty, so arrival is noticed
                        // only by the next poll.
                        _moveModule.Resume();

                        UpdateDirection();
                        _moveModule.Move(_attackablePosition, _statusData.totalMov, MovingDirectionSetting.None, true, this);
                    }
                }
            }
        }
    }


    /// <summary>
    /// 초기화 루틴
    /// </summary>
    public void Init(CharacterModuleData moduleData)
    {
        // Registers every attack clip with the animation module, then copies each entry's isSplash
        // flag so that the Piercing ability can change the copy.
        _attackAniDataArray = moduleData.attackAnimations;
        if (null != _attackAniDataArray)
        {
            foreach (AttackAnimationData data in _attackAniDataArray)
            {
                _animationModule.AddClip(data.animationData);
            }

            // The flag array is allocated on the first Init only, and the copy loop runs over that
            // array's length.
            if (null == _isSplashArray)
            {
                _isSplashArray = new bool[_attackAniDataArray.Length];
            }

            for (int i = 0; i < _isSplashArray.Length; i++)
            {
                _isSplashArray[i] = _attackAniDataArray[i].isSplash;
            }
        }

        // Entry 0 of the default animations is used as the standby pose.
        _standbyAniData = moduleData.defaultAnimations[0];

        // Needs _characterData and the _sendingData built in Awake, so characterData must be
        // assigned before Init.
        SetDynamicAbility();


        if (null != moduleData.projectiles)
        {
            // Only the first projectile set is kept.
            _projectileSet = moduleData.projectiles[0];
        }
    }


    /// <summary>
    /// Turns each dynamic passive ability into parts of the hit payload. Status and poison effects
    /// go to the front of the effect list, stun effects go to the end, DrainBlood becomes a
    /// feedback entry on the default damage effect, and Piercing turns on splash for every attack
    /// type. If any DrainBlood feedback exists afterwards, a support payload that carries one HP
    /// effect is attached as the payload's feedback data.
    /// </summary>
    private void SetDynamicAbility()
    {
        foreach (DynamicPassiveAbilitySet set in _characterData.dynamicPassiveAbilityList)
        {
            PassiveAbility ability = set.ability;
            ConditionEffectData data = null;

            switch (ability.abilityType)
            {
                case PassiveAbilityType.AttackStatusEffect:
                    // Arguments are the status to change, its duration, 0, and the chance from the
                    // ability; value and value type are filled in below.
                    data = new ConditionEffectData(ConditionEffectType.Status, ability.statusType, ability.continuanceTime, 0f, ability.invokingChance);
                    data.effectValue = ability.applicationValue;
                    data.valueType = ability.applicationValueType;

                    if (ability.conditions != null && 0 < ability.conditions.Length)
                    {
                        data.conditions = ability.conditions;
                    }

                    if (ability.isChangedColor == true)
                    {
                        ColorEffectData colorData = new ColorEffectData(ability.color, SpriteRenderModeType.Brightness);
                        data.colorData = colorData;
                    }

                    _sendingData.conditionEffectList.Insert(0, data);
                    break;

                case PassiveAbilityType.Poison:
                    data = new ConditionEffectData(ConditionEffectType.Status, StatusType.CurrentHp, ability.continuanceTime, 1f, ability.invokingChance);

                    // Percent: totalAtk 200 with applicationValue 10 gives 200 × 10 × 0.01 = 20.
                    // Constant: applicationValue 15 gives 15. Any other type keeps the full
                    // totalAtk.
                    float value = _statusData.totalAtk;
                    if (ability.applicationValueType == ApplicationValueType.Percent)
                    {
                        value *= ability.applicationValue * 0.01f;
                    }
                    else if (ability.applicationValueType == ApplicationValueType.Constant)
                    {
                        value = ability.applicationValue;
                    }
                    // Negated so poison is a negative CurrentHp change, the same sign as the
                    // default attack damage set in SetSendingData. The stored type becomes
                    // Constant because the percent was already applied.
                    value *= -1f;

                    data.effectValue = value;
                    data.valueType = ApplicationValueType.Constant;

                    if (ability.conditions != null && 0 < ability.conditions.Length)
                    {
                        data.conditions = ability.conditions;
                    }

                    if (ability.isChangedColor == true)
                    {
                        ColorEffectData colorData = new ColorEffectData(ability.color, SpriteRenderModeType.Brightness);
                        data.colorData = colorData;
                    }

                    _sendingData.conditionEffectList.Insert(0, data);
                    break;

                case PassiveAbilityType.Stun:
                    data = new ConditionEffectData(ConditionEffectType.Stun, StatusType.None, ability.continuanceTime, 0f, ability.invokingChance);

                    if (ability.conditions != null && 0 < ability.conditions.Length)
                    {
                        data.conditions = ability.conditions;
                    }

                    // Appended rather than inserted, so these entries follow the built-in critical
                    // stun.
                    _sendingData.conditionEffectList.Add(data);
                    break;

                case PassiveAbilityType.DrainBlood:
                    FeedBackEffectData feedbackData = null;

                    if (ability.applicationValueType == ApplicationValueType.Percent)
                    {
                        feedbackData = new FeedBackEffectData(FeedBackEffectType.DrainBlood, ApplicationValueType.Percent);
                    }
                    else if (ability.applicationValueType == ApplicationValueType.Constant)
                    {
                        feedbackData = new FeedBackEffectData(FeedBackEffectType.DrainBlood, ApplicationValueType.Constant);
                    }

                    if (ability.conditions != null && 0 < ability.conditions.Length)
                    {
                        feedbackData.conditions = ability.conditions;
                    }

                    feedbackData.effectValue = ability.applicationValue;
                    // Drain feedback hangs off the default damage effect, not off the effect list
                    // itself.
                    _defaultEffectData.feedBackEffectDataList.Add(feedbackData);
                    break;

                case PassiveAbilityType.Piercing:
                    // Depends on Init having filled _isSplashArray before calling this; then the
                    // Collision event hits every opponent in the box for both normal and critical
                    // swings.
                    if (null != _isSplashArray)
                    {
                        for (int i = 0; i < _isSplashArray.Length; i++)
                        {
                            _isSplashArray[i] = true;
                        }
                    }
                    break;
            }
        }

        // Any DrainBlood feedback leads to one shared HP effect, created at most once.
        foreach (FeedBackEffectData feedbackData in _defaultEffectData.feedBackEffectDataList)
        {
            FeedBackEffectType type = feedbackData.type;
            switch (type)
            {
                case FeedBackEffectType.DrainBlood:
                    if (_feedbackCurrentHpData == null)
                    {
                        _feedbackCurrentHpData = new ConditionEffectData(ConditionEffectType.Status, StatusType.CurrentHp, 0f, 0f);
                    }
                    break;
            }
        }


        if (_feedbackCurrentHpData != null)
        {
            // The support payload is created only if none exists yet, so a later call doesn't add
            // a second one.
            if (_sendingData.feedBackData == null)
            {
                _sendingData.feedBackData = new InvokerData(_invokerController, InvokerDataType.Support);
                _sendingData.feedBackData.conditionEffectList.Add(_feedbackCurrentHpData);
            }
        }
    }


    /// <summary>
    /// Turns toward the target: -1 when strictly to its right, otherwise 1. Unlike CheckDirection,
    /// equal x faces right here.
    /// </summary>
    private void UpdateDirection()
    {
        int dir = 1;

        if (_invokerTransform.position.x > _targetTransform.position.x)
        {
            dir = -1;
        }

        _invokerController.ChangeDirection(dir);
    }


    /// <summary>
    /// 공격 애니메이션을 출력하는 루틴
    /// </summary>
    private void PlayAnimation()
    {
        // The critical roll for this swing is stored in _isCritical. It then picks the animation,
        // damage multiplier, hit effect, splash flag and projectile offset until the next swing.
        int randVal = Random.Range(0, ADDITION_LIMITED_AREA_OFFSET);
        if (randVal < _statusData.totalCri)
        {
            _isCritical = true;
        }
        else
        {
            _isCritical = false;
        }

        // Set before Play so CheckState won't start another swing while this one runs.
        _isAttackingAnimation = true;
        CheckDirection();

        CherryAnimationData aniData = _attackAniDataArray[0].animationData;    // 일반
        if (_isCritical == true)
        {
            // Critical swings need entry 1 of the attack animation array.
            aniData = _attackAniDataArray[1].animationData;                    // 치명타
        }

        // Playback speed follows the ratio of current to base attacks per second; totalACPS 2 over
        // defaultACPS 1 plays at double speed.
        float atkSpd = _statusData.totalACPS / _statusData.defaultACPS;
        _animationModule.Play(aniData, atkSpd, this);
    }


    /// <summary>
    /// Faces the target by comparing x. At exactly equal x it passes localScale.x to
    /// CommonMethod.CheckDirection to keep the current facing.
    /// </summary>
    private void CheckDirection()
    {
        int direction = 0;
        if (_invokerTransform.position.x < _targetTransform.position.x)
        {
            direction = 1;
        }
        else if (_invokerTransform.position.x > _targetTransform.position.x)
        {
            direction = -1;
        }
        else
        {
            direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
        }

        _invokerController.ChangeDirection(direction);
    }


    /// <summary>
    /// Prepares _sendingData for one hit. Damage is totalAtk × multiplier × reciprocal, negated:
    /// totalAtk 100 with a critical multiple of 1.5 and a critical reciprocal of 0.5 gives -75; a
    /// normal hit with reciprocal 1 gives -100. Entries with a non-negative invoking chance are
    /// switched off, then re-rolled only on normal hits, so on critical hits they stay off.
    /// Feedback entries that carry conditions are enabled by their first condition.
    /// </summary>
    private void SetSendingData()
    {
        bool motionType = false;
        float valTimeBonus = 1f;   // 타격 지점에 따른 대미지 가중치 적용값(치명타 시에만 적용됨), 치명타 보정값 * 공격력과 곱하여 사용됨
        float value = 0f;          // 공격 캐릭터의 최종 공격력과 치명타 시의 보정값을 곱한 결과값
        float reciprocal = _attackAniDataArray[0].attackReciprocalCount;  // 실행 시간이 길어 묶어서 공격해야 하는 상황일 경우 나눠서의 배분을 참조할 역수값을 가지고 있는 멤버

        // Reset on every hit so that an earlier critical stun doesn't carry over to this one.
        _stunEffectData.isActivated = false;

        if (_isCritical == true)
        {
            valTimeBonus = _statusData.totalCriMultiple;
            reciprocal = _attackAniDataArray[1].attackReciprocalCount;

            if (_invokerController.belongForceType != DRBelongForceType.Mercenary)
            {
                _stunEffectData.isActivated = true;
            }
        }

        value = _statusData.totalAtk * valTimeBonus * reciprocal;
        value *= -1;


        foreach (ConditionEffectData conditionData in _sendingData.conditionEffectList)
        {
            // Entries with a negative invoking chance keep whatever activation they already have.
            if (0 <= conditionData.invokingChance)
            {
                conditionData.isActivated = false;

                if (_isCritical == false)
                {
                    conditionData.SetActivationByRandom();
                }
            }

            foreach (FeedBackEffectData feedbackData in conditionData.feedBackEffectDataList)
            {
                if (feedbackData.conditions != null && 0 < feedbackData.conditions.Length)
                {
                    // Only the first condition in the array is checked.
                    PassiveCondition condition = feedbackData.conditions[0];
                    feedbackData.isActivated = CheckCondition(condition);
                }
            }
        }

        if (_feedbackCurrentHpData != null)
        {
            _feedbackCurrentHpData.effectValue = 0f;
        }

        _defaultEffectData.effectValue = value;
        _defaultEffectData.valueType = ApplicationValueType.Constant;

        _sendingData.critical = _isCritical;
        _sendingData.damageMotion = motionType;
    }


    /// <summary>
    /// Recognises only Critical and NoCritical; any other condition type returns false, so feedback
    /// entries with such conditions stay inactive.
    /// </summary>
    private bool CheckCondition(PassiveCondition condition)
    {
        bool isPerformable = false;

        switch (condition.conditionType)
        {
            case PassiveConditionType.Critical:
                isPerformable = _isCritical;
                break;

            case PassiveConditionType.NoCritical:
                isPerformable = !_isCritical;
                break;
        }

        return isPerformable;
    }

    /// <summary>
    /// Shows a hit effect at the target's position, facing the attacker's direction, at the
    /// target's renderer depth minus 3. With isShowTargetCenter it is raised to the collider's
    /// scaled center; for example, center y 40 with scale y 0.8 adds 32. A special effect set
    /// through SetSpecialHitEffect takes the place of the random pick.
    /// </summary>
    private void ShowHitEffect(CharacterBehaviorController target, bool isShowTargetCenter)
    {
        AttackAnimationData aniData = _attackAniDataArray[0];    // 일반
        if (_isCritical == true)
        {
            aniData = _attackAniDataArray[1];                    // 치명타
        }

        // Int Random.Range excludes the upper bound, so the index stays within the array; it is
        // drawn even when a special effect overrides it.
        int idx = Random.Range(0, aniData.hitEffects.Length);

        Vector3 position = target.selfTransform.position;
        Vector3 scale = target.selfTransform.localScale;
        int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
        if (isShowTargetCenter == true)
        {
            position.y += target.selfCollider.center.y * target.selfTransform.localScale.y;
        }


        if (_specialHitEffect != null)
        {
            _specialHitEffect.Show(position, scale, direction, target.selfRenderer.depth - 3, null);
        }
        else
        {
            aniData.hitEffects[idx].Show(position, scale, direction, target.selfRenderer.depth - 3, null);
        }
    }

    /// <summary>
    /// Called on the Effect animation event. Plays the first run effect of the current attack type
    /// at the attacker, and does nothing when runEffects is null.
    /// </summary>
    private void ShowEffect()
    {
        AttackAnimationData aniData = _attackAniDataArray[0];    // 일반
        if (_isCritical == true)
        {
            aniData = _attackAniDataArray[1];                    // 치명타
        }

        if (aniData.runEffects != null)
        {
            Vector3 position = _invokerTransform.position;
            Vector3 scale = _invokerTransform.localScale;
            int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
            aniData.runEffects[0].Show(position, scale, direction, _invokerController.selfRenderer.depth - 3, null);
        }
    }


    /// <summary>
    /// Each call starts its own timer, and the override lasts until the first running timer ends.
    /// </summary>
    public void SetSpecialHitEffect(EffectExecuter effect, float continuanceTime)
    {
        _specialHitEffect = effect;
        StartCoroutine(CheckSpecialHitEffectTime(continuanceTime));
    }


    /// <summary>
    /// 공격을 실행하는 루틴
    /// </summary>
    public void Invoke(Transform target, IBehaviorModuleListener listener)
    {
        // A null target is ignored and changes no state.
        if (null == target)
        {
            return;
        }

        // In skill mode, units that can't basic-attack still get through, so a skill can use the
        // same approach logic.
        if (_isSkillMode == false)
        {
            if (_characterData.attackable == false)   // 일반 공격 실행 불가 유닛이라면 return
            {
                return;
            }
        }

        if (_invokerController.isForcedTarget == true)
        {
            if (null != _targetTransform)          // 강제 타겟으로 설정되어 있는 상태라면 자신의 타게팅 정보를 갱신하지 못하도록 (보스등 강제적인 강제 타격의 경우)
            {
                return;
            }
        }

        // Invoking again on the same target skips slot negotiation and only refreshes the
        // direction, flags and listener.
        if (false == target.Equals(_targetTransform))
        {
            // The previous target state is kept so the switch can be undone if no slot is
            // obtained.
            Transform previousTarget                 = _targetTransform;
            CharacterController previousCollider     = _targetCollider;
            EasyMotion2D.SpriteRenderer previousSpriteRenderer = _targetSpriteRenderer;
            CharacterBehaviorController previousCont = _targetController;
            AttackedLocationData previousLocationData = _locationData;
            _targetTransform                         = target;
            _targetCollider                          = target.GetComponent<CharacterController>();
            _targetSpriteRenderer                    = target.GetComponent<EasyMotion2D.SpriteRenderer>();
            _targetController                        = target.GetComponent<CharacterBehaviorController>();

            // A melee attacker asks the new target's disposer for a slot: the opposite slot when
            // the attacker's own disposer has location data for this target, otherwise a new one.
            if (_characterData.attackRangeType == AttackRangeType.Melee)
            {
                AttackedLocationData currentLocationData = _invokerController.attackedLocationDisposer.GetAssignedLocationData(_targetController);
                if (currentLocationData != null)
                {
                    _targetController.attackedLocationDisposer.SetOppositeLocationData(_invokerController, currentLocationData);
                }
                else
                {
                    _targetController.attackedLocationDisposer.SetLocation(_invokerController);
                }


                // No slot: the switch is undone, including the controller's targetTransform, and
                // the call returns before any engagement flag changes.
                if (_locationData == null)
                {
                    _targetTransform = previousTarget;
                    _targetCollider = previousCollider;
                    _targetSpriteRenderer = previousSpriteRenderer;
                    _targetController = previousCont;
                    _locationData = previousLocationData;

                    _invokerController.targetTransform = previousTarget;
                    return;
                }
                else
                {
                    // Slot obtained: the old target frees this attacker's slot and rearranges both
                    // of its sides.
                    if (null != previousCont)
                    {
                        previousCont.attackedLocationDisposer.ResetLocation(_invokerController);
                        previousCont.attackedLocationDisposer.RelocateLeft();
                        previousCont.attackedLocationDisposer.RelocateRight();
                    }
                }

                previousTarget = null;
                previousCollider = null;
                previousSpriteRenderer = null;
                previousCont = null;
                previousLocationData = null;
            }
        }

        // Same convention as CheckState: false when the target is to the right, and equal x counts
        // as attacking left.
        if (_invokerTransform.position.x < _targetTransform.position.x)
        {
            _attackDirection = false;
        }
        else
        {
            _attackDirection = true;
        }

        // _isMovable is forced true here, even if a PauseMoving wait is still running.
        _isAttacking = true;
        _isMovable = true;
        _isPaused = false;
        _behaviorListener = listener;

        if (_invokerController.belongForceType == DRBelongForceType.Mercenary)
        {
            // Attacks by mercenaries also trigger an achievement check over the stage's mercenary
            // slots.
            AchievementManager.instance.CheckAttackSameMonster(_invokerController.stageManager.slotMercenaries);
        }

        _invokerController.ChangeCondition(ConditionType.Attacking);
        if (_behaviorListener != null)
        {
            _behaviorListener.ChangeCondition(ConditionType.Attacking);
        }
    }


    /// <summary>
    /// 예약 상태의 행동이 존재했다면 실행
    /// </summary>
    public void InvokeReserved()
    {
        // The reservation is cleared before Invoke runs, so it is used up even when Invoke returns
        // early because of a null target, a forced target or no slot.
        if (_isReserved == true)
        {
            Transform target = _reservedTarget;
            IBehaviorModuleListener listener = _reservedListener;
            _isReserved = false;
            _reservedTarget = null;
            _reservedListener = null;

            Invoke(target, listener);
        }
    }

    /// <summary>
    /// 행동 예약
    /// </summary>
    public void Reserve(Transform target, IBehaviorModuleListener listener)
    {
        // Overwrites any earlier reservation; nothing runs until InvokeReserved is called.
        _isReserved = true;
        _reservedTarget = target;
        _reservedListener = listener;
    }


    public void CancelReserved()
    {
        _isReserved = false;
        _reservedTarget = null;
        _reservedListener = null;
    }


    /// <summary>
    /// 공격을 중단하는 루틴
    /// </summary>
    public void Stop()
    {
        // The listener is told to cancel only while an attack was engaged. The slot on the target
        // is released whenever a target controller is still known.
        if (_isAttacking == true)
        {
            if (_behaviorListener != null)
            {
                _behaviorListener.CancelBehavior(_invokerController, ConditionType.Attacking);
            }

            _moveModule.Stop();
        }

        if (null != _targetController)
        {
            _targetController.attackedLocationDisposer.ResetLocation(_invokerController);
            _targetController.attackedLocationDisposer.RelocateLeft();
            _targetController.attackedLocationDisposer.RelocateRight();
        }

        _isAttacking = false;
        _isMovable = true;

        _targetTransform = null;
        _targetCollider = null;
        _targetSpriteRenderer = null;
        _targetController = null;
        _locationData = null;
        // Clears the controller's target as well, so the controller and this module both record no
        // target.
        _invokerController.targetTransform = null;
    }


    /// <summary>
    /// Only CheckState and the Collision event check this flag; a running animation and movement
    /// aren't stopped here.
    /// </summary>
    public void Pause()
    {
        _isPaused = true;
    }


    /// <summary>
    /// Puts the controller back into Attacking only if an engagement is still open and the
    /// controller reports that it can act.
    /// </summary>
    public void Resume()
    {
        _isPaused = false;

        if (_invokerController.cannotAction == false)
        {
            if (_isAttacking == true)
            {
                _invokerController.ChangeCondition(ConditionType.Attacking);
            }
        }
    }

    /// <summary>
    /// 최온 타겟으로 설정된 대상에게 공격이 가능한지 결과 true/false를 리턴
    /// </summary>
    public bool IsAttackableRange(CharacterBehaviorController target)
    {
        // Besides returning the result, this rewrites _attackablePosition, which CheckState then
        // uses as the move destination.
        Transform transform = target.selfTransform;
        bool result = true;

        float range = _statusData.totalRange;
        if (_isSkillMode == true)
        {
            // The skill's invokingRange replaces the stat range only when it is positive.
            if (0 < _skillController.skillData.invokingRange)
            {
                range = _skillController.skillData.invokingRange;
            }
        }

        // The destination starts at the target's position; for ranged units it stays there, so
        // CheckState walks straight toward the target until the distance check passes.
        _attackablePosition.x = transform.position.x;
        _attackablePosition.y = transform.position.y;
        _attackablePosition.z = transform.position.z;

        switch (_characterData.attackRangeType)
        {
            case AttackRangeType.Melee:
                if (_locationData != null)
                {
                    // 캐릭터의 공격 위치, 방향에 대한 참조용 데이타 추가
                    _attackablePosition.x += _locationData.positionOffset.x;
                    _attackablePosition.y += _locationData.positionOffset.y;
                }

                // Outside battle direction, and while the attacker's collider is enabled, x is
                // kept 30 units inside the screen edges: camera x 0 and screen width 800 give
                // limits 30 and 770.
                if (GameManager.instance.isBattleDirection == false && (null != _invokerController.selfCollider && _invokerController.selfCollider.enabled == true))
                {
                    float minXPosision = -30.0f;    // 근거리 이동 모션 진입 X-pos 최소 이동값

                    float cameraMinX = CameraUtil.instance.CurrentPositionX() - minXPosision;
                    float cameraMaxX = CameraUtil.instance.CurrentPositionX() + CameraUtil.instance.screenWidth + minXPosision;
                    if (_attackablePosition.x < cameraMinX)
                    {
                        _attackablePosition.x = cameraMinX;
                    }
                    else if (_attackablePosition.x > cameraMaxX)
                    {
                        _attackablePosition.x = cameraMaxX;
                    }
                }

                // The destination is kept within the field's height limits.
                if (_attackablePosition.y > Values.FIELD_HEIGHT_MAX)
                {
                    _attackablePosition.y = Values.FIELD_HEIGHT_MAX;
                }
                else if (_attackablePosition.y < Values.FIELD_HEIGHT_MIN)
                {
                    _attackablePosition.y = Values.FIELD_HEIGHT_MIN;
                }

                // Against a standing target, the attacker must be within 10 units of
                // _attackablePosition on each axis; being off by 8 in x and 12 in y fails. A
                // moving target is judged by the direct gap in IsInAttackableArea.
                if (target.moveModule.isMoving == false || target.moveModule.isPaused == true)
                {
                    float x = _invokerTransform.position.x;
                    float y = _invokerTransform.position.y;
                    float ax = _attackablePosition.x;
                    float ay = _attackablePosition.y;
                    if ((ATTACKABLE_POSITION_TOLERANCE < (Mathf.Abs(ax - x)))
                        || (ATTACKABLE_POSITION_TOLERANCE < (Mathf.Abs(ay - y))))
                    {
                        result = false;
                    }
                    else
                    {
                        result = true;
                    }
                }
                else
                {
                    result = IsInAttackableArea(target);
                }
                break;

            case AttackRangeType.Range:
                // A ranged unit using a melee-type skill compares boxes: with attacker half width
                // 20, range 50 and target half width 15, an x gap of up to 85 passes, and y must
                // be within both half heights added.
                if (_isSkillMode == true && _skillController.skillData.invokingRangeType == AttackRangeType.Melee)
                {
                    // 사용하는 스킬이 근거리 타입이라면 범위에 자기 자신의 크기도 포함해서 계산
                    float attX = _invokerController.halfSizeX + range;
                    float attY = _invokerController.halfSizeY;
                    float x = _invokerTransform.position.x;
                    float y = _invokerTransform.position.y;
                    float ax = Mathf.Abs(x - _targetTransform.position.x);
                    float ay = Mathf.Abs(y - _targetTransform.position.y);
                    if (ax > (attX + _targetController.halfSizeX) || ay > (attY + _targetController.halfSizeY))
                    {
                        result = false;
                    }
                    else
                    {
                        result = true;
                    }
                }
                else
                {
                    // Otherwise the check is the plain 3D distance from the attacker to the
                    // target, compared with range.
                    float distance = Vector3.Distance(_invokerTransform.position, transform.position);
                    if (distance > range)
                    {
                        result = false;
                    }
                }
                break;
        }

        return result;
    }


    /// <summary>
    /// attackablePosition가 실제 공격이 가능한 범위에 위치해 있는지 return
    /// </summary>
    private bool IsInAttackableArea(CharacterBehaviorController target)
    {
        // Compares the attacker-to-target gap with the disposer's area size for this attacker plus
        // tolerance, 10 extra on x and 5 on y; an area X size of 60 lets dx reach 70.
        bool result = false;

        // 자신
        float x = _invokerTransform.position.x;
        float y = _invokerTransform.position.y;

        // 대상
        float tx = target.selfTransform.position.x;
        float ty = target.selfTransform.position.y;

        // 공격 가능한 최대 범위 (대상의 사이즈도 포함 오차값 오프셋 값을 더해 계속 공격 조건 범위를 넘지 않도록 조절)
        float ax = target.attackedLocationDisposer.GetAttackableAreaSizeX(_invokerController) + ATTACKABLE_POSITION_TOLERANCE;
        float ay = target.attackedLocationDisposer.GetAttackableAreaSizeY(_invokerController) + ATTACKABLE_POSITION_TOLERANCE_HALF;

        float dx = Mathf.Abs(tx - x);
        float dy = Mathf.Abs(ty - y);

        if (dx > ax || dy > ay)
        {
            result = false;
        }
        else
        {
            result = true;
        }

        return result;
    }


    /// <summary>
    /// 플레이 limited area를 이탈 하지 않도록 체크해서 limited area 안에 위치하도록 보정
    /// </summary>
    public void CheckInLimitedArea()
    {
        if (_moveModule.isMoving == true)
        {
            return;
        }

        if (_moveModule.isMoving == true)
        {
            return;
        }


        // Pushes the character back 30 units in x or 15 in y when CommonMethod reports it inside
        // the left, right, lower or upper limited band.
        bool modified = false;
        Vector3 position = _invokerTransform.position;
        float halfX = _invokerController.halfSizeX;
        float halfY = _invokerController.halfSizeY;

        if (CommonMethod.IsInLimitedArea(Location.Left, position, halfX))
        {
            position.x += 30f;
            modified = true;
        }
        else if (CommonMethod.IsInLimitedArea(Location.Right, position, halfX))
        {
            position.x -= 30f;
            modified = true;
        }

        if (CommonMethod.IsInLimitedArea(Location.Down, position, halfY))
        {
            position.y += 15f;
            modified = true;
        }
        else if (CommonMethod.IsInLimitedArea(Location.Up, position, halfY))
        {
            position.y -= 15f;
            modified = true;
        }

        // Once past the early returns, depth and scale are recomputed from y even when nothing
        // moved, and the facing keeps the sign of the old localScale.x.
        Vector3 scale = Vector3.zero;
        int direction = 1;
        if (0f > _invokerTransform.localScale.x)
        {
            direction = -1;
        }

        _invokerTransform.position = position;
        _invokerController.selfRenderer.depth = CommonMethod.CheckDepth(_invokerTransform.position.y);
        scale = CommonMethod.CheckScale(_invokerTransform.position.y);
        scale.x *= direction;
        _invokerTransform.localScale = scale;


        // A nudge holds the approach for a second, which CheckState shows as idling. The wait
        // isn't started again while one is already running.
        if (modified == true && _isMovable == true)
        {
            StartCoroutine(PauseMoving());
        }
    }


    /// <summary>
    /// Holds _isMovable false for one second; Invoke and Stop can set it true earlier.
    /// </summary>
    private IEnumerator PauseMoving()
    {
        _isMovable = false;
        yield return new WaitForSeconds(1f);
        _isMovable = true;
    }


    #region -----IAnimationModuleListener-----

    /// <summary>
    /// Handles events from attack animations that were played with this module as listener.
    /// </summary>
    public void ReceiveAnimationEvent(CherryAnimationEvent evt, CherryAnimationData aniData)
    {
        switch (evt.eventType)
        {
            case CherryEventType.Cancel:
                // Closes a flagged swing. If the engagement was stopped meanwhile, meaning the
                // condition is still Attacking but _isAttacking is false, the controller returns
                // to Standby without telling the listener. Otherwise one finished attack is
                // reported with the current attack type's isRandomTarget flag. Either way the
                // swing delay starts.
                if (_isAttackingAnimation == true)
                {
                    _isAttackingAnimation = false;
                    if (_invokerController.currentCondition == ConditionType.Attacking && _isAttacking == false)
                    {
                        _invokerController.ChangeCondition(ConditionType.Standby);
                    }
                    else
                    {
                        bool isRandomTarget = _attackAniDataArray[0].isRandomTarget;    // 일반
                        if (_isCritical == true)
                        {
                            isRandomTarget = _attackAniDataArray[1].isRandomTarget;     // 치명타
                        }

                        _invokerController.CompleteOneAttack(_invokerController, isRandomTarget);
                        if (_behaviorListener != null)
                        {
                            _behaviorListener.CompleteOneAttack(_invokerController);
                        }
                    }

                    StartCoroutine(CheckAttackDelay());
                }
                break;

            case CherryEventType.Effect:
                ShowEffect();
                break;

            case CherryEventType.End:
                // Runs even when no swing is flagged, and, unlike Cancel, also forwards Standby to
                // the listener.
                _isAttackingAnimation = false;
                StartCoroutine(CheckAttackDelay());
                if (_invokerController.currentCondition == ConditionType.Attacking && _isAttacking == false)
                {
                    _invokerController.ChangeCondition(ConditionType.Standby);
                    if (_behaviorListener != null)
                    {
                        _behaviorListener.ChangeCondition(ConditionType.Standby);
                    }
                }
                else
                {
                    bool isRandomTarget = _attackAniDataArray[0].isRandomTarget;    // 일반
                    if (_isCritical == true)
                    {
                        isRandomTarget = _attackAniDataArray[1].isRandomTarget;     // 치명타
                    }

                    _invokerController.CompleteOneAttack(_invokerController, isRandomTarget);
                    if (_behaviorListener != null)
                    {
                        _behaviorListener.CompleteOneAttack(_invokerController);
                    }
                }
                break;

            case CherryEventType.Collision:
                // Hit test for swings: a box half the reach wide, centred that far in front of the
                // attacker. With halfSizeX 20 and totalRange 40, attX is 60 and halfX 30; facing
                // right at x 100 the center is 130, and a target hits if |130 − tx| ≤ 30 plus its
                // half width and the y gap is within both half heights.
                if (isAttacking == true && _isPaused == false && (null != _targetTransform))
                {
                    SetSendingData();
                                        
                    // The facing is taken from the sign of localScale.x.
                    int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
                    float attX = _invokerController.halfSizeX + _statusData.totalRange;  // 적과의 거리만큼을 공격 범위로 판정
                    float halfX = attX * 0.5f;
                    float attY = _invokerController.halfSizeY;
                    float x = _invokerTransform.position.x + halfX * direction;
                    float y = _invokerTransform.position.y;

                    bool isSplash = false;
                    if (_isCritical == false)
                    {
                        isSplash = _isSplashArray[0];    // 일반
                    }
                    else
                    {
                        isSplash = _isSplashArray[1];    // 치명타
                    }

                    if (isSplash == false)
                    {
                        float ax = Mathf.Abs(x - _targetTransform.position.x);
                        float ay = Mathf.Abs(y - _targetTransform.position.y);

                        if (ax > (halfX + _targetController.halfSizeX) || ay > (attY + _targetController.halfSizeY))
                        {

                        }
                        else
                        {
                            if (_targetController.IsAvailableTarget() == true)      // real target이 hit effect가 플레이 되는 중이었을 때 예외 처리
                            {
                                ShowHitEffect(_targetController, true);
                                _targetController.OnHit(_sendingData);
                            }

                            // The attack is counted whenever the box overlaps the target, even if
                            // the target isn't available to be hit.
                            _invokerController.OnOneAttaking(_invokerController);
                            if (_behaviorListener != null)
                            {
                                _behaviorListener.OnOneAttaking(_invokerController);
                            }
                        }
                    }
                    else
                    {
                        // Splash hits every available opponent of the attacker's force inside the
                        // box, and the swing counts as one attack whether or not anything was hit.
                        CharacterBehaviorController[] opponentList = _invokerController.stageManager.GetOpponentCharacterList(_invokerController.belongForceType);
                        for (int i = 0; i < opponentList.Length; i++)
                        {
                            float ax = Mathf.Abs(x - opponentList[i].selfTransform.position.x);
                            float ay = Mathf.Abs(y - opponentList[i].selfTransform.position.y);

                            if (ax > (halfX + opponentList[i].halfSizeX) || ay > (attY + opponentList[i].halfSizeY))
                            {

                            }
                            else if (opponentList[i].IsAvailableTarget() == true)
                            {
                                ShowHitEffect(opponentList[i], true);
                                opponentList[i].OnHit(_sendingData);
                            }

                            opponentList[i] = null;
                        }
                        opponentList = null;


                        _invokerController.OnOneAttaking(_invokerController);
                        if (_behaviorListener != null)
                        {
                            _behaviorListener.OnOneAttaking(_invokerController);
                        }
                    }
                }
                break;

            case CherryEventType.Fire:
                // Release point for ranged attacks. It needs a target controller but, unlike
                // Collision, doesn't check pause or engagement.
                if (null == _targetController)
                {
                    break;
                }

                SetSendingData();

                if (_characterData.rangeHitType == RangeHitType.Projectile)
                {
                    // The critical swing uses its own launch offset; the projectile aims at the
                    // target's center.
                    Vector2 startOffset = _projectileSet.projectileOffset;
                    if (_isCritical == true)
                    {
                        startOffset = _projectileSet.projectileCriOffset;
                    }

                    _fireData.projectileData = _projectileSet.data;
                    _fireData.SetStartPosition(_invokerTransform.position, startOffset);
                    _fireData.SetDestination(_targetController, FireDestinationType.Center);

                    // 데이타 캐싱풀이 적용되어 있으므로 더이상 매번마다 데이타를 강제로 생성해 줄 필요가 없다
                    ProjectileManager.instance.Fire(_fireData, null);
                }
                else if (_characterData.rangeHitType == RangeHitType.Instance)
                {
                    // Instant hits land at once, with the effect shown at the target's base
                    // position rather than its center.
                    ShowHitEffect(_targetController, false);
                    _targetController.OnHit(_sendingData);
                }

                // Counted as one attack even when rangeHitType is neither projectile nor instant.
                _invokerController.OnOneAttaking(_invokerController);
                if (_behaviorListener != null)
                {
                    _behaviorListener.OnOneAttaking(_invokerController);
                }
                break;
        }
    }
    #endregion


    #region -----IBehaviorModuleListener-----
    /// <summary>
    /// These listener callbacks are empty. This module passes itself to MoveModule.Move, so move
    /// completion has no effect here.
    /// </summary>
    public void CompleteMove(CharacterBehaviorController moverController)
    {

    }

    public void CompleteOneAttack(CharacterBehaviorController invokerController)
    {

    }

    public void OnOneAttaking(CharacterBehaviorController invokerController)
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

    public void CancelBehavior(CharacterBehaviorController invokerController, ConditionType condition)
    {

    }

    public void ChangeCondition(ConditionType condition)
    {

    }


    #endregion
}
