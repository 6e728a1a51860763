/// <summary>
/// Bottom is zero and Top two, so unset fields hold Bottom.
/// </summary>
public enum PatternBoomPositionY
{
    Bottom = 0,
    Middle,
    Top,
}
