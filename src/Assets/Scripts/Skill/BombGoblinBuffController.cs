/*
 * Defines the serialized settings for a self-buff skill and the controller that runs it. The
 * controller plays the invoker's animation clips in order, and on an Effect animation event it
 * shows one effect and hits the invoker itself with a timed attack-status condition. Init must run
 * before Invoke, because it casts the skill data and builds the reusable _sendingData whose first
 * condition entry SetSendingData fills later. Invoke pauses attack and movement. Each End event
 * then advances to the next clip, and once the array runs out EndSkill notifies the invoker and
 * the listener.
 */
using System;
using UnityEngine;

/* 데이터 클래스*/
[Serializable]
public sealed class BombGoblinBuffData : BaseActiveSkillData
{
	/// <summary>
	/// Attack boost read as a percentage; SetSendingData copies it unchanged into the condition's
	/// effectValue.
	/// </summary>
	[SerializeField]
	float _powerUpPercent;

	[SerializeField]
	float _continuanceTime;		//지속시간

	[SerializeField]
	Color _changingColor;

	public BombGoblinBuffData()		{}

	public float powerUpPercent {
		get { return _powerUpPercent; }
	}

	public float continuanceTime {
		get { return _continuanceTime; }
	}

	public Color changingColor {
		get { return _changingColor; }
	}
	
	
	/// <summary>
	/// Overwrites whatever skill id, name key and sprite index were serialized, and derives the
	/// name key from the fixed id.
	/// </summary>
	public override void Init()
	{
		_skillId = SkillId.BombGoblinBuff;
		_nameKey = _skillId.GetStringValue();

		_skillSpriteIndex = 0;
	}
}

public sealed class BombGoblinBuffController : BaseSkillController, IAnimationModuleListener //발동 유닛
{
	BombGoblinBuffData _skillData;

	//상속 메서드: Mono
	void OnDestroy()
	{
		ReleaseSelf();
	}

	//상속 메서드: BaseSkillController
	public override void ReleaseSelf ()
	{
		base.ReleaseSelf ();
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
	}

	//로컬 메서드: Init
	void InitSkillData()
	{
		// The cast assumes the skill set was configured with this data type; any other type throws
		// InvalidCastException here.
		_skillData = (BombGoblinBuffData)_skillSet.skillData;

		_skillData.invokableTarget = SkillInvokableTarget.None;
		_skillData.effectiveRangeType = SkillEffectiveRangeType.Self;
	}

	//로컬 메서드: Init
	void InitEffect()
	{
		_effects = new EffectExecuter[1];
		_effects[0] = new EffectExecuter (EffectId.BossBuffRunEffect, 0, 50f);
	}

	//로컬 메서드: Init
	void InitSendingData()
	{
		_sendingData = new InvokerData (_invokerController, InvokerDataType.Support);

		ConditionEffectData conditionEffectData = null;

		// The duration comes from continuanceTime, while the value is left at 0 here and filled on
		// each use by SetSendingData.
		conditionEffectData = new ConditionEffectData(ConditionEffectType.Status, StatusType.Attack, _skillData.continuanceTime, 0f);
		ColorEffectData colorEffectData = new ColorEffectData (_skillData.changingColor, SpriteRenderModeType.Brightness);
		
		conditionEffectData.colorData = colorEffectData;
		_sendingData.conditionEffectList.Add(conditionEffectData);
	}

	//로컬 메서드: InitSendingData
	void SetSendingData()
	{
		//계산하여 _sendingData에 반영
		float percent = _skillData.powerUpPercent;		
		// Index 0 is the single condition added in InitSendingData; with powerUpPercent 20 the
		// entry carries 20 as a Percent value.
		_sendingData.conditionEffectList[0].effectValue = percent;
		_sendingData.conditionEffectList[0].valueType = ApplicationValueType.Percent;

		_sendingData.isforced = true;
	}

	//상속 메서드: BaseSkillController
	public override void Invoke(Transform target, IBehaviorModuleListener listener)
	{
		_invokerController.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);

		_behaviorListener = listener;
		_currentAnimation = 0;

		_attackModule.Pause();
		_moveModule.Pause ();
		PlayAnimation ();

		if (_behaviorListener != null) {
			_behaviorListener.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
		}
	}

	//로컬 메서드: Invoke
	void PlayAnimation()
	{
		// _currentAnimation counts the clips already started; once it reaches the array length,
		// the next End event finishes the skill instead of playing a clip.
		if (_currentAnimation < _aniDataArray.Length) {
			_animationModule.Play(_aniDataArray[_currentAnimation], (IAnimationModuleListener)this);
			_currentAnimation ++;
		} else {
			EndSkill();
		}
	}
	
	void ShowEffect()
	{
		int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
		Vector3 position = _invokerTransform.position;

		// A depth one below the invoker's renderer draws the effect behind the invoker.
		_effects [0].Show (position, direction, _invokerRenderer.depth - 1);
		
		if(_skillData.flashEffect) {
			ImageEffect.instance.ScreenFlash(FLASH_INTENSITY);
		}
		if(_skillData.shakeEffect) {
			ImageEffect.instance.ScreenShaken(12f);
		}
		
		// The buff lands on the invoker: the filled sending data goes to the invoker's own OnHit.
		SetSendingData ();
		_invokerController.OnHit (_sendingData); 
	}
	
	//상속 메서드: Skill
	protected override void EndSkill()
	{
		// Resetting the index lets the next Invoke start again from the first clip.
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
			
		case CherryEventType.Effect:	ShowEffect ();
			break;
		}
	}
}
