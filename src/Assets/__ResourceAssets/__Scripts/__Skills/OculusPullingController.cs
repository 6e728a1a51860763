/*
 * Implements a pulling skill: on invoke it picks one opponent, turns the invoker to face it, and
 * plays the skill's animation clips one after another. Animation events drive the rest: an Effect
 * event shows the effect and hits the target with damage plus a stun, a Collision event moves the
 * target to a point just in front of the invoker, and each End event starts the next clip until
 * none remain. Init must run before Invoke because it builds the effect and the hit data that
 * later steps fill in and send.
 */
using UnityEngine;									// 유니티 전용 변수 등을 사용하려면 추가해야 함.
using System.Collections;							// IEnumerator를 사용하려면 추가해야 함.
using System.Collections.Generic;					// List를 사용하려면 추가해야 함.

public sealed class OculusPullingController : BaseSkillController, IAnimationModuleListener
{
	/// <summary>
	/// Opponents farther than 250 horizontally or 80 vertically are preferred as candidates; nearer
	/// ones are only reached through the random fallback in SelectTarget.
	/// </summary>
	private const int MINIMUM_DISTANCE_X = 250;
	private const int MINIMUM_DISTANCE_Y = 80;
	/// <summary>
	/// The pulled target is moved to 150 units ahead of the invoker on the side it faces.
	/// </summary>
	private const int PULL_POSITION_OFFSETX = 150;

	// 외부 설정.
	private OculusPullingData			_skillData;						// 스킬에 관련된 정보.
	private CharacterBehaviorController _target;						// 타겟.
	private List<CharacterBehaviorController>	_pullingList;				// 끌어당길 캐릭터 리스트.

	#region Default
	void Awake()
	{
		_pullingList = new List<CharacterBehaviorController>();
	}

	void OnDestroy()
	{
		ReleaseSelf();
	}

	public override void ReleaseSelf()
	{
		base.ReleaseSelf();

		if(_pullingList != null)
		{
			_pullingList.Clear();
			_pullingList = null;
		}

		_skillData		= null;
		_target			= null;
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
		_skillData						= (OculusPullingData)_skillSet.skillData;
		_skillData.invokableTarget		= SkillInvokableTarget.None;
		_skillData.effectiveRangeType	= SkillEffectiveRangeType.Single;
	}

	void InitEffect()
	{
		_effects			= new EffectExecuter[1];
		_effects[0]			= new EffectExecuter(EffectId.OculusPullingRun, 0f, 0f);
	}

	void InitSendingData()
	{
		// The order of entries matters: index 0 is the HP damage, whose value SetSendingData fills
		// per hit, and index 1 is a 4-second stun.
		_sendingData = new InvokerData(_invokerController, InvokerDataType.Attacking);

		ConditionEffectData effectData	= null;

		// 데미지.
		effectData				= new ConditionEffectData(ConditionEffectType.Status, StatusType.CurrentHp, 0f, 0f);
		_sendingData.conditionEffectList.Add(effectData);

		// 스턴.
		float stunTime			= 4f;
		effectData				= new ConditionEffectData(ConditionEffectType.Stun, StatusType.None, stunTime, 0f);
		_sendingData.conditionEffectList.Add(effectData);
	}

	void SetSendingData()
	{
		// The damage is made negative because it is applied to CurrentHp; for example, totalAtk
		// 100 with damageMultiple 1.5 gives an effectValue of -150.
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
		// The list is cleared so that candidates from an earlier invoke are not picked again.
		_pullingList.Clear();

		_attackModule.Pause();
		_moveModule.Stop();

		_target					= SelectTarget();

		if(null != _target)
		{
			// For example, with the invoker at x=300 and the target at x=100, the direction
			// becomes -1, so the invoker faces left toward the target.
			int nextDirection		= 1;
			if(_invokerTransform.position.x > _target.selfTransform.position.x)
			{
				nextDirection		= -1;
			}
			_invokerController.ChangeDirection(nextDirection);
		}

		// 실행!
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
		// Each End event comes back here; once every clip has played, the skill is completed
		// instead.
		if(_aniDataArray.Length > _currentAnimation)
		{
			int inputDirection	= CommonMethod.CheckDirection(_invokerTransform.localScale.x);
			_invokerController.ChangeDirection(inputDirection);

			_animationModule.Play(_aniDataArray[_currentAnimation], this);
			// The index is advanced after Play, so the next End event plays the following clip.
			_currentAnimation++;
		}
		else
		{
			EndSkill();
		}
	}

	protected override void EndSkill()
	{
		// This resets the clip index so that the next Invoke starts from the first clip.
		_currentAnimation = 0;

		_invokerController.CompleteSkill(_invokerController, skillData.skillId);

		if(null != _behaviorListener)
		{
			_behaviorListener.CompleteSkill(_invokerController, _skillData.skillId);
		}
	}

	void ShowEffect()
	{
		Vector3 targetPosition		= _invokerTransform.position;
		Vector3 targetLossyScale	= _invokerTransform.localScale;

		int direction				= CommonMethod.CheckDirection(_invokerTransform.localScale.x);
		// A depth one below the invoker's renderer draws the effect behind the character.
		_effects[0].Show(targetPosition, targetLossyScale, direction, _invokerRenderer.depth-1, null);

		// 타겟이 유효한 타겟 인지 마지막 체크.
		if((null != _target) && (_target.IsAvailableTarget()))
		{
			SetSendingData();
			_target.OnHit(_sendingData);
		}
	}

	CharacterBehaviorController SelectTarget()
	{
		CharacterBehaviorController target	= null;
		CharacterBehaviorController[] opponentArray	= _invokerController.stageManager.GetOpponentCharacterList(_invokerController.belongForceType);

		// If there are no opponents, there is no target; the animations still play, but the hit
		// and the pull do nothing.
		if(0 >= opponentArray.Length)
		{
			return null;
		}

		// Target List 만들기.
		for(int i = 0; i < opponentArray.Length; i++)
		{
			float distanceX		= Mathf.Abs(opponentArray[i].selfTransform.position.x - _invokerTransform.position.x);
			float distanceY		= Mathf.Abs(opponentArray[i].selfTransform.position.y - _invokerTransform.position.y);

			if((distanceX > MINIMUM_DISTANCE_X) || (distanceY > MINIMUM_DISTANCE_Y))
			{
				// 이용 가능한 타겟만!~
				if((opponentArray[i].IsAvailableTarget()) && (false == opponentArray[i].isUnbeatableSkill) && (false == opponentArray[i].hitModule.isUnbeatable))
				{
					_pullingList.Add(opponentArray[i]);
				}
			}
		}

		// 리스트에서 선정.
		if(0 < _pullingList.Count)
		{
			// Random.Range with int arguments excludes the maximum, so the index falls in [0,
			// Count). If the chosen candidate is no longer available, the target stays null and no
			// other candidate is tried.
			int index			= Random.Range(0, _pullingList.Count);
			if(_pullingList[index].IsAvailableTarget())
			{
				target				= _pullingList[index];
			}
		}
		// 없으면, 일반 타겟 리스트에서 선정.
		else
		{
			// This fallback draws from all opponents, including near ones, and returns null if the
			// drawn one fails the checks.
			int index			= Random.Range(0, opponentArray.Length);
			if((opponentArray[index].IsAvailableTarget()) && (false == opponentArray[index].isUnbeatableSkill) && (false == opponentArray[index].hitModule.isUnbeatable))
			{
				target				= opponentArray[index];
			}
		}

		return target;
	}

	void PullTarget()
	{
		if((null == _target) || (false == _target.IsAvailableTarget()))
		{
			return;
		}

		int direction				= CommonMethod.CheckDirection(_invokerTransform.localScale.x);
		Vector3 destination			= _invokerTransform.position;

		destination.x				+= direction * PULL_POSITION_OFFSETX;

		_target.moveModule.Move(destination, 2200, MovingDirectionSetting.Default, false, null);
		// Resume is called after Move so the target's move module runs the pull.
		_target.moveModule.Resume();
	}
	#endregion		// SkillProcess.


	#region ReceiveEvent
	public void ReceiveAnimationEvent(CherryAnimationEvent evt, CherryAnimationData aniData)
	{
		// Event types other than End, Effect and Collision are ignored.
		switch(evt.eventType)
		{
			case CherryEventType.End:
				PlayAnimation();
				break;

			case CherryEventType.Effect:
				ShowEffect();
				break;

			case CherryEventType.Collision:
				PullTarget();
				break;
		}
	}
	#endregion
}
