/// <summary>
/// Three leaderboard keys numbered 0 to 2, with Max equal to 3.
/// </summary>
public enum LeaderboradId
{
	Arena02BestKillCount,
	EarnedAchievementPoint,
	TotalMercenaryLevel,
	
	Max,
}
