/*
 * Runs a multi-hit attack in which each Collision event strikes every available opponent inside a
 * box in front of the invoker. Invoke resets the clip index and _hitEffectIndex, halts attacking
 * and movement, and plays clips that each face the stored target. End events play the next clip
 * and end the skill after the last. Every Collision event refreshes the damage, shows one of three
 * hit effects on each opponent it hits, then advances _hitEffectIndex so the next event uses the
 * next effect.
 */
using UnityEngine;
using EasyMotion2D;

public sealed class HeroicDeterminationController : BaseSkillController, IAnimationModuleListener {
    private HeroicDeterminationData _skillData;
    /// <summary>
    /// Selects which of the three hit effects the current collision uses: 0 for the first event, 1
    /// for the second and 2 for the third.
    /// </summary>
    private int _hitEffectIndex;

    public HeroicDeterminationController() {}

    private void OnDestroy() {
        ReleaseSelf();
    }

    public override void ReleaseSelf() {
        base.ReleaseSelf();
        
        _skillData = null;
    }

    public override void Init(CharacterBehaviorController invokerController, ActiveSkillSet skillSet) {
        BaseInit(invokerController, skillSet);

        InitSkillData();
        InitEffect();
        InitSendingData();
    }

    private void InitSkillData() {
        _skillData = (HeroicDeterminationData)_skillSet.skillData;
        _skillData.invokableTarget = SkillInvokableTarget.Enemy;
        _skillData.effectiveRangeType = SkillEffectiveRangeType.Single;

        _isAvailableToChangeTarget = true;
    }

    private void InitEffect() {
        // The order matches _hitEffectIndex, so Hit1 belongs to the first collision event.
        _effects = new EffectExecuter[3];
        
        _effects[0] = new EffectExecuter(EffectId.HeroicDeterminationHit1, 0, 20);
        _effects[1] = new EffectExecuter(EffectId.HeroicDeterminationHit2, 0, 20);
        _effects[2] = new EffectExecuter(EffectId.HeroicDeterminationHit3, 0, 20);
    }

    private void InitSendingData() {
        _sendingData = new InvokerData(_invokerController, InvokerDataType.Attacking);

        ConditionEffectData conditionEffectData = null;
        
        conditionEffectData = new ConditionEffectData(ConditionEffectType.Status, StatusType.CurrentHp, 0f, 0f);
        _sendingData.conditionEffectList.Add(conditionEffectData);

        _sendingData.damageMotion = true;
    }

    private void SetSendingData() {
        float totalDamage = _statusData.totalAtk;
        // For example, atk 120, multiple 3 and no added power give 360, sent as -360 to current
        // HP.
        totalDamage *= _skillData.damageMultiple * (1f + _addedPowerPercent * 0.01f);
        totalDamage *= -1;
        _sendingData.conditionEffectList[0].effectValue = totalDamage;
        _sendingData.conditionEffectList[0].valueType = ApplicationValueType.Constant;
    }

    public override void Invoke(Transform target, IBehaviorModuleListener listener) {
        // The invoker is told the skill started before anything else runs, while the listener
        // hears of it only after the first clip begins.
        _invokerController.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
        _behaviorListener = listener;
        _currentAnimation = 0;
        _hitEffectIndex = 0;

        _targetTransform = target;
        _targetController = target.GetComponent<CharacterBehaviorController>();
        _targetCollider = target.GetComponent<CharacterController>();
        _targetRenderer = target.GetComponent<SpriteRenderer>();

        _attackModule.Pause();
        _moveModule.Stop();

        PlayAnimation();

        if(_behaviorListener != null)
            _behaviorListener.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
    }

    private void PlayAnimation() {
        if(_currentAnimation < _aniDataArray.Length) {
            int direction = 0;
            if(_invokerTransform.position.x < _targetTransform.position.x) {
                direction = 1;
            } else if(_invokerTransform.position.x > _targetTransform.position.x) {
                direction = -1;
            } else {
                direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
            }

            _invokerController.ChangeDirection(direction);

            _animationModule.Play(_aniDataArray[_currentAnimation], this);
            _currentAnimation++;
        } else {
            EndSkill();
        }
    }

    private void ShowHitEffect(CharacterBehaviorController target) {
        Transform targetTransform = target.selfTransform;
        CharacterController targetCollider = target.selfCollider;
        SpriteRenderer targetRenderer = target.selfRenderer;
        
        int direction = CommonMethod.CheckDirection(targetTransform.localScale.x);
        Vector3 effectPosition = targetTransform.position;
        Vector3 scale = targetTransform.localScale;
        // Lifts the effect to the collider's center scaled by the target's height scale; for
        // example, center y 50 and scale y 1.2 raise it by 60. The effect faces by the target's
        // own scale and draws just below the target.
        effectPosition.y += targetCollider.center.y * targetTransform.localScale.y;

        _effects[_hitEffectIndex].Show(effectPosition, scale, direction, targetRenderer.depth - 1);
        
        if(_skillData.flashEffect) {
            ImageEffect.instance.ScreenFlash(FLASH_INTENSITY);
        }

        if(_skillData.shakeEffect) {
            ImageEffect.instance.ScreenShaken();
        }
    }

    private void CheckCollision() {
        SetSendingData();
        
        // The box's half width is half of halfSizeX plus attack range, and its center sits that
        // far ahead, so it reaches from the invoker forward. For example, 40 and 80 give a half
        // width of 60 centered 60 ahead.
        int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
        float totalRange = _invokerController.halfSizeX + _statusData.totalRange;
        float checkRangeX = totalRange * 0.5f;
        float checkRangeY = _invokerController.halfSizeY;
        float myEffectPositionX = _invokerTransform.position.x + (checkRangeX * direction);
        float myEffectPositionY = _invokerTransform.position.y;

        CharacterBehaviorController[] targetControllerList = _invokerController.stageManager.GetOpponentCharacterList(_invokerController.belongForceType);
        
        for(int i = 0; i < targetControllerList.Length; i++) {
            float distanceX = Mathf.Abs(myEffectPositionX - targetControllerList[i].selfTransform.position.x);
            float distanceY = Mathf.Abs(myEffectPositionY - targetControllerList[i].selfTransform.position.y);

            if(distanceX > checkRangeX + targetControllerList[i].halfSizeX || distanceY > checkRangeY + targetControllerList[i].halfSizeY) {
                //do nothing
            } else {
                
                if(targetControllerList[i].IsAvailableTarget()) {
                    // The effect is shown before OnHit, and flash and shake run once for each
                    // opponent hit.
                    ShowHitEffect(targetControllerList[i]);
                    targetControllerList[i].OnHit(_sendingData);
                }
            }

            targetControllerList[i] = null;
        }

        targetControllerList = null;

        // Advanced once per event even when nothing was hit, so every opponent struck in one event
        // shares the same effect.
        _hitEffectIndex++;
    }

    protected override void EndSkill() {
        _currentAnimation = 0;
        _hitEffectIndex = 0;

        _invokerController.CompleteSkill(_invokerController, skillData.skillId);
        
        if(_behaviorListener != null)
            _behaviorListener.CompleteSkill(_invokerController, skillData.skillId);
    }

    public void ReceiveAnimationEvent(CherryAnimationEvent evt, CherryAnimationData aniData) {
        switch(evt.eventType) {
            case CherryEventType.End :
                PlayAnimation();
                break;
            case CherryEventType.Collision:
                CheckCollision();
                break;
        }
    }
}
