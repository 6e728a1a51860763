// Stand-in for the EasyMotion2D renderer's Camera2D: holds the screen settings the game sets and reads; draws nothing.
using UnityEngine;

namespace EasyMotion2D
{
	public class Camera2D : MonoBehaviour
	{
		// The game lays its screens out on 960 x 640.
		public float screenWidth = 960f;
		public float screenHeight = 640f;
		public bool autoClearScreen = false;
		public Camera2DStretchMode stretchMode = Camera2DStretchMode.None;
	}
}
