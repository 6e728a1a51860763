/*
 * Runs a self-buff skill. Clips play in order through the animation module, and the clip's Effect
 * event does the work. It shows a run effect at the caster, optionally flashes and shakes the
 * screen, and delivers a Support packet to the caster's own OnHit. The packet's three timed
 * entries (attack up, moving speed up and forced target, each lasting continuanceTime) are built
 * once in Init. The first two get their percent values written just before each delivery.
 */
using UnityEngine;


public sealed class SkeletonKnightForcedTargetController : BaseSkillController, IAnimationModuleListener
{
    // 데이터들.
    private SkeletonKnightForcedTargetData _skillData = null;

    // #. 함수.
    // 소멸시
    private void OnDestroy()
    {
        ReleaseSelf();
    }

    // 스킬의 소멸.
    public override void ReleaseSelf()
    {
        base.ReleaseSelf();
        _skillData = null;
    }

    // 행동의 초기화.
    public override void Init(CharacterBehaviorController invokerController, ActiveSkillSet skillSet)
    {
        BaseInit(invokerController, skillSet);
        InitSkillData();
        InitEffect();
        InitSendingData();
    }

    // 스킬연출 데이터 초기화.
    private void InitSkillData()
    {
        // 스킬데이터.
        _skillData = (SkeletonKnightForcedTargetData)_skillSet.skillData;
        // 발동대상 설정
        _skillData.invokableTarget = SkillInvokableTarget.None;
        // 타격범위 타입.
        _skillData.effectiveRangeType = SkillEffectiveRangeType.Self;
    }

    // 이펙트 초기화됨.
    private void InitEffect()
    {
        // 이펙트 갯수.
        _effects = new EffectExecuter[1];
        // 0. 설정된 이펙트.
        _effects[0] = new EffectExecuter(EffectId.BossBuffRunEffect, 0f, 100f);
    }

    // 발신데이터 초기화
    private void InitSendingData()
    {
        // 발신자/방식 설정
        _sendingData = new InvokerData(_invokerController, InvokerDataType.Support);
        // 상태이상.
        ConditionEffectData conditionEffectData = null;

        // n초 동안 공격력이 증가한다.
        conditionEffectData = new ConditionEffectData(ConditionEffectType.Status, StatusType.Attack, _skillData.continuanceTime, 0f);
        // 색상.
        ColorEffectData colorData = new ColorEffectData(_skillData.changingColor, SpriteRenderModeType.Brightness);
        // The tint is attached to the attack entry only.
        conditionEffectData.colorData = colorData;

        // Entry 0: SetSendingData writes the attack percent here by index, so this add must stay
        // first.
        _sendingData.conditionEffectList.Add(conditionEffectData);

        // n초 동안 이동속도가 증가한다.
        conditionEffectData = new ConditionEffectData(ConditionEffectType.Status, StatusType.MovingSpeed, _skillData.continuanceTime, 0f);

        // Entry 1, which receives the moving speed percent.
        _sendingData.conditionEffectList.Add(conditionEffectData);

        // n초 동안 강제로 대상이 된다.
        conditionEffectData = new ConditionEffectData(ConditionEffectType.ForcedTarget, StatusType.None, _skillData.continuanceTime, 0f);

        // Entry 2 carries only its type and duration; SetSendingData writes no value to it.
        _sendingData.conditionEffectList.Add(conditionEffectData);
    }

    // 발신데이터 설정.
    private void SetSendingData()
    {
        // Field values are written unchanged and tagged Percent: a powerUpPercent of 20 stays 20.
        float damageRatio = _skillData.powerUpPercent;
        _sendingData.conditionEffectList[0].effectValue = damageRatio;
        _sendingData.conditionEffectList[0].valueType = ApplicationValueType.Percent;

        damageRatio = _skillData.movingSpdUpPercent;
        _sendingData.conditionEffectList[1].effectValue = damageRatio;
        _sendingData.conditionEffectList[1].valueType = ApplicationValueType.Percent;

        _sendingData.isforced = true;
    }

    // 행동의 발동.
    public override void Invoke(Transform target, IBehaviorModuleListener listener)
    {
        // 발동시작.
        _invokerController.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
        // 공격 후에 수행할 모듈 설정.
        _behaviorListener = listener;
        // 처음 애니메이션.
        _currentAnimation = 0;

        // 공격 모듈 중지.
        _attackModule.Pause();
        // 이동을 중지한다.
        _moveModule.Pause();
        // 해당 애니메이션을 재생한다.
        PlayAnimation();

        if (_behaviorListener != null)
        {
            _behaviorListener.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
        }
    }

    // 애니메이션 재생.
    private void PlayAnimation()
    {
        // Each End event plays the next clip; with three clips, the third End finds the counter at
        // 3 and ends the skill.
        if (_currentAnimation < _aniDataArray.Length)
        {
            _animationModule.Play(_aniDataArray[_currentAnimation], this);
            _currentAnimation++;
        }
        else
        {
            EndSkill();
        }
    }

    // 이펙트 보여주기.
    private void ShowEffect()
    {
        int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
        Vector3 runPosition = _invokerTransform.position;
        _effects[0].Show(runPosition, direction, _invokerRenderer.depth - 1);

        // 화면 플래쉬 이펙트.
        if (_skillData.flashEffect == true)
        {
            ImageEffect.instance.ScreenFlash(FLASH_INTENSITY);
        }
        // 화면 흔들림 이펙트.
        if (_skillData.shakeEffect == true)
        {
            ImageEffect.instance.ScreenShaken(12f);
        }
        // 발신데이터 설정.
        SetSendingData();
        // The caster is its own receiver, matching the Self range type set in InitSkillData; the
        // packet goes out once per Effect event.
        _invokerController.OnHit(_sendingData);
    }


    // 스킬의 종료.
    protected override void EndSkill()
    {
        // 애니메이션 초기화.
        _currentAnimation = 0;

        // The caster hears completion before the listener; the counter reset above makes the next
        // Invoke start at clip 0.
        _invokerController.CompleteSkill(_invokerController, skillData.skillId);

        if (_behaviorListener != null)
        {
            _behaviorListener.CompleteSkill(_invokerController, skillData.skillId);
        }
    }


    // #. 인터페이스 구현.
    // 애니메이션 이벤트.
    public void ReceiveAnimationEvent(CherryAnimationEvent evt, CherryAnimationData aniData)
    {
        // Only End and Effect are handled; other event types do nothing.
        switch (evt.eventType)
        {
            // 종료.
            case CherryEventType.End:
                PlayAnimation();
                break;

            // 이펙트.
            case CherryEventType.Effect:
                ShowEffect();
                break;
        }
    }
}
