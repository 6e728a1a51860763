/*
 * Runs a multi-pass dash skill. After the windup animation, the invoker charges off one side of
 * the screen, turns, lines up with the target's height and charges back, four times in all. It
 * then walks back onto the screen at mid-field and the skill ends. Animation End events advance
 * the animation index, and the first dash starts when the second animation begins. From then on,
 * move-completion callbacks drive each step through _currentDashCount. A coroutine started with
 * the first dash hits opponents in a box around the invoker every hitInterval. ResetPosition or
 * EndSkill stops that coroutine. Init must run before Invoke, because it sets up the skill data
 * and the InvokerData reused for every hit.
 */
using UnityEngine;
using System.Collections;

public sealed class OrcHeroDashController : BaseSkillController, IAnimationModuleListener, IBehaviorModuleListener
{
	/********************************************************************
		Constant members
	*********************************************************************/
	private const float			OUT_POSITION_OFFSET_X				= 500.0f;
	/// <summary>
	/// Number of screen-crossing dashes. CompleteMove compares it with _currentDashCount to choose
	/// between another dash, the return move and ending the skill.
	/// </summary>
	private const int			DASH_COUNT							= 4;


	/********************************************************************
		Member variables
	*********************************************************************/
	private OrcHeroDashSkillData			_skillData						= null;
	/// <summary>
	/// Dash end points in world X, fixed once per invocation from the camera, so camera movement
	/// during the skill does not shift them.
	/// </summary>
	private float							_outLeftPositionX				= 0.0f;
	private float							_outRightPositionX				= 0.0f;
	/// <summary>
	/// Counts dashes started. It runs from 1 to DASH_COUNT while dashing and is raised to
	/// DASH_COUNT + 1 for the return move, which CompleteMove reads as the signal to end.
	/// </summary>
	private int								_currentDashCount				= 0;
	/// <summary>
	/// Speed given to the move module for dashes; the return move uses the invoker's totalMov
	/// instead.
	/// </summary>
	private int								_movingSpeed					= 1000;

	/********************************************************************
		Mono behaviour events
	*********************************************************************/
	void	OnDestroy()
	{
		ReleaseSelf();
	}

	public override void ReleaseSelf()
	{
		base.ReleaseSelf();

		_skillData = null;
	}

	public override void Init(CharacterBehaviorController invokerController, ActiveSkillSet skillSet)
	{
		BaseInit(invokerController, skillSet);
		InitSkillData();
		InitSendingData();
	}

	private void InitSkillData()
	{
		_skillData = (OrcHeroDashSkillData)_skillSet.skillData;
		_skillData.invokableTarget = SkillInvokableTarget.Enemy;
		_skillData.effectiveRangeType = SkillEffectiveRangeType.Line;
	}

	private void InitSendingData()
	{
		_sendingData = new InvokerData(_invokerController, InvokerDataType.Attacking);
		ConditionEffectData conditionData = null;
		
		// Single entry, index 0, that SetSendingData fills with the HP change before the dash
		// starts hitting.
		conditionData = new ConditionEffectData(ConditionEffectType.Status, StatusType.CurrentHp, 0.0f, 0.0f);
		_sendingData.conditionEffectList.Add(conditionData);
	}

	private void SetSendingData()
	{
		// Damage is total attack scaled by damageMultiple and negated, because it is applied as a
		// change to CurrentHp; e.g. totalAtk 200 with multiple 1.5 gives -300. It is computed once
		// when the collision coroutine starts, so attack changes during the dash are not picked
		// up.
		float damage = (float)(_statusData.totalAtk);
		damage *= _skillData.damageMultiple;
		damage *= -1.0f;
		_sendingData.conditionEffectList[0].effectValue = damage;
        _sendingData.conditionEffectList[0].valueType = ApplicationValueType.Constant;
        _sendingData.damageMotion = true;
	}

    public override void Invoke(Transform target, IBehaviorModuleListener listener)
    {
		_invokerController.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
        _behaviorListener = listener;
		_targetTransform = target;
		_targetController = target.GetComponent<CharacterBehaviorController>();
		_currentAnimation = 0;
		// Buffs, AI and the collider are all switched off for the whole skill; EndSkill turns the
		// collider and AI back on.
		_attackModule.Stop();
		_moveModule.Stop();
		_invokerController.buffModule.RemoveAllBuff();
		_invokerController.DeactivateAI();
        _invokerCollider.enabled = false;

		// Every opponent drops the invoker as its target and attacked locations are reset, so
		// nothing keeps tracking the invoker while it dashes.
		var targetList = _invokerController.stageManager.GetOpponentCharacterList(_invokerController.belongForceType);

		for (int i = 0; i < targetList.Length; i++)
		{
			targetList[i].ReleaseTarget(_invokerController);
			targetList[i] = null;
		}

		targetList = null;
		_invokerController.attackedLocationDisposer.ResetAllLocation();
		// The out positions are the camera's left edge minus 500 and its right edge plus 500; e.g.
		// camera X 0 and screenWidth 1280 give -500 and 1780.
		_outLeftPositionX = CameraUtil.instance.CurrentPositionX() - OUT_POSITION_OFFSET_X;
		_outRightPositionX = CameraUtil.instance.CurrentPositionX() + CameraUtil.instance.screenWidth + OUT_POSITION_OFFSET_X;
		_currentDashCount = 0;

		// Face the target before the first dash; StartDash reads the facing from localScale to
		// choose which out position to run to.
		int dir = (int)(DRFaceDirection.LookRight);
		
		if (_invokerTransform.position.x > _targetTransform.position.x)
		{
			dir = (int)(DRFaceDirection.LookLeft);
		}

        _invokerController.ChangeDirection(dir);
		// Plays animation 0 and leaves the index at 1; the dash waits for this animation's End
		// event.
		PlayAnimation();

        if (_behaviorListener != null)
        {
            _behaviorListener.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
        }
    }

    private void PlayAnimation()
    {
        // Running out of animations does not end this skill; the end comes through CompleteMove.
        if (_currentAnimation < _aniDataArray.Length)
        {
            _animationModule.Play(_aniDataArray[_currentAnimation], this);
            _currentAnimation++;
        }
    }

	private void ShowHitEffect(CharacterBehaviorController targetController)
	{
		// Called once for each target hit, so a tick that hits several opponents flashes and
		// shakes several times.
		if (_skillData.flashEffect)
        {
            ImageEffect.instance.ScreenFlash(FLASH_INTENSITY);
        }

        if (_skillData.shakeEffect)
        {
            ImageEffect.instance.ScreenShaken(12.0f);
        }
    }

	private IEnumerator CheckCollision()
	{
		SetSendingData();

		// Loops until StopAllCoroutines runs in ResetPosition or EndSkill. Each pass re-reads the
		// invoker's position, so the hit box travels with the dash.
		while (true)
		{
			float halfRangeX			= _skillData.effectiveRangeX;
			float halfRangeY			= _skillData.effectiveRangeY;
			float rangeCenterX			= _invokerTransform.position.x;
			float rangeCenterY			= _invokerTransform.position.y;
			CharacterBehaviorController[]	targets			= _invokerController.stageManager.GetOpponentCharacterList(_invokerController.belongForceType);

			for (int i = 0; i < targets.Length; i++)
			{
				float distanceX = Mathf.Abs(rangeCenterX - targets[i].selfTransform.position.x);
                float distanceY = Mathf.Abs(rangeCenterY - targets[i].selfTransform.position.y);

				// A target is hit when the boxes overlap: the X gap is within halfRangeX plus the
				// target's halfSizeX, and likewise for Y; e.g. range 100 and halfSizeX 40 allow an
				// X gap of up to 140.
				if (distanceX > halfRangeX + targets[i].halfSizeX|| distanceY > halfRangeY + targets[i].halfSizeY)
                {
                    continue;
                }

				if (targets[i].IsAvailableTarget())
				{
					ShowHitEffect(targets[i]);
					targets[i].OnHit(_sendingData);
				}

				targets[i] = null;
			}

			targets = null;
			// A target still inside the box is hit again every hitInterval seconds, because
			// nothing records who has already been hit.
			yield return new WaitForSeconds(_skillData.hitInterval);
		}
	}

	private void StartDash()
	{
		// Counted before the move starts, so CompleteMove sees how many dashes have already begun.
		_currentDashCount++;
		Vector3 targetPosition = _invokerTransform.position;

		// A negative direction means facing left. The dash keeps the current Y and changes only X.
		int dir = CommonMethod.CheckDirection(_invokerTransform.localScale.x);

		if (0 > dir)
		{
			targetPosition.x = _outLeftPositionX;
		}
		else
		{
			targetPosition.x = _outRightPositionX;
		}

		// The move module calls CompleteMove on this controller when the dash arrives.
		_moveModule.Move(targetPosition, _movingSpeed, MovingDirectionSetting.Default, false, this);
	}
	
	private void ResetPosition()
	{
		// Stops the hit coroutine, so the walk back deals no damage.
		StopAllCoroutines();
		Vector3 targetPosition = Vector3.zero;
		// After the last dash the invoker still faces the side it ran off. It walks back to just
		// inside that screen edge, inset by its halfSizeX, at the vertical midpoint of the field.
		int dir = CommonMethod.CheckDirection(_invokerTransform.localScale.x);

		if (0 > dir)
		{
			targetPosition.x = CameraUtil.instance.CurrentPositionX() + _invokerController.halfSizeX;
		}
		else
		{
			targetPosition.x = CameraUtil.instance.CurrentPositionX() + CameraUtil.instance.screenWidth - _invokerController.halfSizeX;
		}

		targetPosition.y = (Values.FIELD_HEIGHT_MAX - Values.FIELD_HEIGHT_MIN) / 2 + Values.FIELD_HEIGHT_MIN;
		_moveModule.Stop();
		// This Move overload also reports to CompleteMove, which then finds _currentDashCount
		// above DASH_COUNT and ends the skill.
		_moveModule.Move(targetPosition, _statusData.totalMov, this);
	}

    protected override void EndSkill()
    {
        // Restores the collider and AI that Invoke disabled and stops any running collision
        // coroutine, then reports completion to the invoker and the listener.
        _currentAnimation = 0;
		_invokerCollider.enabled = true;
        _invokerController.ActivateAI();
		StopAllCoroutines();

        _invokerController.CompleteSkill(_invokerController, skillData.skillId);

        if (_behaviorListener != null)
        {
            _behaviorListener.CompleteSkill(_invokerController, _skillData.skillId);
        }
    }

    public void ReceiveAnimationEvent(CherryAnimationEvent evt, CherryAnimationData aniData)
    {
        switch (evt.eventType)
        {
		// Each End event plays the next animation. When that makes the index 2, the second
		// animation has just started and dashing begins with it.
		case CherryEventType.End:
            PlayAnimation();

			if (2 == _currentAnimation)
			{
				StartDash();
				StartCoroutine(CheckCollision());
			}

            break;
        }
    }

    public void CompleteMove(CharacterBehaviorController moverController)
    {
		// With DASH_COUNT 4, the calls after dashes 1 to 3 start the next dash, the call after
		// dash 4 starts the return move and raises the count to 5, and the call after the return
		// ends the skill.
		if (DASH_COUNT > _currentDashCount)
		{
			// Flipping the X scale reverses the facing, which StartDash reads to pick the opposite
			// out position.
			Vector3 reverseScale = _invokerTransform.localScale;
			reverseScale.x *= -1;
			_invokerTransform.localScale = reverseScale;
			Vector3 dashingPosition = _invokerTransform.position;

			// Lines up with the target's current height before the next pass; with no target
			// transform, the height is random within the field limits.
			if (null == _targetTransform)
			{
				dashingPosition.y = Random.Range(Values.FIELD_HEIGHT_MIN, Values.FIELD_HEIGHT_MAX);
			}
			else
			{
				dashingPosition.y = _targetTransform.position.y;
			}

	        _invokerTransform.position = dashingPosition;
			StartDash();
		}
		else if (DASH_COUNT == _currentDashCount)
		{
			_currentDashCount++;
			ResetPosition();
		}
		else
		{
			EndSkill();
		}
    }

    /// <summary>
    /// Of the IBehaviorModuleListener callbacks, only CompleteMove is used; the ones below are
    /// empty.
    /// </summary>
    public void CompleteOneAttack(CharacterBehaviorController invokerController) { }
    public void OnOneAttaking(CharacterBehaviorController invokerController) { }
    public void CompleteSkill(CharacterBehaviorController invokerController, SkillId skillId) { }
    public void CompleteHit(CharacterBehaviorController hittedController) { }
    public void CompleteAppear(CharacterBehaviorController selfController) { }
    public void StartSkill(CharacterBehaviorController invokerController, SkillId skillId, int skillEntryNumber, bool isUnbeatable) { }
    public void CancelBehavior(CharacterBehaviorController invokerController, ConditionType condition) { }
    public void ChangeCondition(ConditionType condition) { }
}
