/// <summary>
/// Game-center backend choice; None is 0, so an unset field means none.
/// </summary>
public enum GameCenterModuleType
{
	None = 0,
	Amazon = 1,
}
