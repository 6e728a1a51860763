/*
 * Computes the heal amount from the data's healing type and delivers it on the collision event,
 * either to the stored target or to every available friendly character of the invoker's force.
 */
using UnityEngine;

public abstract class DefaultHealingController : BaseHealingController
{
	protected DefaultHealingData _defaultHealingData;
	
	public override void ReleaseSelf()
	{
		base.ReleaseSelf();
		_defaultHealingData = null;
	}
	
	public override void Init (CharacterBehaviorController invokerController, ActiveSkillSet skillSet)
	{
		// base.Init runs first so that _skillSet is set before the cast below.
		base.Init(invokerController, skillSet);
		_defaultHealingData = (DefaultHealingData)_skillSet.skillData;
	}
	
	protected override void SetSendingData (CharacterBehaviorController target)
	{
		float healingValue = 0f;
		switch (_defaultHealingData.healingType) {
		case HealingType.Multiple:
			healingValue = _invokerController.statusData.totalAtk;
			healingValue *= _defaultHealingData.healingMultiple * (1f + _addedPowerPercent * 0.01f);
			break;
		case HealingType.Percent:
			healingValue = target.statusData.totalMaxHp;
			// Example: max HP 500, healingPercent 10 and a 20 percent bonus give 500 * 10 * 1.2 *
			// 0.01 = 60. Fixed heals ignore the power bonus, and any unlisted type leaves the
			// value at 0.
			healingValue *= _defaultHealingData.healingPercent * (1f + _addedPowerPercent * 0.01f) * 0.01f;
			break;
		case HealingType.Fixed:
			healingValue = _defaultHealingData.healingFixed;
			break;
		}
		_sendingData.conditionEffectList[0].effectValue = healingValue;
		_sendingData.conditionEffectList[0].valueType = ApplicationValueType.Constant;
		_sendingData.isforced = true;
	}
	
	protected override void CheckCollision()
	{
		// The amount is set once here unless this is a whole-party percent heal, which depends on
		// each receiver's max HP and is recomputed per character below; Multiple and Fixed do not
		// read the target.
		if (_defaultHealingData.healingType != HealingType.Percent || _defaultHealingData.isWhole == false) {
			SetSendingData(_targetController);
		}
		
		ShowInvokingEffect();
	
		if (_defaultHealingData.isWhole == false) {
			if (_targetController.IsAvailableTarget()) {
				ShowHitEffect(_targetController);
				_targetController.OnHit(_sendingData);
			}
		} else {
			CharacterBehaviorController[] controllerList = _invokerController.stageManager.GetFriendlyCharacterList(_invokerController.belongForceType);
			
			for (int i = 0, count = controllerList.Length; i < count; ++i) {
				if (controllerList[i].IsAvailableTarget()) {
					if (_defaultHealingData.healingType == HealingType.Percent) {
						SetSendingData(controllerList[i]);
					}
					ShowHitEffect(controllerList[i]);
					controllerList[i].OnHit(_sendingData);
				}
				controllerList[i] = null;
			}
			controllerList = null;
		}
	}
	
}
