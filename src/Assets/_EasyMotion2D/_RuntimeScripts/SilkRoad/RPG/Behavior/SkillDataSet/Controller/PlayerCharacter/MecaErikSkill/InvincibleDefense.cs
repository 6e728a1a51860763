using UnityEngine;

/// <summary>
/// 절대방어
/// </summary>
public sealed class InvincibleDefenseController : BaseSkillController, IAnimationModuleListener
{
    #region ==================== Private ====================

    InvincibleDefenseData _skillData;

    #endregion Private

    #region ==================== Unity-Cycle ====================

    /// <summary>
    /// 파괴 시점
    /// </summary>
    void OnDestroy()
    {
        ReleaseSelf();
    }

    #endregion Unity-Cycle

    #region ==================== Public ====================

    /// <summary>
    /// 개체를 사용하지 않을 때 메모리 해제
    /// </summary>
    public override void ReleaseSelf()
    {
        base.ReleaseSelf();

        _skillData = null;
    }

    /// <summary>
    /// 초기 설정
    /// </summary>
    public override void Init(CharacterBehaviorController invokerController, ActiveSkillSet skillSet)
    {
        BaseInit(invokerController, skillSet);

        InitSkillData();
        InitEffect();
        InitSendingData();
    }

    /// <summary>
    /// 스킬 정보 안에 있는 데이터들이 변경이 일어날 수 있기 때문에(버프로 인한 사거리 증가 등)
    /// 실행때 필요한 데이터를 갱신해야 된다
    /// A002_JaggedHowlingMoon 참조
    /// </summary>
    void InitSkillData()
    {
        _skillData = (InvincibleDefenseData)_skillSet.skillData;

        _skillData.invokableTarget = SkillInvokableTarget.None;
        _skillData.effectiveRangeType = SkillEffectiveRangeType.Self;
    }

    /// <summary>
    /// 스킬 별 데이터가 다르기 때문에 반드시 재설정해주어야 됨
    /// </summary>
    void InitEffect()
    {
        // appear
        _effects = new EffectExecuter[2];
        // 절대 방어
        _effects[0] = new EffectExecuter(EffectId.InvincibleDefense, 0f, 0f);
        // 방어력 증가 버프
        _effects[1] = new EffectExecuter(EffectId.BattleFormationBuff, 0f, 0f);
        EffectDataPool.instance.GetEffectData(EffectId.BattleFormationBuff).length = _skillData.continuanceTime;
    }

    /// <summary>
    /// 스킬시전에 필요한 데이터
    /// </summary>
    void InitSendingData()
    {
        _sendingData = new InvokerData(_invokerController, InvokerDataType.Support);

        ConditionEffectData buffDefense =
            new ConditionEffectData(ConditionEffectType.Status, StatusType.Defense, _skillData.continuanceTime, 0f);
        buffDefense.effectExecuter = _effects[1];
        _sendingData.conditionEffectList.Add(buffDefense);
    }

    /// <summary>
    /// 스킬의 공격을 당하는 NPC의 스탯(공격/방어력/이동속도)를 설정
    /// 스킬레벨에 맞는 계산된 데이터를 설정하는 부분
    /// Invoke가 실행되기바로 직전에 불러주면 됨(애니메이션이 플레이 되기 직전에 호출해준다)
    /// </summary>
    void SetSendingData()
    {
        float totalDefense = _skillData.defenseUpPercent;
        _sendingData.conditionEffectList[0].effectValue = totalDefense;
        _sendingData.conditionEffectList[0].valueType = ApplicationValueType.Percent;

        _sendingData.isforced = true;
    }

    /// <summary>
    /// 스킬 사용
    /// </summary>
    public override void Invoke(Transform target, IBehaviorModuleListener listener)
    {
        // 상태 정보 갱신
        _invokerController.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);

        _behaviorListener = listener;

        _currentAnimation = 0;

        _targetTransform = target;
        _targetController = target.GetComponent<CharacterBehaviorController>();

        _attackModule.Pause();
        _moveModule.Pause();

        PlayAnimation();

        if (_behaviorListener != null)
        {
            _behaviorListener.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
        }
    }

    #endregion Public

    #region ==================== Private ====================

    /// <summary>
    /// 스킬 순서에 맞춰 애니메이션 재생
    /// </summary>
    void PlayAnimation()
    {
        if (_currentAnimation < _aniDataArray.Length)
        {
            int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
            _invokerController.ChangeDirection(direction);

            _animationModule.Play(_aniDataArray[_currentAnimation], this);

            _currentAnimation++;
        }
        else
        {
            EndSkill();
        }
    }

    /// <summary>
    /// 스킬 끝
    /// </summary>
    protected override void EndSkill()
    {
        _currentAnimation = 0;

        _invokerController.CompleteSkill(_invokerController, skillData.skillId);

        if (_behaviorListener != null)
        {
            _behaviorListener.CompleteSkill(_invokerController, _skillData.skillId);
        }
    }

    /// <summary>
    /// 이펙트 출력
    /// </summary>
    void ShowEffect()
    {
        Vector3 effectPosition = _invokerTransform.position;
        Vector3 effectScale = _invokerTransform.localScale;
        int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);

        _effects[0].Show(effectPosition, effectScale, direction, _invokerRenderer.depth - 1, null);

        if (_skillData.flashEffect == true)
        {
            ImageEffect.instance.ScreenFlash(FLASH_INTENSITY);
        }

        if (_skillData.shakeEffect == true)
        {
            ImageEffect.instance.ScreenShaken(12f);
        }
    }

    #endregion Private

    #region ==================== IAnimationModuleListener ====================

    /// <summary>
    /// 애니메이션 이벤트 수신
    /// </summary>
    public void ReceiveAnimationEvent(CherryAnimationEvent evt, CherryAnimationData aniData)
    {
        switch (evt.eventType)
        {
            case CherryEventType.End:
                PlayAnimation();
                break;

            case CherryEventType.Effect:
                ShowEffect();
                SetSendingData();
                _targetController.OnHit(_sendingData);
                break;
        }
    }

    #endregion IAnimationModuleListener
}
