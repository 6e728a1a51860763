/*
 * Implements a thrown-bomb attack. The invoker turns toward a target, and an animation Fire event
 * launches a bomb projectile toward the target's landing spot. The projectile's explosion effect
 * calls back here with a Collision event, which damages every available opponent inside a box
 * around the explosion. Init builds the shared data in order (skill data, explosion effect,
 * sending data, then fire data), and fire data refers to the effect and the sending data, so
 * moving InitFireData earlier would hand it null references. Damage is recalculated into the
 * shared sending data at each Fire, and EndSkill runs once the animation clip array is used up.
 */
using UnityEngine;
using System;

[Serializable]
public sealed class BombGoblinNormalBombData : BaseActiveSkillData
{
	[SerializeField]
	float _damageMultiple;

	public BombGoblinNormalBombData()		{}
	
	public float damageMultiple {
		get { return _damageMultiple; }
	}
	
	public override void Init()
	{
		_skillId = SkillId.BombGoblinNormalBomb;
		_nameKey = _skillId.GetStringValue();
		
		_skillSpriteIndex = 0;
		// These are the half extents of the explosion's hit box; CheckCollision adds each target's
		// own half size to them.
		_effectiveRangeX = 170;
		_effectiveRangeY = 40;
	}
}

public sealed class BombGoblinNormalBombController : BaseSkillController, IAnimationModuleListener, IEffectListener
{
	BombGoblinNormalBombData _skillData;

	FireData _fireData = new FireData();

	/// <summary>
	/// Offset from the invoker's position that SetStartPosition uses as the bomb's launch point.
	/// </summary>
	readonly static Vector2 _startPositionOffset = new Vector2(30, 0);

	//상속 메서드: Mono
	void OnDestroy()
	{
		ReleaseSelf();
	}

	//상속 메서드: BaseSkillController
	public override void ReleaseSelf ()
	{
		base.ReleaseSelf ();

		if (_fireData != null) {
			_fireData.ReleaseSelf ();
			_fireData = null;
		}

		_skillData = null;
	}

	//상속 메서드: BaseSkillController
	/*** 스킬 초기화 ***/
	public override void Init(CharacterBehaviorController invokerController, ActiveSkillSet skillSet)
	{
		BaseInit (invokerController, skillSet);

		InitSkillData ();
		InitEffect ();
		InitSendingData ();
		InitFireData ();
	}
	
	//로컬 메서드: Init
	void InitSkillData()
	{
		_skillData = (BombGoblinNormalBombData)_skillSet.skillData;
		
		_skillData.invokableTarget = SkillInvokableTarget.Enemy;
		_skillData.effectiveRangeType = SkillEffectiveRangeType.Around;

		_isUnbeatable = false;
	}
	
	//로컬 메서드: Init
	void InitEffect()
	{
		_effects = new EffectExecuter[1];
		_effects[0] = new EffectExecuter (EffectId.BombExplosion, 0, 0);

		// Registering this controller as the listener is what routes the explosion's Collision
		// event to ReceiveEffectEvent.
		_effects [0].listener = this;
	}

	//로컬 메서드: Init
	void InitSendingData()
	{
		_sendingData = new InvokerData (_invokerController, InvokerDataType.Attacking);

		ConditionEffectData conditionEffectData = null;

		conditionEffectData = new ConditionEffectData(ConditionEffectType.Status, StatusType.CurrentHp, 0, 0);
		_sendingData.conditionEffectList.Add(conditionEffectData);
		
		_sendingData.damageMotion = true;
	}

	//로컬 메서드: Init
	void InitFireData()
	{
		_fireData.projectileData = ProjectileDataPool.instance.GetProjectileData (ProjectileType.Bomb);
		_fireData.sendingData = _sendingData;
		_fireData.hitEffect = _effects[0];
		_fireData.isPiercing = false;
		_fireData.isBounding = true;
		_fireData.duplicationHit = false;
	}

	//로컬 메서드: InitSendingData
	void SetSendingData()
	{
		//계산하여 _sendingData에 반영
		float damage = _statusData.totalAtk;
		// Example: totalAtk 100, damageMultiple 1.5 and _addedPowerPercent 20 give 100 × 1.5 × 1.2
		// = 180, which is negated to -180 and sent as a constant CurrentHp change.
		damage *= _skillData.damageMultiple * (1f + (_addedPowerPercent * 0.01f));
		damage *= -1f;
		
		_sendingData.conditionEffectList[0].effectValue = damage;
		_sendingData.conditionEffectList[0].valueType = ApplicationValueType.Constant;
	}

	//상속 메서드: BaseSkillController
	public override void Invoke(Transform target, IBehaviorModuleListener listener)
	{
		_invokerController.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);

		_behaviorListener = listener;
		_currentAnimation = 0;
		_targetTransform = target;
		// target must be non-null; the controller fetched here becomes the bomb's destination in
		// Fire.
		_targetController = target.GetComponent<CharacterBehaviorController> ();
		_targetCollider = target.GetComponent<CharacterController> ();
		_targetRenderer = target.GetComponent<EasyMotion2D.SpriteRenderer> ();
		
		_attackModule.Pause();
		_moveModule.Stop();
		PlayAnimation ();

		if (_behaviorListener != null) {
			_behaviorListener.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
		}
	}

	//로컬 메서드: Invoke
	void PlayAnimation()
	{
		if (_currentAnimation < _aniDataArray.Length) {
			int direction = 0;

			// The invoker faces the target along x; when both share the same x, the current facing
			// taken from the scale sign is kept.
			if(_invokerTransform.position.x < _targetTransform.position.x) {
				direction = 1;
			}
			else if(_invokerTransform.position.x > _targetTransform.position.x) {
				direction = -1;
			}
			else {
				direction = CommonMethod.CheckDirection (_invokerTransform.localScale.x);
			}

			_invokerController.ChangeDirection(direction);

			_animationModule.Play(_aniDataArray[_currentAnimation], this);
			_currentAnimation ++;
		} else {
			EndSkill();
		}
	}

	void Fire ()
	{
		// Refreshing the damage at each throw picks up the current attack stat and power bonus.
		SetSendingData ();

		_fireData.SetStartPosition (_invokerTransform.position, _startPositionOffset);
		_fireData.SetDestination (_targetController, FireDestinationType.Land);
		
		ProjectileManager.instance.Fire (_fireData);
	}

	void CheckCollision (Vector3 position)
	{
		float effectiveRangeX = _skillData.effectiveRangeX;
		float effectiveRangeY = _skillData.effectiveRangeY;
		float thisX = position.x;
		float thisY = position.y;
		
		CharacterBehaviorController[] targets = _invokerController.stageManager.GetOpponentCharacterList(_invokerController.belongForceType);
		
		for (int i = 0; i < targets.Length; i ++) {
			float distanceX = Mathf.Abs (thisX - targets [i].selfTransform.position.x);
			float distanceY = Mathf.Abs (thisY - targets [i].selfTransform.position.y);
			
			// Box test: with range 170 and a target halfSizeX of 20, a target up to 190 units away
			// in x is hit, provided it is also within 40 plus its halfSizeY in y.
			bool isInRange = distanceX <= effectiveRangeX + targets [i].halfSizeX && distanceY <= effectiveRangeY + targets [i].halfSizeY;
			
			// Only targets that pass both the range test and IsAvailableTarget receive the hit, so
			// each qualifying opponent is hit once per Collision event.
			if (isInRange && targets [i].IsAvailableTarget ()) {
				targets [i].OnHit (_sendingData);
			}
			
			targets [i] = null;
		}
		
		targets = null;
	}
	
	//상속 메서드: Skill
	protected override void EndSkill()
	{
		_currentAnimation = 0;

		_invokerController.CompleteSkill (_invokerController, skillData.skillId);

		if (_behaviorListener != null) {
			_behaviorListener.CompleteSkill(_invokerController, skillData.skillId);
		}
	}
	
	//상속 메서드: IAnimationModuleListener
	public void ReceiveAnimationEvent(CherryAnimationEvent evt, CherryAnimationData aniData)
	{
		switch (evt.eventType) {
			case CherryEventType.End:		PlayAnimation();
											break;
			
			case CherryEventType.Fire:		Fire ();
											break;
		}
	}

	//상속 메서드: IEffectListener
	public void ReceiveEffectEvent(CherryAnimationEvent evt, EffectChannelController channel, Transform parent)
	{
		switch (evt.eventType) {
			// The channel's position at the collision serves as the explosion centre for the range
			// test.
			case CherryEventType.Collision:		CheckCollision (channel.selfTransform.position);
												break;
		}
	}
}
