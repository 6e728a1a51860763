/*
 * Runs the stone golem's spinning charge. Invoke stops attacking and moving, strips buffs, turns
 * off the AI and the golem's collider, makes every opponent drop the golem as a target and resets
 * attacked locations. When the first clip ends, the golem shows the spin effect, runs toward a
 * point past the camera edge it faces, and starts a coroutine that hits overlapping opponents on
 * an interval while the second clip plays. Arrival stops that loop, sends the golem back inside
 * the same edge and plays the next clip. A later End event ends the skill, restoring the collider
 * and the AI.
 */
using UnityEngine;
using System.Collections;

public sealed class StoneGolemSpinController : BaseSkillController, IAnimationModuleListener, IBehaviorModuleListener
{
    #region Const
    const int INIT_POSITION_OFFSET_X = 200;
    /// <summary>
    /// How far past the camera's left or right edge the run target lies.
    /// </summary>
    const float OUT_POSITION_OFFSET_X = 300.0f;
    #endregion

    #region Field
    StoneGolemSpinData _skillData;

    /// <summary>
    /// True only during the outbound run. CompleteMove uses it to react to the first arrival and
    /// ignore the return trip, which also reports to this listener.
    /// </summary>
    bool _isMoving;

    /// <summary>
    /// Speed passed to the move module for both the outbound run and the return.
    /// </summary>
    int _movingSpeed = 700;
    /// <summary>
    /// Facing sign captured when the run starts, where a negative value means left and anything
    /// else means right. ResetPosition uses it to pick the side to return to.
    /// </summary>
    int _direction = 1;

    /// <summary>
    /// Computed from the camera at invoke time, so they do not follow later camera moves.
    /// </summary>
    float _outLeftPositionX;
    float _outRightPositionX;
    #endregion

    #region Constructor
    public StoneGolemSpinController()
    {

    }
    #endregion

    #region Destructor
    private void OnDestroy()
    {
        ReleaseSelf();
    }

    public override void ReleaseSelf()
    {
        base.ReleaseSelf();

        _skillData = null;
    }
    #endregion

    #region Init Method
    public override void Init(CharacterBehaviorController invokerController, ActiveSkillSet skillSet)
    {
        this.BaseInit(invokerController, skillSet);
        this.InitSkillData();
        this.InitEffect();
        this.InitSendingData();
    }

    private void InitSkillData()
    {
        _skillData = (StoneGolemSpinData)_skillSet.skillData;

        _skillData.invokableTarget = SkillInvokableTarget.None;
        _skillData.effectiveRangeType = SkillEffectiveRangeType.Around;
    }

    private void InitEffect()
    {
        _effects = new EffectExecuter[1];
        _effects[0] = new EffectExecuter(EffectId.StoneGolemSpinRun);
    }

    private void InitSendingData()
    {
        _sendingData = new InvokerData(_invokerController, InvokerDataType.Attacking);
        ConditionEffectData conditionData = null;

        conditionData = new ConditionEffectData(ConditionEffectType.Status, StatusType.CurrentHp);
        _sendingData.conditionEffectList.Add(conditionData);
    }
    #endregion

    #region Skill Method
    private void SetSendingData()
    {
        // Damage is the total attack times the multiple, negated. For example, totalAtk 80 with
        // damageMultiple 0.5 sends -40 on every hit.
        float damage = (_statusData.totalAtk);
        damage = damage * _skillData.damageMultiple;
        damage = -damage;

        _sendingData.conditionEffectList[0].effectValue = damage;
        _sendingData.conditionEffectList[0].valueType = ApplicationValueType.Constant;

        _sendingData.damageMotion = true;
    }

    public override void Invoke(Transform target, IBehaviorModuleListener listener)
    {
        _invokerController.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);

        //Skill Behavior Start
        _behaviorListener = listener;

        _isMoving = false;
        _currentAnimation = 0;

        // Camera x plus screen width gives the right edge, and each target lies 300 beyond its
        // edge. For example, camera x 1000 and width 1280 give a left target of 700 and a right
        // target of 2580.
        _outLeftPositionX = CameraUtil.instance.CurrentPositionX() - OUT_POSITION_OFFSET_X;
        _outRightPositionX = CameraUtil.instance.CurrentPositionX() + CameraUtil.instance.screenWidth + OUT_POSITION_OFFSET_X;

        //Ready Invoking
        _attackModule.Stop();
        _moveModule.Stop();

        // Buffs and AI are removed for the whole spin; EndSkill brings the AI back.
        _invokerController.buffModule.RemoveAllBuff();
        _invokerController.DeactivateAI();

        // EndSkill turns the collider back on.
        _invokerCollider.enabled = false;

        // Every opponent releases the golem as its target before the spin starts.
        CharacterBehaviorController[] targets = _invokerController.stageManager.GetOpponentCharacterList(_invokerController.belongForceType);
        for (int i = 0; i < targets.Length; i++)
        {
            targets[i].ReleaseTarget(_invokerController);
            targets[i] = null;
        }
        targets = null;

        _invokerController.attackedLocationDisposer.ResetAllLocation();

        this.PlayAnimation();

        //Call Listener
        if (_behaviorListener != null)
        {
            _behaviorListener.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
        }
    }

    private void PlayAnimation()
    {
        // Running out of clips does not end the skill here; ReceiveAnimationEvent decides when the
        // skill ends.
        if (_currentAnimation < _aniDataArray.Length)
        {
            _animationModule.Play(_aniDataArray[_currentAnimation], this);

            _currentAnimation++;
        }
    }

    private void ShowEffect()
    {
        _effects[0].Show(Vector3.zero,_invokerTransform);
    }

    private void ShowHitEffect(CharacterBehaviorController targetController)
    {
        //Flash Effect
        if(_skillData.flashEffect)
        {
            ImageEffect.instance.ScreenFlash(FLASH_INTENSITY);
        }

        //Shake Effect
        if(_skillData.shakeEffect)
        {
            ImageEffect.instance.ScreenShaken(12f);
        }
    }

    /// <summary>
    /// Damage is fixed when the loop starts. After that, every hitInterval seconds, each opponent
    /// overlapping a box of effectiveRangeX by effectiveRangeY around the golem's current position
    /// is hit. For example, with range 200 and a target halfSizeX of 40, the target is hit while
    /// its centre is within 240 horizontally. The loop ends only when StopAllCoroutines runs in
    /// ResetPosition or EndSkill.
    /// </summary>
    private IEnumerator CheckCollision()
    {
        this.SetSendingData();

        while (true)
        {
            float halfRangeX = _skillData.effectiveRangeX;
            float halfRangeY = _skillData.effectiveRangeY;

            float rangeCenterX = _invokerTransform.position.x;
            float rangeCenterY = _invokerTransform.position.y;

            CharacterBehaviorController[] targets = _invokerController.stageManager.GetOpponentCharacterList(_invokerController.belongForceType);

            for (int i = 0; i < targets.Length; i++)
            {
                float distanceX = Mathf.Abs(rangeCenterX - targets[i].selfTransform.position.x);
                float distanceY = Mathf.Abs(rangeCenterY - targets[i].selfTransform.position.y);

                if (distanceX > halfRangeX + targets[i].halfSizeX || distanceY > halfRangeY + targets[i].halfSizeY)
                {
                    //범위보다 멀리 있으면 다음 대상을 검토
                }
                else if (targets[i].IsAvailableTarget())  // 공격 성공!
                {
                    this.ShowHitEffect(targets[i]);
                    targets[i].OnHit(_sendingData);
                }

                targets[i] = null;
            }

            targets = null;

            // A target that stays in range is hit again on every tick, and each hit also plays the
            // flash and shake.
            yield return new WaitForSeconds(_skillData.hitInterval);
        }
    }

    private void StartMoving()
    {
        _isMoving = true;

        // Movement permission is granted for the run; EndSkill sets it back to false.
        _invokerController.characterData.movable = true;

        Vector3 destination = _invokerTransform.position;

        // The run follows the current facing: a negative sign goes to the left target, and
        // anything else goes to the right.
        _direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
        if (0 > _direction)
        {
            destination.x = _outLeftPositionX;
        }
        else
        {
            destination.x = _outRightPositionX;
        }

        // This controller is passed as the listener, so CompleteMove fires when the destination is
        // reached.
        _moveModule.Move(destination, _movingSpeed, MovingDirectionSetting.Default, false, this);
    }

    private void ResetPosition()
    {
        // Stops the damage loop so that nothing is hit on the way back.
        StopAllCoroutines();

        // Built from zero, so only x and y are set and z stays 0.
        Vector3 destination = Vector3.zero;

        if (0 > _direction)
        {
            // Returns to 200 inside the edge the golem ran off. For example, after running right
            // with camera x 1000 and width 1280, it heads to 2080.
            destination.x = CameraUtil.instance.CurrentPositionX()+200.0f;
        }
        else
        {
            destination.x = CameraUtil.instance.CurrentPositionX() + CameraUtil.instance.screenWidth- 200.0f;
        }

        destination.y = _invokerTransform.position.y;

        _moveModule.Move(destination, _movingSpeed, MovingDirectionSetting.Default, false, this);
    }

    protected override void EndSkill()
    {
        // Restores what Invoke turned off. It also stops the damage loop in case it is still
        // running, as happens when the second clip ends before the run completes.
        _invokerController.characterData.movable = false;
        _currentAnimation = 0;
        _isMoving = false;

        _invokerCollider.enabled = true;
        _invokerController.ActivateAI();
       
        StopAllCoroutines();

        _invokerController.CompleteSkill(_invokerController, skillData.skillId);

        //Call Listener
        if (_behaviorListener != null)
        {
            _behaviorListener.CompleteSkill(_invokerController, _skillData.skillId);
        }
    }
    #endregion


    #region Interface Method - IAnimationModuleListener
    public void ReceiveAnimationEvent(CherryAnimationEvent evt, CherryAnimationData aniData)
    {
        switch (evt.eventType)
        {
            case CherryEventType.End:
                // _currentAnimation counts the clips already started. A value of 1 means the first
                // clip just finished, so the run begins and the second clip plays; a value of 2 or
                // more ends the skill.
                if (_currentAnimation < 2)
                {
                    if (_currentAnimation == 1)
                    {
                        this.ShowEffect();
                        this.StartMoving();
                        StartCoroutine(this.CheckCollision());
                    }
                    this.PlayAnimation();
                }
                else
                {
                    this.EndSkill();
                }
                break;

            default:
                break;
        }
    }
    #endregion

    #region Interface Method - IBehaviorModuleListener
    /// <summary>
    /// The return trip's completion does nothing here, because the flag is cleared before
    /// ResetPosition issues that move.
    /// </summary>
    public void CompleteMove(CharacterBehaviorController moverController)
    {
        if (_isMoving)
        {
            _isMoving = false;
            this.ResetPosition();
            // Starts the next clip. When it ends, the End handler sees a count of 2 or more and
            // ends the skill.
            this.PlayAnimation();
        }
    }

    /// <summary>
    /// The remaining listener callbacks are required by the interface and have empty bodies here.
    /// </summary>
    public void CompleteOneAttack(CharacterBehaviorController invokerController)
    {

    }

    public void OnOneAttaking(CharacterBehaviorController invokerController)
    {
    }

    public void CompleteSkill(CharacterBehaviorController invokerController, SkillId skillId)
    {
    }

    public void CompleteHit(CharacterBehaviorController hittedController)
    {
    }

    public void CompleteAppear(CharacterBehaviorController selfController)
    {
    }

    public void StartSkill(CharacterBehaviorController invokerController, SkillId skillId, int skillEntryNumber, bool isUnbeatable)
    {
    }

    public void CancelBehavior(CharacterBehaviorController invokerController, ConditionType condition)
    {
    }

    public void ChangeCondition(ConditionType condition)
    {
    }
    #endregion
}
