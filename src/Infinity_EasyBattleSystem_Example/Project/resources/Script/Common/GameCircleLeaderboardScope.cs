/// <summary>
/// Leaderboard scopes, friends or global over several time spans, numbered 0 to 3.
/// </summary>
public enum GameCircleLeaderboardScope
{
	FriendsAllTime,
	GlobalAllTime,
	GlobalDay,
	GlobalWeek
}
