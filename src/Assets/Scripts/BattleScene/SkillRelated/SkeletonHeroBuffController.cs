/*
 * Runs a self-buff skill. Init builds one reusable InvokerData that carries two timed conditions:
 * an attack-status change drawn with a brightness tint, and a forced-target condition. Invoke
 * pauses attacking and moving and starts the clip chain. Each End event from the animation module
 * plays the next clip until none remain, and then EndSkill reports completion. The Effect event
 * shows the effect and applies the buff by passing the InvokerData to the invoker's own OnHit.
 */
using UnityEngine;
using EasyMotion2D;

public sealed class SkeletonHeroBuffController : BaseSkillController, IAnimationModuleListener
{
	private SkeletonHeroBuffData _skillData;

	public SkeletonHeroBuffController() : base()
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

	/// <summary>
	/// BaseInit must run first because it sets _skillSet and _invokerController, which the steps
	/// after it read. InitSkillData must come before InitSendingData, which reads continuanceTime.
	/// </summary>
	override public void Init(CharacterBehaviorController invokerController, ActiveSkillSet skillSet)
	{
		BaseInit(invokerController, skillSet);

		InitSkillData();
		InitEffect();
		InitSendingData();
	}

	private void InitSkillData()
	{
		_skillData = (SkeletonHeroBuffData)_skillSet.skillData;
		_skillData.invokableTarget = SkillInvokableTarget.None;
		_skillData.effectiveRangeType = SkillEffectiveRangeType.Self;
	}

	private void InitEffect()
	{
		_effects = new EffectExecuter[1];
		_effects[0] = new EffectExecuter(EffectId.BossBuffRunEffect, 0, 100);
	}

	private void InitSendingData()
	{
		_sendingData = new InvokerData(_invokerController, InvokerDataType.Support);
		ConditionEffectData conditionEffectData = null;
		// Index 0 is the attack-status entry, and SetSendingData later writes its value. Its
		// duration is fixed here from continuanceTime.
		conditionEffectData = new ConditionEffectData(ConditionEffectType.Status, StatusType.Attack, _skillData.continuanceTime, 0);
		ColorEffectData colorEffectData = new ColorEffectData(_skillData.changingColor, SpriteRenderModeType.Brightness);
		conditionEffectData.colorData = colorEffectData;
		_sendingData.conditionEffectList.Add(conditionEffectData);
		// Index 1 is the forced-target entry. It lasts as long as the attack buff and carries no
		// value.
		conditionEffectData = new ConditionEffectData(ConditionEffectType.ForcedTarget, StatusType.None, _skillData.continuanceTime, 0);
		
		_sendingData.conditionEffectList.Add(conditionEffectData);
	}

	private void SetSendingData()
	{
		float value = _skillData.powerUpPercent;
		// A percent rather than a flat amount. With powerUpPercent 20, the entry's effect value is
		// 20 and its value type is Percent.
		_sendingData.conditionEffectList[0].effectValue = value;
		_sendingData.conditionEffectList[0].valueType = ApplicationValueType.Percent;
		_sendingData.isforced = true;
	}

	override public void Invoke(Transform target, IBehaviorModuleListener listener)
	{
		_invokerController.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);

		_behaviorListener = listener;
		_currentAnimation = 0;
		
		_attackModule.Pause();
		_moveModule.Pause();
		
		PlayAnimation();
		if (_behaviorListener != null)
			_behaviorListener.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
	}

	/// <summary>
	/// _currentAnimation is the index of the next clip. With two clips, Invoke plays clip 0, the
	/// first End plays clip 1, and the second End finds 2 == Length and ends the skill.
	/// </summary>
	private void PlayAnimation()
	{
		if (_currentAnimation < _aniDataArray.Length)
		{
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
		int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
		Vector3 position = _invokerTransform.position;
		// Drawn one depth step behind the invoker, so the effect sits behind the character's
		// sprite.
		_effects[0].Show(position, direction, _invokerRenderer.depth - 1);
		
		if (_skillData.flashEffect)
			ImageEffect.instance.ScreenFlash(FLASH_INTENSITY);

		if (_skillData.shakeEffect)
			ImageEffect.instance.ScreenShaken(12.0f);

		// The values are filled just before sending, so each use reads the current powerUpPercent.
		SetSendingData();
		// The invoker both sends and receives the buff; no opponents are searched.
		_invokerController.OnHit(_sendingData);
	}

	protected override void EndSkill()
	{
		_currentAnimation = 0;
		_invokerController.CompleteSkill(_invokerController, skillData.skillId);
		
		if (_behaviorListener != null)
			_behaviorListener.CompleteSkill(_invokerController, skillData.skillId);
	}

	/// <summary>
	/// Only End and Effect events are handled; any other event type is ignored.
	/// </summary>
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
}
