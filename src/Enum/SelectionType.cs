/// <summary>
/// None is zero, so an unset field holds None rather than Exit or SaveToServer.
/// </summary>
public enum SelectionPopupType
{
    None = 0,
    Exit,
    SaveToServer,

}
