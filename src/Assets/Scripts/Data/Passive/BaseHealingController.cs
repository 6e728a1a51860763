/*
 * Runs a healing skill as a chain of animations. Invoke pauses attacking and movement, faces the
 * target and plays the first clip; each End animation event plays the next clip, and the call
 * after the last clip ends the skill. A Collision event calls the subclass CheckCollision, which
 * uses SetSendingData to put the heal amount into the shared InvokerData and then delivers it.
 * Init must run before Invoke, since it builds the two effects and the sending data those steps
 * use. The isWhole flag from the data decides whether a single target transform is used at all.
 */
using UnityEngine;

public abstract class BaseHealingController : BaseSkillController, IAnimationModuleListener
{
	protected BaseHealingData _baseSkillData;
	

	abstract protected void SetSendingData (CharacterBehaviorController target);
	
	abstract protected void CheckCollision();
	

	
	public override void ReleaseSelf()
	{
		base.ReleaseSelf();
		_baseSkillData = null;
	}
	

	public override void Init (CharacterBehaviorController invokerController, ActiveSkillSet skillSet)
	{
		BaseInit(invokerController, skillSet);
		
		InitSkillData();
		InitEffect();
		InitSendingData();
	}
	
	protected virtual void InitSkillData()
	{
		// The cast expects the skill set to carry a BaseHealingData; any other type throws
		// InvalidCastException here.
		_baseSkillData = (BaseHealingData)_skillSet.skillData;
		
		// Both branches use Single effective range and differ only in the invokable target: None
		// for whole-party heals, which need no chosen target, and Our for single heals.
		if (_baseSkillData.isWhole) {
			skillData.invokableTarget = SkillInvokableTarget.None;
			skillData.effectiveRangeType = SkillEffectiveRangeType.Single;
		} else {
			skillData.invokableTarget = SkillInvokableTarget.Our;
			skillData.effectiveRangeType = SkillEffectiveRangeType.Single;
		}

	}
	
	protected void InitEffect()
	{
		_effects = new EffectExecuter[2];
		// Reads _effectOffsets[0], so effectOffsets must be assigned before Init.
		_effects[0] = new EffectExecuter(EffectId.SpiritOfHealing, _effectOffsets[0].x, _effectOffsets[0].y);
		_effects[1] = new EffectExecuter(EffectId.MageHealingHit, 0f, 0f);
	}
	
	protected void InitSendingData()
	{
		_sendingData = new InvokerData(_invokerController, InvokerDataType.Support);
		// One CurrentHp condition entry with value 0; SetSendingData overwrites entry 0 with the
		// heal amount before each delivery.
		ConditionEffectData effectData = new ConditionEffectData(ConditionEffectType.Status, StatusType.CurrentHp, 0f, 0f);
		_sendingData.conditionEffectList.Add(effectData);
	}

	
	public override void Invoke (Transform target, IBehaviorModuleListener listener)
	{
		_invokerController.StartSkill(_invokerController, _baseSkillData.skillId, _skillEntryNumber, _isUnbeatable);
		
		_behaviorListener = listener;
		_currentAnimation = 0;
		// Whole-party heals ignore target, so target is only dereferenced when isWhole is false.
		if (_baseSkillData.isWhole == false) {
			_targetTransform = target;
			_targetController = target.GetComponent<CharacterBehaviorController>();
		}
		_attackModule.Pause();
		_moveModule.Pause();
		
		PlayAnimation();
		
		if (_behaviorListener != null) {
			_behaviorListener.StartSkill(_invokerController, _baseSkillData.skillId, _skillEntryNumber, _isUnbeatable);
		}
	}
	
	protected void PlayAnimation()
	{
		if (_currentAnimation < _aniDataArray.Length) {
			// Facing starts from the current scale sign and is turned toward the target only for
			// single heals; equal x positions keep the current facing.
			int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);

			if (_baseSkillData.isWhole == false) {
				if (_invokerTransform.position.x > _targetTransform.position.x) {
					direction = -1;
				} else if (_invokerTransform.position.x < _targetTransform.position.x) {
					direction = 1;
				}
			}
			
			_invokerController.ChangeDirection(direction);

			// Passing this as listener routes the clip's events back into ReceiveAnimationEvent,
			// which advances the chain.
			_animationModule.Play(_aniDataArray[_currentAnimation], this);
			++_currentAnimation;
		} else {
			EndSkill();
		}
	}
	
	protected override void EndSkill()
	{
		_currentAnimation = 0;
		_invokerController.CompleteSkill(_invokerController, _baseSkillData.skillId);
		if (_behaviorListener != null) {
			_behaviorListener.CompleteSkill(_invokerController, _baseSkillData.skillId);
		}
	}

	
	protected void ShowInvokingEffect()
	{
		int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
		if (_baseSkillData.isWhole == false) {
			if (_invokerTransform.position.x > _targetTransform.position.x) {
				direction = -1;
			} else if (_invokerTransform.position.x < _targetTransform.position.x) {
				direction = 1;
			}
		}
		
		Vector3 position = _invokerTransform.position;
		Vector3 scale = _invokerTransform.localScale;
		// Drawn at the invoker's position, one depth below the invoker's renderer.
		_effects[0].Show(position, scale, direction, _invokerRenderer.depth - 1);
		
		if (_baseSkillData.flashEffect) {
			ImageEffect.instance.ScreenFlash(BaseSkillController.FLASH_INTENSITY);
		}
		
		if (_baseSkillData.shakeEffect) {
			ImageEffect.instance.ScreenShaken(BaseSkillController.SHAKEN_INTENSITY);
		}
		
	}
	
	protected void ShowHitEffect(CharacterBehaviorController targetController)
	{
		// Attached to the target's transform with no offset.
		_effects[1].Show(Vector3.zero, targetController.selfTransform);
	}
	
	public void ReceiveAnimationEvent (CherryAnimationEvent evt, CherryAnimationData aniData)
	{
		switch (evt.eventType) {
		case CherryEventType.End:
			PlayAnimation();
			break;
		case CherryEventType.Collision:
			CheckCollision();
			break;
		}
	}
}
