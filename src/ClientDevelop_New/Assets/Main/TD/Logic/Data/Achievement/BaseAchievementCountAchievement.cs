/*
 * Abstract base for achievements that count how many achievements are unlocked: Init tags the type
 * before the shared count setup, GetDescription formats its localized text with the target count,
 * and CheckAchievement relies on the caller to supply the current unlocked count.
 */
using UnityEngine;

/// <summary>
/// 実績解放数実績
/// </summary>
public abstract class BaseAchievementCountAchievement : BaseCountAchievement
{
	//=========================================================================
	//  Constructor
	//=========================================================================
	protected BaseAchievementCountAchievement() {}

	//=========================================================================
	//  Init / Release
	//=========================================================================
	//---------------------------------------
	//	Init
	//---------------------------------------
	public override void Init()
	{
	    _type = AchievementType.AchievementCount;
		base.Init();
	}
	//=========================================================================
	//	Functions
	//=========================================================================
	//---------------------------------------
	//	GetDescription
	//---------------------------------------
	protected override string GetDescription()
	{
		string raw			= TextManager.GetText("AchievementCountAch_D");
		// Fills {0} in the raw text with _checkCount, e.g. a target of 10 turns "{0} achievements"
		// into "10 achievements".
		string description	= string.Format(raw, _checkCount);
		return description;
	}
	//---------------------------------------
	//	CheckAchievement
	//---------------------------------------
	public AchievementStateType CheckAchievement(int currentAchievementCount)
	{
		// This class does not read the count itself; whatever the caller passes is what CheckCount
		// judges.
		return CheckCount(currentAchievementCount);
	}
}
