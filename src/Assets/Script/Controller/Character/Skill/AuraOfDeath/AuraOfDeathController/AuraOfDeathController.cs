/*
 * Runs a self-only buff skill. Init caches the data, builds two effects and a support payload with
 * an Attack entry and a MovingSpeed entry, and Invoke starts the cast, pauses attacking and
 * moving, and plays the first animation clip. Animation events drive the rest: each End event
 * plays the next clip until the clips run out and EndSkill reports completion, an Effect event
 * shows the run effect on the caster, and a Collision event fills the payload's percentages and
 * applies it to the caster itself through OnHit. The invoker controller is told of start and
 * completion before the optional behavior listener is.
 */
using UnityEngine;

public sealed class AuraOfDeathController : BaseSkillController, IAnimationModuleListener
{
    private AuraOfDeathData _skillData = null;

    //*****************************************************************
    //인터페이스 함수
    //*****************************************************************
    private void OnDestroy()
    {
        // Releasing on destroy drops the cached skill data along with whatever the base class
        // releases.
        ReleaseSelf();
    }

    public override void ReleaseSelf()
    {
        base.ReleaseSelf();

        _skillData = null;
    }


    /// <summary>
    /// Order matters: InitSendingData reads _effects[1] and continuanceTime, so it must run after
    /// InitSkillData and InitEffect.
    /// </summary>
    public override void Init( CharacterBehaviorController invokerController,
                               ActiveSkillSet skillSet )
    {
        BaseInit( invokerController, skillSet );
        InitSkillData();
        InitEffect();
        InitSendingData();
    }

    private void InitSkillData()
    {
        _skillData = (AuraOfDeathData)_skillSet.skillData;
        // No invokable target and a Self range, matching CheckCollision, which sends the payload
        // to the caster instead of testing anyone.
        _skillData.invokableTarget = SkillInvokableTarget.None;
        _skillData.effectiveRangeType = SkillEffectiveRangeType.Self;
    }

    private void InitEffect()
    {
        _effects = new EffectExecuter[2];
        _effects[0] = new EffectExecuter( EffectId.AuraOfDeathRun, 0.0f, 0.0f );
        _effects[1] = new EffectExecuter( EffectId.AuraOfDeathBuff, 0.0f, 0.0f );

        // Sets the length on the data the pool returns for the buff effect to continuanceTime, so
        // with a continuanceTime of 8 the buff visual lasts 8, as long as the buff conditions.
        EffectDataPool.instance.GetEffectData( EffectId.AuraOfDeathBuff )
                               .length = _skillData.continuanceTime;
    }

    private void InitSendingData()
    {
        _sendingData = new InvokerData( _invokerController, InvokerDataType.Support );

        ConditionEffectData conditionData = null;
        // Entry 0 is the attack buff and carries the buff effect; its value starts at 0 and is
        // filled in by SetSendingData at collision time.
        conditionData = new ConditionEffectData( ConditionEffectType.Status,
                                                 StatusType.Attack,
                                                 _skillData.continuanceTime,
                                                 0.0f );
        conditionData.effectExecuter = _effects[1];
        _sendingData.conditionEffectList.Add( conditionData );

        // Entry 1 is the moving-speed buff and has no effect of its own.
        conditionData = new ConditionEffectData( ConditionEffectType.Status,
                                                 StatusType.MovingSpeed,
                                                 _skillData.continuanceTime,
                                                 0.0f );
        _sendingData.conditionEffectList.Add( conditionData );
    }

    //보낼 데이터 세팅
    private void SetSendingData()
    {
        // Indexes follow the order InitSendingData added them: 0 is Attack, 1 is MovingSpeed. A
        // powerUpPercent of 30 is sent as 30 with the Percent value type, not as a constant
        // amount.
        float value = _skillData.powerUpPercent;
        _sendingData.conditionEffectList[0].effectValue = value;
        _sendingData.conditionEffectList[0].valueType = ApplicationValueType.Percent;

        value = _skillData.movingSpdUpPercent;
        _sendingData.conditionEffectList[1].effectValue = value;
        _sendingData.conditionEffectList[1].valueType = ApplicationValueType.Percent;

        _sendingData.isforced = true;
    }


    //스킬 사용 인터페이스
    public override void Invoke( Transform target, IBehaviorModuleListener listener )
    {
        _invokerController.StartSkill( _invokerController,
                                       _skillData.skillId,
                                       _skillEntryNumber,
                                       _isUnbeatable );

        _behaviorListener = listener;
        // Resetting the clip cursor makes each cast start from the first clip.
        _currentAnimation = 0;
        _attackModule.Pause();
        _moveModule.Pause();
        PlayAnimation();

        if ( _behaviorListener != null )
        {
            _behaviorListener.StartSkill( _invokerController,
                                          _skillData.skillId,
                                          _skillEntryNumber,
                                          _isUnbeatable );
        }
    }


    //*****************************************************************
    //스킬 수행 흐름 함수
    //*****************************************************************
    private void PlayAnimation()
    {
        // Called once by Invoke and again on every End event, so clips play one after another; the
        // End event of the last clip lands in the else branch and ends the skill. The caster keeps
        // its current facing, read from the sign of localScale.x.
        if ( _currentAnimation < _aniDataArray.Length )
        {
            int direction = CommonMethod.CheckDirection( _invokerTransform.localScale.x );
            _invokerController.ChangeDirection( direction );
            _animationModule.Play( _aniDataArray[_currentAnimation], this );
            _currentAnimation += 1;
        }
        else
        {
            EndSkill();
        }
    }

    private void ShowEffect()
    {
        // Attached to the caster's own transform at zero offset, so the effect follows the caster.
        _effects[0].Show( Vector3.zero, _invokerController.selfTransform, null );
    }

    /// <summary>
    /// No hit test runs here: the payload is refreshed and applied straight to the caster.
    /// </summary>
    private void CheckCollision()
    {
        if ( true == _skillData.flashEffect )
        {
            ImageEffect.instance.ScreenFlash( FLASH_INTENSITY );
        }

        if ( true == _skillData.shakeEffect )
        {
            ImageEffect.instance.ScreenShaken( 12.0f );
        }

        SetSendingData();
        _invokerController.OnHit( _sendingData );
    }

    protected override void EndSkill()
    {
        _currentAnimation = 0;
        _invokerController.CompleteSkill( _invokerController, skillData.skillId );

        if ( _behaviorListener != null )
        {
            _behaviorListener.CompleteSkill( _invokerController, _skillData.skillId );
        }
    }


    //*****************************************************************
    //이벤트 처리
    //*****************************************************************
    public void ReceiveAnimationEvent( CherryAnimationEvent evt, CherryAnimationData aniData )
    {
        // Events other than End, Effect and Collision are ignored.
        switch ( evt.eventType )
        {
        case CherryEventType.End:           PlayAnimation();        break;
        case CherryEventType.Effect:        ShowEffect();           break;
        case CherryEventType.Collision:     CheckCollision();       break;
        }
    }
}
