/*
 * Health-bar sprite pieces indexed 0 to 13; Max (14) equals the number of entries before it.
 */
using UnityEngine;

public enum HPBarSpriteType
{
	HPBar_Blue_Edge = 0,
	HPBar_Blue_Line,
	HPBar_Frame_Back,
	HPBar_Frame_EdgeL,
	HPBar_Frame_EdgeR,
	HPBar_Frame_Line,
	HPBar_Green_Edge,
	HPBar_Green_Line,
	HPBar_Red_Edge,
	HPBar_Red_Line,
	HPBar_Yellow_Edge,
	HPBar_Yellow_Line,
	HPBar_Gray_Edge,
	HPBar_Gray_Line,
	
	Max,
}
