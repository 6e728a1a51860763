/*
 * Runs a targeted shield strike on one enemy. Init prepares sending data with the damage at index
 * 0 and a stun at index 1. Invoke stores the target, pauses attacking, stops moving and starts the
 * animation chain, turning toward the target before each animation. Collision events recompute
 * damage and knockback, show the effect, and hit the target if it lies in a box in front of the
 * invoker. After the second animation starts, a target out of range triggers a dash that resumes
 * the chain through CompleteMove.
 */
using EasyMotion2D;
using UnityEngine;

/// <summary>
/// 전격방패
/// </summary>
public sealed class ThunderShieldController : BaseSkillController, IAnimationModuleListener, IBehaviorModuleListener
{
    #region ==================== Private ====================

    ThunderShieldData _skillData;
    /// <summary>
    /// Render mode applied to the invoker while it dashes toward a target out of range; InitEffect
    /// takes it from Values.RenderModeAdditive.
    /// </summary>
    SpriteRenderModeSetting _additive;
    /// <summary>
    /// Speed passed to _moveModule.Move for that dash.
    /// </summary>
    int _movingSpeed = 2000;
    /// <summary>
    /// Gap kept between the target's edge and the end point of the dash.
    /// </summary>
    int _distanceOffsetX = 60;

    #endregion Private

    #region ==================== Unity-Cycle ====================

    /// <summary>
    /// 파괴 시점
    /// </summary>
    void OnDestroy()
    {
        ReleaseSelf();
    }

    #endregion Unity-Cycle

    #region ==================== Public ====================

    /// <summary>
    /// 개체를 사용하지 않을 때 메모리 해제
    /// </summary>
    public override void ReleaseSelf()
    {
        base.ReleaseSelf();

        _skillData = null;
        _additive = null;
    }

    /// <summary>
    /// 초기 설정
    /// </summary>
    public override void Init(CharacterBehaviorController invokerController, ActiveSkillSet skillSet)
    {
        BaseInit(invokerController, skillSet);

        InitSkillData();
        InitEffect();
        InitSendingData();
    }

    /// <summary>
    /// 스킬 정보 안에 있는 데이터들이 변경이 일어날 수 있기 때문에(버프로 인한 사거리 증가 등)
    /// 실행때 필요한 데이터를 갱신해야 된다
    /// A002_JaggedHowlingMoon 참조
    /// </summary>
    void InitSkillData()
    {
        _skillData = (ThunderShieldData)_skillSet.skillData;

        _skillData.invokableTarget = SkillInvokableTarget.Enemy;
        _skillData.effectiveRangeType = SkillEffectiveRangeType.Single;
    }

    /// <summary>
    /// 스킬 별 데이터가 다르기 때문에 반드시 재설정해주어야 됨
    /// </summary>
    void InitEffect()
    {
        // appear
        _effects = new EffectExecuter[1];
        // 전격방패
        _effects[0] = new EffectExecuter(EffectId.ThunderShield, 100f, 120f);

        _additive = Values.RenderModeAdditive;
    }

    /// <summary>
    /// 스킬시전에 필요한 데이터
    /// </summary>
    void InitSendingData()
    {
        _sendingData = new InvokerData(_invokerController, InvokerDataType.Attacking);

        ConditionEffectData reduceHp = null;
        reduceHp = new ConditionEffectData(ConditionEffectType.Status, StatusType.CurrentHp, 0f, 0f);
        _sendingData.conditionEffectList.Add(reduceHp);

        // Index 1 is the stun, with its duration read from stunTime once at Init. SetSendingData
        // rewrites only index 0, so a change to the stun time takes effect at the next Init.
        ConditionEffectData stun = new ConditionEffectData(ConditionEffectType.Stun, StatusType.None, _skillData.stunTime, 0f);
        _sendingData.conditionEffectList.Add(stun);

        _sendingData.pushing = true;
    }

    /// <summary>
    /// 스킬의 공격을 당하는 NPC의 스탯(공격/방어력/이동속도)를 설정
    /// 스킬레벨에 맞는 계산된 데이터를 설정하는 부분
    /// Invoke가 실행되기바로 직전에 불러주면 됨(애니메이션이 플레이 되기 직전에 호출해준다)
    /// </summary>
    void SetSendingData()
    {
        // 데미지
        float attack = _statusData.totalAtk;
        attack *= _skillData.damageMultiple * (1f + _addedPowerPercent * 0.01f);
        // With totalAtk 200, damageMultiple 2 and no added power, effectValue is −400.
        attack *= -1f;   // 이펙트 데이터 타입이 상수이기때문에 데미지는 음수로 전달해준다.
        _sendingData.conditionEffectList[0].effectValue = attack;
        _sendingData.conditionEffectList[0].valueType = ApplicationValueType.Constant;

        // 넉백 방향
        int direction = 0;
        // The push points from the invoker toward the target, and at equal x it falls back to the
        // invoker's facing. pushingDistance is 100 times that direction, so a target to the right
        // gets +100.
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

        _sendingData.pushingDistance = 100 * direction;
    }

    /// <summary>
    /// 스킬 사용
    /// </summary>
    public override void Invoke(Transform target, IBehaviorModuleListener listener)
    {
        // 상태 정보 갱신
        _invokerController.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);

        _behaviorListener = listener;

        _currentAnimation = 0;

        // Both target fields must be set before PlayAnimation, which reads the target's x to
        // choose the facing.
        _targetTransform = target;
        _targetController = target.GetComponent<CharacterBehaviorController>();

        _attackModule.Pause();
        _moveModule.Stop();

        PlayAnimation();

        if (_behaviorListener != null)
        {
            _behaviorListener.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
        }
    }

    #endregion Public

    #region ==================== Private ====================

    /// <summary>
    /// 스킬 순서에 맞춰 애니메이션 재생
    /// </summary>
    void PlayAnimation()
    {
        if (_currentAnimation < _aniDataArray.Length)
        {
            // Unlike the other skills, the facing turns toward the target before each animation,
            // using the same tie rule as SetSendingData.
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

            _animationModule.Play(_aniDataArray[_currentAnimation], this);

            _currentAnimation++;
        }
        else
        {
            EndSkill();
        }
    }

    /// <summary>
    /// 스킬 끝
    /// </summary>
    protected override void EndSkill()
    {
        _currentAnimation = 0;

        _invokerController.CompleteSkill(_invokerController, skillData.skillId);

        if (_behaviorListener != null)
        {
            _behaviorListener.CompleteSkill(_invokerController, _skillData.skillId);
        }
    }

    #endregion Private

    #region ==================== IAnimationModuleListener ====================

    /// <summary>
    /// 이펙트 출력
    /// </summary>
    public void ShowEffect()
    {
        int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
        Vector3 effectPosition = _invokerTransform.position;
        _effects[0].Show(effectPosition, direction, _invokerRenderer.depth - 1, null);

        if (_skillData.flashEffect == true)
        {
            ImageEffect.instance.ScreenFlash(FLASH_INTENSITY);
        }

        if (_skillData.shakeEffect == true)
        {
            ImageEffect.instance.ScreenShaken(12f);
        }
    }

    /// <summary>
    /// 충돌 체크
    /// </summary>
    void CheckCollision()
    {
        // The effect, flash and shake play on every Collision event, whether or not the target
        // ends up inside the hit box.
        ShowEffect();

        SetSendingData();

        int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
        // Example: halfSizeX 50 and totalRange 150 give rangeX 200. The box centre is then 100
        // ahead of the invoker with a half width of 100, so it spans from the invoker's x to 200
        // units in front, plus the target's half width.
        float rangeX = _invokerController.halfSizeX + _statusData.totalRange;
        float rangeXHalf = rangeX * 0.5f;
        // The vertical reach is the invoker's and the target's half heights added together.
        float rangeY = _invokerController.halfSizeY;
        float characterX = _invokerTransform.position.x + rangeXHalf * direction;
        float characterY = _invokerTransform.position.y;

        float compareDistanceX = Mathf.Abs(characterX - _targetTransform.position.x);
        float compareDistanceY = Mathf.Abs(characterY - _targetTransform.position.y);
        // Only the chosen target is tested. The empty branch means a miss, and nothing is sent.
        if (compareDistanceX > (rangeXHalf + _targetController.halfSizeX) || compareDistanceY > (rangeY + _targetController.halfSizeY))
        {
        }
        else
        {
            _targetController.OnHit(_sendingData);
        }
    }

    /// <summary>
    /// 애니메이션 이벤트 수신
    /// </summary>
    public void ReceiveAnimationEvent(CherryAnimationEvent evt, CherryAnimationData aniData)
    {
        switch (evt.eventType)
        {
            case CherryEventType.End:
                PlayAnimation();

                // A counter of 2 means index 1 was just started. If the target is in range, index
                // 2 starts at once and replaces it; otherwise index 1 plays during a dash, and
                // CompleteMove starts index 2.
                if (_currentAnimation == 2)
                {
                    // 2연타시 사거리가 벗어나있으면 3타째 안감
                    bool isAttackable = _attackModule.IsAttackableRange(_targetController);
                    if (isAttackable == true)
                    {
                        PlayAnimation();
                    }
                    else
                    {
                        Vector3 translatePosition = _targetTransform.position;
                        int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
                        if (0 > direction)
                        {
                            // Facing left puts the end point to the target's right. Example: for a
                            // target at x 500 with halfSizeX 40, the end point is 600 when facing
                            // left and 400 when facing right.
                            translatePosition.x += _targetController.halfSizeX + _distanceOffsetX;
                        }
                        else
                        {
                            translatePosition.x -= _targetController.halfSizeX + _distanceOffsetX;
                        }

                        // Additive mode is swapped in for the dash; CompleteMove then re-applies
                        // the mover's current color and render mode type.
                        _invokerRenderer.renderMode = _additive;
                        // Passes this as the listener, so CompleteMove resumes the animation chain
                        // when the dash ends.
                        _moveModule.Move(translatePosition, _movingSpeed, MovingDirectionSetting.Default, false, this);
                    }
                }
                break;

            case CherryEventType.Collision:
                CheckCollision();
                break;
        }
    }

    /// <summary>
    /// 이동 끝났을 때
    /// </summary>
    public void CompleteMove(CharacterBehaviorController moverController)
    {
        // Restores the mover's look, then advances to the next animation, which after the dash is
        // index 2.
        moverController.ChangeColor(moverController.currentColor, moverController.renderModeType);
        PlayAnimation();
    }

    #endregion IAnimationModuleListener

    #region ==================== IBehaviorModuleListener ====================

    /// <summary>
    /// 공격이 끝났을 때
    /// </summary>
    public void CompleteOneAttack(CharacterBehaviorController invokerController)
    {
    }

    /// <summary>
    /// 공격 중(calc, timing, call, run, finish, stuck)
    /// </summary>
    public void OnOneAttaking(CharacterBehaviorController invokerController)
    {
    }

    /// <summary>
    /// The class takes on IBehaviorModuleListener to receive CompleteMove from the dash; these
    /// other callbacks do nothing.
    /// </summary>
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

    #endregion IBehaviorModuleListener
}
