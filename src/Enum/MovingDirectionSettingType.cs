/// <summary>
/// None is zero, so a field left at its default holds None.
/// </summary>
public enum MovingDirectionSetting
{
    None = 0,                                                         //아무것도 없음
    Default,
    Rotation,
}
