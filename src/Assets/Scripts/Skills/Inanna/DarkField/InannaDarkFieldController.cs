/*
 * Runs a skill that drops a dark field on a random available opponent. The field deals damage and
 * slows targets once a second for a set time. Invoke freezes the caster and plays its animations
 * in turn. An Effect event places the field effect, and that effect's Collision event starts a
 * coroutine that keeps hitting everyone in the field's box. The hitting coroutine runs apart from
 * the animation chain, so the skill can report completion while the field is still ticking.
 */
using System.Collections;
using UnityEngine;

public sealed class InannaDarkFieldController : BaseSkillController, IAnimationModuleListener, IEffectListener {
    private InannaDarkFieldData _skillData;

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
        _skillData = (InannaDarkFieldData)_skillSet.skillData;
        _skillData.invokableTarget = SkillInvokableTarget.None;
        _skillData.effectiveRangeType = SkillEffectiveRangeType.Around;
    }

    /// <summary>
    /// Writes lengths into the field effect's pooled data. The main effect and every chain effect
    /// except the last last fieldContinuanceTime + 2 seconds, and the last chain effect lasts
    /// exactly fieldContinuanceTime. Example: 5 seconds gives 7 for all but the last, which gets 5.
    /// </summary>
    private void InitEffect() {
        _effects = new EffectExecuter[1];
        _effects[0] = new EffectExecuter(EffectId.InannaDarkFieldRun, 0f, 0f);

        float redundancyTime = 2f;
        float effectLength = _skillData.fieldContinuanceTime + redundancyTime;

        EffectData effectData = EffectDataPool.instance.GetEffectData(EffectId.InannaDarkFieldRun);
        effectData.length = effectLength;
        int chainEffectCount = effectData.GetChainEffectCount();
        for (int i = 0; i < chainEffectCount; i++) {
            // Only the final pass takes off the 2 extra seconds, because effectLength is not used
            // again after the loop.
            if (i == chainEffectCount - 1) {
                effectLength -= redundancyTime;
            }
            effectData.GetChainEffectData(i).effectData.length = effectLength;
        }
    }

    private void InitSendingData() {
        _sendingData = new InvokerData(_invokerController, InvokerDataType.Attacking);

        ConditionEffectData conditionEffect = null;

        // Order matters. SetSendingData writes the slow to index 0 and the damage to index 1, so
        // these two entries must be added in this order.
        conditionEffect = new ConditionEffectData(ConditionEffectType.Status, StatusType.MovingSpeed, _skillData.continuanceTime, 0f);
        ColorEffectData colorEffect = new ColorEffectData(_skillData.changingColor, SpriteRenderModeType.Brightness);
        conditionEffect.colorData = colorEffect;
        _sendingData.conditionEffectList.Add(conditionEffect);

        conditionEffect = new ConditionEffectData(ConditionEffectType.Status, StatusType.CurrentHp, 0f, 0f);
        _sendingData.conditionEffectList.Add(conditionEffect);                
    }

    /// <summary>
    /// Example: totalAtk 120 and damageMultiple 0.5 give a constant −60 HP change. slowPercent is
    /// passed as a percent value on MovingSpeed, and it lasts for continuanceTime.
    /// </summary>
    private void SetSendingData() {
        float damage = _statusData.totalAtk;
        damage *= _skillData.damageMultiple;
        damage *= -1f;

        _sendingData.conditionEffectList[1].effectValue = damage;
        _sendingData.conditionEffectList[1].valueType = ApplicationValueType.Constant;

        float slowPercent = _skillData.slowPercent;

        _sendingData.conditionEffectList[0].effectValue = slowPercent;
        _sendingData.conditionEffectList[0].valueType = ApplicationValueType.Percent;        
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
        if (_currentAnimation < _aniDataArray.Length) {
            int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
            _invokerController.ChangeDirection(direction);
            _animationModule.Play(_aniDataArray[_currentAnimation], this);
            _currentAnimation++;

        } else {
            EndSkill();
        }
    }

    /// <summary>
    /// With no opponents, or none available, the field falls back to the caster's own position.
    /// </summary>
    private void ShowFieldEffect() {
        Vector3 effectPosition = _invokerTransform.position;
        CharacterBehaviorController[] targets = _invokerController.stageManager.GetOpponentCharacterList(_invokerController.belongForceType);

        if (targets != null && 0 < targets.Length) {
            int count = 0;
            int randomIndex = 0;
            // First it tries random picks, one per opponent, where repeats are possible. If none
            // is available, it scans the list in order and takes the first available one.
            while (true) {
                randomIndex = UnityEngine.Random.Range(0, targets.Length);
                if (targets[randomIndex].IsAvailableTarget()) {
                    effectPosition = targets[randomIndex].selfTransform.position;
                    break;
                }

                count++;
                if (targets.Length <= count) {
                    foreach (CharacterBehaviorController target in targets) {
                        if (target.IsAvailableTarget()) {
                            effectPosition = target.selfTransform.position;
                            break;
                        }
                    }
                    break;
                }
            }
        }

        Vector3 effectScale = CommonMethod.CheckScale(effectPosition.y);
        int depth = CommonMethod.CheckDepth(effectPosition.y);
        // The field is always shown facing direction 1, and its scale and depth come from its y
        // position.
        _effects[0].Show(effectPosition, effectScale, 1, depth, this);
    }

    /// <summary>
    /// Damage is set once at the start, so every tick of this field uses the attack value it had
    /// when the field landed.
    /// </summary>
    private IEnumerator CheckCollision(Vector3 effectPosition) {
        SetSendingData();
        float passedTime = 0f;
        float intervalTime = 1f;
        float halfRangeX = _skillData.effectiveRangeX;
        float halfRangeY = _skillData.effectiveRangeY;
        float rangeCenterX = effectPosition.x;
        float rangeCenterY = effectPosition.y;

        while (true) {
            CharacterBehaviorController[] targets = _invokerController.stageManager.GetOpponentCharacterList(_invokerController.belongForceType);
            for (int i = 0; i < targets.Length; i++) {
                float distanceX = Mathf.Abs(rangeCenterX - targets[i].selfTransform.position.x);
                float distanceY = Mathf.Abs(rangeCenterY - targets[i].selfTransform.position.y);

                if (distanceX > halfRangeX + targets[i].halfSizeX || distanceY > halfRangeY + targets[i].halfSizeY) {
                    continue;
                }

                if (targets[i].IsAvailableTarget()) {
                    targets[i].OnHit(_sendingData);
                }
                targets[i] = null;
            }
            targets = null;

            // The first hit happens at once, and then one hit per second. The loop stops when the
            // elapsed time reaches fieldContinuanceTime. Example: 5 seconds gives hits at 0, 1, 2,
            // 3 and 4, which is 5 in total.
            yield return new WaitForSeconds(intervalTime);
            passedTime += intervalTime;

            if (passedTime >= _skillData.fieldContinuanceTime) {
                break;
            }
        }        
    }

    protected override void EndSkill() {
        _currentAnimation = 0;
        _invokerController.CompleteSkill(_invokerController, skillData.skillId);

        if (_behaviorListener != null) {
            _behaviorListener.CompleteSkill(_invokerController, skillData.skillId);
        }
    }

    public void ReceiveAnimationEvent(CherryAnimationEvent evt, CherryAnimationData aniData) {
        switch (evt.eventType) {
            case CherryEventType.End:
                PlayAnimation();
                break;
            case CherryEventType.Effect:
                ShowFieldEffect();
                break;
        }
    }

    public void ReceiveEffectEvent(CherryAnimationEvent evt, EffectChannelController channel, Transform parent) {
        switch (evt.eventType) {
            case CherryEventType.Collision:
                // Each Collision starts its own coroutine, so several collision events would run
                // several fields at once.
                StartCoroutine(CheckCollision(evt.position));
                break;
        }
    }
}
