/// <summary>
/// Names the cells of a three-by-three grid with values -4 to 4, MiddleCenter at zero and each row
/// three apart, so for a value v the row is (v+4)/3 and the column (v+4)%3; BottomRight 4 gives row
/// 2, column 2.
/// </summary>
public enum NineDivideArea
{
    // 전체: [-540, 540]
    // 3분할: 1080/3=360
    TopLeft     = -4,                                              // [-540,-180]
    TopCenter   = -3,                                              // [-180,180]
    TopRight    = -2,                                              // [180,540]

    MiddleLeft  = -1,                                              // [-540,-180]
    MiddleCenter= 0,                                               // [-180,180]
    MiddleRight = 1,                                               // [180,540]

    BottomLeft  = 2,                                               // [-540,-180]
    BottomCenter= 3,                                               // [-180,180]
    BottomRight = 4,                                               // [180,540]
}
