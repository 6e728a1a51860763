/// <summary>
/// OK is zero and YesNo one, so an unset field holds OK.
/// </summary>
public enum PopupDialogType
{
    OK = 0,                                                     //확인
    YesNo = 1,                                                  //예,아니요
}
