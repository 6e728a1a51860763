/// <summary>
/// None is zero, so an unset field holds None; Default comes last at four, after Walk, Run and
/// Teleport.
/// </summary>
public enum MovingType
{
    None = 0,                                                         //아무것도 없음
    Walk,                                                             //걷기
    Run,                                                              //뛰기
    Teleport,                                                         //텔레포트
    Default,                                                          //Default
}
