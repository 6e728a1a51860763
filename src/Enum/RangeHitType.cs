/// <summary>
/// None is zero, so an unset field holds None, not Projectile or Instance.
/// </summary>
public enum RangeHitType
{
    None = 0,
    Projectile,
    Instance,
}
