/*
 * Runs a leap attack against a given target. Invoke stops the invoker's modules and clears its
 * buffs. It disables its AI, collider and HP bar and makes every opponent drop it as a target,
 * then faces the target and plays the first clip. When that clip ends, the MoveToTarget coroutine
 * chases the target until it is close or time runs out. It then waits one second and plays the
 * following clips. A Collision event shows the landing effect and damages every available opponent
 * inside a box around the invoker, with a random chance to stun. EndSkill restores the collider,
 * AI and HP bar before reporting completion.
 */
using UnityEngine;
using System.Collections;
using EasyMotion2D;

public sealed class SkeletonHeroJumpController : BaseSkillController, IAnimationModuleListener
{
	private SkeletonHeroJumpData _skillData;

	public SkeletonHeroJumpController() : base()
	{
	}

	private void OnDestroy()
	{
		ReleaseSelf();
	}

	override public void ReleaseSelf()
	{
		base.ReleaseSelf();
		_skillData = null;
	}

	override public void Init(CharacterBehaviorController invokerController, ActiveSkillSet skillSet)
	{
		BaseInit(invokerController, skillSet);
		
		InitSkillData();
		InitEffect();
		InitSendingData();
	}

	private void InitSkillData()
	{
		_skillData = (SkeletonHeroJumpData)_skillSet.skillData;
		_skillData.invokableTarget = SkillInvokableTarget.Enemy;
		_skillData.effectiveRangeType = SkillEffectiveRangeType.Around;
	}

	private void InitEffect()
	{
		_effects = new EffectExecuter[2];
		_effects[0] = new EffectExecuter(EffectId.SkeletonHeroJumpRun1, 0, 0);
		_effects[1] = new EffectExecuter(EffectId.SkeletonHeroJumpRun2, 0, 0);
	}

	private void InitSendingData()
	{
		// Entry 0 carries the damage and entry 1 the stun. Their order is fixed here and indexed
		// by position in SetSendingData.
		_sendingData = new InvokerData(_invokerController, InvokerDataType.Attacking);
		ConditionEffectData conditionEffectData = null;
		conditionEffectData = new ConditionEffectData(ConditionEffectType.Status, StatusType.CurrentHp, 0, 0);
		_sendingData.conditionEffectList.Add(conditionEffectData);
		conditionEffectData = new ConditionEffectData(ConditionEffectType.Stun, StatusType.None, _skillData.stunTime, 0);
		_sendingData.conditionEffectList.Add(conditionEffectData);
	}

	private void SetSendingData()
	{
		// The damage is negative because it lowers CurrentHp. For example, totalAtk 100 times
		// damageMultiple 1.5 gives an effect value of -150.
		float damageCount = _statusData.totalAtk;
		damageCount *= _skillData.damageMultiple;
		damageCount *= -1.0f;
		_sendingData.conditionEffectList[0].effectValue = damageCount;
		_sendingData.conditionEffectList[0].valueType = ApplicationValueType.Constant;

		// The stun is rolled once per CheckCollision call. Every opponent hit by that landing gets
		// the same result, and a stunned hit plays no damage motion.
		int chance = Random.Range(0, 100);
		if (chance < _skillData.stunChance)
		{
			_sendingData.conditionEffectList[1].isActivated = true;
			_sendingData.damageMotion = false;
		}
		else
		{
			_sendingData.conditionEffectList[1].isActivated = false;
			_sendingData.damageMotion = true;
		}
	}

	override public void Invoke(Transform target, IBehaviorModuleListener listener)
	{
		_invokerController.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);

		_behaviorListener = listener;
		_currentAnimation = 0;
		// target must not be null, since GetComponent is called on it. The chase and range check
		// read both fields later.
		_targetTransform = target;
		_targetController = target.GetComponent<CharacterBehaviorController>();

		_attackModule.Stop();
		_moveModule.Stop();
		// The following steps take the invoker out of play while airborne: buffs removed, AI off,
		// collider off, HP bar hidden, and opponents told to release it as their target.
		_invokerController.buffModule.RemoveAllBuff();
		
		_invokerController.DeactivateAI();
		_invokerCollider.enabled = false;
		_invokerController.HPBarHide();
		CharacterBehaviorController[] opponentControllerList = _invokerController.stageManager.GetOpponentCharacterList(_invokerController.belongForceType);
		for (int i = 0; i < opponentControllerList.Length; i++)
		{
			opponentControllerList[i].ReleaseTarget(_invokerController);
			opponentControllerList[i] = null;
		}
		opponentControllerList = null;

		_invokerController.attackedLocationDisposer.ResetAllLocation();

		// The invoker faces right unless it stands right of the target. Equal x counts as right.
		int direction = 1;
		if (_invokerTransform.position.x > _targetTransform.position.x)
			direction = -1;
		_invokerController.ChangeDirection(direction);

		PlayAnimation();
		if (_behaviorListener != null)
			_behaviorListener.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
	}

	private void PlayAnimation()
	{
		if (_currentAnimation < _aniDataArray.Length)
		{
			_animationModule.Play(_aniDataArray[_currentAnimation], (IAnimationModuleListener)this);
			_currentAnimation++;
		}
		else
		{
			EndSkill();
		}
	}

	protected override void EndSkill()
	{
		_currentAnimation = 0;
		_invokerCollider.enabled = true;

		_invokerController.ActivateAI();
		_invokerController.HPBarShow();
		_invokerController.CompleteSkill(_invokerController, skillData.skillId);
		
		if (_behaviorListener != null)
			_behaviorListener.CompleteSkill(_invokerController, skillData.skillId);
	}

	private void ShowStartEffect()
	{
		Vector3 position = _invokerTransform.position;
		Vector3 localScale = _invokerTransform.localScale;
		int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);

		_effects[0].Show(position, localScale, direction, _invokerRenderer.depth - 1);
	}

	private void ShowEndEffect()
	{
		if (_skillData.flashEffect)
			ImageEffect.instance.ScreenFlash(FLASH_INTENSITY);

		if (_skillData.shakeEffect)
			ImageEffect.instance.ScreenShaken(12.0f);

		Vector3 position = _invokerTransform.position;
		Vector3 localScale = _invokerTransform.localScale;
		int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
		_effects[1].Show(position, localScale, direction, _invokerRenderer.depth - 1);
	}

	/// <summary>
	/// Re-aims at the target's current position every 0.05 seconds, so a moving target is followed.
	/// With continuanceJumpTime 1.0 the loop stops after about 20 steps even if the target is never
	/// reached.
	/// </summary>
	private IEnumerator MoveToTarget()
	{
		Vector3 destination = _targetTransform.position;
		int speed = _skillData.movingSpeed;
		_moveModule.Move(destination, speed, MovingDirectionSetting.Default, false);

		float passedTime = 0.0f;
		float delayTime = 0.05f;

		while (true)
		{
			// The range is checked before each re-aim, so a target already in reach stops the
			// chase at once.
			if (CheckAvailableRange())
				break;

			destination = _targetTransform.position;
			_moveModule.Move(destination, speed, MovingDirectionSetting.Default, false);

			yield return new WaitForSeconds(delayTime);

			passedTime += delayTime;
			if (passedTime >= _skillData.continuanceJumpTime)
				break;
		}

		_moveModule.Stop();
		// A fixed one-second pause after stopping, before the next clip plays. The landing's
		// Collision event is expected to come from that clip.
		yield return new WaitForSeconds(1.0f);

		PlayAnimation();
	}

	/// <summary>
	/// True when the invoker is within 10 units plus the target's half size on both axes. For
	/// example, with halfSizeX 30, a horizontal gap of up to 40 counts as reached.
	/// </summary>
	private bool CheckAvailableRange()
	{
		bool result = false;

		float sizeX = 10.0f;
		float sizeY = 10.0f;
		float myX = _invokerTransform.position.x;
		float myY = _invokerTransform.position.y;
		float gapX = Mathf.Abs(myX - _targetTransform.position.x);
		float gapY = Mathf.Abs(myY - _targetTransform.position.y);
		if (gapX > sizeX + _targetController.halfSizeX || gapY > sizeY + _targetController.halfSizeY)
			return result;

		result = true;

		return result;
	}

	private void CheckCollision()
	{
		SetSendingData();

		// effectiveRangeX and Y act as half-extents around the invoker. An opponent with halfSizeX
		// 20 is hit when its x lies within 220 units, provided it also lies within 60 plus its
		// halfSizeY vertically.
		float width = _skillData.effectiveRangeX;
		float height = _skillData.effectiveRangeY;
		float x = _invokerTransform.position.x;
		float y = _invokerTransform.position.y;

		CharacterBehaviorController[] defenderControllerList = _invokerController.stageManager.GetOpponentCharacterList(_invokerController.belongForceType);
		for (int i = 0; i < defenderControllerList.Length; i++)
		{
			float gapX = Mathf.Abs(x - defenderControllerList[i].selfTransform.position.x);
			float gapY = Mathf.Abs(y - defenderControllerList[i].selfTransform.position.y);

			if (gapX > width + defenderControllerList[i].halfSizeX || gapY > height + defenderControllerList[i].halfSizeY)
				continue;

			// Opponents inside the box are skipped when IsAvailableTarget is false.
			if (defenderControllerList[i].IsAvailableTarget())
				defenderControllerList[i].OnHit(_sendingData);

			defenderControllerList[i] = null;
		}
		defenderControllerList = null;
	}

	public void ReceiveAnimationEvent(CherryAnimationEvent evt, CherryAnimationData aniData)
	{
		switch (evt.eventType)
		{
		case CherryEventType.End:
			// _currentAnimation is 1 only after the first clip has played. Its End starts the
			// chase instead of the next clip, and MoveToTarget resumes the clip chain itself.
			if (_currentAnimation == 1)
				StartCoroutine(MoveToTarget());
			else
				PlayAnimation();
			break;

		case CherryEventType.Effect:
			ShowStartEffect();
			break;

		case CherryEventType.Collision:
			ShowEndEffect();
			CheckCollision();
			break;
		}
	}
}
