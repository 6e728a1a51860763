/// <summary>
/// Male is zero, so an unset field holds Male, not UnKnown.
/// </summary>
public enum SexType
{
    Male = 0,
    Female,
    UnKnown,
}
