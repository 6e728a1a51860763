/*
 * Runs a spinning sword attack. Invoke pauses attacking, stops moving and plays the clip chain,
 * which advances on each End event and completes after the last clip. The Effect event shows the
 * spin effect at the invoker. Each Collision event recomputes the damage and checks a box placed
 * ahead of the invoker in its facing direction. Every available opponent inside the box gets a
 * random hit effect and the damage.
 */
using UnityEngine;
using EasyMotion2D;

public sealed class SkeletonHeroSwordSpinController : BaseSkillController, IAnimationModuleListener
{
	private SkeletonHeroSwordSpinData _skillData;

	public SkeletonHeroSwordSpinController() : base()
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
		_skillData = (SkeletonHeroSwordSpinData)_skillSet.skillData;
		_skillData.invokableTarget = SkillInvokableTarget.Enemy;
		_skillData.effectiveRangeType = SkillEffectiveRangeType.Around;

		_isAvailableToChangeTarget = true;
	}

	private void InitEffect()
	{
		_effects = new EffectExecuter[1];
		_effects[0] = new EffectExecuter(EffectId.SkeletonHeroSwordSpinRun, 0, 0);
	}

	private void InitSendingData()
	{
		_sendingData = new InvokerData(_invokerController, InvokerDataType.Attacking);
		ConditionEffectData conditionEffectData = null;
		conditionEffectData = new ConditionEffectData(ConditionEffectType.Status, StatusType.CurrentHp, 0, 0);
		_sendingData.conditionEffectList.Add(conditionEffectData);

		// Set once here because SetSendingData never changes it, so every hit plays the damage
		// motion.
		_sendingData.damageMotion = true;
	}
	
	private void SetSendingData()
	{
		// The damage is recomputed on each Collision event, so a change in totalAtk between events
		// is picked up. For example, totalAtk 80 times damageMultiple 2 gives -160.
		float damageCount = _statusData.totalAtk;
		damageCount *= _skillData.damageMultiple;
		damageCount *= -1.0f;
		_sendingData.conditionEffectList[0].effectValue = damageCount;
		_sendingData.conditionEffectList[0].valueType = ApplicationValueType.Constant;
	}

	override public void Invoke(Transform target, IBehaviorModuleListener listener)
	{
		_invokerController.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);

		_behaviorListener = listener;
		_currentAnimation = 0;

		_attackModule.Pause();
		_moveModule.Stop();

		PlayAnimation();
		if (_behaviorListener != null)
			_behaviorListener.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
	}

	private void PlayAnimation()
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

	protected override void EndSkill()
	{
		_currentAnimation = 0;
		_invokerController.CompleteSkill(_invokerController, skillData.skillId);

		if (_behaviorListener != null)
			_behaviorListener.CompleteSkill(_invokerController, skillData.skillId);
	}

	public void ShowEffect()
	{
		Vector3 position = _invokerTransform.position;
		Vector3 localScale = _invokerTransform.localScale;
		int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
		
		_effects[0].Show(position, localScale, direction, _invokerRenderer.depth - 1);
	}

	/// <summary>
	/// Flash and shake run once per opponent hit, so one collision that hits three opponents
	/// triggers them three times.
	/// </summary>
	private void ShowHitEffect(CharacterBehaviorController targetController)
	{
		if (_skillData.flashEffect)
			ImageEffect.instance.ScreenFlash(FLASH_INTENSITY);

		if (_skillData.shakeEffect)
			ImageEffect.instance.ScreenShaken(12.0f);

		Transform targetTransform = targetController.selfTransform;
		CharacterController targetCollider = targetController.selfCollider;
		EasyMotion2D.SpriteRenderer targetRenderer = targetController.selfRenderer;
		// Picks one of the attack module's hit effects at random. Random.Range with int arguments
		// never returns the upper bound, so the index stays inside the array.
		int hitEffectIndex = Random.Range(0, _attackModule.hitEffects.Length);
		int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);

		Vector3 hitEffectPosition = targetTransform.position;
		// Raises the effect from the target's pivot to its collider centre, scaled by the target's
		// vertical scale.
		hitEffectPosition.y += targetCollider.center.y * targetTransform.localScale.y;
		Vector3 hitEffectLocalScale = targetTransform.localScale;
		// Drawn one depth step behind the target's sprite.
		_attackModule.hitEffects[hitEffectIndex].Show(hitEffectPosition, hitEffectLocalScale, direction, targetRenderer.depth - 1);
	}

	private void CheckCollision()
	{
		SetSendingData();

		int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
		float width = _skillData.effectiveRangeX;
		float height = _skillData.effectiveRangeY;
		// The box centre lies width + 100 units ahead. With width 200, an invoker at x 0 facing
		// right centres the box at 300, and an opponent with halfSizeX 20 is hit anywhere from x
		// 80 to 520.
		float x = _invokerTransform.position.x + (direction * (width + 100.0f));
		float y = _invokerTransform.position.y;

		CharacterBehaviorController[] defenderControllerList = _invokerController.stageManager.GetOpponentCharacterList(_invokerController.belongForceType);

		for (int i = 0; i < defenderControllerList.Length; i++)
		{
			float gapX = Mathf.Abs(x - defenderControllerList[i].selfTransform.position.x);
			float gapY = Mathf.Abs(y - defenderControllerList[i].selfTransform.position.y);
			
			// The vertical half-extent is 50 plus the opponent's halfSizeY, measured from the
			// invoker's own y.
			if (gapX > width + defenderControllerList[i].halfSizeX || gapY > height + defenderControllerList[i].halfSizeY)
				continue;
			
			if (defenderControllerList[i].IsAvailableTarget())
			{
				// The hit effect is shown before OnHit, using the target's transform as it stands
				// at that moment.
				ShowHitEffect(defenderControllerList[i]);
				defenderControllerList[i].OnHit(_sendingData);
			}

			defenderControllerList[i] = null;
		}
		defenderControllerList = null;
	}

	public void ReceiveAnimationEvent(CherryAnimationEvent evt, CherryAnimationData aniData)
	{
		switch (evt.eventType)
		{
		case CherryEventType.End:
			PlayAnimation();
			break;

		case CherryEventType.Effect:
			ShowEffect();
			break;

		case CherryEventType.Collision:
			CheckCollision();
			break;
		}
	}
}
