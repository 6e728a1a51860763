/*
 * Runs the limbo-time skill, which slows every available opponent at once. Init builds one
 * attacking payload that holds an attack-speed percent change and a moving-speed percent change,
 * both lasting continuanceTime. Invoke pauses attacking, stops moving and plays the invoker's
 * clips in sequence until the last End event ends the skill. An Effect event shows the cast
 * effect. A Collision event flashes or shakes the screen as configured and sends the same prebuilt
 * payload to each available opponent.
 */
using UnityEngine;

public sealed class LimboTimeController : BaseSkillController, IAnimationModuleListener
{
    /// <summary>
    /// Typed view of _skillSet.skillData, set in InitSkillData and cleared in ReleaseSelf.
    /// </summary>
    private LimboTimeData _skillData;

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

    private void InitSkillData()
    {
        _skillData = (LimboTimeData)_skillSet.skillData;
        _skillData.invokableTarget = SkillInvokableTarget.None;
        // Overwrites the serialized targeting: no target is needed and the range is typed as all.
        _skillData.effectiveRangeType = SkillEffectiveRangeType.All;
    }

    private void InitEffect()
    {
        _effects = new EffectExecuter[1];
        // Single cast effect, shifted by the first configured offset.
        _effects[0] = new EffectExecuter(EffectId.LimboTimeRun, _effectOffsets[0].x, _effectOffsets[0].y);
    }

    private void InitSendingData()
    {
        // The payload is built once here and never rewritten, so skill data values are read only
        // at Init.
        _sendingData = new InvokerData(_invokerController, InvokerDataType.Attacking);
        ConditionEffectData ces = null;

        ces = new ConditionEffectData(ConditionEffectType.Status, StatusType.AttackSpeed, _skillData.continuanceTime, 0);
        // Only the attack-speed entry carries the brightness color tint.
        ColorEffectData ced = new ColorEffectData(_skillData.changingColor, SpriteRenderModeType.Brightness);
        ces.colorData = ced;

        ces.effectValue = _skillData.attackingSpdDownPercent;
        // Both entries apply attackingSpdDownPercent and movingSpdDownPercent as percent changes
        // for continuanceTime.
        ces.valueType = ApplicationValueType.Percent;
        _sendingData.conditionEffectList.Add(ces);

        ces = new ConditionEffectData(ConditionEffectType.Status, StatusType.MovingSpeed, _skillData.continuanceTime, 0);
        ces.effectValue = _skillData.movingSpdDownPercent;
        ces.valueType = ApplicationValueType.Percent;
        _sendingData.conditionEffectList.Add(ces);
    }

    public override void Invoke(Transform target, IBehaviorModuleListener listener)
    {
        _invokerController.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
        _behaviorListener = listener;
        _currentAnimation = 0;

        _attackModule.Pause();
        _moveModule.Stop();

        PlayAnimation();

        if (_behaviorListener != null)
        {
            _behaviorListener.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
        }
    }

    private void PlayAnimation()
    {
        // Plays clip _currentAnimation and advances; reaching the array length ends the skill,
        // immediately if the array is empty.
        if (_currentAnimation < _aniDataArray.Length)
        {
            var direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
            _invokerController.ChangeDirection(direction);
            _animationModule.Play(_aniDataArray[_currentAnimation], this);

            _currentAnimation++;
        }
        else
        {
            EndSkill();
        }
    }

    private void ShowEffect()
    {
        var pos = _invokerTransform.position;
        var scale = _invokerTransform.localScale;
        var direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
        _effects[0].Show(pos, scale, direction, _invokerRenderer.depth - 1);
    }

    private void CheckCollision()
    {
        if (_skillData.flashEffect)
        {
            ImageEffect.instance.ScreenFlash(FLASH_INTENSITY);
        }    
        if (_skillData.shakeEffect)
        {
            ImageEffect.instance.ScreenShaken(12f);
        }

        // Opponents of the invoker's force at the moment of the collision event.
        var targets = _invokerController.stageManager.GetOpponentCharacterList(_invokerController.belongForceType);
        for (int i = 0; i < targets.Length; i++)
        {
            if (targets[i].IsAvailableTarget())
            {
                // Each available opponent receives the identical payload.
                targets[i].OnHit(_sendingData);
            }
            targets[i] = null;
        }
        targets = null;
    }

    protected override void EndSkill()
    {
        // Resets the clip index for the next cast.
        _currentAnimation = 0;
        _invokerController.CompleteSkill(_invokerController, skillData.skillId);

        if (_behaviorListener != null)
        {
            _behaviorListener.CompleteSkill(_invokerController, _skillData.skillId);
        }
    }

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
}
