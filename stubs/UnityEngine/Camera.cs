// Stand-in for Unity's UnityEngine.Camera: no rendering; a plain orthographic mapping between screen pixels and world units.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		// The device screen (fixed): the game's 960x640 design resolution.
		public const int DeviceWidth = 960;
		public const int DeviceHeight = 640;

		// Half the view height in world units. EasyMotion2D's camera keeps it at half the screen height (one unit per pixel).
		private float _orthographicSize = DeviceHeight * 0.5f;

		public float orthographicSize
		{
			get { return _orthographicSize; }
			set { _orthographicSize = value; }
		}

		public int pixelWidth { get { return DeviceWidth; } }
		public int pixelHeight { get { return DeviceHeight; } }

		// The first live enabled camera tagged "MainCamera", else the first live enabled camera.
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (Component c in World.LiveComponents())
				{
					Camera cam = c as Camera;
					if (cam == null || cam._destroyed || !cam.IsOn())
						continue;
					if (cam.gameObject.tag == "MainCamera")
						return cam;
					if (first == null)
						first = cam;
				}
				return first;
			}
		}

		public static Camera mainCamera
		{
			get { return main; }
		}

		private float unitsPerPixel
		{
			get { return _orthographicSize * 2f / pixelHeight; }
		}

		// Screen pixels (origin bottom-left) to world; z is the distance in front of the camera.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 cam = transform.position;
			float k = unitsPerPixel;
			return new Vector3(cam.x + (position.x - pixelWidth * 0.5f) * k,
			                   cam.y + (position.y - pixelHeight * 0.5f) * k,
			                   cam.z + position.z);
		}

		// World to screen pixels (origin bottom-left); z is the distance in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 cam = transform.position;
			float k = unitsPerPixel;
			return new Vector3((position.x - cam.x) / k + pixelWidth * 0.5f,
			                   (position.y - cam.y) / k + pixelHeight * 0.5f,
			                   position.z - cam.z);
		}
	}
}
