/*
 * Abstract base for the all-stage-clear achievement: while still Close, CheckAchievement reads the
 * profile's total cleared stages, switches to Clear and stores that through GameManager once the
 * total reaches Values.NUMOF_ALL_STAGE, and reports percentage progress to GameCenterAdaptor on
 * each such check.
 */
using UnityEngine;

/// <summary>
/// 全ステージクリア実績
/// </summary>
public abstract class BaseAllStageCleartAchievement : BaseAchievementData
{
	//=========================================================================
	//  Constructor
	//=========================================================================
	protected BaseAllStageCleartAchievement() {}

	//=========================================================================
	//  Init / Release
	//=========================================================================
	//---------------------------------------
	//	Init
	//---------------------------------------
	public override void Init()
	{
	    _type = AchievementType.AllStageClear;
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
		if (AchievementStateType.Close == _achievementState)
		{
			int clearCount = GameManager.instance.currentProfile._clearStageCountTotal;
			if (Values.NUMOF_ALL_STAGE <= clearCount)
			{
				_achievementState = AchievementStateType.Clear;
				GameManager.instance.SetAchievementState(_id, _achievementState);
			}
			// Multiplying by 100.0f first makes the division floating point: 45 of 60 stages gives
			// 75.0, and a total above NUMOF_ALL_STAGE gives more than 100.
			float percentage = (clearCount * 100.0f) / Values.NUMOF_ALL_STAGE;
			GameCenterAdaptor.instance.UpdateAchievement(_id, percentage);
		}
		return _achievementState;
	}
}
