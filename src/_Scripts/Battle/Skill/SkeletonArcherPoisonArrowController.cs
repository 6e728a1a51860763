using UnityEngine;


public sealed class SkeletonArcherPoisonArrowController : BaseSkillController, IAnimationModuleListener
{
    // 데이터들.
    private SkeletonArcherPoisonArrowData _skillData = null;
    private FireData _fireData = new FireData();

    // 발사체의 시작점 보정 값.
    private static Vector2 _startPositionOffset = new Vector2(80f, 140f);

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
        if (_fireData != null)
        {
            _fireData.ReleaseSelf();
            _fireData = null;
        }
        _skillData = null;
    }

    // 행동의 초기화.
    public override void Init(CharacterBehaviorController invokerController, ActiveSkillSet skillSet)
    {
        BaseInit(invokerController, skillSet);
        InitSkillData();
        // 이펙트 초기화됨.
        InitEffect();
        InitSendingData();
        InitFireData();
    }

    // 스킬연출 데이터 초기화.
    private void InitSkillData()
    {
        // 스킬데이터.
        _skillData = (SkeletonArcherPoisonArrowData)_skillSet.skillData;
        // 발동대상 설정
        _skillData.invokableTarget = SkillInvokableTarget.Enemy;
        // 타격범위 타입.
        _skillData.effectiveRangeType = SkillEffectiveRangeType.Single;
        // 무적여부.
        _isUnbeatable = false;
        // 대상변경 가능여부.
        _isAvailableToChangeTarget = true;
    }

    // 이펙트 초기화됨.
    private void InitEffect()
    {
        // 이펙트 갯수.
        _effects = new EffectExecuter[1];
        // 0. 설정된 이펙트.
        _effects[0] = new EffectExecuter(EffectId.CobraVenomHit, 0f, 0f);
    }

    // 발신데이터 초기화
    private void InitSendingData()
    {
        // 발신자/방식 설정
        _sendingData = new InvokerData(_invokerController, InvokerDataType.Attacking);
        float conditionInvokingRatio = 1;
        // 상태이상.
        ConditionEffectData conditionEffectData = null;
        // n초 동안 체력이 지속적으로 감소한다.
        conditionEffectData = new ConditionEffectData(ConditionEffectType.Status, StatusType.CurrentHp, _skillData.continuanceTime, conditionInvokingRatio);
        // 색상.
        ColorEffectData colorData = new ColorEffectData(_skillData.changingColor, SpriteRenderModeType.Brightness);
        conditionEffectData.colorData = colorData;

        _sendingData.conditionEffectList.Add(conditionEffectData);

        // 화면 플래쉬 이펙트.
        if (_skillData.flashEffect == true)
        {
            _sendingData.flashEffect = true;
        }
        // 화면 흔들림 이펙트.
        if (_skillData.shakeEffect == true)
        {
            _sendingData.shakeEffect = true;
        }
    }

    // 발사체 데이터 초기화.	
    private void InitFireData()
    {
        _fireData.projectileData = ProjectileDataPool.instance.GetProjectileData(ProjectileType.Arrow);
        _fireData.sendingData = _sendingData;
        _fireData.hitEffect = _effects[0];
        _fireData.isPiercing = false;
        _fireData.isBounding = false;
        _fireData.duplicationHit = false;
    }

    // 발신데이터 설정.
    private void SetSendingData()
    {
        float onehitAtk = _skillData.damagePerSecond;
        // 피해.
        onehitAtk *= -1;
        _sendingData.conditionEffectList[0].effectValue = onehitAtk;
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
        // 대상 위치 등을 저장한다.
        _targetTransform = target;
        _targetController = target.GetComponent<CharacterBehaviorController>();
        _targetCollider = target.GetComponent<CharacterController>();
        _targetRenderer = target.GetComponent<EasyMotion2D.SpriteRenderer>();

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
        if (_currentAnimation < _aniDataArray.Length)
        {

            int direction = 0;
            // X축 위치를 비교해 방향을 정한다.
            if (_invokerTransform.position.x < _targetTransform.position.x)
            {
                direction = 1;
            }
            else if (_invokerTransform.position.x > _targetTransform.position.x)
            {
                direction = -1;
            }
            else
            {
                // X축 위치가 같으면 바라보는 방향.
                direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
            }
            // 방향을 바꾼 후의 XY값 설정.
            _invokerController.ChangeDirection(direction);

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
    }

    // 발사.
    private void Fire()
    {
        // 발신데이터 설정.
        SetSendingData();
        // 발사체 세팅.
        _fireData.SetStartPosition(_invokerTransform.position, _startPositionOffset);
        _fireData.SetDestination(_targetController, FireDestinationType.Center);
        ProjectileManager.instance.Fire(_fireData);
    }


    // 스킬의 종료.
    protected override void EndSkill()
    {
        // 애니메이션 초기화.
        _currentAnimation = 0;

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

            // 발사.
            case CherryEventType.Fire:
                Fire();
                break;
        }
    }


    // 이동 완료시. - 행동 모듈 리스너 인터페이스 구현.
    public void CompleteMove(CharacterBehaviorController moverController)
    {
        PlayAnimation();
    }

    // 한번의 공격 연출이 발동됨. - 행동 모듈 리스너 인터페이스 구현.
    public void OnOneAttaking(CharacterBehaviorController invokerController)
    {
    }

    // 공격발동 연출 끝. - 행동 모듈 리스너 인터페이스 구현.
    public void CompleteOneAttack(CharacterBehaviorController invokerController)
    {
    }

    // 피격자 - 행동 모듈 리스너 인터페이스 구현.
    // 피격 연출 끝.
    public void CompleteHit(CharacterBehaviorController hittedController)
    {
    }

    // 캐릭터 등장 - 행동 모듈 리스너 인터페이스 구현.
    // 캐릭터의 등장 연출 끝.
    public void CompleteAppear(CharacterBehaviorController selfController)
    {
    }

    // 스킬 사용 - 행동 모듈 리스너 인터페이스 구현.
    // 스킬 연출 끝.
    public void CompleteSkill(CharacterBehaviorController invokerController, SkillId skillId)
    {
    }
    // 스킬 사용 - 행동 모듈 리스너 인터페이스 구현.
    // 스킬 연출 시작.
    public void StartSkill(CharacterBehaviorController invokerController, SkillId skillId, int skillEntryNumber, bool isUnbeatable)
    {
    }

    // 행동을 취소한다.
    public void CancelBehavior(CharacterBehaviorController invokerController, ConditionType condition)
    {
    }

    // 상태이상.
    // 행동 불가 상황이 바뀐다.
    public void ChangeCondition(ConditionType condition)
    {
    }
}
