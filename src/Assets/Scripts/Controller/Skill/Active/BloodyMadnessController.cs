/*
 * Runs an area attack in front of the caster. Invoke registers the skill, pauses attacking, stops
 * movement and plays the clips of _aniDataArray in order, with the animation module calling back
 * into ReceiveAnimationEvent. End events advance to the next clip or finish the skill, and Effect
 * events draw the run effect. Collision events compute damage from the invoker's attack, then hit
 * each available opponent inside a box placed ahead of the invoker. One InvokerData built in Init
 * carries damage at index 0 and a stun at index 1, and it is reused for every opponent hit.
 */
using EasyMotion2D;

public sealed class BloodyMadnessController : BaseSkillController, IAnimationModuleListener
{
	BloodyMadnessData _skillData;
	
////////////////////////////////////////////////////////////////////////////////

	public BloodyMadnessController() : base() {}
	
	void OnDestroy()
	{ ReleaseSelf(); }
	
	public override void ReleaseSelf()
	{
		base.ReleaseSelf();
		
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
		_skillData = (BloodyMadnessData) _skillSet.skillData;
		_skillData.invokableTarget = SkillInvokableTarget.None;
		// Around makes this an area skill; the box size comes from effectiveRangeX and
		// effectiveRangeY in the data.
		_skillData.effectiveRangeType = SkillEffectiveRangeType.Around;
	}

	void InitEffect()
	{
		EffectId effectEffectId = EffectId.BloodyMadnessRun;
		// The two Ariana character types get their own run effect; all others use the default one.
		if( _invokerController.characterData.characterType == CharacterType.Berserker_Ariana_F ||
			_invokerController.characterData.characterType == CharacterType.Ariana_Boss ) {
			effectEffectId = EffectId.BloodyMadnessArianaRun;
		}
		
		_effects = new EffectExecuter[1];
		_effects[0] = new EffectExecuter(effectEffectId, 0f, 0f);
	}

	void InitSendingData()
	{
		_sendingData = new InvokerData(_invokerController, InvokerDataType.Attacking);

		ConditionEffectData effectConditionData = null;
		
		effectConditionData = new ConditionEffectData(ConditionEffectType.Status, StatusType.CurrentHp, 0f, 0f);
		_sendingData.conditionEffectList.Add(effectConditionData);

		// The stun entry is never changed after Init, so every opponent hit is stunned for
		// stunTime.
		effectConditionData = new ConditionEffectData(ConditionEffectType.Stun, StatusType.None, _skillData.stunTime, 0f);
		_sendingData.conditionEffectList.Add(effectConditionData);
	}

	void SetSendingData()
	{
		// invokerData 갱신
		float effectVal = _statusData.totalAtk;
		// Damage is attack times the skill multiple, raised by _addedPowerPercent. With 100
		// attack, a multiple of 2.5 and 20 added percent this gives 300, which is stored negated
		// as -300.
		effectVal *= _skillData.damageMultiple * (1f + _addedPowerPercent * 0.01f);
		effectVal *= -1;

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

		_attackModule.Pause();
		// Movement is stopped here rather than paused, unlike the self-buff skills.
		_moveModule.Stop();

		PlayAnimation();
		
		if( _behaviorListener != null ) { _behaviorListener.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable); }
	}

	void PlayAnimation()
	{
		// Each End event lands here; once the array is exhausted the skill ends.
		if( _currentAnimation < _aniDataArray.Length ) {
			int checkedDirection = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
			_invokerController.ChangeDirection(checkedDirection);
			_animationModule.Play(_aniDataArray[_currentAnimation], this);
			_currentAnimation++;
		} else {
			EndSkill();
		}
	}

	protected override void EndSkill()
	{
		_currentAnimation = 0;

		// 헌터 전용 스킬 사용 해제
		_invokerController.CompleteSkill(_invokerController, skillData.skillId);

		if( _behaviorListener != null ) { _behaviorListener.CompleteSkill(_invokerController, _skillData.skillId); }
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

	void ShowHitEffect(CharacterBehaviorController targetController)
	{
		UnityEngine.Transform targetTransform = targetController.selfTransform;
		UnityEngine.CharacterController targetCollider = targetController.selfCollider;
		EasyMotion2D.SpriteRenderer targetRenderer = targetController.selfRenderer;
		
		int hitEffectLength = _attackModule.hitEffects.Length;
		// Picks one of the attack module's hit effects at random; the int overload of Random.Range
		// excludes its upper bound.
		int ranIdx = UnityEngine.Random.Range(0, hitEffectLength);
		int checkedDirection = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
		UnityEngine.Vector3 targetPos = targetTransform.position;
		// Raises the effect from the target's pivot by the collider's center height, scaled by the
		// target's y scale, so it lands on the body.
		targetPos.y += targetCollider.center.y * targetTransform.localScale.y;
		_attackModule.hitEffects[ranIdx].Show(targetPos, checkedDirection, targetRenderer.depth - 1, null);
	}

////////////////////////////////////////////////////////////////////////////////	
// collision process
	// 콜리전 처리 : 스킬, 무기 성격에 따라 다르다.
	void CheckCollision()
	{
		// 공격력 갱신
		SetSendingData();
		
		// The box center is pushed effectiveRangeX ahead in the facing direction. Its half-widths
		// are effectiveRangeX plus the target's halfSizeX, and effectiveRangeY plus its halfSizeY.
		// With the data's 450 and 40, an invoker at x 0 facing right centers the box at 450. An
		// opponent at x 800 with halfSizeX 50 is then 350 away, within 500, and is hit if its y
		// also fits.
		int checkedDirection = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
		float effectiveRangeX = _skillData.effectiveRangeX;
		float effectiveRangeY = _skillData.effectiveRangeY;
		float invokerPositionBaseX = _invokerTransform.position.x + (effectiveRangeX * checkedDirection);
		float invokerPositionBaseY = _invokerTransform.position.y;
		
		CharacterBehaviorController[] opponents = _invokerController.stageManager.GetOpponentCharacterList(_invokerController.belongForceType);
		for( int i=0; i<opponents.Length; ++i ) {
			float diffPositionX = UnityEngine.Mathf.Abs(invokerPositionBaseX - opponents[i].selfTransform.position.x);
			float diffPositionY = UnityEngine.Mathf.Abs(invokerPositionBaseY - opponents[i].selfTransform.position.y);
			if( diffPositionX > effectiveRangeX + opponents[i].halfSizeX || diffPositionY > effectiveRangeY + opponents[i].halfSizeY ) {
				// out of effective range
			} else if( opponents[i].IsAvailableTarget() == false ) {
				// dead oppenent
			} else {
				// Only opponents inside the box that also pass IsAvailableTarget get the hit
				// effect and the shared damage data.
				ShowHitEffect(opponents[i]);
					
				opponents[i].OnHit(_sendingData);
			}
			opponents[i] = null;
		}
		opponents = null;
	}

////////////////////////////////////////////////////////////////////////////////
////////////////////////////////////////////////////////////////////////////////	
	public void ReceiveAnimationEvent(CherryAnimationEvent evt, CherryAnimationData aniData)
	{
		// Other event types are ignored.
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
