/*
 * Runs a sword skill as a chain of animation clips driven by their events. The animation module
 * calls back ReceiveAnimationEvent: End advances to the next clip or finishes the skill, Effect
 * shows the run effect at the caster, and Collision deals damage. Damage goes out through one
 * shared InvokerData whose single CurrentHp entry is rewritten from the caster's current attack
 * before every check. Characters inside a box ahead of the caster are hit, and each gets a random
 * hit effect plus optional flash and shake.
 */
using UnityEngine;

public sealed class InannaSwordAttackController : BaseSkillController, IAnimationModuleListener
{
    // 데이터들.
    private InannaSwordAttackData _skillData = null;

    // 함수들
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
        // 변수 레퍼런스 설정.
        BaseInit(invokerController, skillSet);
        // 스킬연출 데이터 초기화.
        InitSkillData();
        // 이펙트 생성 및 초기화.
        InitEffect();
        // 발신데이터 초기화
        InitSendingData();
    }

    // 스킬연출 데이터 초기화.
    private void InitSkillData()
    {
        // 스킬데이터.
        _skillData = (InannaSwordAttackData)_skillSet.skillData;
        // 발동대상 설정
        _skillData.invokableTarget = SkillInvokableTarget.None;
        // 타격범위 타입.
        _skillData.effectiveRangeType = SkillEffectiveRangeType.Around;
        // 무적여부.
        _isUnbeatable = false;
    }

    // 이펙트 생성 및 초기화.
    private void InitEffect()
    {
        // 공격효과 갯수.
        _effects = new EffectExecuter[5];
        // Slots 0 to 3 are the hit effects ShowHitEffect picks with Random.Range(0, 4), whose
        // upper bound is exclusive, so the critical hit in slot 3 is drawn as often as the rest
        // and the run effect must stay in slot 4.
        _effects[0] = new EffectExecuter(EffectId.SwordHit1, 0f, 0f);
        _effects[1] = new EffectExecuter(EffectId.SwordHit2, 0f, 0f);
        _effects[2] = new EffectExecuter(EffectId.SwordHit3, 0f, 0f);
        _effects[3] = new EffectExecuter(EffectId.SwordCriHit, 0f, 0f);
        // Run 이펙트.
        _effects[4] = new EffectExecuter(EffectId.InannaSwordAttackRun, 0f, 0f);
    }

    // 발신데이터 초기화
    private void InitSendingData()
    {
        // 발신자/방식 설정
        _sendingData = new InvokerData(_invokerController, InvokerDataType.Attacking);
        // 상태이상.
        ConditionEffectData conditionEffectData = null;
        // 체력 변화.
        conditionEffectData = new ConditionEffectData(ConditionEffectType.Status, StatusType.CurrentHp, 0, 0);
        // This becomes entry 0, which SetSendingData overwrites by index, so it must stay first in
        // the list.
        _sendingData.conditionEffectList.Add(conditionEffectData);
        // 피격자가 일정 시간동안 본행동을 할 수 없게 된다.
        _sendingData.damageMotion = true;
    }

    // 발신데이터 설정.
    private void SetSendingData()
    {
        // Read at each collision rather than once in Init; for example, total attack 50 with a
        // multiple of 1.5 gives 75, then -75 after the sign flip, applied as a constant HP change.
        float atk = _statusData.totalAtk;
        // 스킬 데미지 배율 적용.
        atk *= _skillData.damageMultiple;
        // 피해.
        atk *= -1;
        _sendingData.conditionEffectList[0].effectValue = atk;
        _sendingData.conditionEffectList[0].valueType = ApplicationValueType.Constant;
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
        _moveModule.Stop();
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
        // Clips play in array order: play the clip at the counter, then advance it. With two
        // clips, Invoke plays clip 0 (counter 1), the first End plays clip 1 (counter 2), and the
        // second End finds 2 not below 2 and ends the skill.
        if (_currentAnimation < _aniDataArray.Length)
        {
            // Passing this as the listener routes the clip's End, Effect and Collision events back
            // to ReceiveAnimationEvent.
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
        // Run 이펙트.
        int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
        _effects[4].Show(_invokerTransform.position, _invokerTransform.localScale, direction, _invokerRenderer.depth - 3);
    }

    // 연출 보여주기.
    private void ShowHitEffect(CharacterBehaviorController target)
    {
        // 화면 플래쉬 이펙트.
        if (_skillData.flashEffect == true)
        {
            // Reached from ShowHitEffect, so flash and shake fire once per character hit, not once
            // per collision check.
            ImageEffect.instance.ScreenFlash(FLASH_INTENSITY);
        }
        // 화면 흔들림 이펙트.
        if (_skillData.shakeEffect == true)
        {
            ImageEffect.instance.ScreenShaken(12f);
        }
        // 이펙트 보여주기.
        int effectIndex = Random.Range(0, 4);
        int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
        Vector3 effectPosition = target.selfTransform.position;
        // Lifts the effect to the collider's center height in world units: a center y of 60 on a
        // target scaled 1.5 raises it by 90.
        effectPosition.y += target.selfCollider.center.y * target.selfTransform.localScale.y;
        _effects[effectIndex].Show(effectPosition, direction, target.selfRenderer.depth - 3);
    }

    // 충돌체크.
    private void CheckCollision()
    {
        // 데이터 설정.
        SetSendingData();

        // 바라보는 방향.
        int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);

        // 타격범위.
        float effectiveRangeX = _skillData.effectiveRangeX;   // X축.
        float effectiveRangeY = _skillData.effectiveRangeY;   // Y축.

        // The box is centered one range-width ahead of the caster: at x 100 facing right with a
        // range X of 80, the center is x 180, while Y stays at the caster's height.
        float targetX = _invokerTransform.position.x + effectiveRangeX * direction;   // X축.
        float targetY = _invokerTransform.position.y;   // Y축.

        // 대상들.
        CharacterBehaviorController[] characterList = _invokerController.stageManager.GetOpponentCharacterList(_invokerController.belongForceType);
        for (int i = 0; i < characterList.Length; i++)
        {
            float deltaX = Mathf.Abs(targetX - characterList[i].selfTransform.position.x);
            float deltaY = Mathf.Abs(targetY - characterList[i].selfTransform.position.y);

            // A character is out of range if either axis gap exceeds range plus its half size; one
            // at x 250 with half width 20 is 70 from x 180, within 80 plus 20, so it passes on X.
            if (deltaX > effectiveRangeX + characterList[i].halfSizeX ||
                deltaY > effectiveRangeY + characterList[i].halfSizeY)
            {
                // 범위 밖.
            }
            else if (characterList[i].IsAvailableTarget() == true)
            {
                // 이펙트 보여주기.
                ShowHitEffect(characterList[i]);
                // 충돌반응.
                characterList[i].OnHit(_sendingData);
            }
            characterList[i] = null;
        }
        characterList = null;
    }


    // 스킬의 종료.
    protected override void EndSkill()
    {
        // 애니메이션 초기화.
        _currentAnimation = 0;

        // The counter was reset just above, so a later Invoke starts at clip 0; the caster hears
        // completion before the listener.
        _invokerController.CompleteSkill(_invokerController, skillData.skillId);

        if (_behaviorListener != null)
        {
            _behaviorListener.CompleteSkill(_invokerController, skillData.skillId);
        }
    }

    // 애니메이션 이벤트.
    // evt 	= 재생중이던 애니메이션 이벤트, aniData = 재생중이던 애니메이션 데이터
    public void ReceiveAnimationEvent(CherryAnimationEvent evt, CherryAnimationData aniData)
    {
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

            // 충돌체크.
            case CherryEventType.Collision:
                CheckCollision();
                break;
        }
    }
}
