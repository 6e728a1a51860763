/*
 * Runs a targeted blast in three stages. The caster's Effect event shows a cast effect, and its
 * Fire event drops a second effect on a random available opponent with this controller as that
 * effect's listener. That effect's Collision event comes back through ReceiveEffectEvent and deals
 * damage around the position the event carries. End events step through the clips and finish the
 * skill. Damage uses one shared InvokerData whose CurrentHp entry is rewritten from the caster's
 * attack before each check.
 */
using UnityEngine;

// 스킬의 연출을 담당하는 객체. ( 이팩트 및 대미지 판정 제어. )
public sealed class InannaTargetBoomController : BaseSkillController, IAnimationModuleListener, IEffectListener
{
    // 데이터들.
    private InannaTargetBoomData _skillData = null;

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
        // InitSendingData creates the CurrentHp entry at index 0 that SetSendingData rewrites, so
        // Init must complete before any collision.
        BaseInit(invokerController, skillSet);
        InitSkillData();
        InitEffect();
        InitSendingData();
    }

    // 스킬연출 데이터 초기화.
    private void InitSkillData()
    {
        // 스킬데이터.
        _skillData = (InannaTargetBoomData)_skillSet.skillData;
        // 발동대상 설정
        _skillData.invokableTarget = SkillInvokableTarget.None;
        // 타격범위 타입.
        _skillData.effectiveRangeType = SkillEffectiveRangeType.Around;
    }

    // 이펙트 초기화됨.
    private void InitEffect()
    {
        // 이펙트 갯수.
        _effects = new EffectExecuter[2];
        // 0. 시전 이펙트.
        _effects[0] = new EffectExecuter(EffectId.InannaTargetBoomStart, 0f, 0f);
        // 1. 구름가루.
        _effects[1] = new EffectExecuter(EffectId.InannaTargetBoomRun, 0f, 0f);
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
        _sendingData.conditionEffectList.Add(conditionEffectData);
        // 피격자가 일정 시간동안 본행동을 할 수 없게 된다.
        _sendingData.damageMotion = true;
    }

    // 발신데이터 설정.
    private void SetSendingData()
    {
        // Damage is total attack times the multiple, negated: 40 attack with a multiple of 2 gives
        // -80, applied as a constant change to current HP.
        float atk = _statusData.totalAtk;
        // 스킬 데미지 배율 적용.
        atk *= _skillData.damageMultiple;
        // 피해.
        atk *= -1;
        _sendingData.conditionEffectList[0].effectValue = atk;
        _sendingData.conditionEffectList[0].valueType = ApplicationValueType.Constant;
    }

    // 행동의 발동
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
        // Play the current clip and advance the counter; once the counter reaches the array
        // length, the skill ends instead.
        if (_currentAnimation < _aniDataArray.Length)
        {
            int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
            // Reapplies the facing read from the caster's scale before each clip.
            _invokerController.ChangeDirection(direction);
            _animationModule.Play(_aniDataArray[_currentAnimation], this);
            _currentAnimation++;
        }
        else
        {
            EndSkill();
        }
    }


    // 스킬의 종료.
    protected override void EndSkill()
    {
        // 애니메이션 초기화.
        _currentAnimation = 0;

        // The counter was reset just above, so the next Invoke starts at clip 0; the caster hears
        // completion before the listener.
        _invokerController.CompleteSkill(_invokerController, skillData.skillId);

        if (_behaviorListener != null)
        {
            _behaviorListener.CompleteSkill(_invokerController, skillData.skillId);
        }
    }

    // 시전 이펙트 보여주기.
    private void ShowStartEffect()
    {
        int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
        // Cast effect at the caster, using its scale and a depth 1 below the caster renderer's
        // depth.
        _effects[0].Show(_invokerTransform.position, _invokerTransform.localScale, direction, _invokerRenderer.depth - 1);
    }

    // 구름 이펙트 보여주기.
    private void ShowRunEffect()
    {
        // One opponent is drawn per Fire event; if none comes back or it is not an available
        // target, no effect is shown, so that event causes no collision.
        CharacterBehaviorController target = CommonMethod.GetRandomOpponentTarget(_invokerController);

        if (target != null &&
            target.IsAvailableTarget())
        {
            Vector3 runPosition = target.selfTransform.position;
            Vector3 runScale = target.selfTransform.localScale;
            // Direction is fixed at 1 and the target's scale is used; passing this makes the
            // effect's events arrive in ReceiveEffectEvent.
            _effects[1].Show(runPosition, runScale, 1, target.selfRenderer.depth - 1, this);
        }
    }

    // 충돌체크.
    private void CheckCollision(Vector3 effectPosition)
    {
        // 화면 플래쉬 이펙트.
        if (_skillData.flashEffect == true)
        {
            // Flash and shake fire once per collision check, however many characters are hit.
            ImageEffect.instance.ScreenFlash(FLASH_INTENSITY);
        }
        // 화면 흔들림 이펙트.
        if (_skillData.shakeEffect == true)
        {
            ImageEffect.instance.ScreenShaken(12f);
        }
        // 데이터 설정.
        SetSendingData();

        // 타격범위.
        float effectiveRangeX = _skillData.effectiveRangeX;   // X축.
        float effectiveRangeY = _skillData.effectiveRangeY;   // Y축.

        // The box is centered on the event position with no facing offset. With the 80 by 30 range
        // from InannaTargetBoomData.Init and an event at (300, 100), a target at (360, 120) with
        // half sizes 20 and 10 has gaps of 60 and 20, within 100 and 40, so it is hit.
        float targetX = effectPosition.x;   // X축.
        float targetY = effectPosition.y;   // Y축.

        // 대상들.
        CharacterBehaviorController[] characterList = _invokerController.stageManager.GetOpponentCharacterList(_invokerController.belongForceType);
        for (int i = 0; i < characterList.Length; i++)
        {
            float deltaX = Mathf.Abs(targetX - characterList[i].selfTransform.position.x);
            float deltaY = Mathf.Abs(targetY - characterList[i].selfTransform.position.y);

            if (deltaX > effectiveRangeX + characterList[i].halfSizeX ||
                deltaY > effectiveRangeY + characterList[i].halfSizeY)
            {
                // 범위 밖.
            }
            else if (characterList[i].IsAvailableTarget() == true)
            {
                // 충돌반응.
                characterList[i].OnHit(_sendingData);
            }
            characterList[i] = null;
        }
        characterList = null;
    }


    // #. 인터페이스 함수.
    // 애니메이션 이벤트.
    public void ReceiveAnimationEvent(CherryAnimationEvent evt, CherryAnimationData aniData)
    {
        switch (evt.eventType)
        {
            // 종료.
            case CherryEventType.End:
                // End advances the clip chain; Fire, not Effect, is what places the damaging
                // effect.
                PlayAnimation();
                break;

            // 이펙트.
            case CherryEventType.Effect:
                ShowStartEffect();
                break;

            // 이펙트.
            case CherryEventType.Fire:
                ShowRunEffect();
                break;
        }
    }

    // 이펙트 이벤트.
    public void ReceiveEffectEvent(CherryAnimationEvent evt, EffectChannelController channel, Transform parent)
    {
        switch (evt.eventType)
        {
            // 충돌체크.
            case CherryEventType.Collision:
                // Only the effect's Collision event deals damage, at the position it carries.
                CheckCollision(evt.position);
                break;
        }
    }
}
