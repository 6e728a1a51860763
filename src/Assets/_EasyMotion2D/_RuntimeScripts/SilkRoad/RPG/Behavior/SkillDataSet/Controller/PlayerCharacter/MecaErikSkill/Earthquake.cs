/*
 * Casts a ground shockwave that travels in the facing direction. Init binds the data, one effect
 * and a sending-data template whose first entry carries the HP change. Invoke pauses attacking,
 * stops moving and starts the animation chain. An Effect event starts a coroutine that emits eight
 * waves, 100 units and 0.3 s apart; each wave draws the effect, may flash and shake the screen,
 * and hits opponents inside its own box. End events step through _aniDataArray until EndSkill
 * reports completion.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 지진파
/// </summary>
public sealed class EarthquakeController : BaseSkillController, IAnimationModuleListener
{
    /// <summary>
    /// Number of waves that one Effect event emits; with a 0.3 s wait after each, the coroutine
    /// runs about 2.4 s.
    /// </summary>
    const int MAIN_EFFECT_SHOW_COUNT = 8;
    /// <summary>
    /// Spacing in world units between waves; the first wave also starts this far ahead of the
    /// invoker.
    /// </summary>
    const int EFFECT_DISTANCE_GAP = 100;

    #region ==================== Private ====================

    EarthquakeData _skillData;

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
        _skillData = (EarthquakeData)_skillSet.skillData;

        _skillData.invokableTarget = SkillInvokableTarget.None;
        _skillData.effectiveRangeType = SkillEffectiveRangeType.Around;
    }

    /// <summary>
    /// 스킬 별 데이터가 다르기 때문에 반드시 재설정해주어야 됨
    /// </summary>
    void InitEffect()
    {
        // appear
        _effects = new EffectExecuter[1];
        // 지진파
        _effects[0] = new EffectExecuter(EffectId.Earthquake, 0f, 0f);
    }

    /// <summary>
    /// 스킬시전에 필요한 데이터
    /// </summary>
    void InitSendingData()
    {
        // Built once per Init. Index 0 of conditionEffectList is the HP change that SetSendingData
        // rewrites before each volley, so the list order must not change.
        _sendingData = new InvokerData(_invokerController, InvokerDataType.Attacking);

        ConditionEffectData reduceHp = null;
        reduceHp = new ConditionEffectData(ConditionEffectType.Status, StatusType.CurrentHp, 0f, 0f);
        _sendingData.conditionEffectList.Add(reduceHp);

        _sendingData.damageMotion = true;
    }

    /// <summary>
    /// 스킬의 공격을 당하는 NPC의 스탯(공격/방어력/이동속도)를 설정
    /// 스킬레벨에 맞는 계산된 데이터를 설정하는 부분
    /// Invoke가 실행되기바로 직전에 불러주면 됨(애니메이션이 플레이 되기 직전에 호출해준다)
    /// </summary>
    void SetSendingData()
    {
        float attack = _statusData.totalAtk;
        // With totalAtk 200, damageMultiple 1.5 and _addedPowerPercent 20, attack becomes 200 ×
        // 1.5 × 1.2 = 360, which is sent as −360.
        attack *= _skillData.damageMultiple * (1f + _addedPowerPercent * 0.01f);
        attack *= -1f;   // 이펙트 데이터 타입이 상수이기때문에 데미지는 음수로 전달해준다.
        _sendingData.conditionEffectList[0].effectValue = attack;
        _sendingData.conditionEffectList[0].valueType = ApplicationValueType.Constant;

        _sendingData.damageMotion = true;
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

        // The target is stored, but the waves are aimed only by facing, not by the target.
        _targetTransform = target;

        _attackModule.Pause();
        _moveModule.Stop();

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
        // The same step chain as the other controllers: each End event plays the next animation,
        // and the End after the last one calls EndSkill.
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
    IEnumerator ShowEffect()
    {
        // Damage is computed once per Effect event, so all eight waves carry the same value even
        // if stats change during the 2.4 s.
        SetSendingData();

        // Direction is captured once, so turning mid-coroutine does not redirect later waves.
        // EndSkill does not stop this coroutine either.
        int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);

        Vector3 effectPosition = _invokerTransform.position;
        effectPosition.x += (float)EFFECT_DISTANCE_GAP * direction;

        for (int showCount = 0; showCount < MAIN_EFFECT_SHOW_COUNT; showCount++)
        {
            // Depth comes from each wave's own y, not from the invoker's renderer as in the other
            // skills.
            int depth = CommonMethod.CheckDepth(effectPosition.y);
            _effects[0].Show(effectPosition, direction, depth - 1, null);

            if (_skillData.flashEffect == true)
            {
                ImageEffect.instance.ScreenFlash(FLASH_INTENSITY);
            }

            if (_skillData.shakeEffect == true)
            {
                ImageEffect.instance.ScreenShaken(12f);
            }

            // Each wave tests for hits on its own, so a target can be hit by more than one wave
            // (see CheckCollision).
            CheckCollision(effectPosition);

            effectPosition.x += (float)EFFECT_DISTANCE_GAP * direction;
            yield return new WaitForSeconds(0.3f);
        }
    }

    /// <summary>
    /// 충돌 체크
    /// </summary>
    void CheckCollision(Vector3 effectPosition)
    {
        // The box half sizes come from the data (40 by 30 as set in EarthquakeData.Init) and are
        // widened by each target's half size.
        float rangeX = _skillData.effectiveRangeX;
        float rangeY = _skillData.effectiveRangeY;
        float characterX = effectPosition.x;
        float characterY = effectPosition.y;

        CharacterBehaviorController[] characterList = _invokerController.stageManager.GetOpponentCharacterList(_invokerController.belongForceType);
        for (int characterIndex = 0; characterIndex < characterList.Length; characterIndex++)
        {
            float compareDistanceX = Mathf.Abs(characterX - characterList[characterIndex].selfTransform.position.x);
            float compareDistanceY = Mathf.Abs(characterY - characterList[characterIndex].selfTransform.position.y);

            // The empty branch means the target is outside the box. Example: with waves at x 100
            // and 200 and a target at x 150 with halfSizeX 20, both give a gap of 50, which is
            // within 40 + 20, so the target is hit twice.
            if (compareDistanceX > (rangeX + characterList[characterIndex].halfSizeX) || compareDistanceY > (rangeY + characterList[characterIndex].halfSizeY))
            {
            }
            else if (characterList[characterIndex].IsAvailableTarget() == true)
            {
                characterList[characterIndex].OnHit(_sendingData);
            }

            characterList[characterIndex] = null;
        }
        characterList = null;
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
                // Runs as a coroutine so the waves spread over time while the animation chain
                // keeps advancing on End events.
                StartCoroutine(ShowEffect());
                break;
        }
    }

    #endregion IAnimationModuleListener
}
