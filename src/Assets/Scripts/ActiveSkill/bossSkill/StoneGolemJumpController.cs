/*
 * Runs a boss jump attack as a chain of animation clips driven by animation events. Init must run
 * before Invoke because it fills the skill data, the dust effect and the hit payload. Invoke stops
 * attacking and moving, faces the target and plays the first clip. Each clip's End event plays the
 * next clip until none remain, and then EndSkill reports completion. Move events slide the invoker
 * to the target's height, Effect events show dust and the optional screen effects, and Collision
 * events rebuild the damage and hit each opponent that reports itself available.
 */
using UnityEngine;

/// <summary>
/// 스톤 골렘 점프 스킬 컨트롤러
/// </summary>
public sealed class StoneGolemJumpController : BaseSkillController, 
	IAnimationModuleListener
{
	private StoneGolemJumpData	_skillData;

	// 초기화----------------------------------------------------------
	void OnDestroy ()
	{
		ReleaseSelf();
	}
	
	public override void ReleaseSelf ()
	{
		base.ReleaseSelf();
		
		_skillData	= null;
	}

	public override void Init (CharacterBehaviorController invokerController, ActiveSkillSet skillSet)
	{
		BaseInit(invokerController, skillSet);
		
		InitSkillData();
		InitEffect();
		InitSendingData();
	}

	private void InitSkillData ()
	{
		// The cast throws if the skill set carries a different data type.
		_skillData					= (StoneGolemJumpData)_skillSet.skillData;
		
		_skillData.invokableTarget		= SkillInvokableTarget.Enemy;
		_skillData.effectiveRangeType	= SkillEffectiveRangeType.Around;
	}
	
	private void InitEffect ()
	{
		_effects		= new EffectExecuter[1];
		_effects[0]		= new EffectExecuter(EffectId.StoneGolemDust, 0.0F, 0);
	}
	
	private void InitSendingData ()
	{
		_sendingData		= new InvokerData(_invokerController, InvokerDataType.Attacking);
		
		
		// HP 감소
		ConditionEffectData	hpConditionEffect	= null;
		// The HP entry must stay at index 0, because SetSendingData overwrites its value before
		// every hit.
		hpConditionEffect	= new ConditionEffectData(ConditionEffectType.Status, StatusType.CurrentHp, 0.0F, 0.0F);
		
		_sendingData.conditionEffectList.Add(hpConditionEffect);	// CurrentHp
		
		// 스턴
		ConditionEffectData	stunConditionEffect	= null;
		// The stun time is read only once, here, so later changes to the skill data do not reach
		// this payload.
		stunConditionEffect	= new ConditionEffectData(ConditionEffectType.Stun, StatusType.None, _skillData.stunTime, 0f);
		
		_sendingData.conditionEffectList.Add(stunConditionEffect);
	}
	
	private void SetSendingData ()
	{
		// The damage is negated so that it lowers CurrentHp; for example, totalAtk 100 with
		// damageMultiple 1.5 gives -150.
		float	damage	= (float)_statusData.totalAtk;
		damage	*= _skillData.damageMultiple;
		damage	*= -1.0f;
		
		_sendingData.conditionEffectList[0].effectValue	= damage;
		_sendingData.conditionEffectList[0].valueType	= ApplicationValueType.Constant;
	}
	
	// 실행----------------------------------------------------------
	public override void Invoke (Transform target, IBehaviorModuleListener listener)
	{
		_invokerController.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
		_behaviorListener	= listener;

		// Resetting the index makes PlayAnimation start again from the first clip.
		_currentAnimation	= 0;

		_targetTransform	= target;
		_targetController	= target.GetComponent<CharacterBehaviorController>();
		
		_attackModule.Stop();	// 공격 정지
		_moveModule.Stop();		// 이동 정지

		int	direction	= 1;
		// When the x positions are equal, the invoker keeps the default direction of 1.
		if (_invokerTransform.position.x > _targetTransform.position.x)
		{
			direction		= -1;
		}

		_invokerController.ChangeDirection(direction);
		
		PlayAnimation();
		
		if (_behaviorListener != null)
		{
			_behaviorListener.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
		}
	}
	
	private void PlayAnimation ()
	{
		if (_currentAnimation < _aniDataArray.Length)
		{
			CherryAnimationData	aniData		= _aniDataArray[_currentAnimation];
			
			_animationModule.Play(aniData, this);
			// The index is already past the playing clip, so that clip's End event plays the next
			// one, and after the last clip EndSkill runs.
			_currentAnimation++;
		}
		else
		{
			EndSkill();
		}
	}
	
	protected override void EndSkill ()
	{
		// This undoes the movable flag that Jump set.
		_invokerController.characterData.movable	= false;
		
		_currentAnimation	= 0;
		
		
		_invokerController.CompleteSkill(_invokerController, skillData.skillId);
		if (_behaviorListener != null)
		{
			_behaviorListener.CompleteSkill(_invokerController, skillData.skillId);
		}
	}
	
	private void Jump ()
	{
		_invokerController.characterData.movable	= true;
		
		// Only y changes, so the move is purely vertical.
		Vector3	targetPosition		= _invokerTransform.position;
		targetPosition.y	= _targetTransform.position.y;
		
		float	distance			= Vector3.Distance(_invokerTransform.position, targetPosition);
		// The speed is truncated; a distance of 3.7 gives 7, and any distance under 0.5 gives 0.
		int		behaviorSpeed		= (int)(distance * 2.0F);
	
		_moveModule.Move(targetPosition, behaviorSpeed, MovingDirectionSetting.Default, false, null);
	}

	private void ShowEffect ()
	{
		if (_skillData.flashEffect)
		{
			ImageEffect.instance.ScreenFlash(FLASH_INTENSITY);
		}
			
		if (_skillData.shakeEffect)
		{
			ImageEffect.instance.ScreenShaken(12.0f);
		}
		
		Vector3 effectPosition		= _invokerTransform.position;
		Vector3	localScale			= _invokerTransform.localScale;
		int		direction			= CommonMethod.CheckDirection(_invokerTransform.localScale.x);
		
		// The effect is drawn one depth below the invoker's renderer.
		_effects[0].Show(effectPosition, localScale, direction, _invokerRenderer.depth - 1);
	}
	
	private void CheckCollision ()
	{
		SetSendingData();
		
		CharacterBehaviorController[]	targets	= _invokerController.stageManager.GetOpponentCharacterList(_invokerController.belongForceType);
		
		for (int i = 0; i < targets.Length; ++i)
		{
			if (targets[i].IsAvailableTarget())
			{
				targets[i].OnHit(_sendingData);
			}
			
			// Each entry is cleared once it has been checked.
			targets[i]	= null;
		}
		
		targets	= null;
	}

	#region IAnimationModuleListener
	
	public void ReceiveAnimationEvent (CherryAnimationEvent evt, CherryAnimationData aniData)
	{
		switch (evt.eventType)
		{
			case CherryEventType.End :
				PlayAnimation();
				break;
			
			case CherryEventType.Effect :
				ShowEffect();
				break;
				
			case CherryEventType.Collision :
				CheckCollision();
				break;
				
			case CherryEventType.Move :
				Jump();
				break;
		}
	}
	
	#endregion // IAnimationModuleListener
}
