/*
 * Runs the boss laser skill. Invoke pauses attacking, stops movement and plays the animation clips
 * in turn. An Effect event shows the firing effect at the caster. A Collision event starts a
 * coroutine that steps a small hit box forward ten times, hitting any overlapping opponents and
 * showing ground and hit effects at each step. The damage payload is filled in at the start of
 * each sweep, and EndSkill reports completion after the last clip.
 */
using UnityEngine;

public sealed class StoneGolemLazerController : BaseSkillController, 
	IAnimationModuleListener
{
	/// <summary>
	/// Ten steps of 100 move the box centre from 200 to 1100 ahead of the caster.
	/// </summary>
	private const	int	EFFECT_DISTANCE_GAP	= 100;
	
	private StoneGolemLazerData	_skillData;
	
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
		_skillData					= (StoneGolemLazerData)_skillSet.skillData;
		
		_skillData.invokableTarget		= SkillInvokableTarget.None;
		_skillData.effectiveRangeType	= SkillEffectiveRangeType.Around;
	}
	
	private void InitEffect ()
	{
		_effects		= new EffectExecuter[3];
		_effects[0]		= new EffectExecuter(EffectId.StoneGolemLaserRun, 0.0F, 0);
		_effects[1]		= new EffectExecuter(EffectId.StoneGolemLaserGround, 0.0F, 0);
		_effects[2]		= new EffectExecuter(EffectId.StoneGolemLaserHit, 0.0F, 0);
	}
	
	private void InitSendingData ()
	{
		_sendingData		= new InvokerData(_invokerController, InvokerDataType.Attacking);
		
		
		// HP 감소
		ConditionEffectData	hpConditionEffect	= null;
		hpConditionEffect	= new ConditionEffectData(ConditionEffectType.Status, StatusType.CurrentHp, 0.0F, 0.0F);
		
		_sendingData.conditionEffectList.Add(hpConditionEffect);	// CurrentHp
		
		_sendingData.damageMotion	= true;
	}
	
	private void SetSendingData ()
	{
		float	damage	= (float)_statusData.totalAtk;
		damage	*= _skillData.damageMultiple;
		damage	*= -1.0f;
		
		_sendingData.conditionEffectList[0].effectValue	= damage;
		_sendingData.conditionEffectList[0].valueType	= ApplicationValueType.Constant;
		// damageMotion is already true from InitSendingData; it is set again on every sweep.
		_sendingData.damageMotion = true;
	}
	
	// 실행----------------------------------------------------------

	public override void Invoke (Transform target, IBehaviorModuleListener listener)
	{
		_invokerController.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
		_behaviorListener	= listener;

		_currentAnimation	= 0;

		_attackModule.Pause();	// 공격 일시 중지
		_moveModule.Stop();		// 이동 정지
		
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
			int	direction	= CommonMethod.CheckDirection(_invokerTransform.localScale.x);
			_invokerController.ChangeDirection(direction);
			
			CherryAnimationData	aniData		= _aniDataArray[_currentAnimation];
			
			_animationModule.Play(aniData, this);
			_currentAnimation++;
		}
		else
		{
			EndSkill();
		}
	}
	
	protected override void EndSkill ()
	{
		_currentAnimation	= 0;
		
		_invokerController.CompleteSkill(_invokerController, skillData.skillId);
		if (_behaviorListener != null)
		{
			_behaviorListener.CompleteSkill(_invokerController, _skillData.skillId);
		}
	}

	private void ShowEffect ()
	{		
		Vector3 effectPosition		= _invokerTransform.position;
		Vector3	localScale			= _invokerTransform.localScale;
		int		direction			= CommonMethod.CheckDirection(_invokerTransform.localScale.x);
		
		_effects[0].Show(effectPosition, localScale, direction, _invokerRenderer.depth - 1);
	}
	
	private void ShowGroundEffect (Vector3 effectPosition)
	{
		Vector3	localScale		= _invokerTransform.localScale;
		int		direction		= CommonMethod.CheckDirection(_invokerTransform.localScale.x);

		// Both effects are drawn three steps below the caster's depth at the current sweep point.
		_effects[1].Show(effectPosition, localScale, direction, _invokerRenderer.depth - 3);
		_effects[2].Show(effectPosition, localScale, direction, _invokerRenderer.depth - 3);
	}
	
	private void ShowHitEffect (CharacterBehaviorController controller)
	{
		Vector3	effectPosition	= controller.selfTransform.position;
		Vector3	localScale		= controller.selfTransform.localScale;
		int		direction		= CommonMethod.CheckDirection(_invokerTransform.localScale.x);
		
		_effects[2].Show(effectPosition, localScale, direction, controller.selfRenderer.depth - 1);
	}
	
	private System.Collections.IEnumerator CheckCollision ()
	{
		// Damage is recomputed from totalAtk every time a sweep starts.
		SetSendingData();
		
		// Ten checks, 0.0475 s apart, make the sweep take about 0.475 s.
		int	checkingCount		= 10;
		int	direction			= CommonMethod.CheckDirection(_invokerTransform.localScale.x);	
		float	halfRangeX		= _skillData.effectiveRangeX;
		float	halfRangeY		= _skillData.effectiveRangeY;
		
		// For example, a caster at x 500 facing direction -1 gives a first centre at 300, then
		// 200, and so on down to -600.
		float	rangeCenterX		= _invokerTransform.position.x + (200 * direction);
		float	rangeCenterY		= _invokerTransform.position.y;
		
		Vector3	effectPosition		= new Vector3(rangeCenterX, rangeCenterY, 0);
		
		// The opponent list is fetched once for the whole sweep, so characters added later are not
		// checked.
		CharacterBehaviorController[]	targets	= _invokerController.stageManager.GetOpponentCharacterList(_invokerController.belongForceType);
		
		for (int i = 0; i < checkingCount; ++i)
		{
			yield return new WaitForSeconds(0.0475f);
			
			for (int j = 0; j < targets.Length; ++j)
			{
				float	distanceX	= Mathf.Abs(effectPosition.x - targets[j].selfTransform.position.x);
				float	distanceY	= Mathf.Abs(effectPosition.y - targets[j].selfTransform.position.y);
				
				// No record of earlier hits is kept, so a target that stays inside the moving box
				// is hit again at every step it overlaps.
				if (distanceX > halfRangeX + targets[j].halfSizeX || distanceY > halfRangeY + targets[j].halfSizeY)
				{
					continue;
				}
			
				if (targets[j].IsAvailableTarget())
				{
					targets[j].OnHit(_sendingData);
				}
			}
			// The effects appear at every step, whether or not anything was hit.
			ShowGroundEffect(effectPosition);
			
			
			effectPosition.x	+= (EFFECT_DISTANCE_GAP * direction);
		}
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
				// The sweep runs as a coroutine, so it spans several frames while the animation
				// keeps playing.
				StartCoroutine(CheckCollision());
				break;
		}
	}
	
	#endregion // IAnimationModuleListener
}
