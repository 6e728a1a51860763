/*
 * Runs a single-target attack with a dash. Init caches the skill data, builds one effect and
 * builds a reusable hit packet that holds an HP change and a stun. Invoke halts attacking and
 * movement, announces the skill and starts the first clip. Animation End events step through
 * _aniDataArray. When the second clip starts, the next clip follows at once if the target is in
 * attack range; otherwise the invoker dashes beside the target and CompleteMove resumes the clips.
 * Each Collision event shows the effect and tests the stored target against a box ahead of the
 * invoker.
 */
using UnityEngine;
using EasyMotion2D;

public sealed class FalconsClawController : BaseSkillController, IAnimationModuleListener, IBehaviorModuleListener {
    private FalconsClawData _skillData;
    private SpriteRenderModeSetting _additive;
    
    /// <summary>
    /// Speed handed to the move module for the dash. The offset below is added to the target's half
    /// width to place the dash's stop point.
    /// </summary>
    private int _movingSpeed = 2000;
    private int _distanceOffsetX = 120;

    public FalconsClawController() {}

    private void OnDestroy() {
        ReleaseSelf();
    }

    public override void ReleaseSelf() {
        base.ReleaseSelf();

        _skillData = null;
        _additive = null;
    }

    /// <summary>
    /// BaseInit runs first because InitSkillData reads _skillSet, which this class never sets
    /// itself. InitSendingData runs last because it reads _skillData.stunTime.
    /// </summary>
    public override void Init(CharacterBehaviorController invokerController, ActiveSkillSet skillSet) {
        BaseInit(invokerController, skillSet);

        InitSkillData();
        InitEffect();
        InitSendingData();
    }

    private void InitSkillData() {
        _skillData = (FalconsClawData)_skillSet.skillData;
        _skillData.invokableTarget = SkillInvokableTarget.Enemy;
        _skillData.effectiveRangeType = SkillEffectiveRangeType.Single;
    }

    private void InitEffect() {
        _effects = new EffectExecuter[1];
        _effects[0] = new EffectExecuter(EffectId.FalconsClaw, 180f, 70);

        _additive = Values.RenderModeAdditive;
    }

    /// <summary>
    /// Built once and reused for every hit. Before each hit, SetSendingData overwrites slot 0 (the
    /// HP change) and the pushing distance, while slot 1 stuns for stunTime.
    /// </summary>
    private void InitSendingData() {
        _sendingData = new InvokerData(_invokerController, InvokerDataType.Attacking);

        ConditionEffectData conditionEffectData = null;
        
        conditionEffectData = new ConditionEffectData(ConditionEffectType.Status, StatusType.CurrentHp, 0f, 0f);
        _sendingData.conditionEffectList.Add(conditionEffectData);

        conditionEffectData = new ConditionEffectData(ConditionEffectType.Stun, StatusType.None, _skillData.stunTime, 0);
        _sendingData.conditionEffectList.Add(conditionEffectData);

        _sendingData.pushing = true;
    }

    private void SetSendingData() {
        // Damage is attack times the multiple, raised by the added power percent, then negated as
        // an HP loss. For example, atk 100, multiple 2.5 and 20 percent give 100 × 2.5 × 1.2 =
        // 300, sent as -300.
        float totalDamage = _statusData.totalAtk;
        totalDamage *= _skillData.damageMultiple * (1f + _addedPowerPercent * 0.01f);
        totalDamage *= -1;
        _sendingData.conditionEffectList[0].effectValue = totalDamage;
        _sendingData.conditionEffectList[0].valueType = ApplicationValueType.Constant;

        // The push points away from the invoker: 100 when the invoker is left of the target, -100
        // when it is right, and the invoker's current facing decides when both share an x.
        int direction = 0;
        if(_invokerTransform.position.x < _targetTransform.position.x) {
            direction = 1;
        } else if(_invokerTransform.position.x > _targetTransform.position.x) {
            direction = -1;
        } else {
            direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
        }

        _sendingData.pushingDistance = 100 * direction;
    }

    public override void Invoke(Transform target, IBehaviorModuleListener listener) {
        _behaviorListener = listener;
        _currentAnimation = 0;

        _targetTransform = target;
        _targetController = target.GetComponent<CharacterBehaviorController>();

        _attackModule.Pause();
        _moveModule.Stop();

        _invokerController.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
        
        PlayAnimation();
        
        if(_behaviorListener != null)
            _behaviorListener.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
    }

    private void PlayAnimation() {
        // Turns the invoker toward the target, plays the clip at _currentAnimation (the index of
        // the next clip) and advances the index. Past the last clip, the call ends the skill
        // instead.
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

    /// <summary>
    /// Resetting the index lets the next Invoke start again from the first clip.
    /// </summary>
    protected override void EndSkill() {
        _currentAnimation = 0;

        _invokerController.CompleteSkill(_invokerController, skillData.skillId);
        
        if(_behaviorListener != null)
            _behaviorListener.CompleteSkill(_invokerController, _skillData.skillId);
    }

    /// <summary>
    /// Drawn at the invoker, one depth below its renderer. Flash and shake run only when the skill
    /// data enables them.
    /// </summary>
    public void ShowEffect() {
        int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
        Vector3 scale = _invokerTransform.localScale;
        Vector3 position = _invokerTransform.position;
        _effects[0].Show(position, scale, direction, _invokerRenderer.depth - 1);
        
        if(_skillData.flashEffect) {
            ImageEffect.instance.ScreenFlash(FLASH_INTENSITY);
        }

        if(_skillData.shakeEffect) {
            ImageEffect.instance.ScreenShaken();
        }
    }

    private void CheckCollision() {
        ShowEffect();
        SetSendingData();

        // The box reaches forward from the invoker by halfSizeX plus attack range. For example,
        // halfSizeX 30 and range 90 give a half width of 60 centered 60 ahead. The target is hit
        // when its x is within 60 plus its own half width of that center and its y is within both
        // half heights.
        int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
        float totalRange = _invokerController.halfSizeX + _statusData.totalRange;
        float checkRangeX = totalRange * 0.5f;
        float checkRangeY = _invokerController.halfSizeY;
        float myEffectPositionX = _invokerTransform.position.x + (checkRangeX * direction);
        float myEffectPositionY = _invokerTransform.position.y;

        float distanceX = Mathf.Abs(myEffectPositionX - _targetTransform.position.x);
        float distanceY = Mathf.Abs(myEffectPositionY - _targetTransform.position.y);

        if(distanceX > checkRangeX + _targetController.halfSizeX || distanceY > checkRangeY + _targetController.halfSizeY) {
            //do nothing
        } else {
            _targetController.OnHit(_sendingData);
        }
    }

    public void ReceiveAnimationEvent(CherryAnimationEvent evt, CherryAnimationData aniData) {
        switch(evt.eventType) {
            case CherryEventType.End :
                PlayAnimation();

                // An index of 2 means the second clip has just started. If the target is in attack
                // range, the third clip starts at once; otherwise the invoker dashes toward it in
                // additive render mode.
                if(_currentAnimation == 2) {
                    bool isAvailableRange = _attackModule.IsAttackableRange(_targetController);
                    
                    if(isAvailableRange) {
                        PlayAnimation();
                    } else {
                        Vector3 destination = _targetTransform.position;
                        int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
                        
                        // The stop point sits on the invoker's side of the target, and facing left
                        // puts it to the target's right. For example, facing right with target x
                        // 500 and half width 40 gives 500 - (40 + 120) = 340.
                        if(0 > direction) {
                            destination.x += _targetController.halfSizeX + _distanceOffsetX;
                        } else {
                            destination.x -= _targetController.halfSizeX + _distanceOffsetX;
                        }

                        _invokerRenderer.renderMode = _additive;

                        _moveModule.Move(destination, _movingSpeed, MovingDirectionSetting.Default, false, this);
                    }
                }
                break;
            case CherryEventType.Collision:
                CheckCollision();
                break;
        }
    }

    /// <summary>
    /// Called by the move module when the dash ends. The mover's current color and render-mode type
    /// are passed back through ChangeColor, then the next clip starts.
    /// </summary>
    public void CompleteMove(CharacterBehaviorController moverController) {
        moverController.ChangeColor(moverController.currentColor, moverController.renderModeType);
        PlayAnimation();
    }

    /// <summary>
    /// These interface members have empty bodies; only CompleteMove does work in this class.
    /// </summary>
    public void OnOneAttaking(CharacterBehaviorController invokerController) {}
    public void CompleteOneAttack(CharacterBehaviorController invokerController) {}
    public void CompleteHit(CharacterBehaviorController hittedController) {}
    public void CompleteAppear(CharacterBehaviorController selfController) {}
    public void CompleteSkill(CharacterBehaviorController invokerController, SkillId skillId) {}
    public void StartSkill(CharacterBehaviorController invokerController, SkillId skillId, int skillEntryNumber, bool isUnbeatable) {}
    public void CancelBehavior(CharacterBehaviorController invokerController, ConditionType condition) {}
    public void ChangeCondition(ConditionType condition) {}
}
