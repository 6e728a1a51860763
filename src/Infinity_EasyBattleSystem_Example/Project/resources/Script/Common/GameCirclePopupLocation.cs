/// <summary>
/// Six popup anchor spots, bottom row at 0 to 2 and top row at 3 to 5.
/// </summary>
public enum GameCirclePopupLocation
{ 
    BOTTOM_CENTER,
    BOTTOM_LEFT,
    BOTTOM_RIGHT,

    TOP_CENTER,
    TOP_LEFT,
    TOP_RIGHT
}
