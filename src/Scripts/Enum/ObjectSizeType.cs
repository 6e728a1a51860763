/// <summary>
/// Values 0 to 8 match ShadowSpriteType name for name, SSS through WolfRider.
/// </summary>
public enum ObjectSizeType
{
    SSS = 0,
    SS = 1,
    S = 2,
    M = 3,
    L = 4,
    XL = 5,
    XXL = 6,
    XXXL = 7,
    WolfRider = 8,
}
