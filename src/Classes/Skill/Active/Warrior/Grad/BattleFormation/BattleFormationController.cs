/*
 * Runs the battle-formation skill, a timed defense buff for the invoker's side. Init builds a run
 * effect and a buff effect, stretches the buff effect's pooled length to the buff duration, and
 * attaches the buff effect to one Status payload on Defense. Invoke pauses attacking and moving
 * and plays the clips in sequence, and the last End event ends the skill. A single Effect event
 * both shows the cast effect and sends the percent defense payload to every available friendly
 * character.
 */
using UnityEngine;

public sealed class BattleFormationController : BaseSkillController, IAnimationModuleListener
{
    /// <summary>
    /// Typed view of _skillSet.skillData, set in InitSkillData and cleared in ReleaseSelf.
    /// </summary>
    private BattleFormationData _skillData;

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
        // Order matters: InitEffect reads _skillData.continuanceTime, and InitSendingData attaches
        // _effects[1], so each step needs the one before it.
        BaseInit(invokerController, skillSet);
        InitSkillData();
        InitEffect();
        InitSendingData();
    }

    private void InitSkillData()
    {
        _skillData = (BattleFormationData)_skillSet.skillData;
        _skillData.invokableTarget = SkillInvokableTarget.None;
        // Overwrites the serialized targeting: no target is needed and the range is typed as
        // around.
        _skillData.effectiveRangeType = SkillEffectiveRangeType.Around;
    }

    private void InitEffect()
    {
        _effects = new EffectExecuter[2];
        _effects[0] = new EffectExecuter(EffectId.BattleFormationRun, 0, 0);
        _effects[1] = new EffectExecuter(EffectId.BattleFormationBuff, 0, 0);
        // Sets the pooled data length for the buff effect id to continuanceTime, so the buff
        // visual's length matches the defense change.
        EffectDataPool.instance.GetEffectData(EffectId.BattleFormationBuff).length = _skillData.continuanceTime;

    }

    private void InitSendingData()
    {
        _sendingData = new InvokerData(_invokerController, InvokerDataType.Support);
        ConditionEffectData ces = new ConditionEffectData(ConditionEffectType.Status, StatusType.Defense, _skillData.continuanceTime, 0);
        // The buff effect travels with the payload entry to each target.
        ces.effectExecuter = _effects[1];

        _sendingData.conditionEffectList.Add(ces);
    }

    private void SetSendingData()
    {
        // Value is a plain percent; for example, 20 raises defense by 20 percent for
        // continuanceTime.
        float value = _skillData.defenseUpPercent;
        _sendingData.conditionEffectList[0].effectValue = value;
        _sendingData.conditionEffectList[0].valueType = ApplicationValueType.Percent;
        // Reapplied on every collision, together with the value and value type.
        _sendingData.isforced = true;
    }

    public override void Invoke(Transform target, IBehaviorModuleListener listener)
    {
        _invokerController.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
        _behaviorListener = listener;
        _currentAnimation = 0;

        _attackModule.Pause();
        _moveModule.Pause();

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

        if (_skillData.flashEffect)
        {
            ImageEffect.instance.ScreenFlash(FLASH_INTENSITY);
        }
        if (_skillData.shakeEffect)
        {
            ImageEffect.instance.ScreenShaken(12f);
        }
    }

    private void CheckCollision()
    {
        // Refreshes the payload before the friendly list is walked.
        SetSendingData();
        var targets = _invokerController.stageManager.GetFriendlyCharacterList(_invokerController.belongForceType);
        for (int i = 0; i < targets.Length; i++)
        {
            if (targets[i].IsAvailableTarget())
            {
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
                // The effect and the buff share one event, so the buff lands exactly when the cast
                // effect appears.
                CheckCollision();
                break;
        }
    }
}
