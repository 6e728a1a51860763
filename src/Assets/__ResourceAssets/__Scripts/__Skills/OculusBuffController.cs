/*
 * Gives the invoker a timed attack boost as a forced support effect applied to itself. Init builds
 * one Support InvokerData. Its single condition entry targets the Attack status for the skill's
 * continuanceTime and carries a brightness colour change. Invoke pauses attack and movement and
 * starts the animation chain. An Effect event shows the effect at the invoker and fires any
 * configured flash or shake, then fills in the boost and passes the data to the invoker's own
 * OnHit. End events advance the clips until the skill completes.
 */
using UnityEngine;									// 유니티 전용 변수 등을 사용하려면 추가해야 함.
using System.Collections;							// IEnumerator를 사용하려면 추가해야 함.
using System.Collections.Generic;					// List를 사용하려면 추가해야 함.

public sealed class OculusBuffController : BaseSkillController, IAnimationModuleListener
{
	// 외부 설정.
	private OculusBuffData				_skillData;							// 스킬에 관련된 정보.

	#region Default
	void OnDestroy()
	{
		ReleaseSelf();
	}

	public override void ReleaseSelf()
	{
		base.ReleaseSelf();

		_skillData		= null;
	}
	#endregion


	#region Initialize
	public override void Init(CharacterBehaviorController invokerController, ActiveSkillSet skillSet)
	{
		BaseInit(invokerController, skillSet);

		InitSkillData();
		InitEffect();
		InitSendingData();
	}

	void InitSkillData()
	{
		_skillData						= (OculusBuffData)_skillSet.skillData;
		_skillData.invokableTarget		= SkillInvokableTarget.None;
		_skillData.effectiveRangeType	= SkillEffectiveRangeType.Self;
	}

	void InitEffect()
	{
		_effects			= new EffectExecuter[1];
		_effects[0]			= new EffectExecuter(EffectId.BossBuffRunEffect, 0f, 100f);
	}

	void InitSendingData()
	{
		_sendingData = new InvokerData(_invokerController, InvokerDataType.Support);

		ConditionEffectData effectData	= null;
		// continuanceTime is read once here, at Init, while only the percent value is rewritten on
		// each cast.
		effectData						= new ConditionEffectData(ConditionEffectType.Status, StatusType.Attack, _skillData.continuanceTime, 0f);
		ColorEffectData colorData		= new ColorEffectData(_skillData.changingColor, SpriteRenderModeType.Brightness);
		effectData.colorData			= colorData;
		

		_sendingData.conditionEffectList.Add(effectData);
	}

	void SetSendingData()
	{
		// powerUpPercent is stored as is and tagged Percent, unlike the damage skills, which store
		// a negated constant.
		float powerUpPercent			= _skillData.powerUpPercent;
		_sendingData.conditionEffectList[0].effectValue = powerUpPercent;
		_sendingData.conditionEffectList[0].valueType	= ApplicationValueType.Percent;
		_sendingData.isforced			= true;
	}
	#endregion


	#region Invoke
	public override void Invoke(Transform target, IBehaviorModuleListener listener)
	{
		_invokerController.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);

		_behaviorListener		= listener;
		_currentAnimation		= 0;

		_attackModule.Pause();
		_moveModule.Pause();

		PlayAnimation();

		if(null != _behaviorListener)
		{
			_behaviorListener.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
		}
	}
	#endregion


	#region SkillProcess
	void PlayAnimation()
	{
		if(_aniDataArray.Length > _currentAnimation)
		{
			_animationModule.Play(_aniDataArray[_currentAnimation], this);
			_currentAnimation++;
		}
		else
		{
			EndSkill();
		}
	}

	void ShowEffect()
	{
		int direction				= CommonMethod.CheckDirection(_invokerTransform.localScale.x);
		Vector3 targetPosition		= _invokerTransform.position;
		_effects[0].Show(targetPosition, direction, _invokerRenderer.depth-1, null);

		if(_skillData.flashEffect)
		{
			ImageEffect.instance.ScreenFlash(FLASH_INTENSITY);
		}

		if(_skillData.shakeEffect)
		{
			ImageEffect.instance.ScreenShaken(12f);
		}

		// 실제 타겟에 이펙트 전달.
		SetSendingData();
		// The invoker is both sender and receiver, so the buff lands on the caster alone, with no
		// range or opponent check.
		_invokerController.OnHit(_sendingData);
	}

	protected override void EndSkill()
	{
		_currentAnimation = 0;

		_invokerController.CompleteSkill(_invokerController, skillData.skillId);

		if(null != _behaviorListener)
		{
			_behaviorListener.CompleteSkill(_invokerController, skillData.skillId);
		}
	}
	#endregion		// SkillProcess.


	#region ReceiveEvent
	public void ReceiveAnimationEvent(CherryAnimationEvent evt, CherryAnimationData aniData)
	{
		switch(evt.eventType)
		{
			case CherryEventType.End:
				PlayAnimation();
				break;

			case CherryEventType.Effect:
				ShowEffect();
				break;
		}
	}
	#endregion
}
