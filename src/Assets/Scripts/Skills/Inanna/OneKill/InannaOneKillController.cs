/*
 * A skill that picks one hittable enemy near the invoker and deals damage equal to its remaining
 * hp plus defense. Init must run before Invoke; Invoke pauses attacking, stops movement and plays
 * the skill's clips in turn, each End event starting the next and the last one ending the skill.
 * Each Collision event picks a target, shows the effect on it and sends it the hit.
 */
using System.Collections.Generic;
using UnityEngine;

public sealed class InannaOneKillController : BaseSkillController, IAnimationModuleListener {
    private InannaOneKillData _skillData;
    /// <summary>
    /// Created in Awake and reused by each SelectTarget call, which clears it first.
    /// </summary>
    private List<CharacterBehaviorController> _targetList;

    private void Awake() {
        _targetList = new List<CharacterBehaviorController>();
    }

    private void OnDestroy() {
        ReleaseSelf();
    }

    public override void ReleaseSelf() {
        base.ReleaseSelf();
        if (_targetList != null) {
            _targetList.Clear();
            _targetList = null;
        }
        _skillData = null;
    }

    public override void Init(CharacterBehaviorController invokerController, ActiveSkillSet skillSet) {
        // BaseInit comes first, because the steps below read _skillSet and _invokerController that
        // it sets.
        BaseInit(invokerController, skillSet);

        InitSkillData();
        InitEffect();
        InitSendingData();
    }

    private void InitSkillData() {
        _skillData = (InannaOneKillData)_skillSet.skillData;
        _skillData.invokableTarget = SkillInvokableTarget.None;
        _skillData.effectiveRangeType = SkillEffectiveRangeType.Single;
    }

    private void InitEffect() {
        _effects = new EffectExecuter[1];
        _effects[0] = new EffectExecuter(EffectId.InannaOneKillRun, 0f, 0f);
    }

    private void InitSendingData() {
        _sendingData = new InvokerData(_invokerController, InvokerDataType.Attacking);

        // The zero values here are placeholders; SetSendingData rewrites entry 0 before each hit.
        ConditionEffectData conditionEffect = new ConditionEffectData(ConditionEffectType.Status, StatusType.CurrentHp, 0f, 0f);
        _sendingData.conditionEffectList.Add(conditionEffect);

        _sendingData.damageMotion = true;
    }

    // As much damage as the target has hp left, past its defense.
    private void SetSendingData(CharacterBehaviorController target) {
        // Example: hp 300 and total defense 50 give -350, sent as a flat amount.
        float damage = target.statusData.currentHp + target.statusData.totalDef;
        damage *= -1f;

        _sendingData.conditionEffectList[0].effectValue = damage;
        _sendingData.conditionEffectList[0].valueType = ApplicationValueType.Constant;
    }

    public override void Invoke(Transform target, IBehaviorModuleListener listener) {
        _invokerController.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);

        _behaviorListener = listener;

        _currentAnimation = 0;

        _attackModule.Pause();
        _moveModule.Stop();

        PlayAnimation();

        if (_behaviorListener != null) {
            _behaviorListener.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
        }
    }

    private void PlayAnimation() {
        // Each call plays the next clip, facing the way the invoker's x scale points; past the
        // last one the skill ends, and with no clips at all Invoke ends it at once.
        if (_currentAnimation < _aniDataArray.Length) {
            int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
            _invokerController.ChangeDirection(direction);
            _animationModule.Play(_aniDataArray[_currentAnimation], this);
            _currentAnimation++;
        } else {
            EndSkill();
        }
    }

    // One enemy, at random, of those around her that can be hit.
    private CharacterBehaviorController SelectTarget() {
        _targetList.Clear();

        // Ranges are half extents of a box centred on the invoker; x adds her half width, y does
        // not.
        float halfRangeX = _invokerController.halfSizeX + _skillData.effectiveRangeX;
        float halfRangeY = _skillData.effectiveRangeY;
        float rangeCenterX = _invokerTransform.position.x;
        float rangeCenterY = _invokerTransform.position.y;

        CharacterBehaviorController[] targets = _invokerController.stageManager.GetOpponentCharacterList(_invokerController.belongForceType);
        for (int i = 0; i < targets.Length; i++) {
            float distanceX = Mathf.Abs(rangeCenterX - targets[i].selfTransform.position.x);
            float distanceY = Mathf.Abs(rangeCenterY - targets[i].selfTransform.position.y);

            // Boxes overlap when the distance is within the sum of half extents: half range 120
            // and target half width 15 reach |dx| up to 135.
            if (distanceX > halfRangeX + targets[i].halfSizeX || distanceY > halfRangeY + targets[i].halfSizeY) {
                continue;
            }

            // Also skipped: unavailable targets and any made invulnerable by their skill or hit
            // module.
            if (targets[i].IsAvailableTarget() && !targets[i].isUnbeatableSkill && !targets[i].hitModule.isUnbeatable) {
                _targetList.Add(targets[i]);
            }
        }

        if (_targetList.Count == 0) {
            return null;
        }
        // Random.Range on ints excludes the upper bound, so each listed target is equally likely.
        return _targetList[Random.Range(0, _targetList.Count)];
    }

    private void CheckCollision() {
        CharacterBehaviorController target = SelectTarget();
        // With nobody in range the collision does nothing: no flash, shake, effect or damage.
        if (target == null) {
            return;
        }

        if (_skillData.flashEffect) {
            ImageEffect.instance.ScreenFlash(FLASH_INTENSITY);
        }
        if (_skillData.shakeEffect) {
            ImageEffect.instance.ScreenShaken(12f);
        }

        int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
        // The effect appears on the target at its scale, one depth below its renderer, facing the
        // invoker's way, with no listener.
        _effects[0].Show(target.selfTransform.position, target.selfTransform.localScale, direction, target.selfRenderer.depth - 1, null);

        // The amount is set per target just before the hit, from that target's own hp and defense.
        SetSendingData(target);
        target.OnHit(_sendingData);
    }

    protected override void EndSkill() {
        _currentAnimation = 0;
        _invokerController.CompleteSkill(_invokerController, skillData.skillId);

        if (_behaviorListener != null) {
            _behaviorListener.CompleteSkill(_invokerController, skillData.skillId);
        }
    }

    public void ReceiveAnimationEvent(CherryAnimationEvent evt, CherryAnimationData aniData) {
        // Event types other than End and Collision are ignored.
        switch (evt.eventType) {
            case CherryEventType.End:
                PlayAnimation();
                break;
            case CherryEventType.Collision:
                CheckCollision();
                break;
        }
    }
}
