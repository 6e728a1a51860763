// Stand-in for the EasyMotion2D renderer's SpriteAnimationClip asset: a named clip with its length, frame rate and wrap mode; no keyframes.
using UnityEngine;

namespace EasyMotion2D
{
	public class SpriteAnimationClip : UnityEngine.Object
	{
		public float frameRate = 30f;
		// Seconds. A blank clip (art with no file) is empty and ends as soon as it plays.
		public float length;
		public WrapMode wrapMode = WrapMode.Default;

		public SpriteAnimationClip()
		{
		}
	}
}
