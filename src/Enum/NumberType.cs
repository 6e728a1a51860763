/// <summary>
/// None is zero, so an unset field holds neither Damage nor Heal.
/// </summary>
public enum NumberType
{
    None = 0,
    Damage,
    Heal,

}
