using UnityEngine;

/// <summary>
/// Values run 0 to 3 by position, so Reserv_0 is 3.
/// </summary>
public enum LocalAreaType
{
	YGArea = 0,			// Note: 영구섬
	GDArea,				// Note: 구덩섬
	NFArea,				// Note: 용두섬
	Reserv_0,			// Note: 어디선가 본 섬, 아직은 넣지 않는다.
}
