/*
 * Runs the holy-light skill as an attack on every opponent. Invoke pauses attacking, stops moving
 * and plays the invoker's clips in sequence, and the last End event ends the skill. An Effect
 * event shows the cast effect at the invoker. A Fire event starts a coroutine that spawns a hit
 * effect on each available opponent, with random gaps between them. Each hit effect reports its
 * own Collision event back through ReceiveEffectEvent, which then deals damage and stun to the
 * character that effect is attached to. Damage therefore lands once per effect rather than in one
 * sweep.
 */
using UnityEngine;
using System.Collections;

public sealed class HolyLightController : BaseSkillController, IAnimationModuleListener, IEffectListener
{
    /// <summary>
    /// Typed view of _skillSet.skillData, set in InitSkillData and cleared in ReleaseSelf.
    /// </summary>
    private HolyLightData _skillData;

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
        _skillData = (HolyLightData)_skillSet.skillData;
        _skillData.invokableTarget = SkillInvokableTarget.None;
        // Overwrites the serialized targeting: the skill needs no target and is typed as hitting
        // all.
        _skillData.effectiveRangeType = SkillEffectiveRangeType.All;
    }

    private void InitEffect()
    {
        EffectId runId = EffectId.HolyLightRun;

        // Characters of type Mage_Angela_F get their own run effect; every other invoker uses the
        // default one.
        if (_invokerController.characterData.characterType == CharacterType.Mage_Angela_F)
        {
            runId = EffectId.HolyLightAngelaRun;
        }
        _effects = new EffectExecuter[2];
        _effects[0] = new EffectExecuter(runId, 0, 0);
        _effects[1] = new EffectExecuter(EffectId.HolyLightHit, 0, 0);
    }

    private void InitSendingData()
    {
        _sendingData = new InvokerData(_invokerController, InvokerDataType.Attacking);
        ConditionEffectData ces = null;
        // Entry 0 is the CurrentHp change, whose amount SetSendingData fills in before each hit.
        ces = new ConditionEffectData(ConditionEffectType.Status, StatusType.CurrentHp, 0, 0);
        _sendingData.conditionEffectList.Add(ces);

        // Entry 1 is a stun whose duration is taken from stunTime once, here, and not refreshed
        // later.
        ces = new ConditionEffectData(ConditionEffectType.Stun, StatusType.None, _skillData.stunTime, 0);
        _sendingData.conditionEffectList.Add(ces);
    }

    private void SetSendingData()
    {
        // Damage from current attack: totalAtk 200, damageMultiple 2.5 and _addedPowerPercent 20
        // give 200 * 2.5 * 1.2 = 600.
        float value = _statusData.totalAtk;
        value *= _skillData.damageMultiple * (1 + _addedPowerPercent * 0.01f);
        // Negated so that, applied to CurrentHp, the value lowers it; 600 becomes -600.
        value *= -1;
        _sendingData.conditionEffectList[0].effectValue = value;
        _sendingData.conditionEffectList[0].valueType = ApplicationValueType.Constant;
    }

    public override void Invoke(Transform target, IBehaviorModuleListener listener)
    {
        _invokerController.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
        _behaviorListener = listener;
        _currentAnimation = 0;
        // Stores the invoke target in the base field.
        _targetTransform = target;

        _attackModule.Pause();
        // Stops the move module here, whereas attack is only paused.
        _moveModule.Stop();

        PlayAnimation();

        if (_behaviorListener != null)
        {
            _behaviorListener.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
        }
    }

    private void PlayAnimation()
    {
        // Plays clip _currentAnimation and advances; once the index reaches the array length the
        // skill ends, immediately if the array is empty.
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

    protected override void EndSkill()
    {
        // Resets the clip index so the next cast starts from the first clip.
        _currentAnimation = 0;
        _invokerController.CompleteSkill(_invokerController, skillData.skillId);

        if (_behaviorListener != null)
        {
            _behaviorListener.CompleteSkill(_invokerController, skillData.skillId);
        }
    }

    private void ShowEffect()
    {
        var pos = _invokerTransform.position;
        var scale = _invokerTransform.localScale;
        var direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
        _effects[0].Show(pos, scale, direction, _invokerRenderer.depth - 1);
    }

    private IEnumerator ShowHitEffect()
    {
        // Opponents of the invoker's force, looked up when Fire arrives.
        var targets = _invokerController.stageManager.GetOpponentCharacterList(_invokerController.belongForceType);

        for (int i = 0; i < targets.Length; i++)
        {
            // An unavailable target keeps interval at 0, so it adds no random delay.
            var interval = 0f;
            if (targets[i].IsAvailableTarget())
            {
                Vector3 targetCenter = Vector3.zero;
                targetCenter.y += targets[i].selfCollider.center.y;
                // Raises the effect to the target collider's vertical center and passes this as
                // listener, so the effect's Collision event comes back to ReceiveEffectEvent.
                _effects[1].Show(targetCenter, targets[i].transform, this);
                // Random gap between 0.2 and FLASH_INTENSITY seconds before the next target's
                // effect.
                interval = Random.Range(0.2f, FLASH_INTENSITY);
            }
            targets[i] = null;

            yield return new WaitForSeconds(interval);
        }
        targets = null;
    }

    private void CheckCollision(Transform target)
    {
        // Flash and shake run on each collision, so once for every opponent that gets a hit
        // effect.
        if (_skillData.flashEffect)
        {
            ImageEffect.instance.ScreenFlash(FLASH_INTENSITY);
        }
        if (_skillData.shakeEffect)
        {
            ImageEffect.instance.ScreenShaken(12f);
        }
        // Recomputes damage at each hit, so an attack change during the staggered sequence applies
        // to later hits.
        SetSendingData();
        var targetController = target.GetComponent<CharacterBehaviorController>();
        // Re-checks availability, because the target may have changed state between its effect
        // starting and this collision.
        if (targetController.IsAvailableTarget())
        {
            targetController.OnHit(_sendingData);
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
            case CherryEventType.Fire:
                // Runs as a coroutine so hit effects can be spaced out over time without blocking
                // animation events.
                StartCoroutine(ShowHitEffect());
                break;
        }
    }

    public void ReceiveEffectEvent(CherryAnimationEvent evt, EffectChannelController channel, Transform parent)
    {
        switch (evt.eventType)
        {
            case CherryEventType.Collision:
                // The parent is the transform the hit effect was attached to, that is, the target
                // character.
                CheckCollision(parent);
                break;
        }
    }
}
