/*
 * Runs a self-targeted buff skill on its invoker. Init caches the skill data, builds two effect
 * executers and a three-entry condition list. Invoke then pauses attack and movement and plays the
 * animation array in order. Animation events drive the rest: End plays the next clip or ends the
 * skill, Effect shows the run effect, and Collision recomputes the condition values and applies
 * them to the invoker through OnHit. Later code reads the condition list by index, so its order
 * (current HP, attack, attack speed) must stay fixed.
 */
using EasyMotion2D;

public sealed class BerserkingController : BaseSkillController, IAnimationModuleListener
{
	BerserkingData _skillData;
	
////////////////////////////////////////////////////////////////////////////////

	public BerserkingController() : base() {}
	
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

		// Order matters: InitEffect reads _skillData.continuanceTime, and InitSendingData reads
		// _effects[1].
		InitSkillData();
		InitEffect();
		InitSendingData();
	}

	void InitSkillData()
	{
		_skillData = (BerserkingData) _skillSet.skillData;
		_skillData.invokableTarget = SkillInvokableTarget.None;
		_skillData.effectiveRangeType = SkillEffectiveRangeType.Self;
	}

	void InitEffect()
	{
		_effects = new EffectExecuter[2];
		_effects[0] = new EffectExecuter(EffectId.BerserkingRun, 0f, 20f);
		_effects[1] = new EffectExecuter(EffectId.BerserkerBuff, 0f, 0f);
		// Sets the pooled BerserkerBuff data's length to the skill duration, the same duration
		// given to the attack and attack-speed conditions below.
		EffectDataPool.instance.GetEffectData(EffectId.BerserkerBuff).length = _skillData.continuanceTime;
	}

	void InitSendingData()
	{
		_sendingData = new InvokerData(_invokerController, InvokerDataType.Support);

		ConditionEffectData effectConditionData = null;

		// 실제 버프는 공격력의 증가와 공격속도 증가
		// 버프 종료 시 현재 hp를 일정 비율만큼 감소

		effectConditionData = new ConditionEffectData(ConditionEffectType.Status, StatusType.CurrentHp, 0f, 0f);
		// This entry has zero duration, and its value stays a placeholder until SetSendingData
		// fills it on each cast.
		_sendingData.conditionEffectList.Add(effectConditionData);

		float continuanceTime = _skillData.continuanceTime;

		effectConditionData = new ConditionEffectData(ConditionEffectType.Status, StatusType.Attack, continuanceTime, 0f);
		effectConditionData.effectExecuter = _effects[1];	// attack buff effect
		_sendingData.conditionEffectList.Add(effectConditionData);

		effectConditionData = new ConditionEffectData(ConditionEffectType.Status, StatusType.AttackSpeed, continuanceTime, 0f);
		_sendingData.conditionEffectList.Add(effectConditionData);
	}

	void SetSendingData()
	{
		// invokerData 갱신
		float effectVal;
		// Example: with totalMaxHp 1000 and hpDecreasePercent 10, tempVal is 100 (the cast
		// truncates). If currentHp is 250, the cost is 100. If currentHp is 80, or exactly 100,
		// the cost becomes currentHp - 1, so the invoker is left at 1 HP.
		int tempVal = (int) (_statusData.totalMaxHp * _skillData.hpDecreasePercent * 0.01);
		int decHp = (_statusData.currentHp > tempVal) ? tempVal : _statusData.currentHp - 1;
		effectVal = decHp * -1;
		_sendingData.conditionEffectList[0].effectValue = effectVal;
		_sendingData.conditionEffectList[0].valueType = ApplicationValueType.Constant;

		effectVal = _skillData.powerUpPercent;
		_sendingData.conditionEffectList[1].effectValue = effectVal;
		_sendingData.conditionEffectList[1].valueType = ApplicationValueType.Percent;

		effectVal = _skillData.attackSpdUpPercent;
		_sendingData.conditionEffectList[2].effectValue = effectVal;
		_sendingData.conditionEffectList[2].valueType = ApplicationValueType.Percent;
		
		_sendingData.isforced = true;
	}

////////////////////////////////////////////////////////////////////////////////
// cycle process	
	public override void Invoke(UnityEngine.Transform target, IBehaviorModuleListener listener)
	{
		// 헌터 전용 스킬 사용 등록
		_invokerController.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);

		_behaviorListener = listener;
		// Resets the clip index so each cast starts from the first animation.
		_currentAnimation = 0;

		_attackModule.Pause();
		_moveModule.Pause();

		PlayAnimation();
		
		if( _behaviorListener != null ) { _behaviorListener.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable); }
	}

	void PlayAnimation()
	{
		if( _currentAnimation < _aniDataArray.Length ) {
			// Facing is reapplied from the sign of localScale.x before every clip.
			int checkedDirection = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
			_invokerController.ChangeDirection(checkedDirection);
			_animationModule.Play(_aniDataArray[_currentAnimation], this);
			_currentAnimation++;
		} else {
			// Reached after the last clip's End event. With an empty animation array, Invoke ends
			// the skill at once.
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
		// The run effect is drawn one depth step behind the invoker's renderer and mirrored to its
		// facing.
		_effects[0].Show(pos, scale, checkedDirection, _invokerRenderer.depth - 1, null);
	}

////////////////////////////////////////////////////////////////////////////////	
// collision process

	void CheckCollision()
	{
		// 연출 : 전체 플래시 
		if( _skillData.flashEffect == true ) {
			ImageEffect.instance.ScreenFlash(FLASH_INTENSITY);
		}
		
		if( _skillData.shakeEffect == true ) {
			ImageEffect.instance.ScreenShaken(12);
		}
		
		// 공격력 갱신
		SetSendingData();
		_invokerController.OnHit(_sendingData);
	}
	
////////////////////////////////////////////////////////////////////////////////
// end process

	protected override void EndSkill()
	{
		// Clears the index so a later Invoke starts cleanly.
		_currentAnimation = 0;

		// 헌터 전용 스킬 사용 해제
		_invokerController.CompleteSkill(_invokerController, skillData.skillId);

		if( _behaviorListener != null ) { _behaviorListener.CompleteSkill(_invokerController, _skillData.skillId); }
	}

////////////////////////////////////////////////////////////////////////////////
////////////////////////////////////////////////////////////////////////////////	
// animation event listener
	public void ReceiveAnimationEvent(CherryAnimationEvent evt, CherryAnimationData aniData)
	{
		// Event types other than End, Effect and Collision are ignored.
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
