/*
 * Runs the Heaven's Wrath skill: after the invoker's clips start, each Effect event launches a
 * coroutine that strikes 20 times in a line ahead of the invoker. Strikes are 0.1 seconds apart
 * and each one lands 50 units further along the facing direction. At every strike, opponents whose
 * boxes overlap the strike's range take HP damage computed once per volley from attack power.
 */
using System.Collections;
using UnityEngine;

public sealed class HeavensWrathController : BaseSkillController, IAnimationModuleListener
{
	/// <summary>
	/// These values match the literals 20 and 50 used in ShowEffect, which does not read these
	/// constants.
	/// </summary>
	private const int MAIN_EFFECT_SHOW_COUNT = 20;

	private const int EFFECT_DISTANCE_GAP = 50;

	private HeavensWrathData _skillData;

	/// <summary>
	/// Flash interval: strikes 0, 3, ..., 18 flash, which is seven of the 20.
	/// </summary>
	private int _displayEffectCount;

	public HeavensWrathController()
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
		_skillData = (HeavensWrathData)_skillSet.skillData;
		_skillData.invokableTarget = SkillInvokableTarget.None;
		_skillData.effectiveRangeType = SkillEffectiveRangeType.Around;
	}

	private void InitEffect()
	{
		_displayEffectCount = 3;
		_effects = new EffectExecuter[1];
		_effects[0] = new EffectExecuter(EffectId.HeavenWrath, 0f, 0f);
	}

	private void InitSendingData()
	{
		// A single current HP entry; SetSendingData fills its amount.
		_sendingData = new InvokerData(_invokerController, InvokerDataType.Attacking);
		ConditionEffectData conditionEffectData = null;
		conditionEffectData = new ConditionEffectData(ConditionEffectType.Status, StatusType.CurrentHp, 0f, 0f);
		_sendingData.conditionEffectList.Add(conditionEffectData);
		_sendingData.damageMotion = true;
	}

	private void SetSendingData()
	{
		// Damage is totalAtk * damageMultiple * (1 + addedPowerPercent / 100), negated; for
		// example, 200 * 2 * 1.1 gives -440.
		float num = _statusData.totalAtk;
		num *= _skillData.damageMultiple * (1f + _addedPowerPercent * 0.01f);
		num *= -1f;
		_sendingData.conditionEffectList[0].effectValue = num;
		_sendingData.conditionEffectList[0].valueType = ApplicationValueType.Constant;
		_sendingData.damageMotion = true;
	}

	public override void Invoke(Transform target, IBehaviorModuleListener listener)
	{
		_invokerController.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
		_behaviorListener = listener;
		_currentAnimation = 0;
		_targetTransform = target;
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

	protected override void EndSkill()
	{
		_currentAnimation = 0;
		_invokerController.CompleteSkill(_invokerController, skillData.skillId);
		if (_behaviorListener != null)
		{
			_behaviorListener.CompleteSkill(_invokerController, skillData.skillId);
		}
	}

	/// <summary>
	/// Damage is fixed for the whole volley, and Y stays at the invoker's height for every strike.
	/// </summary>
	private IEnumerator ShowEffect()
	{
		SetSendingData();
		int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
		Vector3 effectPosition = _invokerTransform.position;
		// The first strike lands 70 units ahead of the invoker, and the last lands 70 + 19 * 50 =
		// 1020 units ahead.
		effectPosition.x = _invokerTransform.position.x + 70 * direction;
		for (int i = 0; i < 20; i++)
		{
			int depth = CommonMethod.CheckDepth(effectPosition.y);
			_effects[0].Show(effectPosition, direction, depth - 1, null);
			if (_skillData.flashEffect && i % _displayEffectCount == 0)
			{
				ImageEffect.instance.ScreenFlash(FLASH_INTENSITY);
			}
			if (_skillData.shakeEffect)
			{
				ImageEffect.instance.ScreenShaken(12f);
			}
			CheckCollision(effectPosition);
			effectPosition.x += 50 * direction;
			yield return new WaitForSeconds(0.1f);
		}
	}

	/// <summary>
	/// With the 40 by 80 range, a target of half width 20 is hit within 60 units horizontally;
	/// overlapping strikes can hit the same target more than once.
	/// </summary>
	private void CheckCollision(Vector3 effectPosition)
	{
		float effectiveRangeX = _skillData.effectiveRangeX;
		float effectiveRangeY = _skillData.effectiveRangeY;
		float x = effectPosition.x;
		float y = effectPosition.y;
		CharacterBehaviorController[] opponentCharacterList = _invokerController.stageManager.GetOpponentCharacterList(_invokerController.belongForceType);
		for (int i = 0; i < opponentCharacterList.Length; i++)
		{
			float num = Mathf.Abs(x - opponentCharacterList[i].selfTransform.position.x);
			float num2 = Mathf.Abs(y - opponentCharacterList[i].selfTransform.position.y);
			if (!(num > effectiveRangeX + opponentCharacterList[i].halfSizeX) && !(num2 > effectiveRangeY + opponentCharacterList[i].halfSizeY) && opponentCharacterList[i].IsAvailableTarget())
			{
				opponentCharacterList[i].OnHit(_sendingData);
			}
			opponentCharacterList[i] = null;
		}
		opponentCharacterList = null;
	}

	/// <summary>
	/// End advances the clip chain, and Effect starts a volley that runs independently of it.
	/// </summary>
	public void ReceiveAnimationEvent(CherryAnimationEvent evt, CherryAnimationData aniData)
	{
		switch (evt.eventType)
		{
		case CherryEventType.End:
			PlayAnimation();
			break;
		case CherryEventType.Effect:
			StartCoroutine(ShowEffect());
			break;
		}
	}
}
