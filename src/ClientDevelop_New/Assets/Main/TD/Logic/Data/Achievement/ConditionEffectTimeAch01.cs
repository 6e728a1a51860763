/*
 * Concrete condition-effect time achievement tied to ConditionEffectType.Stun: Init sets id, title
 * key, effect type and currency reward before the base setup, ReleaseSelf nulls the reward after
 * the base release, and GetDescription puts the required duration into its localized text.
 */
using UnityEngine;

/// <summary>
/// ConditionEffectTimeAch01.
/// </summary>
[System.Serializable]
public sealed class ConditionEffectTimeAch01 : BaseConditionEffectTimeAchievement
{
	//=========================================================================
	//	Constant
	//=========================================================================
	//---------------------------------------
	//	SerializeField
	//---------------------------------------
	[SerializeField]
	CurrencyReward	_reward;

	//=========================================================================
	//	Init / Release
	//=========================================================================
	//---------------------------------------
	//	Init
	//---------------------------------------
	public override void Init()
	{
		_id = AchievementId.ConditionEffectTimeAch01;
		_titleKey = "ConditionEffectTimeAch01";
		// The Stun effect is stored before base.Init(), alongside the id and title key.
		_effectType = ConditionEffectType.Stun;
		_baseReward = _reward;
		_reward.Init();
		base.Init();
	}
	//---------------------------------------
	//	ReleaseSelf
	//---------------------------------------
	public override void ReleaseSelf()
	{
		base.ReleaseSelf();
		
		_reward = null;
	}
	//=========================================================================
	//	Functions
	//=========================================================================
	protected override string GetDescription()
	{
		// {0} takes _continuanceTime from the base class rather than a count, so the text shows a
		// time.
		string description = string.Format(TextManager.GetText("ConditionEffectTimeAch01_D"), _continuanceTime);
		return description;
	}
}
