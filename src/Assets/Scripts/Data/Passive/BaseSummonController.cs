/*
 * Runs a summoning skill. Init builds one spawn Phase per monster type in the data, and Invoke
 * pauses attacking and movement and starts the animation chain. Animation events then drive the
 * rest: End plays the next clip or finishes the skill, and Shaken and Flash apply screen effects
 * only when the data enables them. Fire spawns the prepared phases, and Start calls a hook
 * subclasses may override. The Phase array is built once in Init and reused for every cast.
 */
using UnityEngine;

public abstract class BaseSummonController : BaseSkillController, IAnimationModuleListener
{
	protected BaseSummonData _baseSkillData;
	protected Phase[] _monsterCallData;
	
	public override void ReleaseSelf()
	{
		base.ReleaseSelf();
		
		if (_monsterCallData != null) {
			for (int i = 0; i < _monsterCallData.Length; ++i) {
				_monsterCallData[i] = null;
			}
			_monsterCallData = null;
		}
		
		_baseSkillData = null;
	}
	
	
	public override void Init (CharacterBehaviorController invokerController, ActiveSkillSet skillSet)
	{
		BaseInit(invokerController, skillSet);
		
		InitSkillData();
		InitEffect();
	}
	
	protected virtual void InitSkillData()
	{
		_baseSkillData = (BaseSummonData)_skillSet.skillData;
		_baseSkillData.invokableTarget = SkillInvokableTarget.None;
		_baseSkillData.effectiveRangeType = SkillEffectiveRangeType.Self;
		
		// Sized from the data's monster list; an empty list gives an empty array, which
		// CallMonsters then hands to SpawnEnemy as is.
		_monsterCallData = new Phase[_baseSkillData.monsters.Length];
		
		for (int i = 0; i < _monsterCallData.Length; ++i) {
			_monsterCallData[i] = new Phase();
			// Every phase spawns under the Enemy force with no delay.
			_monsterCallData[i]._forceType = DRBelongForceType.Enemy;
			_monsterCallData[i]._phaseDelay = 0f;
			_monsterCallData[i]._characterType = _baseSkillData.monsters[i];
		}
	}
	
	protected virtual void InitEffect()
	{
	}
	
	public override void Invoke (Transform target, IBehaviorModuleListener listener)
	{
		_invokerController.StartSkill(_invokerController, _baseSkillData.skillId, _skillEntryNumber, _isUnbeatable);
		
		_behaviorListener = listener;
		_currentAnimation = 0;
		_attackModule.Pause();
		_moveModule.Pause();
		
		PlayAnimation();
		
		if (_behaviorListener != null) {
			_behaviorListener.StartSkill(_invokerController, _baseSkillData.skillId, _skillEntryNumber, _isUnbeatable);
		}
	}
	
	private void PlayAnimation()
	{
		if (_currentAnimation < _aniDataArray.Length) {
			_animationModule.Play(_aniDataArray[_currentAnimation], this);
			++_currentAnimation;
		} else {
			EndSkill();
		}
	}
	
	protected override void EndSkill()
	{
		_currentAnimation = 0;
		_invokerController.CompleteSkill(_invokerController, skillData.skillId);
		if (_behaviorListener != null) {
			_behaviorListener.CompleteSkill(_invokerController, skillData.skillId);
		}
	}
	
	protected virtual void ShowStartEffect()
	{
	}
	
	protected virtual void CallMonsters()
	{
		foreach (Phase phase in _monsterCallData) {
			// The position is set again on each call because the same Phase objects are handed to
			// SpawnEnemy on every cast.
			phase._position = TopMiddleBottom.RandomAppear;
		}
		_invokerController.stageManager.SpawnEnemy(_monsterCallData);
	}
	
	public void ReceiveAnimationEvent (CherryAnimationEvent evt, CherryAnimationData aniData)
	{
		switch (evt.eventType) {
		case CherryEventType.End:
			PlayAnimation();
			break;
		case CherryEventType.Shaken:
			if (_baseSkillData.shakeEffect) {
				ImageEffect.instance.ScreenShaken(BaseSkillController.SHAKEN_INTENSITY);
			}
			break;
		case CherryEventType.Flash:
			if (_baseSkillData.flashEffect) {
				ImageEffect.instance.ScreenFlash(BaseSkillController.FLASH_INTENSITY);
			}
			break;
		case CherryEventType.Fire:
			CallMonsters();
			break;
		case CherryEventType.Start:
			ShowStartEffect();
			break;
		}
	}
}
