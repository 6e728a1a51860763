/// <summary>
/// Conflict handling strategies numbered 0 to 2; the default value 0 is AUTO_RESOLVE_TO_CLOUD.
/// </summary>
public enum GameCircleConflictStrategy
{
	AUTO_RESOLVE_TO_CLOUD = 0,
	AUTO_RESOLVE_TO_IGNORE,
	PLAYER_SELECT
}
