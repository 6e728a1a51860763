public enum PopupSpriteType
{
    TopEdge = 0,                            //상단 윗면
    BottomEdge = 1,                         //하단 아래쪽면
    Horizontal = 2,                         //수평
    Vertical = 3,                           //수직
}
