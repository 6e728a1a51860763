/// <summary>
/// None is -1, so Barrack starts at 0 and Max equals the building count, 5.
/// </summary>
public enum EventBuildings
{
	None = -1,
	
	Barrack,
	Forge,
	HallOfFame,
	Pub,
	BlackMarket,
	
	Max,
}
