/*
 * Runs the Vulcan support skill: Invoke records the target's character controller, and the
 * animation's Effect event shows a cast effect, hands a special hit effect to the attack module
 * and sends the target a percentage attack buff. The buff lasts continuanceTime, and the pooled
 * data for the buff visual is set to that same length in InitEffect. One support payload is built
 * in Init and refilled before each send.
 */
using UnityEngine;

public sealed class VulcanController : BaseSkillController, IAnimationModuleListener
{
	private VulcanData _skillData;

	public VulcanController()
	{
	}

	private void OnDestroy()
	{
		ReleaseSelf();
	}

	public override void ReleaseSelf()
	{
		base.ReleaseSelf();
		_skillData = null;
	}

	public override void Init(CharacterBehaviorController invokerController, ActiveSkillSet skillSet)
	{
		BaseInit(invokerController, skillSet);
		InitSkillData();
		InitEffect();
		InitSendingData();
	}

	private void InitSkillData()
	{
		_skillData = (VulcanData)_skillSet.skillData;
		_skillData.invokableTarget = SkillInvokableTarget.None;
		_skillData.effectiveRangeType = SkillEffectiveRangeType.Self;
	}

	private void InitEffect()
	{
		_effects = new EffectExecuter[3];
		_effects[0] = new EffectExecuter(EffectId.VulcanRun, 0f, 0f);
		_effects[1] = new EffectExecuter(EffectId.VulcanBuff, 0f, 0f);
		_effects[2] = new EffectExecuter(EffectId.VulcanHit, 20f, 20f);
		// This changes the pooled VulcanBuff effect data, so the buff visual runs for
		// continuanceTime wherever that effect is shown.
		EffectDataPool.instance.GetEffectData(EffectId.VulcanBuff).length = _skillData.continuanceTime;
	}

	private void InitSendingData()
	{
		_sendingData = new InvokerData(_invokerController, InvokerDataType.Support);
		ConditionEffectData conditionEffectData = null;
		// The attack status lasts continuanceTime, and the buff visual is attached through
		// effectExecuter.
		conditionEffectData = new ConditionEffectData(ConditionEffectType.Status, StatusType.Attack, _skillData.continuanceTime, 0f);
		conditionEffectData.effectExecuter = _effects[1];
		_sendingData.conditionEffectList.Add(conditionEffectData);
	}

	private void SetSendingData()
	{
		// Sets powerUpPercent as a percentage change, and sets isforced for the target.
		float num = _skillData.powerUpPercent;
		_sendingData.conditionEffectList[0].effectValue = num;
		_sendingData.conditionEffectList[0].valueType = ApplicationValueType.Percent;
		_sendingData.isforced = true;
	}

	public override void Invoke(Transform target, IBehaviorModuleListener listener)
	{
		_invokerController.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
		_behaviorListener = listener;
		_currentAnimation = 0;
		_targetTransform = target;
		// The target's CharacterBehaviorController is needed later to call OnHit on it.
		_targetController = target.GetComponent<CharacterBehaviorController>();
		_attackModule.Pause();
		// Movement is paused here, while the damage skills stop it.
		_moveModule.Pause();
		PlayAnimation();
		if (_behaviorListener != null)
		{
			_behaviorListener.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
		}
	}

	private void PlayAnimation()
	{
		if (_currentAnimation < _aniDataArray.Length)
		{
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

	protected override void EndSkill()
	{
		_currentAnimation = 0;
		_invokerController.CompleteSkill(_invokerController, skillData.skillId);
		if (_behaviorListener != null)
		{
			_behaviorListener.CompleteSkill(_invokerController, skillData.skillId);
		}
	}

	public void ReceiveAnimationEvent(CherryAnimationEvent evt, CherryAnimationData aniData)
	{
		switch (evt.eventType)
		{
		case CherryEventType.End:
			PlayAnimation();
			break;
		case CherryEventType.Effect:
		{
			Vector3 position = _invokerTransform.position;
			Vector3 localScale = _invokerTransform.localScale;
			// The cast effect faces the way the target faces, but it is placed at the invoker's
			// position and scale.
			int direction = CommonMethod.CheckDirection(_targetTransform.localScale.x);
			_effects[0].Show(position, localScale, direction, _invokerRenderer.depth - 1, null);
			if (_skillData.flashEffect)
			{
				ImageEffect.instance.ScreenFlash(FLASH_INTENSITY);
			}
			if (_skillData.shakeEffect)
			{
				ImageEffect.instance.ScreenShaken(12f);
			}
			// Passes the VulcanHit executer and continuanceTime to the attack module, so the
			// invoker's own attacks carry the special hit effect for the buff's length.
			_attackModule.SetSpecialHitEffect(_effects[2], _skillData.continuanceTime);
			SetSendingData();
			_targetController.OnHit(_sendingData);
			break;
		}
		}
	}
}
