/*
 * Runs a self-targeted boss buff. Init caches the skill data, one run effect and a support payload
 * that holds a single timed attack change with a colour tint. Invoke pauses attacking and moving,
 * then plays the animation clips one by one, moving to the next clip on each End event. On the
 * Effect event it shows the run effect, may flash or shake the screen, writes the percent boost
 * into the payload and applies it to the invoker itself. After the last clip, EndSkill reports
 * completion to the invoker and then to the listener.
 */
using UnityEngine;

public sealed class StoneGolemBuffController : BaseSkillController,
	IAnimationModuleListener
{
	private StoneGolemBuffData	_skillData;

	void OnDestroy ()
	{
		ReleaseSelf();
	}
	
	public override void ReleaseSelf ()
	{
		base.ReleaseSelf();
		
		_skillData		= null;
	}
	
	public override void Init (CharacterBehaviorController invokerController, ActiveSkillSet skillSet)
	{
		BaseInit(invokerController, skillSet);
		
		InitSkillData();
		InitEffect();
		// Must run after InitSkillData, because it reads continuanceTime and changingColor from
		// _skillData.
		InitSendingData();
	}
	
	// 초기화들------------------------------------------------------
	private void InitSkillData () 
	{
		_skillData					= (StoneGolemBuffData)_skillSet.skillData;
		
		_skillData.invokableTarget		= SkillInvokableTarget.None;
		_skillData.effectiveRangeType	= SkillEffectiveRangeType.Self;
	}

	private void InitEffect () 
	{
		_effects		= new EffectExecuter[1];
		_effects[0]		= new EffectExecuter(EffectId.BossBuffRunEffect, 0.0f, 200);
	}

	private void InitSendingData ()
	{
		_sendingData	= new InvokerData(_invokerController, InvokerDataType.Support);
		
		
		// 공격력 증가
		ConditionEffectData	effect	= null;
		// The effect value starts at 0 here; SetSendingData writes the real percent just before
		// each use.
		effect			= new ConditionEffectData(ConditionEffectType.Status, StatusType.Attack, _skillData.continuanceTime, 0.0f);
		ColorEffectData		colorEffect	= new ColorEffectData(_skillData.changingColor, SpriteRenderModeType.Brightness);
		effect.colorData				= colorEffect;
		
		_sendingData.conditionEffectList.Add(effect);	// Attack
	}
	
	private void SetSendingData ()
	{
		// 공격력 증가
		float	effectValue	= _skillData.powerUpPercent;
		
		// Index 0 is the only entry that InitSendingData adds.
		_sendingData.conditionEffectList[0].effectValue	= effectValue;
		_sendingData.conditionEffectList[0].valueType	= ApplicationValueType.Percent;
		
		_sendingData.isforced		= true;
	}

	//-------------------------------------------------------
	// 실행

	public override void Invoke (Transform target, IBehaviorModuleListener listener)
	{
		_invokerController.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
		_behaviorListener	= listener;

		// Resetting the index makes each cast start from the first clip.
		_currentAnimation	= 0;
		
		_attackModule.Pause();
		_moveModule.Pause();
		
		PlayAnimation();
		
		if (_behaviorListener != null)
		{
			_behaviorListener.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
		}
	}
	
	private void PlayAnimation ()
	{
		// Each End event calls back in here; once the index passes the last clip, the skill ends.
		// With an empty array, EndSkill runs during Invoke, before the listener's StartSkill call.
		if (_currentAnimation < _aniDataArray.Length)
		{
			CherryAnimationData	aniData		= _aniDataArray[_currentAnimation];
			
			_animationModule.Play(aniData, this);
			_currentAnimation++;
		}
		else
		{
			EndSkill();
		}
	}
	
	private void ShowEffect ()
	{
		int	direction	= CommonMethod.CheckDirection(_invokerTransform.localScale.x);

		Vector3 effectPosition		= _invokerTransform.position;

		// The effect is drawn one step below the invoker's renderer depth.
		_effects[0].Show(effectPosition, direction, _invokerRenderer.depth - 1);

		if (_skillData.flashEffect)
		{
			ImageEffect.instance.ScreenFlash(FLASH_INTENSITY);
		}
			
		if (_skillData.shakeEffect)
		{
			ImageEffect.instance.ScreenShaken(12.0f);
		}	
			
		SetSendingData();
		// The invoker passes the Support payload to its own OnHit, so the buff lands on the caster
		// rather than on opponents.
		_invokerController.OnHit(_sendingData);
	}

	protected override void EndSkill ()
	{
		_currentAnimation	= 0;
		
		_invokerController.CompleteSkill(_invokerController, skillData.skillId);
		if (_behaviorListener != null)
		{
			_behaviorListener.CompleteSkill(_invokerController, skillData.skillId);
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
		}
	}
	
	#endregion // IAnimationModuleListener
}
