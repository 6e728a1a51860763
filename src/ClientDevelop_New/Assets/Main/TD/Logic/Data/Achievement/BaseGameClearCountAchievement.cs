/*
 * Abstract base for game-clear count achievements: Init fixes the type before the shared count
 * setup, and CheckAchievement is left abstract so each subclass picks which saved clear counter it
 * feeds to CheckCount.
 */
using UnityEngine;

/// <summary>
/// イベントクエストクリア数
/// </summary>
public abstract class BaseGameClearCountAchievement : BaseCountAchievement
{
	//=========================================================================
	//	Functions
	//=========================================================================
	//---------------------------------------
	//	CheckAchievement
	//---------------------------------------
	public abstract AchievementStateType CheckAchievement();

	//=========================================================================
	//  Constructor
	//=========================================================================
	protected BaseGameClearCountAchievement() {}

	//=========================================================================
	//  Init / Release
	//=========================================================================
	//---------------------------------------
	//	Init
	//---------------------------------------
	public override void Init()
	{
	    // Set before base.Init(), like the other count bases, so the type is already assigned
	    // during the shared setup.
	    _type = AchievementType.GameClearCount;
		base.Init();
	}
}
