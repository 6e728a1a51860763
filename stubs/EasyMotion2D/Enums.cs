// Stand-in for the EasyMotion2D renderer: its enums SpriteRendererAnchor, SpriteRendererUpdateMode and Camera2DStretchMode.
namespace EasyMotion2D
{
	// The game names the nine anchors under the names of several renderer versions; the names of one place share its value.
	public enum SpriteRendererAnchor
	{
		None = 0,
		TopLeft = 1,
		UpperLeft = TopLeft,
		LeftTop = TopLeft,
		TopCenter = 2,
		UpperCenter = TopCenter,
		TopRight = 3,
		UpperRight = TopRight,
		MiddleLeft = 4,
		MIDDLE_LEFT = MiddleLeft,
		MiddleCenter = 5,
		Center = MiddleCenter,
		CENTER = MiddleCenter,
		MiddleRight = 6,
		BottomLeft = 7,
		LowerLeft = BottomLeft,
		BottomCenter = 8,
		LowerCenter = BottomCenter,
		BottonCenter = BottomCenter,
		BottomRight = 9,
		LowerRight = BottomRight,
		RightBottom = BottomRight
	}

	public enum SpriteRendererUpdateMode
	{
		EveryFrame,
		TransformChanged,
		OnDemand,
		KeepInList,
		RemoveFromList,
		Player,
		IwGetUpdateCallback
	}

	public enum Camera2DStretchMode
	{
		None,
		Narrow
	}
}
