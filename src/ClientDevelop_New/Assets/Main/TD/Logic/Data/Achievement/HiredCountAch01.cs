/*
 * Concrete hire-count achievement whose target is the mercenary cap: Init sets id, title key, a
 * code-fixed _checkCount and currency reward before the base setup, and GetDescription returns its
 * localized text without formatting a number into it.
 */
using UnityEngine;

/// <summary>
/// HiredCountAch01.
/// </summary>
[System.Serializable]
public sealed class HiredCountAch01 : BaseHiredCountAchievement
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
		_id = AchievementId.HiredCountAch01;
		_titleKey = "HiredCountAch01";
		// Overwrites any configured target with Values.MAXNUMOF_MERCENARY; set before base.Init()
		// like the id and title key.
		_checkCount = Values.MAXNUMOF_MERCENARY;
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
	//---------------------------------------
	//	GetDescription
	//---------------------------------------
	protected override string GetDescription()
	{
		// The text key is the title key plus _D, and the count is not inserted into the text.
		string key			= "HiredCountAch01_D";
		string description	= TextManager.GetText(key);
		return description;
	}
}
