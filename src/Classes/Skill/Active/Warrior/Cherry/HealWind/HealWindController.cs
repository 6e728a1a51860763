/*
 * Runs the heal-wind skill. Init caches the skill data, builds two effect players and one support
 * payload. Invoke pauses attacking and moving and plays the invoker's animation clips one after
 * another. Each End event from the animation advances to the next clip, and after the last clip
 * EndSkill reports completion to the invoker and to the optional behavior listener. A Collision
 * event shows the cast effect and heals every available friendly character by a share of that
 * character's own maximum HP. It reuses one InvokerData whose value is rewritten for each target.
 */
using UnityEngine;

public sealed class HealWindController : BaseSkillController, IAnimationModuleListener
{
    /// <summary>
    /// Typed view of _skillSet.skillData, set in InitSkillData and cleared in ReleaseSelf.
    /// </summary>
    private HealWindData _skillData;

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
        // BaseInit stays first because the following steps read base-class fields such as
        // _skillSet, _effectOffsets and _invokerController.
        BaseInit(invokerController, skillSet);
        InitSkillData();
        InitEffect();
        InitSendingData();
    }

    private void InitSkillData()
    {
        _skillData = (HealWindData)_skillSet.skillData;
        // Overwrites whatever targeting the serialized data held: the skill needs no target to
        // invoke and is typed as single-range.
        _skillData.invokableTarget = SkillInvokableTarget.None;
        _skillData.effectiveRangeType = SkillEffectiveRangeType.Single;
    }

    private void InitEffect()
    {
        // Index 0 is the cast effect at the invoker, shifted by the first configured offset; index
        // 1 is the hit effect shown on each healed target.
        _effects = new EffectExecuter[2];
        _effects[0] = new EffectExecuter(EffectId.HealWind, _effectOffsets[0].x, _effectOffsets[0].y);
        _effects[1] = new EffectExecuter(EffectId.MageHealingHit, 0, 0);
    }

    private void InitSendingData()
    {
        _sendingData = new InvokerData( _invokerController, InvokerDataType.Support);
        // A zero-valued CurrentHp status entry; SetSendingData fills in its amount before each
        // hit, so it must stay at index 0.
        var ces = new ConditionEffectData(ConditionEffectType.Status, StatusType.CurrentHp, 0, 0);

        _sendingData.conditionEffectList.Add(ces);
    }

    private void SetSendingData(CharacterBehaviorController targetController)
    {
        // Heal is a percent of the target's own max HP, scaled by added power: 1000 max HP,
        // healingPercent 20 and _addedPowerPercent 50 give 1000 * 20 * 1.5 * 0.01 = 300.
        var currentHp = (float)targetController.statusData.totalMaxHp;
        currentHp *= _skillData.healingPercent * (1 + _addedPowerPercent * 0.01f) * 0.01f;
        _sendingData.conditionEffectList[0].effectValue = currentHp;
        _sendingData.conditionEffectList[0].valueType = ApplicationValueType.Constant;
        // Set on every heal, not only once at init.
        _sendingData.isforced = true;
    }

    public override void Invoke(Transform target, IBehaviorModuleListener listener)
    {
        _invokerController.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
        _behaviorListener = listener;
        // Restarts the clip sequence from the first clip.
        _currentAnimation = 0;

        _attackModule.Pause();
        _moveModule.Pause();

        PlayAnimation();

        // Adds one to the saved heal-wind use counter before the achievement check runs for this
        // skill.
        var amount = 1;
        GameManager.instance.commonSaveData._healWindCount += amount;

        AchievementManager.instance.CheckSkillUseCount((ActiveSkillId)_skillData.skillId);

        if (_behaviorListener != null)
        {
            _behaviorListener.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
        }
    }

    private void PlayAnimation()
    {
        // Plays clip _currentAnimation and then advances the index. Once the index reaches the
        // array length the sequence is over; with an empty array the first call ends the skill
        // immediately.
        if (_currentAnimation < _aniDataArray.Length)
        {
            // Faces the invoker by the sign of its x scale before each clip.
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

    protected override void EndSkill()
    {
        // Resets the clip index so the next cast starts clean.
        _currentAnimation = 0;
        _invokerController.CompleteSkill(_invokerController, skillData.skillId);

        if (_behaviorListener != null)
        {
            _behaviorListener.CompleteSkill(_invokerController, _skillData.skillId);
        }
    }

    private void CheckCollision()
    {
        // The cast effect plays once per collision event, before any target is healed.
        ShowEffect();

        var targets = _invokerController.stageManager.GetFriendlyCharacterList(_invokerController.belongForceType);
        for (int i = 0; i < targets.Length; i++)
        {
            if (targets[i].IsAvailableTarget())
            {
                // The shared payload is rewritten with this target's heal right before its OnHit,
                // so each target's amount comes from its own max HP.
                SetSendingData(targets[i]);
                ShowHitEffect(targets[i]);

                targets[i].OnHit(_sendingData);
            }
            targets[i] = null;
        }
        targets = null;
    }

    private void ShowEffect()
    {
        var direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
        var pos = _invokerTransform.position;
        var scale = _invokerTransform.localScale;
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

    private void ShowHitEffect(CharacterBehaviorController targetController)
    {
        // Hit effect at local origin under the target's transform.
        _effects[1].Show(Vector3.zero, targetController.selfTransform);
    }

    public void ReceiveAnimationEvent(CherryAnimationEvent evt, CherryAnimationData aniData)
    {
        // Event types other than End and Collision are ignored.
        switch (evt.eventType)
        {
            case CherryEventType.End:
                PlayAnimation();
                break;
            case CherryEventType.Collision:
                CheckCollision();
                break;
        }
    }
}
