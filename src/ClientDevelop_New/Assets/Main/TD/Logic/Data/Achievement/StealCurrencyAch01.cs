/*
 * Concrete steal-currency achievement with a SkillDepredationGoldReward: Init sets id, title key
 * and reward before the base setup, ReleaseSelf nulls the reward after the base release, and
 * GetDescription inserts the target gold amount, formatted with digit grouping, into its localized
 * text.
 */
using UnityEngine;

/// <summary>
/// StealCurrencyAch01.
/// </summary>
[System.Serializable]
public sealed class StealCurrencyAch01 : BaseStealCurrencyAchievement
{
	//=========================================================================
	//	Constant
	//=========================================================================
	//---------------------------------------
	//	SerializeField
	//---------------------------------------
	[SerializeField]
	SkillDepredationGoldReward	_reward;

	//=========================================================================
	//	Init / Release
	//=========================================================================
	//---------------------------------------
	//	Init
	//---------------------------------------
	public override void Init()
	{
		_id = AchievementId.StealCurrencyAch01;
		_titleKey = "StealCurrencyAch01";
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
		// N0 formats with group separators and no decimals using the current culture; e.g. 1500000
		// becomes "1,500,000" under an English culture.
		string goldCount = _checkCount.ToString("N0");
		string key				= "StealCurrencyAch01_D";
		string description		= TextManager.GetText(key);
		// The already formatted string fills {0}, so grouping is decided here rather than by the
		// localized text.
		string parsedDescription	= string.Format(description, goldCount);
		return parsedDescription;
	}
}
