/*
 * Runs an attack in two phases, counted by _hitCount over the animation's Collision events. The
 * first event refreshes damage, shows the skill effect, and hits every available opponent inside
 * the forward box used by plain attacks, with no stun and no push. Each later event reuses that
 * damage, switches the shared stun entry on, and hits every available opponent inside a fixed area
 * ahead of the invoker, pushing each away from the area's center. End events play the clips in
 * order; past the last clip, EndSkill resets the counters and reports completion.
 */
using UnityEngine;
using EasyMotion2D;

public sealed class GodOfDestructionController : BaseSkillController, IAnimationModuleListener {
    /// <summary>
    /// Passed to the effect executer. On later hits it also places the area's center this many
    /// units times localScale.x from the invoker.
    /// </summary>
    private const int EFFECT_OFFSET_X = 100;
    
    private GodOfDestructionData _skillData;
    /// <summary>
    /// The same object as slot 1 of the hit packet, so toggling isActivated decides whether a hit
    /// stuns.
    /// </summary>
    private ConditionEffectData _stunEffectData;
    /// <summary>
    /// Counts Collision events in this cast; a count of 1 selects the first-hit branch and any
    /// higher count selects the area branch.
    /// </summary>
    private int _hitCount;

    public GodOfDestructionController() {}

    private void OnDestroy() {
        ReleaseSelf();
    }

    public override void ReleaseSelf() {
        base.ReleaseSelf();

        if(_stunEffectData != null) {
            _stunEffectData.ReleaseSelf();
            _stunEffectData = null;
        }

        _skillData = null;
    }

    public override void Init(CharacterBehaviorController invokerController, ActiveSkillSet skillSet) {
        BaseInit(invokerController, skillSet);

        InitSkillData();
        InitEffect();
        InitSendingData();
    }

    private void InitSkillData() {
        _skillData = (GodOfDestructionData)_skillSet.skillData;
        _skillData.invokableTarget = SkillInvokableTarget.Enemy;
        _skillData.effectiveRangeType = SkillEffectiveRangeType.Single;

        _isAvailableToChangeTarget = true;
    }

    private void InitEffect() {
        _effects = new EffectExecuter[1];
        _effects[0] = new EffectExecuter(EffectId.GodOfDestruction, EFFECT_OFFSET_X, 0);
    }

    private void InitSendingData() {
        _sendingData = new InvokerData(_invokerController, InvokerDataType.Attacking);

        ConditionEffectData conditionEffectData = null;
        
        conditionEffectData = new ConditionEffectData(ConditionEffectType.Status, StatusType.CurrentHp, 0f, 0f);
        _sendingData.conditionEffectList.Add(conditionEffectData);

        _sendingData.damageMotion = true;
        
        _stunEffectData = new ConditionEffectData(ConditionEffectType.Stun, StatusType.None, _skillData.stunTime, 0);
        _sendingData.conditionEffectList.Add(_stunEffectData);
        // The stun starts switched off; CheckCollision turns it on only from the second hit.
        _stunEffectData.isActivated = false;
    }

    private void SetSendingData() {
        // Computed only on the first hit, so later hits repeat the same value. For example, atk
        // 200, multiple 1.5 and 10 percent added power give 200 × 1.5 × 1.1 = 330, sent as -330.
        float totalDamage = _statusData.totalAtk;
        totalDamage *= _skillData.damageMultiple * (1f + _addedPowerPercent * 0.01f);
        totalDamage *= -1;
        _sendingData.conditionEffectList[0].effectValue = totalDamage;
        _sendingData.conditionEffectList[0].valueType = ApplicationValueType.Constant;
    }

    public override void Invoke(Transform target, IBehaviorModuleListener listener) {
        _invokerController.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
        _behaviorListener = listener;
        _currentAnimation = 0;
        // Clearing _hitCount here makes the next collision count as the first hit again.
        _hitCount = 0;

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
        // Turns to face the stored target before each clip; a target sharing the invoker's x
        // leaves the current facing in place.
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

    private void ShowEffect() {
        Vector3 effectPosition = _invokerTransform.position;
        Vector3 scale = _invokerTransform.localScale;
        int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
        _effects[0].Show(effectPosition, scale, direction, _invokerRenderer.depth - 1);
        
        if(_skillData.flashEffect) {
            ImageEffect.instance.ScreenFlash(FLASH_INTENSITY);
        }

        if(_skillData.shakeEffect) {
            ImageEffect.instance.ScreenShaken();
        }
    }

    private void CheckCollision() {
        _hitCount++;

        // First hit, with no stun and no push. The box starts at the invoker and reaches halfSizeX
        // plus attack range forward, with half that length as its half width.
        if(_hitCount == 1) {

            SetSendingData();
            _stunEffectData.isActivated = false;
            _sendingData.pushing = false;

            ShowEffect();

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
                    
                    // Only opponents that report themselves as available targets take the hit.
                    if(targetControllerList[i].IsAvailableTarget()) {
                        targetControllerList[i].OnHit(_sendingData);
                    }
                }

                targetControllerList[i] = null;
            }

            targetControllerList = null;
        } else {
            // Later hits flash and shake without showing the effect again.
            if(_skillData.flashEffect) {
                ImageEffect.instance.ScreenFlash(FLASH_INTENSITY);
            }

            if(_skillData.shakeEffect) {
                ImageEffect.instance.ScreenShaken();
            }
            
            _stunEffectData.isActivated = true;
            _sendingData.pushing = true;

            // Uses the skill data's range, which GodOfDestructionData.Init sets to 240 by 60. With
            // localScale.x of -1, the center is 100 to the left of the invoker. An opponent 300
            // away in x with half width 40 is beyond 240 + 40 = 280 and is missed.
            float totalRangeX = _skillData.effectiveRangeX;
            float totalRangeY = _skillData.effectiveRangeY;
            float myEffectPositionX = _invokerTransform.position.x + (EFFECT_OFFSET_X * _invokerTransform.localScale.x);
            float myEffectPositionY = _invokerTransform.position.y;
            
            CharacterBehaviorController[] targetControllerList = _invokerController.stageManager.GetOpponentCharacterList(_invokerController.belongForceType);
            
            for(int i = 0; i < targetControllerList.Length; i++) {
                float distanceX = Mathf.Abs(myEffectPositionX - targetControllerList[i].selfTransform.position.x);
                float distanceY = Mathf.Abs(myEffectPositionY - targetControllerList[i].selfTransform.position.y);

                if(distanceX > totalRangeX + targetControllerList[i].halfSizeX || distanceY > totalRangeY + targetControllerList[i].halfSizeY) {
                    //do nothing        
                } else {     
                    if(targetControllerList[i].IsAvailableTarget()) {
                        // The packet is shared, so each target's push of 150 away from the area
                        // center is set just before its own OnHit. A target exactly at the center
                        // x is pushed the -1 way.
                        int direction = 0;
                        if(myEffectPositionX < targetControllerList[i].selfTransform.position.x) {
                            direction = 1;
                        }
                        else {
                            direction = -1;
                        }
                        _sendingData.pushingDistance = 150 * direction;

                        targetControllerList[i].OnHit(_sendingData);
                    }
                }

                targetControllerList[i] = null;
            }

            targetControllerList = null;
        }
    }


    /// <summary>
    /// Both counters reset, so the next cast starts from the first clip and takes the first-hit
    /// branch.
    /// </summary>
    protected override void EndSkill() {
        _currentAnimation = 0;
        _hitCount = 0;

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
