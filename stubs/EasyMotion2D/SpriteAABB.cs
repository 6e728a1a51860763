// Stand-in for the EasyMotion2D renderer's SpriteAABB: the bounding box of what a renderer shows.
using UnityEngine;

namespace EasyMotion2D
{
	public struct SpriteAABB
	{
		public Rect position;
	}
}
