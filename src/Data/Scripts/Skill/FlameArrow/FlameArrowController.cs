/*
 * Drives a targetless skill that shoots a volley of piercing arrows ahead of the invoker. A Fire
 * event starts a coroutine that fires fireCount arrows 0.1 seconds apart. Each arrow aims at a
 * point RANGE_X ahead along the facing, with a random vertical offset, and two launch effects are
 * shown rotated toward that point. When the volley is done the coroutine plays the next clip. Once
 * the clips run out, the invoker and listener are told the skill is complete.
 */
using System.Collections;
using UnityEngine;
using EasyMotion2D;

[System.Serializable]
public sealed class FlameArrowController : BaseSkillController, IAnimationModuleListener
{
	/// <summary>
	/// Destinations lie this far ahead along the facing, with a y offset drawn between RANGE_DOWN_Y
	/// and RANGE_UP_Y.
	/// </summary>
	private const float RANGE_X = 1000;
	private const float RANGE_DOWN_Y = -300;
	private const float RANGE_UP_Y = 300;
	
	private FlameArrowData _skillData;
	private FireData _fireData = new FireData();
	private static Vector2 _startPositionOffset = new Vector2(50, 125);
	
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
		_skillData = (FlameArrowData)_skillSet.skillData;
		_skillData.invokableTarget = SkillInvokableTarget.None;
		_skillData.effectiveRangeType = SkillEffectiveRangeType.Around;
	}
	
	private void InitEffect()
	{
		_effects = new EffectExecuter[3];
		// Both launch effects use the same offset as the projectile's start point.
		_effects[0] = new EffectExecuter(EffectId.FlameArrowRun1, _startPositionOffset.x, _startPositionOffset.y);
		_effects[1] = new EffectExecuter(EffectId.FlameArrowRun2, _startPositionOffset.x, _startPositionOffset.y);
		_effects[2] = new EffectExecuter(EffectId.FlameArrowHit, 0, 0);
	}
	
	private void InitSendingData()
	{
		_sendingData = new InvokerData(_invokerController, InvokerDataType.Attacking);
		ConditionEffectData effectData = null;
		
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
		_fireData.hitEffect = _effects[2];
		// Unlike the single-target skills, isPiercing is set true here.
		_fireData.isPiercing = true;
		_fireData.isBounding = false;
		_fireData.duplicationHit = false;
	}
	
	private void SetSendingData()
	{
		float effectValue = _statusData.totalAtk;
		effectValue *= _skillData.damageMultiple * (1 + _addedPowerPercent * 0.01f);
		effectValue *= -1;
		
		_sendingData.conditionEffectList[0].effectValue = effectValue;
		_sendingData.conditionEffectList[0].valueType = ApplicationValueType.Constant;
	}
	
	public override void Invoke(Transform target, IBehaviorModuleListener listener)
	{
		_invokerController.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
		_behaviorListener = listener;
		_currentAnimation = 0;
		// Only the transform is stored; no target components are cached, since nothing below reads
		// them.
		_targetTransform = target;
		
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
			// Facing comes only from the invoker's own x scale, because there is no target to turn
			// toward.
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
	
	private void ShowEffect(Vector3 destination)
	{
		Vector3 position = _invokerTransform.position;
		Vector3 scale = _invokerTransform.localScale;
		int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
		_effects[0].Show(position, scale, direction, _invokerRenderer.depth - 1, null);
		EffectChannelController channel = _effects[1].Show(position, scale, direction, _invokerRenderer.depth - 1, null);
		// Vector3.Angle is unsigned (0 to 180°), so the sign comes from whether the destination
		// lies below the invoker. For example, a point 1000 ahead and 300 above gives about
		// +16.7°, and 300 below gives about −16.7°.
		float angle = (Vector3.Angle(destination - _invokerTransform.position, Vector3.right));
		
		if (destination.y < _invokerTransform.position.y)
			angle *= -1;
		
		// Only the second launch effect's channel is rotated toward the destination.
		channel.selfTransform.localEulerAngles = new Vector3(0, 0, angle);
	}
	
	private IEnumerator Fire()
	{
		// Damage is set once per volley, so every arrow in it carries the same value.
		SetSendingData();
		int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
		Vector3 defaultPosition = _invokerTransform.position;
		// Arrows aim from the invoker's collider centre height, scaled by its y scale.
		defaultPosition.y += _invokerCollider.center.y * _invokerTransform.localScale.y;
		// The int counter is compared with the float fireCount. For example, 5 shoots at about 0,
		// 0.1, 0.2, 0.3 and 0.4 s, and the next clip starts after about 0.5 s.
		for (int fireCount = 0; fireCount < _skillData.fireCount; fireCount++)
		{
			Vector3 destinationLand = defaultPosition;
			destinationLand.x += direction * RANGE_X;
			destinationLand.y += Random.Range(RANGE_DOWN_Y, RANGE_UP_Y);
			ShowEffect(destinationLand);
			_fireData.SetStartPosition(_invokerTransform.position, _startPositionOffset);
			_fireData.SetDestination(destinationLand, FireDestinationType.None);
			ProjectileManager.instance.Fire(_fireData);
			yield return new WaitForSeconds(0.1f);
		}
		// Clip advance is driven here as well, once all arrows are out.
		PlayAnimation();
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
			// There is no Effect case, because ShowEffect runs per arrow inside Fire. The
			// coroutine lets the volley wait between shots.
			case CherryEventType.Fire :	StartCoroutine(Fire());	break;
		}
	}

	#endregion
}
