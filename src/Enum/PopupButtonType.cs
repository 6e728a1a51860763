/// <summary>
/// None is -1 while Ok is 0, so an unset field holds Ok, not None.
/// </summary>
public enum PopupButtonType
{
    None = -1,
    Ok = 0,                                             //확인                            
    Yes = 1,                                            //예
    No = 2,                                             //아니요
}
