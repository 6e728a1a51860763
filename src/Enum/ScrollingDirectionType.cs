/// <summary>
/// Vertical is zero, so unset fields hold Vertical rather than Horizontal or Both.
/// </summary>
public enum ScrollingDirection
{
    Vertical = 0,
    Horizontal,
    Both,
}
