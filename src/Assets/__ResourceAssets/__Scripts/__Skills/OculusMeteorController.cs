/*
 * Drops a large ball from high above a randomly chosen opponent and damages everything around the
 * landing point. A Fire animation event picks the target and stores its position in _landPosition.
 * It then launches the projectile with this controller as its listener. When the projectile
 * reports CompleteMove, CheckCollision shows the impact effect and hits each available opponent
 * inside the projectile's range box around that point. _landPosition is shared by the two steps,
 * so Fire must run before the landing callback, and skill completion follows only the animation
 * chain, not the landing.
 */
using UnityEngine;									// 유니티 전용 변수 등을 사용하려면 추가해야 함.
using System.Collections;							// IEnumerator를 사용하려면 추가해야 함.
using System.Collections.Generic;					// List를 사용하려면 추가해야 함.

/// <summary>
/// Implements IBehaviorModuleListener so the projectile can report its landing; of the listener
/// members, only CompleteMove does anything.
/// </summary>
public sealed class OculusMeteorController : BaseSkillController, IAnimationModuleListener, IBehaviorModuleListener
{
	// 운석이 떨어지기 시작하는 높이.
	private const float METEOR_HEIGHT = 700f;

	// 외부 설정.
	private OculusMeteorData			_skillData;							// 스킬에 관련된 정보.
	private FireData					_fireData = new FireData();			// 투사체 정보.
	private Vector3						_landPosition;						// 운석이 떨어질 위치.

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
		_skillData						= (OculusMeteorData)_skillSet.skillData;
		_skillData.invokableTarget		= SkillInvokableTarget.None;
		_skillData.effectiveRangeType	= SkillEffectiveRangeType.Around;
	}

	void InitEffect()
	{
		_effects			= new EffectExecuter[1];
		_effects[0]			= new EffectExecuter(EffectId.OculusMeteorRun, 0f, 0f);
	}

	void InitSendingData()
	{
		_sendingData = new InvokerData(_invokerController, InvokerDataType.Attacking);

		ConditionEffectData effectData	= new ConditionEffectData(ConditionEffectType.Status, StatusType.CurrentHp, 0f, 0f);
		_sendingData.conditionEffectList.Add(effectData);

		_sendingData.damageMotion		= true;
	}

	void InitFireData()
	{
		_fireData.projectileData		= ProjectileDataPool.instance.GetProjectileData(ProjectileType.OculusBigBall);
		_fireData.sendingData			= _sendingData;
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

	// 무작위 적의 자리에 하늘에서 큰 마법구를 떨어뜨린다.
	void Fire()
	{
		// With no opponent returned, Fire does nothing: no damage is set, no projectile flies and
		// no collision check follows.
		CharacterBehaviorController target	= CommonMethod.GetRandomOpponentTarget(_invokerController);
		if(null == target)
		{
			return;
		}

		// Damage is fixed at launch, so changes to totalAtk during the fall do not affect this
		// meteor; totalAtk 200 with damageMultiple 2.5 gives -500.
		SetSendingData();

		_landPosition				= target.selfTransform.position;

		// The meteor starts 700 units straight above the target's position at launch time and
		// falls to that same point, so a target that moves away meanwhile can leave the hit area.
		_fireData.SetStartPosition(_landPosition, new Vector2(0f, METEOR_HEIGHT));
		_fireData.SetDestination(_landPosition, 0f, FireDestinationType.Land);

		ProjectileManager.instance.Fire(_fireData, this);
	}

	// 떨어진 자리 주변(투사체 범위)의 적 모두에게 데미지.
	void CheckCollision()
	{
		// Scale and depth come from the landing height through CommonMethod, and the effect is
		// shown with direction 1 whatever way the invoker faces.
		Vector3 landScale			= CommonMethod.CheckScale(_landPosition.y);
		int landDepth				= CommonMethod.CheckDepth(_landPosition.y);
		_effects[0].Show(_landPosition, landScale, 1, landDepth-1, null);

		if(_skillData.flashEffect)
		{
			ImageEffect.instance.ScreenFlash(FLASH_INTENSITY);
		}

		if(_skillData.shakeEffect)
		{
			ImageEffect.instance.ScreenShaken(12f);
		}

		float effectiveRangeX		= _fireData.projectileData.effectiveRangeX;
		float effectiveRangeY		= _fireData.projectileData.effectiveRangeY;

		CharacterBehaviorController[] opponentArray	= _invokerController.stageManager.GetOpponentCharacterList(_invokerController.belongForceType);

		for(int i = 0; i < opponentArray.Length; i++)
		{
			// The range is a box centred on the landing point. With effectiveRangeX 150 and an
			// opponent halfSizeX of 50, any opponent up to 200 units away horizontally passes, and
			// the same test applies vertically.
			float distantX			= Mathf.Abs(_landPosition.x - opponentArray[i].selfTransform.position.x);
			float distantY			= Mathf.Abs(_landPosition.y - opponentArray[i].selfTransform.position.y);

			if((distantX > (effectiveRangeX + opponentArray[i].halfSizeX)) || (distantY > (effectiveRangeY + opponentArray[i].halfSizeY)))
			{
				continue;
			}

			// Opponents inside the box that are not available targets take no hit.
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

			case CherryEventType.Fire:
				Fire();
				break;
		}
	}
	#endregion


	#region IBehaviorModuleListener
	// 운석이 땅에 닿음.
	public void CompleteMove(CharacterBehaviorController moverController)
	{
		CheckCollision();
	}

	public void CancelBehavior(CharacterBehaviorController invokerController, ConditionType condition) {}
	public void CompleteOneAttack(CharacterBehaviorController invokerController) {}
	public void OnOneAttaking(CharacterBehaviorController invokerController) {}
	public void CompleteHit(CharacterBehaviorController hittedController) {}
	public void CompleteAppear(CharacterBehaviorController selfController) {}
	public void CompleteSkill(CharacterBehaviorController invokerController, SkillId skillId) {}
	public void StartSkill(CharacterBehaviorController invokerController, SkillId skillId, int skillEntryNumber, bool isUnbeatable) {}
	public void ChangeCondition(ConditionType condition) {}
	#endregion
}
