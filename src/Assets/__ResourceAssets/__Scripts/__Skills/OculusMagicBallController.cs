/*
 * Fires one magic ball at every available opponent at once, each starting from a fixed offset from
 * the invoker. Init runs in a fixed order: skill data, one run effect, then a reusable attacking
 * InvokerData that copies the flash and shake flags. Last comes a shared FireData that carries
 * that InvokerData with no hit effect. Invoke pauses attack, stops movement and starts the
 * animation chain. A Fire event shows the run effect, sets the damage and launches the balls, and
 * End events advance the clips until the skill completes.
 */
using UnityEngine;									// 유니티 전용 변수 등을 사용하려면 추가해야 함.
using System.Collections;							// IEnumerator를 사용하려면 추가해야 함.
using System.Collections.Generic;					// List를 사용하려면 추가해야 함.

public sealed class OculusMagicBallController : BaseSkillController, IAnimationModuleListener
{
	/// <summary>
	/// Static launch offset, shared by all instances and applied to every ball's start point.
	/// </summary>
	private static Vector2 _startPositionOffset = new Vector2(60f, 150f);

	// 외부 설정.
	private OculusMagicBallData			_skillData;							// 스킬에 관련된 정보.
	private FireData					_fireData = new FireData();			// 투사체 정보.

	#region Default
	void OnDestroy()
	{
		ReleaseSelf();
	}

	public override void ReleaseSelf()
	{
		base.ReleaseSelf();

		if(_fireData != null)
		{
			_fireData.ReleaseSelf();
			_fireData	= null;
		}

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
		InitFireData();
	}

	void InitSkillData()
	{
		_skillData						= (OculusMagicBallData)_skillSet.skillData;
		_skillData.invokableTarget		= SkillInvokableTarget.None;
		_skillData.effectiveRangeType	= SkillEffectiveRangeType.All;
	}

	void InitEffect()
	{
		_effects			= new EffectExecuter[1];
		_effects[0]			= new EffectExecuter(EffectId.OculusMagicBallRun, 0f, 0f);
	}

	void InitSendingData()
	{
		_sendingData = new InvokerData(_invokerController, InvokerDataType.Attacking);

		ConditionEffectData effectData	= new ConditionEffectData(ConditionEffectType.Status, StatusType.CurrentHp, 0f, 0f);
		_sendingData.conditionEffectList.Add(effectData);

		_sendingData.damageMotion		= true;
		// These flags travel with the hit data; Fire itself never flashes or shakes the screen.
		_sendingData.flashEffect		= _skillData.flashEffect;
		_sendingData.shakeEffect		= _skillData.shakeEffect;
	}

	void InitFireData()
	{
		_fireData.projectileData		= ProjectileDataPool.instance.GetProjectileData(ProjectileType.OculusDefaultBall);
		_fireData.sendingData			= _sendingData;
		// No hit effect is attached; the run effect is shown once from Fire instead.
		_fireData.hitEffect				= null;
		_fireData.isPiercing			= false;
		_fireData.isBounding			= false;
		_fireData.duplicationHit		= false;
	}

	void SetSendingData()
	{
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

	// 공격 가능한 적 모두에게 마법구를 하나씩 날린다.
	void Fire()
	{
		int direction				= CommonMethod.CheckDirection(_invokerTransform.localScale.x);
		// The run effect plays at the invoker once per Fire event, even when there is no opponent
		// to shoot at.
		_effects[0].Show(_invokerTransform.position, _invokerTransform.localScale, direction, _invokerRenderer.depth-1, null);

		// Damage is set once before the loop, so all balls of one cast carry the same value, for
		// example -240 for totalAtk 120 and damageMultiple 2.
		SetSendingData();

		CharacterBehaviorController[] opponentArray	= _invokerController.stageManager.GetOpponentCharacterList(_invokerController.belongForceType);

		for(int i = 0; i < opponentArray.Length; i++)
		{
			// The shared FireData is re-aimed at the centre of each available opponent before its
			// Fire call; unavailable opponents get no ball.
			if(opponentArray[i].IsAvailableTarget())
			{
				_fireData.SetStartPosition(_invokerTransform.position, _startPositionOffset);
				_fireData.SetDestination(opponentArray[i], FireDestinationType.Center);

				ProjectileManager.instance.Fire(_fireData);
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

			case CherryEventType.Fire:
				Fire();
				break;
		}
	}
	#endregion
}
