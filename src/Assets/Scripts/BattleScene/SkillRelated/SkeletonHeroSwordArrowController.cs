/*
 * Runs a sword-volley skill. Invoke records the invoker's position and facing at cast time and
 * fills the damage once. The Effect event shows the volley effect with this controller as its
 * listener. Each Collision event from that effect calls CheckCollision, which hits opponents in a
 * box that moves one step further forward per call from the recorded start. The clip chain
 * advances on each End event, and EndSkill resets the collision counter and reports completion.
 */
using UnityEngine;
using EasyMotion2D;

public sealed class SkeletonHeroSwordArrowController : BaseSkillController, IAnimationModuleListener, IEffectListener
{
	private const int SWORD_COUNT = 4;
	/// <summary>
	/// Horizontal distance between the centres of successive hit boxes.
	/// </summary>
	private const int HIT_AREA_GAP = 195;

	private SkeletonHeroSwordArrowData _skillData;
	/// <summary>
	/// Counts the hit boxes already checked this cast. It sets how far ahead the next box lies, and
	/// Invoke and EndSkill reset it to 0.
	/// </summary>
	private int _currentCollisionCount;
	/// <summary>
	/// Together with _direction, this is fixed at cast time, so later hit boxes do not follow the
	/// invoker if it moves.
	/// </summary>
	private Vector3 _startPosition;
	private int _direction;

	public SkeletonHeroSwordArrowController() : base()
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
		_skillData = (SkeletonHeroSwordArrowData)_skillSet.skillData;
		_skillData.invokableTarget = SkillInvokableTarget.None;
		_skillData.effectiveRangeType = SkillEffectiveRangeType.Around;
	}

	private void InitEffect()
	{
		_effects = new EffectExecuter[1];
		_effects[0] = new EffectExecuter(EffectId.SkeletonHeroSwordArrowRun, 0, 0);
	}

	private void InitSendingData()
	{
		_sendingData = new InvokerData(_invokerController, InvokerDataType.Attacking);
		ConditionEffectData conditionEffectData = null;
		conditionEffectData = new ConditionEffectData(ConditionEffectType.Status, StatusType.CurrentHp, 0, 0);
		_sendingData.conditionEffectList.Add(conditionEffectData);
	}

	private void SetSendingData()
	{
		float damageCount = _statusData.totalAtk;
		damageCount *= _skillData.damageMultiple;
		damageCount *= -1.0f;
		_sendingData.conditionEffectList[0].effectValue = damageCount;
		_sendingData.conditionEffectList[0].valueType = ApplicationValueType.Constant;

		_sendingData.damageMotion = true;
	}

	override public void Invoke(Transform target, IBehaviorModuleListener listener)
	{
		_invokerController.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);

		_behaviorListener = listener;
		_currentAnimation = 0;
		_currentCollisionCount = 0;

		_attackModule.Pause();
		_moveModule.Stop();

		PlayAnimation();
		// The damage is computed once per cast from totalAtk at that moment, and every hit box
		// reuses it.
		SetSendingData();

		// Recorded after the first clip starts. The effect and collision events that read these
		// values come later from animation events.
		_startPosition = _invokerTransform.position;
		_direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);

		if (_behaviorListener != null)
			_behaviorListener.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
	}

	private void PlayAnimation()
	{
		if (_currentAnimation < _aniDataArray.Length)
		{
			// Reapplies the current facing before each clip.
			int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
			_invokerController.ChangeDirection(direction);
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
		_currentCollisionCount = 0;
		_invokerController.CompleteSkill(_invokerController, skillData.skillId);

		if (_behaviorListener != null)
			_behaviorListener.CompleteSkill(_invokerController, _skillData.skillId);
	}

	private void ShowEffect()
	{
		Vector3 position = _invokerTransform.position;
		Vector3 localScale = _invokerTransform.localScale;
		int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);

		// Passing this makes the effect's own events reach ReceiveEffectEvent, which is where hits
		// are checked.
		_effects[0].Show(position, localScale, direction, _invokerRenderer.depth - 1, this);
	}

	private void CheckCollision()
	{
		if (_skillData.flashEffect)
			ImageEffect.instance.ScreenFlash(FLASH_INTENSITY);
		
		if (_skillData.shakeEffect)
			ImageEffect.instance.ScreenShaken(12.0f);

		float width = _skillData.effectiveRangeX;
		float height = _skillData.effectiveRangeY;
		// The box centre starts 160 units ahead and moves 195 further per collision. Facing left
		// from x 0, it lies at -160, then -355, then -550.
		float x = _startPosition.x + (_direction * (HIT_AREA_GAP * _currentCollisionCount)) + (_direction * 160);
		float y = _startPosition.y;

		CharacterBehaviorController[] defenderControllerList = _invokerController.stageManager.GetOpponentCharacterList(_invokerController.belongForceType);

		for (int i = 0; i < defenderControllerList.Length; i++)
		{
			float gapX = Mathf.Abs(x - defenderControllerList[i].selfTransform.position.x);
			float gapY = Mathf.Abs(y - defenderControllerList[i].selfTransform.position.y);
			
			// An opponent is in the box when it lies within 75 plus its halfSizeX horizontally and
			// 50 plus its halfSizeY vertically of the box centre.
			if (gapX > width + defenderControllerList[i].halfSizeX || gapY > height + defenderControllerList[i].halfSizeY)
				continue;
			
			if (defenderControllerList[i].IsAvailableTarget())
				defenderControllerList[i].OnHit(_sendingData);

			defenderControllerList[i] = null;
		}
		defenderControllerList = null;

		// Incremented after the check, so the first collision uses count 0.
		_currentCollisionCount++;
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
		}
	}

	/// <summary>
	/// Only the effect's Collision events are handled here; other effect events are ignored.
	/// </summary>
	public void ReceiveEffectEvent(CherryAnimationEvent evt, EffectChannelController channel, Transform parent)
	{
		switch (evt.eventType)
		{
		case CherryEventType.Collision:
			CheckCollision();
			break;
		}
	}
}
