/*
 * Runs a single-target strike. Invoke stores the chosen target's transform and its behavior,
 * collider and renderer components, pauses attacking, stops movement and plays the clips of
 * _aniDataArray, turning the invoker toward the target before each one. On each Collision event
 * from the animation module, the damage is rolled first. The code then tests whether the target
 * lies inside a box in front of the invoker and still passes IsAvailableTarget. Only then do the
 * hit effect, the optional screen flash or shake, and OnHit follow. Non-boss targets can be killed
 * outright by a chance roll, and in that case the stun is withheld.
 */
using EasyMotion2D;

public sealed class GodOfDeathController : BaseSkillController, IAnimationModuleListener
{
	GodOfDeathData _skillData;
	/// <summary>
	/// Same object as entry 1 of the sending list. It is kept here so SetSendingData can switch the
	/// stun on or off per hit, and it is released along with the controller.
	/// </summary>
	ConditionEffectData _stunEffectData;

////////////////////////////////////////////////////////////////////////////////

	public GodOfDeathController() : base() {}

	void OnDestroy()
	{ ReleaseSelf(); }
	
	public override void ReleaseSelf()
	{
		base.ReleaseSelf();
		
		if( _stunEffectData != null ) { _stunEffectData.ReleaseSelf(); }
		_stunEffectData = null;
		
		_skillData = null;
	}

////////////////////////////////////////////////////////////////////////////////
// set-up

	public override void Init(CharacterBehaviorController invokerController, ActiveSkillSet skillSet)
	{
		BaseInit(invokerController, skillSet);

		InitSkillData();
		InitEffect();
		InitSendingData();
	}

	void InitSkillData()
	{
		_skillData = (GodOfDeathData) _skillSet.skillData;
		_skillData.invokableTarget = SkillInvokableTarget.Enemy;
		_skillData.effectiveRangeType = SkillEffectiveRangeType.Single;

		_isAvailableToChangeTarget = true;
	}

	void InitEffect()
	{
		_effects = new EffectExecuter[2];
		_effects[0] = new EffectExecuter(EffectId.GodOfDeathRun , 0f, 0f);
		_effects[1] = new EffectExecuter(EffectId.GodOfDeathHit, 0f, 0f);
	}

	void InitSendingData()
	{
		_sendingData = new InvokerData(_invokerController, InvokerDataType.Attacking);

		ConditionEffectData effectConditionData = null;
		effectConditionData = new ConditionEffectData(ConditionEffectType.Status, StatusType.CurrentHp, 0f, 0f);
		_sendingData.conditionEffectList.Add(effectConditionData);

		// Starts inactive; SetSendingData decides on each collision whether the stun applies.
		_stunEffectData = new ConditionEffectData(ConditionEffectType.Stun, StatusType.None, _skillData.stunTime, 0f);
		_sendingData.conditionEffectList.Add(_stunEffectData);
		_stunEffectData.isActivated = false;
	}

	void SetSendingData()
	{
		// invokerData 갱신
		float effectVal = 0f;
		// Bosses always take normal damage plus the stun and never get the death roll.
		if( _targetController.characterData.isBoss == true ) {
			effectVal = _statusData.totalAtk;
			effectVal *= _skillData.damageMultiple * (1f + _addedPowerPercent * 0.01f);
			effectVal *= -1;

			_stunEffectData.isActivated = true;
		} else {
			// Random.Range(0, 100) yields 0 to 99, so deathChance works as a percent: with 15,
			// rolls 0 to 14 kill, a 15 in 100 chance.
			int randVal = UnityEngine.Random.Range(0, 100);
			if( randVal < _skillData.deathChance ) {
				// A successful roll deals damage equal to the target's full max HP and sends no
				// stun.
				effectVal = _targetController.statusData.totalMaxHp;
				effectVal *= -1;
				_stunEffectData.isActivated = false;
			} else {
				// Otherwise damage is attack times the multiple raised by _addedPowerPercent, as
				// for bosses, and the stun is sent.
				effectVal = _statusData.totalAtk;
				effectVal *= _skillData.damageMultiple * (1f + _addedPowerPercent * 0.01f);
				effectVal *= -1;
				_stunEffectData.isActivated = true;
			}
		}

		_sendingData.conditionEffectList[0].effectValue = effectVal;
		_sendingData.conditionEffectList[0].valueType = ApplicationValueType.Constant;
	}

////////////////////////////////////////////////////////////////////////////////
// cycle process	
	public override void Invoke(UnityEngine.Transform target, IBehaviorModuleListener listener)
	{
		// 헌터 전용 스킬 사용 등록
		_invokerController.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);

		_behaviorListener = listener;
		_currentAnimation = 0;

		_targetTransform = target;
		// The target's components are fetched once per cast and used by later callbacks; a null
		// target throws here.
		_targetController = target.GetComponent<CharacterBehaviorController>();
		_targetCollider = target.GetComponent<UnityEngine.CharacterController>();
		_targetRenderer = target.GetComponent<EasyMotion2D.SpriteRenderer>();

		_attackModule.Pause();
		_moveModule.Stop();

		PlayAnimation();

		if( _behaviorListener != null ) { _behaviorListener.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable); }
	}

	void PlayAnimation()
	{
		if( _currentAnimation < _aniDataArray.Length ) {
			int checkedDirection = 0;
			// Faces the invoker toward the target by comparing x positions. When the positions are
			// equal, the current facing from the x scale is kept.
			if( _invokerTransform.position.x < _targetTransform.position.x ) {
				checkedDirection = 1;
			} else if( _invokerTransform.position.x > _targetTransform.position.x ) {
				checkedDirection = -1;
			} else {
				checkedDirection = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
			}
			_invokerController.ChangeDirection(checkedDirection);
			_animationModule.Play(_aniDataArray[_currentAnimation], this);
			_currentAnimation++;
		} else {
			EndSkill();
		}
	}

////////////////////////////////////////////////////////////////////////////////
// effect process

	void ShowEffect()
	{
		UnityEngine.Vector3 pos = _invokerTransform.position;
		UnityEngine.Vector3 scale = _invokerTransform.localScale;
		int checkedDirection = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
		_effects[0].Show(pos, scale, checkedDirection, _invokerRenderer.depth - 1, null);
	}

	void ShowHitEffect()
	{
		int checkedDirection = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
		UnityEngine.Vector3 targetPos = _targetTransform.position;
		targetPos.y += _targetCollider.center.y * _targetTransform.localScale.y;
		// Uses the skill's own hit effect rather than the attack module's, raised to the target's
		// collider center.
		_effects[1].Show(targetPos, checkedDirection, _targetRenderer.depth - 1, null);

		// Screen flash and shake happen here, so they show only when the strike actually lands.
		if( _skillData.flashEffect == true ) {
			ImageEffect.instance.ScreenFlash(FLASH_INTENSITY);
		}

		if( _skillData.shakeEffect == true ) {
			ImageEffect.instance.ScreenShaken(12f);
		}
	}

////////////////////////////////////////////////////////////////////////////////	
// collision process

	// 콜리전 처리 : 스킬, 무기 성격에 따라 다르다.
	void CheckCollision()
	{
		// 공격력 갱신
		SetSendingData();
		
		// SetSendingData has already rolled by this point, so the death roll happens on every
		// collision event, hit or miss.
		int checkedDirection = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
		// Reach is the invoker's half width plus its total range, and the box center sits half
		// that reach ahead. With halfSizeX 30 and range 170 the reach is 200, so the center is 100
		// ahead. The box extends 100 plus the target's halfSizeX on either side of that center.
		// Vertically it allows the two half heights combined.
		float attackRange = _invokerController.halfSizeX + _statusData.totalRange;	// effective range (without shift value)
		float effectiveRangeXHalf = attackRange * 0.5f;
		float effectiveRangeYHalf = _invokerController.halfSizeY;
		
		float invokerPositionBaseX = _invokerTransform.position.x + (effectiveRangeXHalf * checkedDirection);
		float invokerPositionBaseY = _invokerTransform.position.y;
		float diffPositionX = UnityEngine.Mathf.Abs(invokerPositionBaseX - _targetTransform.position.x);
		float diffPositionY = UnityEngine.Mathf.Abs(invokerPositionBaseY - _targetTransform.position.y);
		if( diffPositionX > effectiveRangeXHalf + _targetController.halfSizeX || diffPositionY > effectiveRangeYHalf + _targetController.halfSizeY ) {
			// out of effective range
		} else if( _targetController.IsAvailableTarget() == false ) {
			// dead oppenent
		} else {
			ShowHitEffect();
			
			// 대상 처리
			_targetController.OnHit(_sendingData);
		}
	}

////////////////////////////////////////////////////////////////////////////////
// end process

	protected override void EndSkill()
	{
		_currentAnimation = 0;

		// 헌터 전용 스킬 사용 해제
		_invokerController.CompleteSkill(_invokerController, skillData.skillId);

		if( _behaviorListener != null ) { _behaviorListener.CompleteSkill(_invokerController, skillData.skillId); }
	}

////////////////////////////////////////////////////////////////////////////////
////////////////////////////////////////////////////////////////////////////////	
// animation event listener
	public void ReceiveAnimationEvent(CherryAnimationEvent evt, CherryAnimationData aniData)
	{
		switch( evt.eventType ) {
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
