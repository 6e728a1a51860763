/*
 * Runs NightOfFrenzy, a timed party buff. Init builds a Support payload that raises attack and
 * attack speed by percentages for continuanceTime. Each Collision event sends that payload through
 * OnHit to every friendly character that is an available target, with a hit effect on each. The
 * clip chain and End handling match the other skills here, and the Effect event draws the run
 * effect on the invoker's own transform. The payload values are read from NightOfFrenzyData once,
 * during Init.
 */
using UnityEngine;

public sealed class NightOfFrenzyController : BaseSkillController, IAnimationModuleListener
{
    #region - Private Variable -

    private NightOfFrenzyData _skillData;

    #endregion

    #region - Public Function -

    void OnDestroy()
    {
        ReleaseSelf();
    }

    public override void ReleaseSelf()
    {
        base.ReleaseSelf();

        _skillData = null;
    }

    /// <summary>
    /// The order matters: InitEffect reads _skillData.continuanceTime, and InitSendingData attaches
    /// _effects[2].
    /// </summary>
    public override void Init(CharacterBehaviorController invokerController, ActiveSkillSet skillSet)
    {
        BaseInit(invokerController, skillSet);

        InitSkillData();
        InitEffect();
        InitSendingData();
    }

    #endregion

    #region - Initialize Skill -

    private void InitSkillData()
    {
        _skillData = (NightOfFrenzyData)_skillSet.skillData;

        _skillData.invokableTarget = SkillInvokableTarget.None;
        _skillData.effectiveRangeType = SkillEffectiveRangeType.Self;
    }

    private void InitEffect()
    {
        // Index 0 is the run effect on the invoker, index 1 is the per-target hit effect, and
        // index 2 is the buff effect attached to the attack entry.
        _effects = new EffectExecuter[3];
        _effects[0] = new EffectExecuter(EffectId.NightOfFrenzyRun, 0f, 20f);
        _effects[1] = new EffectExecuter(EffectId.NightOfFrenzyHit, 0f, 20f);
        _effects[2] = new EffectExecuter(EffectId.BerserkerBuff);
        // Sets the pool's BerserkerBuff length to the buff duration.
        EffectDataPool.instance.GetEffectData(EffectId.BerserkerBuff).length = _skillData.continuanceTime;
    }

    private void InitSendingData()
    {
        _sendingData = new InvokerData(_invokerController, InvokerDataType.Support);

        ConditionEffectData conditionData = null;
        // Entry 0 is attack. Only this entry carries the buff effect.
        conditionData = new ConditionEffectData(ConditionEffectType.Status, StatusType.Attack, _skillData.continuanceTime, 0f);
        conditionData.effectExecuter = _effects[2];
        _sendingData.conditionEffectList.Add(conditionData);

        // Entry 1 is attack speed, lasting the same continuanceTime.
        conditionData = new ConditionEffectData(ConditionEffectType.Status, StatusType.AttackSpeed, _skillData.continuanceTime, 0f);
        _sendingData.conditionEffectList.Add(conditionData);

        SetSendingData();
    }

    private void SetSendingData()
    {
        // Example: powerUpPercent 20 and attackSpdUpPercent 15 store 20 and 15, both as Percent.
        float value = _skillData.powerUpPercent;
        _sendingData.conditionEffectList[0].effectValue = value;
        _sendingData.conditionEffectList[0].valueType = ApplicationValueType.Percent;

        value = _skillData.attackSpdUpPercent;
        _sendingData.conditionEffectList[1].effectValue = value;
        _sendingData.conditionEffectList[1].valueType = ApplicationValueType.Percent;

        _sendingData.isforced = true;
    }

    #endregion

    #region - Logic Function -

    // 스킬을 발동한다.
    public override void Invoke(Transform target, IBehaviorModuleListener listener)
    {
        _invokerController.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
        _behaviorListener = listener;

        _currentAnimation = 0;

        // 특정 모듈 정지
        _attackModule.Pause();
        _moveModule.Pause();

        PlayAnimation();

        if (_behaviorListener != null)
        {
            _behaviorListener.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
        }
    }

    // 애니메이션 실행
    private void PlayAnimation()
    {
        if (_currentAnimation < _aniDataArray.Length)
        {
            int characterDirection = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
            _invokerController.ChangeDirection(characterDirection);
            _animationModule.Play(_aniDataArray[_currentAnimation], this);
            ++_currentAnimation;
        }
        else
        {
            EndSkill();
        }
    }

    // 이펙트 보여주기
    private void ShowEffect()
    {
        // The effect is anchored to the invoker's transform with zero offset, instead of being
        // placed at a copied position as in the other skills.
        _effects[0].Show(Vector3.zero, _invokerController.selfTransform);
    }

    private void ShowHitEffect(CharacterBehaviorController targetController)
    {
        _effects[1].Show(Vector3.zero, targetController.selfTransform);
    }

    // 히트 체크
    private void CheckCollision()
    {
        if (_skillData.flashEffect) { ImageEffect.instance.ScreenFlash(FLASH_INTENSITY); }
        if (_skillData.shakeEffect) { ImageEffect.instance.ScreenShaken(); }

        CharacterBehaviorController[] friendlyList = _invokerController.stageManager.GetFriendlyCharacterList(_invokerController.belongForceType);
        for (int i = 0; i < friendlyList.Length; ++i)
        {
            // Characters that fail IsAvailableTarget get neither the effect nor the buff.
            if (friendlyList[i].IsAvailableTarget())
            {
                ShowHitEffect(friendlyList[i]);
                friendlyList[i].OnHit(_sendingData);
            }
            friendlyList[i] = null;
        }
        friendlyList = null;
    }

    protected override void EndSkill()
    {
        _currentAnimation = 0;
        _invokerController.CompleteSkill(_invokerController, skillData.skillId);
        if (_behaviorListener != null) { _behaviorListener.CompleteSkill(_invokerController, _skillData.skillId); }
    }

    #endregion

    #region - Animation Module Callback Function -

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

    #endregion
}
