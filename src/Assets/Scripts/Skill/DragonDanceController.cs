/*
 * Runs DragonDance, a melee area attack on enemies. Invoke stores the target's transform and
 * components, pauses the attack module, stops the move module and starts the clip chain, and the
 * invoker turns toward the target before each clip. Animation events drive the rest: End plays the
 * next clip or ends the skill, Effect draws the run effect behind the target, and Collision
 * damages each opponent inside a box in front of the invoker. The damage value and the box are
 * fixed on the first Collision of a cast and reused by the later ones; _hitCount, reset in Invoke
 * and EndSkill, tracks this.
 */
using UnityEngine;

public sealed class DragonDanceController : BaseSkillController, IAnimationModuleListener
{
    #region - Private Variable -

    private DragonDanceData _skillData;

    /// <summary>
    /// Counts the Collision events handled in the current cast. Only the first one computes the
    /// damage and the hit box.
    /// </summary>
    private int _hitCount;

    /// <summary>
    /// The facing sign and box values below are cached by the first Collision of a cast. The box is
    /// centered at (_rangeCenterX, _rangeCenterY), and its half sizes are _halfRangeX and
    /// _halfRangeY.
    /// </summary>
    private int _direction;
    private float _rangeX;
    private float _halfRangeX;
    private float _halfRangeY;
    private float _rangeCenterX;
    private float _rangeCenterY;
    #endregion

    #region - Public Function -

    void OnDestroy()
    {
        ReleaseSelf();
    }

    public override void ReleaseSelf()
    {
        base.ReleaseSelf();

        _skillData = null;
    }

    public override void Init(CharacterBehaviorController invokerController, ActiveSkillSet skillSet)
    {
        BaseInit(invokerController, skillSet);

        InitSkillData();
        InitEffect();
        InitSendingData();
    }

    #endregion

    #region - Initialize Skill -

    private void InitSkillData()
    {
        _skillData = (DragonDanceData)_skillSet.skillData;

        _skillData.invokableTarget = SkillInvokableTarget.Enemy;
        _skillData.effectiveRangeType = SkillEffectiveRangeType.Around;
        _isAvailableToChangeTarget = true;
    }

    private void InitEffect()
    {
        EffectId effectId = EffectId.DragonDanceRun;
        // The two Ariana character types use their own run effect, and every other type uses
        // DragonDanceRun.
        if (_invokerController.characterData.characterType == CharacterType.Berserker_Ariana_F
            || _invokerController.characterData.characterType == CharacterType.Ariana_Boss)
        {
            effectId = EffectId.DragonDanceArianaRun;
        }
        _effects = new EffectExecuter[1];
        _effects[0] = new EffectExecuter(effectId);
    }

    private void InitSendingData()
    {
        // Holds one CurrentHp status entry. SetSendingData fills its value at the first Collision
        // of each cast.
        _sendingData = new InvokerData(_invokerController, InvokerDataType.Attacking);

        ConditionEffectData conditionData = null;
        conditionData = new ConditionEffectData(ConditionEffectType.Status, StatusType.CurrentHp);
        _sendingData.conditionEffectList.Add(conditionData);

        // 데미지 모션
        _sendingData.damageMotion = true;
    }

    private void SetSendingData()
    {
        float attackPoint = _statusData.totalAtk;
        // Example: totalAtk 200, damageMultiple 1.5 and _addedPowerPercent 20 give 200 * 1.5 * 1.2
        // = 360, which is stored as -360 so the CurrentHp change is a loss.
        attackPoint *= _skillData.damageMultiple * (1f + (_addedPowerPercent * 0.01f));
        attackPoint *= -1f;
        _sendingData.conditionEffectList[0].effectValue = attackPoint;
        _sendingData.conditionEffectList[0].valueType = ApplicationValueType.Constant;
    }

    #endregion

    #region - Logic Function -

    // 스킬을 발동한다.
    public override void Invoke(Transform target, IBehaviorModuleListener listener)
    {
        _invokerController.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
        _behaviorListener = listener;

        _currentAnimation = 0;

        _hitCount = 0;

        _targetTransform = target;
        // Invoke needs a non-null target. The controller, collider and renderer read here are used
        // later by PlayAnimation, ShowEffect and ShowHitEffect.
        _targetController = target.GetComponent<CharacterBehaviorController>();
        _targetCollider = target.GetComponent<CharacterController>();
            _targetRenderer = target.GetComponent<EasyMotion2D.SpriteRenderer>();

        // 특정 모듈 정지
        _attackModule.Pause();
        // Here the move module is stopped, where the self and party skills only pause it.
        _moveModule.Stop();

        PlayAnimation();

        if (_behaviorListener != null)
        {
            _behaviorListener.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
        }
    }

    // 애니메이션 실행
    private void PlayAnimation()
    {
        if (_currentAnimation < _aniDataArray.Length)
        {
            int characterDirection = 0;
            // The invoker faces the target: a target to the right gives 1 and one to the left
            // gives -1. At the same x, the current facing taken from the scale sign is kept.
            if (_invokerTransform.position.x < _targetTransform.position.x)
            {
                characterDirection = 1;
            }
            else if (_invokerTransform.position.x > _targetTransform.position.x)
            {
                characterDirection = -1;
            }
            else
            {
                characterDirection = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
            }
            _invokerController.ChangeDirection(characterDirection);
            _animationModule.Play(_aniDataArray[_currentAnimation], this);
            ++_currentAnimation;
        }
        else
        {
            EndSkill();
        }
    }

    // 이펙트 보여주기
    private void ShowEffect()
    {
        Vector3 invokerPosition = _invokerTransform.position;
        Vector3 invokerScale = _invokerTransform.localScale;
        int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
        // The effect is drawn one depth below the target's renderer, not the invoker's.
        _effects[0].Show(invokerPosition, invokerScale, direction, (_targetRenderer.depth - 1));
    }

    // 이펙트 보여주기
    private void ShowHitEffect()
    {
        // With int bounds, Random.Range excludes the upper bound, so the index is any valid slot
        // of hitEffects.
        int hitEffectIndex = Random.Range(0, _attackModule.hitEffects.Length);
        int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);

        Vector3 position = _targetTransform.position;
        // Lifts the effect from the target's pivot to its collider center, scaled by its y scale.
        // For example, center.y 40 at scale 1.5 raises it by 60.
        position.y += _targetCollider.center.y * _targetTransform.localScale.y;

        _attackModule.hitEffects[hitEffectIndex].Show(position,
                                                           direction,
                                                           (_targetRenderer.depth - 1));

        // This runs once per hit target, so a Collision that reaches three opponents flashes and
        // shakes three times.
        if (_skillData.flashEffect) { ImageEffect.instance.ScreenFlash(FLASH_INTENSITY); }
        if (_skillData.shakeEffect) { ImageEffect.instance.ScreenShaken(); }
    }

    // 영역 공격
    private void CheckCollision()
    {
        ++_hitCount;

        // Example: halfSizeX 50 and totalRange 150 give _rangeX 200 and _halfRangeX 100. Facing
        // right from x 0, the center is at x 100, so the box spans x 0 to 200 at the invoker's
        // height. Later Collisions reuse this box even if the invoker has moved.
        if (_hitCount == 1)
        {
            SetSendingData();
            _direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
            _rangeX = _invokerController.halfSizeX + _statusData.totalRange;
            _halfRangeX = _rangeX * 0.5f;
            _halfRangeY = _invokerController.halfSizeY;
            _rangeCenterX = _invokerTransform.position.x + (_halfRangeX * _direction);
            _rangeCenterY = _invokerTransform.position.y;
        }

        CharacterBehaviorController[] opponentList = _invokerController.stageManager.GetOpponentCharacterList(_invokerController.belongForceType);
        for (int i = 0; i < opponentList.Length; ++i)
        {
            float rangeX = Mathf.Abs(_rangeCenterX - opponentList[i].selfTransform.position.x);
            float rangeY = Mathf.Abs(_rangeCenterY - opponentList[i].selfTransform.position.y);

            // This is a box overlap test. An opponent is skipped when, on either axis, its center
            // is farther from the box center than the two half sizes added together. In the
            // example above, an opponent with halfSizeX 30 is reached while its center is within
            // 130 of x 100.
            if (rangeX > _halfRangeX + opponentList[i].halfSizeX || rangeY > _halfRangeY + opponentList[i].halfSizeY)
            {
            }
            else if (opponentList[i].IsAvailableTarget())
            {
                ShowHitEffect();
                opponentList[i].OnHit(_sendingData);
            }
            opponentList[i] = null;
        }
        opponentList = null;
    }

    protected override void EndSkill()
    {
        _currentAnimation = 0;
        // Clearing the count makes the next cast recompute the damage and the box.
        _hitCount = 0;
        _invokerController.CompleteSkill(_invokerController, skillData.skillId);
        if (_behaviorListener != null) { _behaviorListener.CompleteSkill(_invokerController, skillData.skillId); }
    }

    #endregion

    #region - Animation Module Callback Function -

    public void ReceiveAnimationEvent(CherryAnimationEvent evt, CherryAnimationData aniData)
    {
        switch (evt.eventType)
        {
            case CherryEventType.End:
                PlayAnimation();
                break;
            case CherryEventType.Effect:
                ShowEffect();
                break;
            case CherryEventType.Collision:
                CheckCollision();
                break;
        }
    }

    #endregion
}
