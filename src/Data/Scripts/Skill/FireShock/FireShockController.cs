/*
 * Drives a single-target enemy skill whose arrow carries no damage itself; the real damage comes
 * from an area burst raised by the arrow's hit effect. Fire launches the projectile only while the
 * target is available, with the HP change set to zero. The hit effect reports its Collision event
 * back through ReceiveEffectEvent. CheckCollision then writes full damage into the same shared
 * InvokerData and hits each available opponent inside a box around the effect's parent transform.
 * Clips play one after another on End events, and running out of clips ends the skill.
 */
using UnityEngine;
using EasyMotion2D;

public sealed class FireShockController : BaseSkillController, IAnimationModuleListener, IEffectListener
{
	private FireShockData _skillData;
	private FireData _fireData = new FireData();
	private static Vector2 _startPositionOffset = new Vector2(35, 125);
	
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
	
	public override void Init(CharacterBehaviorController invokerController, ActiveSkillSet skillSet)
	{
		BaseInit(invokerController, skillSet);
		InitSkillData();
		InitEffect();
		InitSendingData();
		InitFireData();
	}
	
	private void InitSkillData()
	{
		_skillData = (FireShockData)_skillSet.skillData;
		_skillData.invokableTarget = SkillInvokableTarget.Enemy;
		_skillData.effectiveRangeType = SkillEffectiveRangeType.Single;
		_isAvailableToChangeTarget = true;
	}
	
	private void InitEffect()
	{
		// Only the hit effect has this controller as its listener, so only its events reach
		// ReceiveEffectEvent. isAttachingParent is set on it as well.
		_effects = new EffectExecuter[2];
		_effects[0] = new EffectExecuter(EffectId.FireShockRun, 0, 0);
		_effects[1] = new EffectExecuter(EffectId.FireShockHit, 0, 0);
		_effects[1].listener = this;
		_effects[1].isAttachingParent = true;
	}
	
	private void InitSendingData()
	{
		_sendingData = new InvokerData(_invokerController, InvokerDataType.Attacking);
		ConditionEffectData effectData = null;
		
		// This is the only condition entry, and both SetSendingData calls overwrite it at index 0.
		effectData = new ConditionEffectData(ConditionEffectType.Status, StatusType.CurrentHp, 0, 0);
		_sendingData.conditionEffectList.Add(effectData);
		
		_sendingData.damageMotion = true;
		
		if (_skillData.flashEffect)
			_sendingData.flashEffect = true;
		if (_skillData.shakeEffect)
			_sendingData.shakeEffect = true;
	}
	
	private void InitFireData()
	{
		_fireData.projectileData = ProjectileDataPool.instance.GetProjectileData(ProjectileType.Arrow);
		_fireData.sendingData = _sendingData;
		_fireData.hitEffect = _effects[1];
		_fireData.isPiercing = false;
		_fireData.isBounding = false;
		_fireData.duplicationHit = false;
	}
	
	/// <summary>
	/// The multiplier is a parameter so that Fire can zero the damage and CheckCollision can set
	/// the full value. For example, atk 200, multiple 2 and 0% bonus give −400, while a multiple of
	/// 0 gives 0.
	/// </summary>
	private void SetSendingData(float damageMultiple)
	{
		float effectValue = _statusData.totalAtk;
		effectValue *= damageMultiple * (1 + _addedPowerPercent * 0.01f);
		effectValue *= -1;
		
		_sendingData.conditionEffectList[0].effectValue = effectValue;
		_sendingData.conditionEffectList[0].valueType = ApplicationValueType.Constant;
	}
	
	public override void Invoke(Transform target, IBehaviorModuleListener listener)
	{
		_invokerController.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
		_behaviorListener = listener;
		_currentAnimation = 0;
		_targetTransform = target;
		_targetController = target.GetComponent<CharacterBehaviorController>();
		_targetCollider = target.GetComponent<CharacterController>();
		_targetRenderer = target.GetComponent<SpriteRenderer>();
		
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
			int direction = 0;
			
			if (_invokerTransform.position.x < _targetTransform.position.x)
				direction = 1;
			else if (_invokerTransform.position.x > _targetTransform.position.x)
				direction = -1;
			else
				direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
			
			_invokerController.ChangeDirection(direction);
			
			_animationModule.Play(_aniDataArray[_currentAnimation], this);
			_currentAnimation++;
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
		int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
		_effects[0].Show(position, scale, direction, _invokerRenderer.depth - 1, null);
	}
	
	private void Fire()
	{
		// When the target is no longer available, neither the projectile nor the later burst
		// happens.
		if (_targetController.IsAvailableTarget())
		{
			// Because _fireData shares _sendingData, the projectile carries this zero; the burst
			// replaces it later.
			SetSendingData(0);
			// Raises the hit effect to the target collider's centre, scaled by the target's y
			// scale; a centre of 50 at scale 2 gives an offset of 100.
			_effects[1].offsetY = _targetCollider.center.y * _targetTransform.localScale.y;
			_fireData.SetStartPosition(_invokerTransform.position, _startPositionOffset);
			_fireData.SetDestination(_targetController, FireDestinationType.Center);
			ProjectileManager.instance.Fire(_fireData);
		}
	}
	
	/// <summary>
	/// parent is the transform passed with the hit effect's event, and the burst box is centred on
	/// its position.
	/// </summary>
	private void CheckCollision(Transform parent)
	{
		if (_skillData.flashEffect)
			ImageEffect.instance.ScreenFlash(FLASH_INTENSITY);
		
		if (_skillData.shakeEffect)
			ImageEffect.instance.ScreenShaken(12.0f);
		
		// Full damage is written only here, after the projectile was already launched with zero.
		SetSendingData(_skillData.damageMultiple);
		
		float rangeX = _skillData.effectiveRangeX;
		float rangeY = _skillData.effectiveRangeY;
		float myPosX = parent.position.x;
		float myPosY = parent.position.y;
		// Opponents of the invoker's force are each tested against a box. With rangeX 120 and a
		// target halfSizeX of 30, a target is in reach when |dx| ≤ 150; y works the same way with
		// rangeY and halfSizeY.
		CharacterBehaviorController[] targetList = _invokerController.stageManager.GetOpponentCharacterList(_invokerController.belongForceType);
		for (int i = 0; i < targetList.Length; i++)
		{
			float distanceX = Mathf.Abs(myPosX - targetList[i].selfTransform.position.x);
			float distanceY = Mathf.Abs(myPosY - targetList[i].selfTransform.position.y);
			
			// A target outside the box on either axis is skipped. One inside is hit only if
			// IsAvailableTarget allows it.
			if (distanceX > rangeX + targetList[i].halfSizeX || distanceY > rangeY + targetList[i].halfSizeY)
			{
			}
			else if (targetList[i].IsAvailableTarget())
				targetList[i].OnHit(_sendingData);
			
			targetList[i] = null;
		}
		targetList = null;
	}
	
	protected override void EndSkill()
	{
		_currentAnimation = 0;
		_invokerController.CompleteSkill(_invokerController, skillData.skillId);
		
		if (_behaviorListener != null)
			_behaviorListener.CompleteSkill(_invokerController, skillData.skillId);
	}
	
	#region animation module listener
	
	public void ReceiveAnimationEvent(CherryAnimationEvent evt, CherryAnimationData aniData)
	{
		switch (evt.eventType)
		{
			case CherryEventType.End :	PlayAnimation();	break;
			case CherryEventType.Effect :	ShowEffect();	break;
			case CherryEventType.Fire :	Fire();	break;
		}
	}
	
	#endregion
	
	#region IEffctListener methods
	
	public void ReceiveEffectEvent(CherryAnimationEvent evt, EffectChannelController channel, Transform parent)
	{
		switch (evt.eventType)
		{
			// Collision is the only effect event acted on; all others are ignored.
			case CherryEventType.Collision :
			CheckCollision(parent);
			break;
		}
	}
	#endregion
}
