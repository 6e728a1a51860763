/// <summary>
/// start is zero and standBy one, so an unset field holds start.
/// </summary>
public enum RoundAniType
{
    start = 0,
    standBy,
}
