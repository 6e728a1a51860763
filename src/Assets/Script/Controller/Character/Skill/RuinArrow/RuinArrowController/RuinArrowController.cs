/*
 * Runs an area barrage. On a Fire animation event a coroutine launches 20 arrow projectiles upward
 * from the caster at 0.1-second intervals, then plays the next clip and, after half a second,
 * starts a second coroutine that drops 48 hit effects across the visible field, one in each cell
 * of a 12 by 4 grid and in random order. Each hit effect reports its Collision event back through
 * IEffectListener, and CheckCollision then damages every opponent inside a box around that point,
 * with screen shake on each impact and a flash on every third. The grid, damage payload and
 * projectile settings are built once in Init and reused by every cast.
 */
using System.Collections;
using UnityEngine;


[System.Serializable]
public sealed class RuinArrowController : BaseSkillController, IAnimationModuleListener, IEffectListener
{
    //화면분할수
    private const int AREA_DIVIDING_COUNT_X = 12;
    private const int AREA_DIVIDING_COUNT_Y = 4;
    private const int AREA_DIVIDING_TOTAL_COUNT = 48;
    private const int AREA_OUT_OFFSET_X = 50;


    //랜덤값
    private const float RANGE_LEFT_X = 20.0f;
    private const float RANGE_RIGHT_X = 100.0f;
    private const float RANGE_Y = 700.0f;
    private const int EFFECT_FIRE_COUNT = 20;

    //화살 시작 좌표 보정
    private static Vector2 _startPositionOffset = new Vector2(15.0f, 150.0f);


    /// <summary>
    /// Scratch list of cell numbers used to hand out cells without repeats in ShowHitEffect.
    /// </summary>
    private int[] _areaNumbers = null;
    private DividedAreaCoordinate[] _dividedAreas = null;
    /// <summary>
    /// A flash fires once every _displayEffectCount collisions; InitEffect sets it to 3.
    /// </summary>
    private int _displayEffectCount = 0;
    private int _currentEffectCount = 0;


    private RuinArrowData _skillData = null;
    private FireData _fireData = new FireData();


    //*****************************************************************
    //인터페이스 함수
    //*****************************************************************
    private void OnDestroy()
    {
        ReleaseSelf();
    }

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


    public override void Init( CharacterBehaviorController invokerController,
                               ActiveSkillSet skillSet )
    {
        BaseInit( invokerController, skillSet );
        InitSkillData();
        InitEffect();
        InitSendingData();
        InitFireData();
    }

    private void InitSkillData()
    {
        _skillData = (RuinArrowData)_skillSet.skillData;
        _skillData.invokableTarget = SkillInvokableTarget.None;
        _skillData.effectiveRangeType = SkillEffectiveRangeType.Around;
    }

    private void InitEffect()
    {
        _displayEffectCount = 3;
        _effects = new EffectExecuter[4];
        _effects[0] = new EffectExecuter( EffectId.RuinArrowRun, 10.0f, 0.0f );
        _effects[1] = new EffectExecuter( EffectId.RuinArrowHit1, 0.0f, 0.0f );
        _effects[2] = new EffectExecuter( EffectId.RuinArrowHit2, 0.0f, 0.0f );
        _effects[3] = new EffectExecuter( EffectId.RuinArrowHit3, 0.0f, 0.0f );

        // With a screen width of 1150, each column is (1150 + 50) / 12 = 100 wide; each row is a
        // quarter of the field's height range.
        float xIndexWidth = (CameraUtil.instance.screenWidth + AREA_OUT_OFFSET_X) / AREA_DIVIDING_COUNT_X;
        float yIndexWidth = (Values.FIELD_HEIGHT_MAX - Values.FIELD_HEIGHT_MIN) / AREA_DIVIDING_COUNT_Y;
        float topLeftX = 0;
        float bottomRightX = 0;
        float topLeftY = 0;
        float bottomRightY = 0;

        _dividedAreas = new DividedAreaCoordinate[AREA_DIVIDING_TOTAL_COUNT];
        for ( int i = 0; i < AREA_DIVIDING_TOTAL_COUNT; i++ )
        {
            // Cells go down the rows before moving to the next column: cell 13 is column 3, row 1,
            // spanning x 275 to 374 with 100-wide columns.
            int x = i / 4;
            int y = i % 4;
            topLeftX = xIndexWidth * x - AREA_OUT_OFFSET_X / 2;
            bottomRightX = topLeftX + xIndexWidth - 1;
            topLeftY = yIndexWidth * y + Values.FIELD_HEIGHT_MIN;
            bottomRightY = topLeftY + yIndexWidth - 1;
            _dividedAreas[i] = new DividedAreaCoordinate( topLeftX,
                                                          bottomRightX,
                                                          topLeftY,
                                                          bottomRightY );
        }

        _areaNumbers = new int[AREA_DIVIDING_TOTAL_COUNT];
    }

    private void InitSendingData()
    {
        _sendingData = new InvokerData( _invokerController, InvokerDataType.Attacking );

        ConditionEffectData conditionData = null;
        conditionData = new ConditionEffectData( ConditionEffectType.Status,
                                                 StatusType.CurrentHp,
                                                 0.0f,
                                                 0.0f );
        _sendingData.conditionEffectList.Add( conditionData );
        _sendingData.damageMotion = true;
    }

    private void InitFireData()
    {
        // Arrows share the payload object, use the first hit effect and neither pierce, bounce nor
        // hit the same target twice.
        _fireData.projectileData = ProjectileDataPool.instance.GetProjectileData( ProjectileType.Arrow );
        _fireData.sendingData = _sendingData;
        _fireData.hitEffect = _effects[1];
        _fireData.isPiercing = false;
        _fireData.isBounding = false;
        _fireData.duplicationHit = false;
    }

    private void SetSendingData()
    {
        float totalEffect = _statusData.totalAtk;
        // totalAtk 200, damageMultiple 0.5 and _addedPowerPercent 0 give -100 per hit, and an
        // enemy in several blasts takes it once per blast.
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
        _currentEffectCount = 0;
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
    private void ShowEffect( Vector3 destination )
    {
        Vector3 position = _invokerTransform.position;
        Vector3 scale = _invokerTransform.localScale;
        int direction = CommonMethod.CheckDirection( _invokerTransform.localScale.x );
        _effects[0].Show( position, scale, direction, _invokerRenderer.depth - 1, null );
    }

    private IEnumerator Fire()
    {
        int direction = CommonMethod.CheckDirection( _invokerTransform.localScale.x );
        Vector3 defaultPosition = _invokerTransform.position;
        defaultPosition.y += _invokerCollider.center.y * _invokerTransform.localScale.y;
        // Twenty arrows 0.1 seconds apart take about 2 seconds; the facing and base height are
        // sampled once, before the first arrow.
        for ( int i = 0; i < EFFECT_FIRE_COUNT; i++ )
        {
            Vector3 destinationLand = defaultPosition;
            // The random float range includes both ends, so a caster facing left aims between 20
            // and 100 to its left.
            destinationLand.x += direction * UnityEngine.Random.Range( RANGE_LEFT_X, RANGE_RIGHT_X );
            destinationLand.y += RANGE_Y;

            ShowEffect( destinationLand );
            _fireData.SetStartPosition( _invokerTransform.position, _startPositionOffset );
            _fireData.SetDestination( destinationLand, FireDestinationType.None );
            ProjectileManager.instance.Fire( _fireData, null );
            yield return new WaitForSeconds( 0.1f );
        }
        // The next clip starts only after the last arrow, so the barrage paces the animation.
        PlayAnimation();

        // Half a second after the arrows, the ground impacts begin.
        yield return new WaitForSeconds( 0.5f );
        StartCoroutine( ShowHitEffect() );
    }


    private IEnumerator ShowHitEffect()
    {
        // The camera x is read once, so all 48 impacts are placed relative to where the camera was
        // when the impacts began.
        float currentCameraPositionX = CameraUtil.instance.CurrentPositionX();
        SetSendingData();

        int direction = CommonMethod.CheckDirection( _invokerTransform.localScale.x );
        Vector3 effectPosition = _invokerTransform.position;

        for ( int i = 0; i < AREA_DIVIDING_TOTAL_COUNT; i++ )
        {
            _areaNumbers[i] = i;
        }

        int indexMax = AREA_DIVIDING_TOTAL_COUNT - 1;
        for ( int i = 0; i < AREA_DIVIDING_TOTAL_COUNT; i++ )
        {
            // Picks from the unused front of the list and moves the last unused number into the
            // chosen slot, shrinking the unused part by one each pass; every cell gets exactly one
            // impact, and on the final pass Range(0, 0) returns 0.
            int areaIndex = UnityEngine.Random.Range( 0, indexMax );
            int areaNumber = _areaNumbers[areaIndex];

            effectPosition.x = _dividedAreas[areaNumber].GetRandomX() + currentCameraPositionX;
            effectPosition.y = _dividedAreas[areaNumber].GetRandomY();

            _areaNumbers[areaIndex] = _areaNumbers[indexMax];
            indexMax--;

            int depth = CommonMethod.CheckDepth( effectPosition.y );
            // _effects has 4 entries and the upper bound is excluded, so this picks one of the
            // three hit effects, never the run effect.
            int effectIndex = UnityEngine.Random.Range( 1, _effects.Length );

            // Range(-1, 1) yields -1 or 0; -1 flips the facing, and the flip carries over to later
            // impacts because direction is not reset.
            int randomDirection = UnityEngine.Random.Range( -1, 1 );
            if ( randomDirection != 0 )
            {
                direction *= randomDirection;
            }

            // Passing this as listener routes each impact's Collision event to ReceiveEffectEvent
            // and so to CheckCollision.
            _effects[effectIndex].Show( effectPosition, direction, depth - 1, this );

            yield return new WaitForSeconds( 0.1f );
        }
    }

    private void CheckCollision( Vector3 effectPosition )
    {
        if ( true == _skillData.flashEffect )
        {
            // With _displayEffectCount 3 the flash fires on collisions 0, 3, 6 and so on, while
            // shake fires on every one.
            if ( 0 == ( _currentEffectCount % _displayEffectCount ) )
            {
                ImageEffect.instance.ScreenFlash( FLASH_INTENSITY );
            }
        }

        if ( true == _skillData.shakeEffect )
        {
            ImageEffect.instance.ScreenShaken( 12.0f );
        }

        ++_currentEffectCount;


        // The blast size comes from the skill data rather than the caster's size or range.
        float effectiveRangeX = _skillData.effectiveRangeX;
        float effectiveRangeY = _skillData.effectiveRangeY;
        float effectPositionX = effectPosition.x;
        float effectPositionY = effectPosition.y;


        // Every opponent of the caster's force is tested, so one blast can hit several enemies.
        CharacterBehaviorController[] enemy = _invokerController.stageManager.GetOpponentCharacterList( _invokerController.belongForceType );
        for ( int i = 0; i < enemy.Length; i++ )
        {
            float rangeX = Mathf.Abs( effectPositionX - enemy[i].selfTransform.position.x );
            float rangeY = Mathf.Abs( effectPositionY - enemy[i].selfTransform.position.y );


            if ( rangeX > effectiveRangeX + enemy[i].halfSizeX ||
                 rangeY > effectiveRangeY + enemy[i].halfSizeY )
            {
                //회피기등에 의해 판정에 실패했을때 처리하는 영역.
            }
            else if ( true == enemy[i].IsAvailableTarget() )
            {
                enemy[i].OnHit( _sendingData );
            }

            enemy[i] = null;
        }

        enemy = null;
    }


    protected override void EndSkill()
    {
        _currentAnimation = 0;
        _currentEffectCount = 0;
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
        case CherryEventType.End:       PlayAnimation();            break;
        // Only End and Fire matter here; damage comes from the hit effects' own events, not the
        // caster's animation.
        case CherryEventType.Fire:      StartCoroutine( Fire() );   break;
        }
    }

    public void ReceiveEffectEvent( CherryAnimationEvent evt,
                                    EffectChannelController channel,
                                    Transform parent )
    {
        switch ( evt.eventType )
        {
        // The event's position is the impact point that the blast box is centered on.
        case CherryEventType.Collision: CheckCollision( evt.position );    break;
        }
    }
}
