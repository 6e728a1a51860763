/*
 * Runs MadSlayer, a timed self buff. Init builds one Support payload that raises attack speed by a
 * percent and critical chance by a constant, both lasting continuanceTime, and each Collision
 * animation event applies it to the invoker through OnHit. The clip chain and the End and Effect
 * events work as in the other skills in this folder. The payload is filled once during Init, so
 * the MadSlayerData values read then are the ones every cast uses.
 */
using UnityEngine;

public sealed class MadSlayerController : BaseSkillController, IAnimationModuleListener
{
    #region - Private Variable -

    private MadSlayerData _skillData;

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
    /// _effects[1], so each step needs the one before it.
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
        _skillData = (MadSlayerData)_skillSet.skillData;

        _skillData.invokableTarget = SkillInvokableTarget.None;
        _skillData.effectiveRangeType = SkillEffectiveRangeType.Self;
    }

    private void InitEffect()
    {
        // The two Ariana character types use their own run effect.
        EffectId runId = EffectId.MadSlayerRun;
        if (_invokerController.characterData.characterType == CharacterType.Berserker_Ariana_F
            || _invokerController.characterData.characterType == CharacterType.Ariana_Boss)
        {
            runId = EffectId.MadSlayerArianaRun;
        }
        _effects = new EffectExecuter[2];
        _effects[0] = new EffectExecuter(runId);
        _effects[1] = new EffectExecuter(EffectId.MadSlayerBuff);
        // Sets the length of the pool's MadSlayerBuff data to the buff duration.
        EffectDataPool.instance.GetEffectData(EffectId.MadSlayerBuff).length = _skillData.continuanceTime;
    }

    private void InitSendingData()
    {
        _sendingData = new InvokerData(_invokerController, InvokerDataType.Support);

        ConditionEffectData conditionData = null;
        // Entry 0 is attack speed. Only this entry carries the buff effect.
        conditionData = new ConditionEffectData(ConditionEffectType.Status, StatusType.AttackSpeed, _skillData.continuanceTime, 0f);
        conditionData.effectExecuter = _effects[1];
        _sendingData.conditionEffectList.Add(conditionData);

        // Entry 1 is critical chance. The 0 passed here is replaced by SetSendingData.
        conditionData = new ConditionEffectData(ConditionEffectType.Status, StatusType.CriticalChance, _skillData.continuanceTime, 0f);
        _sendingData.conditionEffectList.Add(conditionData);

        SetSendingData();
    }

    private void SetSendingData()
    {
        // The indices follow InitSendingData's order. Example: attackSpdUpPercent 30 and
        // criticalUpConstant 10 store 30 as Percent in entry 0 and 10 as Constant in entry 1.
        float value = _skillData.attackSpdUpPercent;
        _sendingData.conditionEffectList[0].effectValue = value;
        _sendingData.conditionEffectList[0].valueType = ApplicationValueType.Percent;

        value = _skillData.criticalUpConstant;
        _sendingData.conditionEffectList[1].effectValue = value;
        _sendingData.conditionEffectList[1].valueType = ApplicationValueType.Constant;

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
        Vector3 invokerPosition = _invokerTransform.position;
        Vector3 invokerScale = _invokerTransform.localScale;
        int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
        _effects[0].Show(invokerPosition, invokerScale, direction, (_invokerRenderer.depth - 1));
    }

    // 히트 체크
    private void CheckCollision()
    {
        if (_skillData.flashEffect) { ImageEffect.instance.ScreenFlash(FLASH_INTENSITY); }
        if (_skillData.shakeEffect) { ImageEffect.instance.ScreenShaken(); }

        // The buff goes only to the invoker, through the same OnHit path that other skills use for
        // damage.
        _invokerController.OnHit(_sendingData);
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
