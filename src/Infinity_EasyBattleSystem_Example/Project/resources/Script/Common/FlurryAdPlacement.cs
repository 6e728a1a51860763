/*
 * Seven screen anchor positions for ad placement, numbered 0 to 6 in order.
 */
using UnityEngine;

public enum FlurryAdPlacement
{
	TopLeft,
	TopCenter,
	TopRight,
	Centered,
	BottomLeft,
	BottomCenter,
	BottomRight,
}
