/*
 * Runs a self-buff that also hides the caster. Invoke registers the skill, pauses attack and
 * movement, plays the clips of _aniDataArray, adds one to the saved use count and asks the
 * achievement manager to check it. The animation module then calls ReceiveAnimationEvent: End
 * chains clips until EndSkill, and Effect shows the run effect on the invoker. Collision applies
 * attack, attack-speed and moving-speed percent boosts plus an invisible state to the invoker. It
 * then makes every opponent release the invoker as a target and resets the invoker's attacked
 * locations.
 */
using EasyMotion2D;

public sealed class InvisibleSwordController : BaseSkillController, IAnimationModuleListener
{
	InvisibleSwordData _skillData;
	
////////////////////////////////////////////////////////////////////////////////

	public InvisibleSwordController() : base() {}
	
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
		_skillData = (InvisibleSwordData) _skillSet.skillData;
		_skillData.invokableTarget = SkillInvokableTarget.None;
		_skillData.effectiveRangeType = SkillEffectiveRangeType.Self;
	}

	void InitEffect()
	{
		_effects = new EffectExecuter[1];
		_effects[0] = new EffectExecuter(EffectId.InvisibleSwordRun, 0f, 0f);
	}

	void InitSendingData()
	{
		_sendingData = new InvokerData(_invokerController, InvokerDataType.Support);

		ConditionEffectData effectConditionData = null;

		// Read once here, so the duration includes whatever _addedContinuanceTime held at Init;
		// all four entries share it.
		float continuanceTime = _skillData.continuanceTime;

		effectConditionData = new ConditionEffectData(ConditionEffectType.Status, StatusType.Attack, continuanceTime, 0f);
		_sendingData.conditionEffectList.Add(effectConditionData);

		effectConditionData = new ConditionEffectData(ConditionEffectType.Status, StatusType.AttackSpeed, continuanceTime, 0f);
		_sendingData.conditionEffectList.Add(effectConditionData);

		effectConditionData = new ConditionEffectData(ConditionEffectType.Status, StatusType.MovingSpeed, continuanceTime, 0f);
		_sendingData.conditionEffectList.Add(effectConditionData);

		// SetSendingData fills indexes 0 to 2 only, so this entry carries just its type and
		// duration.
		effectConditionData = new ConditionEffectData(ConditionEffectType.Invisible, StatusType.None, continuanceTime, 0f);
		_sendingData.conditionEffectList.Add(effectConditionData);
	}

	void SetSendingData()
	{
		// invokerData 갱신
		float effectVal = _skillData.powerUpPercent;
		// Indexes follow the Add order in InitSendingData: attack, attack speed, moving speed.
		_sendingData.conditionEffectList[0].effectValue = effectVal;
		_sendingData.conditionEffectList[0].valueType = ApplicationValueType.Percent;

		effectVal = _skillData.attackSpdUpPercent;
		_sendingData.conditionEffectList[1].effectValue = effectVal;
		_sendingData.conditionEffectList[1].valueType = ApplicationValueType.Percent;

		effectVal = _skillData.movingSpdUpPercent;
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
		_currentAnimation = 0;

		_attackModule.Pause();
		_moveModule.Pause();

		PlayAnimation();
		
		// 게임 저장 데이터에 스킬의 사용 횟수 추가
		int count = 1;
		// The counter and the achievement check run at invoke time, not when the buff is applied.
		GameManager.instance.commonSaveData._invisibleSwordCount += count;
		
		// 해당 조건 달성 업적 체크
		AchievementManager.instance.CheckSkillUseCount((ActiveSkillId)_skillData.skillId);
		
		if( _behaviorListener != null ) { _behaviorListener.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable); }
	}

	void PlayAnimation()
	{
		if( _currentAnimation < _aniDataArray.Length ) {
			int checkedDirection = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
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
		// Passes the invoker's transform with a zero vector, unlike the other skills, which pass a
		// world position, scale and direction.
		_effects[0].Show(UnityEngine.Vector3.zero, _invokerController.selfTransform, null);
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
		
		// 버프를 위한 공격력 계산
		SetSendingData();
		// The buff, including the invisible state, is sent before opponents are made to release
		// the invoker as a target.
		_invokerController.OnHit(_sendingData);
		
		//	피격 정보 초기화 : 투명화 해제
		CharacterBehaviorController[] opponents = _invokerController.stageManager.GetOpponentCharacterList(_invokerController.belongForceType);
		for( int i=0; i<opponents.Length; ++i ) {
			opponents[i].ReleaseTarget(_invokerController);
			opponents[i] = null;
		}
		opponents = null;
		
		// Clears all locations held by the invoker's attacked-location disposer after every
		// opponent has dropped it.
		_invokerController.attackedLocationDisposer.ResetAllLocation();
	}
	
////////////////////////////////////////////////////////////////////////////////
// end process

	protected override void EndSkill()
	{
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
