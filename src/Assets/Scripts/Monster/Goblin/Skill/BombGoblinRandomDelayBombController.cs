/*
 * Runs the bomb goblin's delayed random-bomb skill. Invoke pauses attacking and moving and plays
 * the skill clips in order; each End event starts the next clip, and the End after the last clip
 * ends the skill. Each Fire event refreshes damage and lobs a bouncing bomb to a random on-screen
 * point away from the goblin. When that bomb's explosion effect reports a collision, every
 * available opponent inside the effective box around the explosion is hit.
 */
using UnityEngine;
using System;

public sealed class BombGoblinRandomDelayBombController : BaseSkillController, IAnimationModuleListener, IEffectListener
{
	#region BombGoblinRandomDelayBomb::Field

	/// <summary>
	/// Spawn offset of 30 along x with no change in height.
	/// </summary>
	private static Vector2 _startPositionOffset = new Vector2(30f, 0f);

	private BombGoblinRandomDelayBombData _skillData;
	private FireData _fireData = new FireData();

	#endregion


	#region BombGoblinRandomDelayBomb::Method

	private void OnDestroy()
	{
		ReleaseSelf();
	}

	public override void ReleaseSelf()
	{
		base.ReleaseSelf();

		if (_fireData != null)
		{
			_fireData.ReleaseSelf();
			_fireData = null;
		}

		_skillData = null;
	}


	/// <summary>
	/// InitFireData must run after InitEffect and InitSendingData, because it passes both the
	/// explosion effect and the damage payload to the fire data.
	/// </summary>
	public override void Init(CharacterBehaviorController invokerController, ActiveSkillSet skillSet)
	{
		BaseInit(invokerController, skillSet);

		InitSkillData();

		InitEffect();

		InitSendingData();

		InitFireData();
	}


	private void InitSkillData()
	{
		_skillData = _skillSet.skillData as BombGoblinRandomDelayBombData;
		_skillData.invokableTarget = SkillInvokableTarget.None;
		_skillData.effectiveRangeType = SkillEffectiveRangeType.Around;
	}

	private void InitEffect()
	{
		int effectCount = 1;

		_effects = new EffectExecuter[effectCount];

      _effects[0] = new EffectExecuter(EffectId.BombExplosion, 0, 0);
		// The explosion reports its events to this controller, which is how a Collision event
		// reaches CheckCollision.
		_effects[0].listener = this;
	}

	private void InitSendingData()
	{
		_sendingData = new InvokerData(_invokerController, InvokerDataType.Attacking);

		ConditionEffectData tempConditionEffectData = null;


		tempConditionEffectData = new ConditionEffectData(ConditionEffectType.Status, StatusType.CurrentHp, 0f, 0f);
		_sendingData.conditionEffectList.Add(tempConditionEffectData);	
		_sendingData.damageMotion = true;
    }

	private void InitFireData()
	{
		// The bomb bounces, carries the explosion as its hit effect and shares the _sendingData
		// reference, so it delivers whatever SetSendingData last wrote.
		_fireData.projectileData = ProjectileDataPool.instance.GetProjectileData(ProjectileType.Bomb);
		_fireData.sendingData = _sendingData;
		_fireData.hitEffect = _effects[0];
		_fireData.isPiercing = false;
		_fireData.isBounding = true;
		_fireData.duplicationHit = false;
	}

	/// <summary>
	/// The damage is attack times damageMultiple times (1 + addedPowerPercent / 100), negated so
	/// that it lowers CurrentHp.
	/// </summary>
	private void SetSendingData()
	{
		float totalAtk = _statusData.totalAtk;
		totalAtk *= _skillData.damageMultiple * (1 + _addedPowerPercent * 0.01f);
		totalAtk *= -1;

		_sendingData.conditionEffectList[0].effectValue = totalAtk;
		_sendingData.conditionEffectList[0].valueType = ApplicationValueType.Constant;
    }



	/// <summary>
	/// The target argument is ignored, because landing points are chosen at random.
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
		// Once every clip has played, the skill ends directly; there is no run-away phase.
		if (_currentAnimation < _aniDataArray.Length)
		{
			int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
			_invokerController.ChangeDirection(direction);

			_animationModule.Play(_aniDataArray[_currentAnimation], this);
			++_currentAnimation;
		}
		else
		{
			EndSkill();
		}
	}

	private void Fire()
	{
		// Damage is recomputed for every shot, so attack changes between shots take effect.
		SetSendingData ();

		Vector3 destination = RandomPosition ();
		_fireData.SetStartPosition(_invokerTransform.position, _startPositionOffset);
		_fireData.SetDestination(destination, FireDestinationType.Land);

		ProjectileManager.instance.Fire(_fireData);
    }

	private Vector3 RandomPosition()
	{
		// A point is kept once it is more than 200 from the goblin in x or more than 100 in y;
		// drawing repeats until one qualifies.
		float absSkill = 200f;
		float absSkillY = 100f;
		float offset = 100f;
		float minX = CameraUtil.instance.CurrentPositionX() + offset;
		// The width is fixed at 960, so with the camera at x 0 the candidates span 100..860.
		float maxX = CameraUtil.instance.CurrentPositionX() + 960f - offset;
		float minY = Values.FIELD_HEIGHT_MIN;
		float maxY = Values.FIELD_HEIGHT_MAX;

		float randomPositionX = 0;
		float randomPositionY = 0;

		while (true)
		{
			randomPositionX = UnityEngine.Random.Range(minX, maxX);
			randomPositionY = UnityEngine.Random.Range(minY, maxY);
			var absX = Mathf.Abs (randomPositionX - _invokerTransform.position.x);
			var absY = Mathf.Abs (randomPositionY - _invokerTransform.position.y);
			if(absSkill < absX){
				break;
			}
			if(absSkillY < absY){
				break;
			}
		}

		return new Vector3(randomPositionX, randomPositionY, 0f);
	}

	/// <summary>
	/// An opponent is hit when |dx| is at most effectiveRangeX plus its halfSizeX, |dy| passes the
	/// same test in y, and it is available. With range 170 and halfSizeX 30, that reaches 200 in x.
	/// </summary>
	private void CheckCollision(Vector3 position)
	{
		float absRangeX = _skillData.effectiveRangeX;
		float absRangeY = _skillData.effectiveRangeY;

		float posX = position.x;
		float posY = position.y;

		CharacterBehaviorController[] opponentCharacterList = _invokerController.stageManager.GetOpponentCharacterList(_invokerController.belongForceType);

		int length = opponentCharacterList.Length;
		float absX = 0;
		float absY = 0;
		for (int i = 0; i < length; ++i)
		{
			absX = Mathf.Abs(posX - opponentCharacterList[i].selfTransform.position.x);
			absY = Mathf.Abs(posY - opponentCharacterList[i].selfTransform.position.y);

			if (absX <= absRangeX + opponentCharacterList[i].halfSizeX && absY <= absRangeY + opponentCharacterList[i].halfSizeY)
			{
				if (opponentCharacterList[i].IsAvailableTarget())
				{
					opponentCharacterList[i].OnHit(_sendingData);
				}
			}

			opponentCharacterList[i] = null;
		}
		opponentCharacterList = null;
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

	#endregion


	#region BombGoblinRandomDelayBomb::IAnimationModuleListener

	/// <summary>
	/// Each Fire event throws one bomb, so a clip throws as many bombs as it has Fire events.
	/// </summary>
	public void ReceiveAnimationEvent(CherryAnimationEvent evt, CherryAnimationData aniData)
	{
		switch (evt.eventType)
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


	#region BombGoblinRandomDelayBomb::IEffectListener

	/// <summary>
	/// Only Collision events are handled, and the hit centres on the effect channel's position.
	/// </summary>
	public void ReceiveEffectEvent(CherryAnimationEvent evt, EffectChannelController channel, Transform parent)
	{
		switch (evt.eventType)
		{
			case CherryEventType.Collision:
				CheckCollision(channel.selfTransform.position);
				break;
		}
	}

	#endregion
}
