/*
 * Runs the Dark Contract skill: the animation's Effect event shows an effect near the camera
 * position, and that effect's Collision event applies the contract. Each available opponent and
 * then the invoker get a payload rebuilt for that target, because one InvokerData object is reused
 * for every hit. Non-boss targets lose HP down to a percentage of their current HP, and the result
 * always leaves at least 1 HP. Bosses take no HP loss and are stunned instead.
 */
using UnityEngine;

public sealed class DarkContractController : BaseSkillController, IAnimationModuleListener, IEffectListener
{
	private DarkContractData _skillData;

	public DarkContractController()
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
		_skillData = (DarkContractData)_skillSet.skillData;
		_skillData.invokableTarget = SkillInvokableTarget.None;
		_skillData.effectiveRangeType = SkillEffectiveRangeType.Around;
	}

	private void InitEffect()
	{
		_effects = new EffectExecuter[1];
		_effects[0] = new EffectExecuter(EffectId.DarkContractRun, 0f, 15f);
	}

	/// <summary>
	/// Entry 0 is the HP change and entry 1 is a stun lasting stunTime; the stun starts off, and
	/// SetSendingData turns it on only for bosses.
	/// </summary>
	private void InitSendingData()
	{
		_sendingData = new InvokerData(_invokerController, InvokerDataType.Attacking);
		ConditionEffectData conditionEffectData = null;
		conditionEffectData = new ConditionEffectData(ConditionEffectType.Status, StatusType.CurrentHp, 0f, 0f);
		_sendingData.conditionEffectList.Add(conditionEffectData);
		conditionEffectData = new ConditionEffectData(ConditionEffectType.Stun, StatusType.None, _skillData.stunTime, 0f);
		conditionEffectData.isActivated = false;
		_sendingData.conditionEffectList.Add(conditionEffectData);
	}

	/// <summary>
	/// The invoker uses invokerHpSettingPercent and is sent with isforced, while other non-bosses
	/// use enemyHpSettingPercent. Loss = truncated currentHp * (100 - percent) / 100, capped so 1
	/// HP remains. For example, 500 HP at 10 percent loses 450; 5 HP at 0 percent is capped to a
	/// loss of 4.
	/// </summary>
	private void SetSendingData(CharacterBehaviorController target)
	{
		// isforced is reset for every target because the payload is shared across hits.
		_sendingData.isforced = false;
		if (!target.characterData.isBoss)
		{
			float num = 100f - _skillData.enemyHpSettingPercent;
			if (target.Equals(_invokerController))
			{
				num = 100f - _skillData.invokerHpSettingPercent;
				_sendingData.isforced = true;
			}
			int num2 = (int)((float)target.statusData.currentHp * (num * 0.01f));
			int num3 = 1;
			if (num3 > target.statusData.currentHp - num2)
			{
				num2 = target.statusData.currentHp - num3;
			}
			float num4 = num2;
			num4 *= -1f;
			_sendingData.conditionEffectList[0].effectValue = num4;
			_sendingData.conditionEffectList[0].valueType = ApplicationValueType.Constant;
			_sendingData.conditionEffectList[1].isActivated = false;
		}
		else
		{
			// Bosses get no HP change and only the stun.
			_sendingData.conditionEffectList[0].effectValue = 0f;
			_sendingData.conditionEffectList[1].isActivated = true;
		}
	}

	/// <summary>
	/// Unlike the other skills here, the target argument is ignored, because this skill hits every
	/// opponent and the invoker.
	/// </summary>
	public override void Invoke(Transform target, IBehaviorModuleListener listener)
	{
		_invokerController.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
		_behaviorListener = listener;
		_currentAnimation = 0;
		_attackModule.Pause();
		_moveModule.Stop();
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

	/// <summary>
	/// Positions the effect 120 units below the camera's current position, always facing direction
	/// 1, and registers this controller so the effect's Collision event reaches CheckCollision.
	/// </summary>
	private void ShowEffect()
	{
		Vector3 position = CameraUtil.instance.currentPosition;
		position.y -= 120f;
		int depth = CommonMethod.CheckDepth(position.y);
		_effects[0].Show(position, 1, depth, this);
	}

	private void CheckCollision()
	{
		if (_skillData.flashEffect)
		{
			ImageEffect.instance.ScreenFlash(FLASH_INTENSITY);
		}
		if (_skillData.shakeEffect)
		{
			ImageEffect.instance.ScreenShaken(12f);
		}
		// SetSendingData runs right before each OnHit, since the payload holds only one target's
		// values at a time.
		CharacterBehaviorController[] opponentCharacterList = _invokerController.stageManager.GetOpponentCharacterList(_invokerController.belongForceType);
		for (int i = 0; i < opponentCharacterList.Length; i++)
		{
			if (opponentCharacterList[i].IsAvailableTarget())
			{
				SetSendingData(opponentCharacterList[i]);
				opponentCharacterList[i].OnHit(_sendingData);
			}
			opponentCharacterList[i] = null;
		}
		opponentCharacterList = null;
		// The invoker is processed last and receives its own percentage through the same shared
		// payload.
		if (_invokerController.IsAvailableTarget())
		{
			SetSendingData(_invokerController);
			_invokerController.OnHit(_sendingData);
		}
	}

	protected override void EndSkill()
	{
		_currentAnimation = 0;
		_invokerController.CompleteSkill(_invokerController, skillData.skillId);
		if (_behaviorListener != null)
		{
			_behaviorListener.CompleteSkill(_invokerController, _skillData.skillId);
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
			ShowEffect();
			break;
		}
	}

	/// <summary>
	/// Only Collision events are handled.
	/// </summary>
	public void ReceiveEffectEvent(CherryAnimationEvent evt, EffectChannelController channel, Transform parent)
	{
		CherryEventType eventType = evt.eventType;
		if (eventType == CherryEventType.Collision)
		{
			CheckCollision();
		}
	}
}
