/*
 * Runs a troll hero strike that damages, and may stun, every available opponent in a box ahead of
 * the invoker. Invoke pauses attacks, stops movement and starts a chain of animations; each End
 * event plays the next one, and the last one ends the skill by notifying the invoker and the
 * listener. An Effect event shows the cast effect. Each Collision event recomputes damage and
 * rolls the stun again before hitting the box, so an animation with several Collision events
 * strikes several times.
 */
using UnityEngine;

public sealed class TrollHeroThreeAttackController : BaseSkillController, IAnimationModuleListener
{
    private TrollHeroThreeAttackData _skillData;

    private void OnDestroy()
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

        // Order matters: InitSendingData reads stunTime from _skillData, so InitSkillData must run
        // first.
        InitSkillData();
        InitEffect();
        InitSendingData();
    }

    private void InitSkillData()
    {
        _skillData = (TrollHeroThreeAttackData)_skillSet.skillData;          // 스킬 데이터 얻기

        _skillData.invokableTarget = SkillInvokableTarget.None;         // 스킬을 실행시킬 것이 없다.
        _skillData.effectiveRangeType = SkillEffectiveRangeType.Around;     // 주변에 영향을 끼치는 스킬

        _isAvailableToChangeTarget = true;
    }

    private void InitEffect()
    {
        _effects = new EffectExecuter[1];
        _effects[0] = new EffectExecuter(EffectId.TrollHeroThreeAttackRun, 0f, 0f);
    }

    private void InitSendingData()
    {
        // Index 0 is the HP change and index 1 is the stun. SetSendingData addresses both by
        // position.
        _sendingData = new InvokerData(_invokerController, InvokerDataType.Attacking);

        ConditionEffectData conditionData = null;
        // 상태 변화 (체력)
        conditionData = new ConditionEffectData(ConditionEffectType.Status, StatusType.CurrentHp, 0f, 0f);
        _sendingData.conditionEffectList.Add(conditionData);

        // 상태 이상 (스턴)
        conditionData = new ConditionEffectData(ConditionEffectType.Stun, StatusType.None, _skillData.stunTime, 0f);
        _sendingData.conditionEffectList.Add(conditionData);
    }

    private void SetSendingData()
    {
        // 상태 변화 (체력 - _skillData.damageMultiple)
        float damage = _statusData.totalAtk;
        damage *= _skillData.damageMultiple;
        // Negated to lower CurrentHp. For example, totalAtk 100 and damageMultiple 2 give -200.
        damage *= -1f;

        _sendingData.conditionEffectList[0].effectValue = damage;
        _sendingData.conditionEffectList[0].valueType = ApplicationValueType.Constant;

        // 상태 이상 (스턴)
        int rate = Random.Range(0, 100);

        // A hit that stuns skips the damage motion; a hit that does not stun plays it.
        if (rate < _skillData.stunChance)
        {
            _sendingData.conditionEffectList[1].isActivated = true;
            _sendingData.damageMotion = false;
        }
        else
        {
            _sendingData.conditionEffectList[1].isActivated = false;
            _sendingData.damageMotion = true;
        }
    }

    public override void Invoke(Transform target, IBehaviorModuleListener listener)
    {
        // The invoker is notified here; the listener is notified only after the first animation
        // has started.
        _invokerController.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);

        _behaviorListener = listener;

        _currentAnimation = 0;

        _attackModule.Pause();		// 일시정지
        _moveModule.Stop();

        PlayAnimation();

        if (_behaviorListener != null)
        {
            _behaviorListener.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
        }
    }

    private void PlayAnimation()
    {
        // _currentAnimation indexes the next animation. Once all have played, the final End event
        // ends the skill.
        if (_currentAnimation < _aniDataArray.Length)
        {
            int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
            _invokerController.ChangeDirection(direction);

            _animationModule.Play(_aniDataArray[_currentAnimation], this as IAnimationModuleListener);

            _currentAnimation++;
        }
        else
        {
            EndSkill();
        }
    }

    private void ShowEffect()
    {
        int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
        Vector3 position = _invokerTransform.position;
        Vector3 scale = _invokerTransform.localScale;

        _effects[0].Show(position, scale, direction, _invokerRenderer.depth - 1, null);
    }

    private void ShowHitEffect(CharacterBehaviorController target)
    {
        // Flash and shake run once per target hit, so several targets in one check repeat them.
        if (_skillData.flashEffect == true)
        {
            ImageEffect.instance.ScreenFlash(FLASH_INTENSITY);
        }

        if (_skillData.shakeEffect == true)
        {
            ImageEffect.instance.ScreenShaken(12);
        }

        // Random hit effect; the int upper bound is excluded, so every index can be chosen.
        int effectIndex = Random.Range(0, _attackModule.hitEffects.Length);
        int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);

        Vector3 position = target.selfTransform.position;
        // Lifts the effect to the collider's centre height, scaled by the target's y scale.
        position.y += target.selfCollider.center.y * target.selfTransform.localScale.y;

        _attackModule.hitEffects[effectIndex].Show(position, direction, target.selfRenderer.depth - 1, null);
    }

    private void CheckCollision()
    {
        // The stun roll is made once per check, so every target hit by one Collision event gets
        // the same stun result.
        SetSendingData();

        int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);

        // With the 250 by 60 range from TrollHeroThreeAttackData.Init, the box centre is 250
        // ahead. It spans from the invoker's x to 500 ahead and 60 above and below, widened by
        // each target's half size.
        float halfRangeX = _skillData.effectiveRangeX;
        float halfRangeY = _skillData.effectiveRangeY;
        float rangeCenterX = _invokerTransform.position.x + (halfRangeX * direction);
        float rangeCenterY = _invokerTransform.position.y;

        CharacterBehaviorController[] targets = _invokerController.stageManager.GetOpponentCharacterList(_invokerController.belongForceType);

        for (int i = 0; i < targets.Length; i++)
        {
            float distanceX = Mathf.Abs(rangeCenterX - targets[i].selfTransform.position.x);
            float distanceY = Mathf.Abs(rangeCenterY - targets[i].selfTransform.position.y);

            // A target is skipped if, on either axis, its centre is farther away than the box half
            // size plus its own half size.
            if (distanceX > halfRangeX + targets[i].halfSizeX
                || distanceY > halfRangeY + targets[i].halfSizeY)
            {
                targets[i] = null;
                continue;
            }

            // Targets in range that are not available are passed over without an effect or a hit.
            if (targets[i].IsAvailableTarget())
            {
                ShowHitEffect(targets[i]);

                targets[i].OnHit(_sendingData);
            }

            targets[i] = null;
        }

        targets = null;
    }

    protected override void EndSkill()
    {
        // Resets the animation index so the next Invoke starts from the first animation.
        _currentAnimation = 0;

        _invokerController.CompleteSkill(_invokerController, skillData.skillId);

        if (_behaviorListener != null)
        {
            _behaviorListener.CompleteSkill(_invokerController, skillData.skillId);
        }
    }

    #region Interface

    public void ReceiveAnimationEvent(CherryAnimationEvent evt, CherryAnimationData aniData)
    {
        // End advances the animation chain, Effect shows the cast effect and Collision runs a hit
        // check. Other event types are ignored.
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

    #endregion
}
