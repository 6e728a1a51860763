/*
 * Damages every available opponent within a fixed-length line in front of the invoker. Init caches
 * the skill data and builds one run effect, plus a reusable attacking InvokerData with a single
 * CurrentHp entry and damage motion on. Invoke pauses attack, stops movement and starts the
 * animation chain. An Effect event shows the run effect at the invoker, and a Collision event
 * refreshes the damage and tests each opponent against the line box. End events advance the clips
 * until the skill completes.
 */
using UnityEngine;									// 유니티 전용 변수 등을 사용하려면 추가해야 함.
using System.Collections;							// IEnumerator를 사용하려면 추가해야 함.
using System.Collections.Generic;					// List를 사용하려면 추가해야 함.

public sealed class OculusLineExplosionController : BaseSkillController, IAnimationModuleListener
{
	// OculusAIController 가 라인 위의 적을 찾는 앞쪽 거리.
	private const int LINE_DISTANCE_X = 1000;

	// 외부 설정.
	private OculusLineExplosionData		_skillData;							// 스킬에 관련된 정보.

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
		_skillData						= (OculusLineExplosionData)_skillSet.skillData;
		_skillData.invokableTarget		= SkillInvokableTarget.None;
		_skillData.effectiveRangeType	= SkillEffectiveRangeType.Line;
	}

	void InitEffect()
	{
		_effects			= new EffectExecuter[1];
		_effects[0]			= new EffectExecuter(EffectId.OculusLinexplosionRun, 0f, 0f);
	}

	void InitSendingData()
	{
		_sendingData = new InvokerData(_invokerController, InvokerDataType.Attacking);

		ConditionEffectData effectData	= new ConditionEffectData(ConditionEffectType.Status, StatusType.CurrentHp, 0f, 0f);
		_sendingData.conditionEffectList.Add(effectData);

		_sendingData.damageMotion		= true;
	}

	void SetSendingData()
	{
		// Read at collision time, so the current totalAtk is used; totalAtk 100 with
		// damageMultiple 3 stores -300 as a constant change to CurrentHp.
		float damage				= _statusData.totalAtk;
		damage						*= _skillData.damageMultiple;
		damage						*= -1f;
		_sendingData.conditionEffectList[0].effectValue = damage;
		_sendingData.conditionEffectList[0].valueType	= ApplicationValueType.Constant;
	}
	#endregion


	#region Invoke
	public override void Invoke(Transform target, IBehaviorModuleListener listener)
	{
		_invokerController.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);

		_behaviorListener		= listener;
		_currentAnimation		= 0;

		_attackModule.Pause();
		_moveModule.Stop();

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
			// Facing is applied again before each clip from the current scale, which is the same
			// value CheckCollision later uses to pick the line's side.
			int inputDirection	= CommonMethod.CheckDirection(_invokerTransform.localScale.x);
			_invokerController.ChangeDirection(inputDirection);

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

		if(null != _behaviorListener)
		{
			_behaviorListener.CompleteSkill(_invokerController, _skillData.skillId);
		}
	}

	void ShowEffect()
	{
		int direction				= CommonMethod.CheckDirection(_invokerTransform.localScale.x);
		Vector3 pos					= _invokerTransform.position;
		Vector3 lossyScale			= _invokerTransform.localScale;
		_effects[0].Show(pos, lossyScale, direction, _invokerRenderer.depth-1, null);
	}

	// 바라보는 방향의 라인 위의 적 모두에게 데미지.
	void CheckCollision()
	{
		if(_skillData.flashEffect)
		{
			ImageEffect.instance.ScreenFlash(FLASH_INTENSITY);
		}

		if(_skillData.shakeEffect)
		{
			ImageEffect.instance.ScreenShaken(12f);
		}

		SetSendingData();

		int direction				= CommonMethod.CheckDirection(_invokerTransform.localScale.x);
		// The line reaches the invoker's half width plus the fixed 1000, for example 1050 for
		// halfSizeX 50, whatever the screen size.
		float effectiveRangeX		= _invokerController.halfSizeX + LINE_DISTANCE_X;
		float effectiveRangeY		= _skillData.effectiveRangeY;
		float xPosition				= _invokerTransform.position.x;
		float yPosition				= _invokerTransform.position.y;

		CharacterBehaviorController[] opponentArray	= _invokerController.stageManager.GetOpponentCharacterList(_invokerController.belongForceType);

		for(int i = 0; i < opponentArray.Length; i++)
		{
			// Multiplying by direction measures distance ahead of the invoker, so opponents behind
			// it get a negative forwardX.
			float forwardX			= (opponentArray[i].selfTransform.position.x - xPosition) * direction;
			float distantY			= Mathf.Abs(yPosition - opponentArray[i].selfTransform.position.y);

			// An opponent is kept only if its body overlaps the box. With a reach of 1050 and an
			// opponent halfSizeX of 40, any forwardX from -40 to 1090 passes. Vertically, distantY
			// may reach effectiveRangeY plus the opponent's halfSizeY.
			if((forwardX < -opponentArray[i].halfSizeX) || (forwardX > (effectiveRangeX + opponentArray[i].halfSizeX)) || (distantY > (effectiveRangeY + opponentArray[i].halfSizeY)))
			{
				continue;
			}

			// Opponents in range that are not available targets take no hit.
			if(opponentArray[i].IsAvailableTarget())
			{
				opponentArray[i].OnHit(_sendingData);
			}

			opponentArray[i]		= null;
		}

		opponentArray				= null;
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

			case CherryEventType.Collision:
				CheckCollision();
				break;
		}
	}
	#endregion
}
