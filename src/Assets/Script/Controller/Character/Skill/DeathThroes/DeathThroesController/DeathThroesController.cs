/*
 * Runs a single-target attack that puts a timed, color-tinted current-HP condition on one enemy.
 * Init caches the data, builds a run effect and a hit effect, and prepares an attacking payload
 * with one CurrentHp entry; Invoke caches the target's transform, controller, collider and
 * renderer, pauses attacking, stops movement and plays the first clip. Animation events then drive
 * the cast: End chains clips until EndSkill, Effect shows the run effect at the caster, and
 * Collision recomputes the damage, runs a box hit test in front of the caster and, when it passes
 * and the target is available, shows the hit effect and applies the payload.
 */
using UnityEngine;


public sealed class DeathThroesController : BaseSkillController, IAnimationModuleListener
{
    private DeathThroesData _skillData = null;


    //*****************************************************************
    //인터페이스 함수
    //*****************************************************************
    void OnDestroy()
    {
        ReleaseSelf();
    }

    public override void ReleaseSelf()
    {
        base.ReleaseSelf();

        _skillData = null;
    }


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
        _skillData = (DeathThroesData)_skillSet.skillData;
        _skillData.invokableTarget = SkillInvokableTarget.Enemy;
        _skillData.effectiveRangeType = SkillEffectiveRangeType.Single;
        _isAvailableToChangeTarget = true;
    }

    private void InitEffect()
    {
        _effects = new EffectExecuter[2];
        _effects[0] = new EffectExecuter( EffectId.DeathThroesRun, 0.0f, 0.0f );
        _effects[1] = new EffectExecuter( EffectId.DeathThroesHit, 0.0f, 0.0f );
    }

    private void InitSendingData()
    {
        _sendingData = new InvokerData( _invokerController, InvokerDataType.Attacking );
        float damageMultiple = 1.0f;

        ConditionEffectData conditionData = null;
        // One CurrentHp entry lasting continuanceTime; its value stays 0 until SetSendingData
        // fills it at collision time.
        conditionData = new ConditionEffectData( ConditionEffectType.Status,
                                                 StatusType.CurrentHp,
                                                 _skillData.continuanceTime,
                                                 damageMultiple );

        // The condition carries a Brightness-mode color change in the data's changingColor.
        ColorEffectData colorData = new ColorEffectData( _skillData.changingColor,
                                                         SpriteRenderModeType.Brightness );
        conditionData.colorData = colorData;

        _sendingData.conditionEffectList.Add( conditionData );
    }

    //보낼 데이터 세팅
    private void SetSendingData()
    {
        // Damage is attack scaled by the skill multiple and the added power percent: totalAtk 200,
        // damageMultiple 1.5 and _addedPowerPercent 20 give 200 × 1.5 × 1.2 = 360, sent as -360 so
        // the CurrentHp change is a loss.
        float totalEffect = _statusData.totalAtk;
        totalEffect *= (_skillData.damageMultiple) *
                       (1 + (_addedPowerPercent * 0.01f));
        totalEffect *= -1;
        _sendingData.conditionEffectList[0].effectValue = totalEffect;
        _sendingData.conditionEffectList[0].valueType = ApplicationValueType.Constant;
    }


    //스킬 사용 인터페이스
    public override void Invoke( Transform target, IBehaviorModuleListener listener )
    {
        //현재 스킬 시전 중.
        _invokerController.StartSkill( _invokerController,
                                       _skillData.skillId,
                                       _skillEntryNumber,
                                       _isUnbeatable );

        _behaviorListener = listener;
        _currentAnimation = 0;
        _targetTransform = target;
        // Target components are looked up once per cast, so target must not be null; the hit test
        // and hit effect read these cached references.
        _targetController = target.GetComponent<CharacterBehaviorController>();
        _targetCollider = target.GetComponent<CharacterController>();
        _targetRenderer = target.GetComponent<EasyMotion2D.SpriteRenderer>();
        _attackModule.Pause();
        _moveModule.Stop();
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
        if ( _currentAnimation < _aniDataArray.Length )
        {
            int direction = 0;
            // The caster turns toward the target: a target at a larger x means direction 1, a
            // smaller x means -1, and an equal x keeps the current facing from localScale.x.
            if ( _invokerTransform.position.x < _targetTransform.position.x )
            {
                direction = 1;
            }
            else if ( _invokerTransform.position.x > _targetTransform.position.x )
            {
                direction = -1;
            }
            else
            {
                direction = CommonMethod.CheckDirection( _invokerTransform.localScale.x );
            }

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
        Vector3 position = _invokerTransform.position;
        Vector3 scale = _invokerTransform.localScale;
        int direction = CommonMethod.CheckDirection( _invokerTransform.localScale.x );
        // The run effect uses the caster's position and scale and a depth one less than the
        // caster's renderer depth.
        _effects[0].Show( position, scale, direction, _invokerRenderer.depth - 1, null );
    }

    private void ShowHitEffect()
    {
        int direction = CommonMethod.CheckDirection( _invokerTransform.localScale.x );
        Vector3 effectPosition = _targetTransform.position;
        // The hit effect is raised to the target's collider center: a center.y of 40 with a
        // localScale.y of 1.5 puts it 60 above the target's position.
        effectPosition.y += _targetCollider.center.y * _targetTransform.localScale.y;
        _effects[1].Show( effectPosition, direction, _targetRenderer.depth - 1, null );

        if ( true == _skillData.flashEffect )
        {
            ImageEffect.instance.ScreenFlash( FLASH_INTENSITY );
        }

        if ( true == _skillData.shakeEffect )
        {
            ImageEffect.instance.ScreenShaken( 12.0f );
        }
    }

    private void CheckCollision()
    {
        // The damage value is rebuilt on every Collision event, so changes to attack or added
        // power since Init are picked up.
        SetSendingData();

        int direction = CommonMethod.CheckDirection( _invokerTransform.localScale.x );
        // The hit box sits ahead of the caster: halfSizeX 20 plus totalRange 60 gives 80, halved
        // to 40, so its center is 40 in front; a target 70 ahead with halfSizeX 15 has rangeX 30,
        // within 40 + 15, and passes on x.
        float totalRangeX = _invokerController.halfSizeX + _statusData.totalRange;
        float effectiveRangeX = totalRangeX * 0.5f;
        float effectiveRangeY = _invokerController.halfSizeY;

        float effectPositionX = _invokerTransform.position.x + effectiveRangeX * direction;
        float effectPositionY = _invokerTransform.position.y;

        float rangeX = Mathf.Abs( effectPositionX -
                                  _targetTransform.position.x );
        float rangeY = Mathf.Abs( effectPositionY -
                                  _targetTransform.position.y );

        // Out of range on either axis is a miss: no hit effect, no screen effects and no payload.
        if ( rangeX > effectiveRangeX + _targetController.halfSizeX ||
             rangeY > effectiveRangeY + _targetController.halfSizeY )
        {
            //회피기등에 의해 판정에 실패했을때 처리하는 영역.
            return;
        }

        // Screen flash and shake are triggered inside ShowHitEffect, so they happen only on an
        // actual hit.
        if ( true == _targetController.IsAvailableTarget() )
        {
            ShowHitEffect();
            _targetController.OnHit( _sendingData );
        }
    }


    protected override void EndSkill()
    {
        // Resetting the cursor here lets a later Invoke start from the first clip again.
        _currentAnimation = 0;
        _invokerController.CompleteSkill( _invokerController, skillData.skillId );

        if ( _behaviorListener != null )
        {
            _behaviorListener.CompleteSkill( _invokerController, skillData.skillId );
        }
    }


    //*****************************************************************
    //이벤트 처리
    //*****************************************************************
    public void ReceiveAnimationEvent( CherryAnimationEvent evt, CherryAnimationData aniData )
    {
        switch ( evt.eventType )
        {
        case CherryEventType.End:           PlayAnimation();        break;
        case CherryEventType.Effect:        ShowEffect();           break;
        case CherryEventType.Collision:     CheckCollision();       break;
        }
    }
}
