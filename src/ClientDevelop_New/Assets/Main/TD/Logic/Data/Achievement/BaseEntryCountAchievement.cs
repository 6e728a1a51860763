/*
 * Abstract base for mercenary entry-count achievements: Init tags the type ahead of the shared
 * count setup, and CheckAchievement fetches the current profile's entried-mercenary count and
 * passes it to the shared CheckCount, returning whatever state that yields.
 */
using UnityEngine;

/// <summary>
/// 傭兵出撃回数実績
/// </summary>
public abstract class BaseEntryCountAchievement : BaseCountAchievement
{
	//=========================================================================
	//  Constructor
	//=========================================================================
	protected BaseEntryCountAchievement() {}

	//=========================================================================
	//  Init / Release
	//=========================================================================
	//---------------------------------------
	//	Init
	//---------------------------------------
	public override void Init()
	{
	    _type = AchievementType.MercenaryEntriedCount;
		base.Init();
	}
	//=========================================================================
	//	Functions
	//=========================================================================
	//---------------------------------------
	//	CheckAchievement
	//---------------------------------------
	public AchievementStateType CheckAchievement()
	{
		// Unlike the achievement-count base, the count is read here from currentProfile rather
		// than supplied by the caller.
		int currentEntryCount = GameManager.instance.currentProfile.GetNumOfEntriedMercenary();
		return CheckCount(currentEntryCount);
	}
}
