/*
 * Drives a single-target enemy skill. It plays the skill's clips in order, and on a Fire event it
 * launches one non-piercing arrow that carries an HP loss and a stun. Init must run before Invoke;
 * it builds the effects, then the shared InvokerData, then the FireData that references both.
 * Invoke caches the target, pauses attacking, stops movement and starts the first clip. Each End
 * event or CompleteMove plays the next clip, and when the clips run out the invoker and listener
 * are told the skill is complete.
 */
using UnityEngine;
using EasyMotion2D;

public sealed class ConcentratedMindController : BaseSkillController, IAnimationModuleListener
{
	private ConcentratedMindData _skillData;
	private FireData _fireData = new FireData();
	/// <summary>
	/// This is static, so every instance shares it. It is handed to SetStartPosition together with
	/// the invoker position to place the projectile's launch point.
	/// </summary>
	private static Vector2 _startPositionOffset = new Vector2(35, 125);
	
	private void OnDestroy()
	{
		ReleaseSelf();
	}
	
	/// <summary>
	/// _fireData is nulled after release, so a second call, such as OnDestroy after an explicit
	/// release, skips it rather than releasing it again.
	/// </summary>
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
	
	/// <summary>
	/// The order matters: InitSendingData reads _skillData.stunTime, and InitFireData needs both
	/// _effects[1] and _sendingData to exist.
	/// </summary>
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
		_skillData = (ConcentratedMindData)_skillSet.skillData;
		_skillData.invokableTarget = SkillInvokableTarget.Enemy;
		_skillData.effectiveRangeType = SkillEffectiveRangeType.Single;
		_isAvailableToChangeTarget = true;
	}
	
	private void InitEffect()
	{
		_effects = new EffectExecuter[2];
		_effects[0] = new EffectExecuter(EffectId.ConcentratedMindRun, 0, 0);
		_effects[1] = new EffectExecuter(EffectId.ConcentratedMindHit, 0, 0);
	}
	
	private void InitSendingData()
	{
		_sendingData = new InvokerData(_invokerController, InvokerDataType.Attacking);
		ConditionEffectData effectData = null;
		// Entry 0 is the HP change, and SetSendingData writes its value by index, so this entry
		// has to stay first in the list.
		effectData = new ConditionEffectData(ConditionEffectType.Status, StatusType.CurrentHp, 0, 0);
		_sendingData.conditionEffectList.Add(effectData);
		
		// The stun lasts _skillData.stunTime, passed as the third constructor argument.
		effectData = new ConditionEffectData(ConditionEffectType.Stun, StatusType.None, _skillData.stunTime, 0);
		_sendingData.conditionEffectList.Add(effectData);
		
		if (_skillData.flashEffect)
			_sendingData.flashEffect = true;
		if (_skillData.shakeEffect)
			_sendingData.shakeEffect = true;
	}
	
	private void InitFireData()
	{
		// FireData holds a reference to _sendingData, so the damage written later by
		// SetSendingData travels with each shot. The hit effect is the second executer.
		_fireData.projectileData = ProjectileDataPool.instance.GetProjectileData(ProjectileType.Arrow);
		_fireData.sendingData = _sendingData;
		_fireData.hitEffect = _effects[1];
		_fireData.isPiercing = false;
		_fireData.isBounding = false;
		_fireData.duplicationHit = false;
	}
	
	private void SetSendingData()
	{
		// Damage is totalAtk × damageMultiple × (1 + bonus/100), then negated. For example, atk
		// 100, multiple 1.5 and a 20% bonus give 100 × 1.5 × 1.2 = 180, stored as −180.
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
			
			// Faces right when the target is further along x and left when it is behind. When both
			// x values are equal, the direction comes from CommonMethod.CheckDirection on the
			// invoker's x scale.
			if (_invokerTransform.position.x < _targetTransform.position.x)
				direction = 1;
			else if (_invokerTransform.position.x > _targetTransform.position.x)
				direction = -1;
			else
				direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
			
			_invokerController.ChangeDirection(direction);
			
			// Passing this as the listener routes the clip's End, Effect and Fire events to
			// ReceiveAnimationEvent. The index is bumped afterwards, so the next End plays the
			// following clip.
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
		// Shows the run effect at the invoker, one depth below the invoker's renderer, with no
		// listener.
		_effects[0].Show(position, scale, direction, _invokerRenderer.depth - 1, null);
	}
	
	private void Fire()
	{
		// Damage is refreshed just before launch, so the shot uses current attack and power bonus.
		// The projectile aims at the target controller's centre.
		SetSendingData();
		_fireData.SetStartPosition(_invokerTransform.position, _startPositionOffset);
		_fireData.SetDestination(_targetController, FireDestinationType.Center);
		ProjectileManager.instance.Fire(_fireData);
	}
	
	protected override void EndSkill()
	{
		// Resetting the index lets a later Invoke start again from the first clip.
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
	
	#region IBehaviorModuleListener methods
	
	/// <summary>
	/// Advances to the next clip just as an animation End event does. The handlers below ignore
	/// their calls.
	/// </summary>
	public void CompleteMove(CharacterBehaviorController moverController)
	{
		PlayAnimation();
	}
	
	public void OnOneAttaking(CharacterBehaviorController invokerController)
	{
	}
	
	public void CompleteOneAttack(CharacterBehaviorController invokerController)
	{
	}
	
	public void CompleteHit(CharacterBehaviorController hittedController)
	{
	}
	
	public void CompleteAppear(CharacterBehaviorController selfController)
	{
	}
	
	public void CompleteSkill(CharacterBehaviorController invokerController, SkillId skillId)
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
