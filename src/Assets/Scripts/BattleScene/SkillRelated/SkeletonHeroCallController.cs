/*
 * Runs a summoning skill. Init turns each serialized monster type into a spawn Phase for the enemy
 * force with no delay. Invoke pauses attacking and moving and plays the clips in order, advancing
 * one clip on each End event and completing after the last one. The Effect event hands the whole
 * Phase array to the stage manager to spawn. Shaken and Flash events trigger screen effects only
 * when the skill data enables them.
 */
using UnityEngine;
using EasyMotion2D;

public sealed class SkeletonHeroCallController : BaseSkillController, IAnimationModuleListener
{
	private SkeletonHeroCallData _skillData;
	/// <summary>
	/// One Phase per serialized monster, built once in InitSkillData and reused on every cast.
	/// ReleaseSelf drops the references.
	/// </summary>
	private Phase[] _monsterCallData;

	public SkeletonHeroCallController() : base()
	{
	}

	private void OnDestroy()
	{
		ReleaseSelf();
	}

	override public void ReleaseSelf()
	{
		base.ReleaseSelf();
		
		if (_monsterCallData != null)
		{
			for (int i = 0; i < _monsterCallData.Length; i++)
				_monsterCallData[i] = null;
			
			_monsterCallData = null;
		}
		
		_skillData = null;
	}

	override public void Init(CharacterBehaviorController invokerController, ActiveSkillSet skillSet)
	{
		BaseInit(invokerController, skillSet);
		InitSkillData();
	}

	private void InitSkillData()
	{
		_skillData = (SkeletonHeroCallData)_skillSet.skillData;
		_skillData.invokableTarget = SkillInvokableTarget.None;
		_skillData.effectiveRangeType = SkillEffectiveRangeType.Self;
		
		// The array length follows monsters. With an empty monsters array, CallMonsters passes an
		// empty array to SpawnEnemy.
		_monsterCallData = new Phase[_skillData.monsters.Length];
		for (int i = 0; i < _monsterCallData.Length; i++)
		{
			_monsterCallData[i] = new Phase();
			_monsterCallData[i]._forceType = DRBelongForceType.Enemy;
			_monsterCallData[i]._phaseDelay = 0;
			_monsterCallData[i]._characterType = _skillData.monsters[i];
		}
	}

	override public void Invoke(Transform target, IBehaviorModuleListener listener)
	{
		_invokerController.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);

		_behaviorListener = listener;
		_currentAnimation = 0;
		
		_attackModule.Pause();
		_moveModule.Pause();
		
		PlayAnimation();
		if (_behaviorListener != null)
			_behaviorListener.StartSkill(_invokerController, _skillData.skillId, _skillEntryNumber, _isUnbeatable);
	}

	private void PlayAnimation()
	{
		if (_currentAnimation < _aniDataArray.Length)
		{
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
			_behaviorListener.CompleteSkill(_invokerController, skillData.skillId);
	}

	private void CallMonsters()
	{
		// The position is reset on every cast, so the same Phase objects can be spawned again each
		// time.
		foreach (Phase phase in _monsterCallData)
			phase._position = TopMiddleBottom.RandomAppear;

		// All summoned monsters are spawned in one call, at the moment of the animation's Effect
		// event.
		_invokerController.stageManager.SpawnEnemy(_monsterCallData);
	}

	public void ReceiveAnimationEvent(CherryAnimationEvent evt, CherryAnimationData aniData)
	{
		switch (evt.eventType)
		{
		case CherryEventType.End:
			PlayAnimation();
			break;

		// Screen shake and flash come from their own animation events here, not from the Effect
		// event that spawns monsters.
		case CherryEventType.Shaken:
			if (_skillData.shakeEffect)
				ImageEffect.instance.ScreenShaken(12.0f);
			break;
				
		case CherryEventType.Flash:
			if (_skillData.flashEffect)
				ImageEffect.instance.ScreenFlash(FLASH_INTENSITY);
			break;

		case CherryEventType.Effect:
			CallMonsters();
			break;
		}
	}
}
