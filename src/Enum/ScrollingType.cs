/// <summary>
/// Sinerp is zero, so an unset field picks Sinerp over Hermite or Berp.
/// </summary>
public enum ScrollingType
{
    Sinerp = 0,
    Hermite,
    Berp,
}
