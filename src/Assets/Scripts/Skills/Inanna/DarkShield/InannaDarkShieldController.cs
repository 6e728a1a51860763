/*
 * Runs a self-buff skill. The caster plays its animations, shows a shield effect, and on a
 * Collision event gives itself a timed AntiEffect condition and removes its debuffs. Invoke pauses
 * attacking and movement and then plays the clips in turn. This class listens only to animation
 * events, so the shield effect is shown with no listener.
 */
using UnityEngine;

public sealed class InannaDarkShieldController : BaseSkillController, IAnimationModuleListener {
    private InannaDarkShieldData _skillData;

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
        _skillData = (InannaDarkShieldData)_skillSet.skillData;
        _skillData.invokableTarget = SkillInvokableTarget.None;
        _skillData.effectiveRangeType = SkillEffectiveRangeType.Self;
    }

    private void InitEffect() {
        _effects = new EffectExecuter[2];
        _effects[0] = new EffectExecuter(EffectId.InannaDarkShieldRun, 0f, 0f);
        _effects[1] = new EffectExecuter(EffectId.InannaDarkShieldBuff, 0f, 0f);

        EffectData buffEffectData = EffectDataPool.instance.GetEffectData(EffectId.InannaDarkShieldBuff);
        // The buff effect's pooled data is given the condition's duration, so the buff visual
        // lasts as long as the AntiEffect does.
        buffEffectData.length = _skillData.continuanceTime;
    }

    private void InitSendingData() {
        _sendingData = new InvokerData(_invokerController, InvokerDataType.Support);

        // The buff effect is attached to the condition so that it is carried along when the
        // condition is applied.
        ConditionEffectData conditionEffect = new ConditionEffectData(ConditionEffectType.AntiEffect, StatusType.None, _skillData.continuanceTime, 0f);
        conditionEffect.effectExecuter = _effects[1];
        _sendingData.conditionEffectList.Add(conditionEffect);
        _sendingData.isforced = true;
    }

    public override void Invoke(Transform target, IBehaviorModuleListener listener) {
        _invokerController.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);

        _behaviorListener = listener;

        _currentAnimation = 0;

        _attackModule.Pause();
        // Movement is paused here, not stopped as in the attacking skills.
        _moveModule.Pause();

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

    private void ShowEffect() {
        Vector3 effectPosition = _invokerTransform.position;
        Vector3 effectScale = _invokerTransform.localScale;
        int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
        // The listener is null because nothing in this class reacts to the shield effect's own
        // events.
        _effects[0].Show(effectPosition, effectScale, direction, _invokerRenderer.depth - 1, null);
    }

    /// <summary>
    /// Applies the support data to the caster itself, then clears its debuffs. Flash and shake run
    /// only when enabled in the skill data.
    /// </summary>
    private void CheckCollision() {
        if (_skillData.flashEffect) {
            ImageEffect.instance.ScreenFlash(FLASH_INTENSITY);
        }
        if (_skillData.shakeEffect) {
            ImageEffect.instance.ScreenShaken(12f);
        }
        _invokerController.OnHit(_sendingData);
        _invokerController.buffModule.RemoveDebuffs();
    }

    protected override void EndSkill() {
        _currentAnimation = 0;
        _invokerController.CompleteSkill(_invokerController, skillData.skillId);

        if (_behaviorListener != null) {
            _behaviorListener.CompleteSkill(_invokerController, _skillData.skillId);
        }
    }

    /// <summary>
    /// Collision here comes straight from the caster's animation, not from an effect.
    /// </summary>
    public void ReceiveAnimationEvent(CherryAnimationEvent evt, CherryAnimationData aniData) {
        switch (evt.eventType) {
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
}
