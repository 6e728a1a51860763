// Stand-in for Unity's UnityEngine.Time: game time advances only when the host steps a frame (EngineHost.Step).
namespace UnityEngine
{
	public static class Time
	{
		internal static double _time;
		internal static double _realtime;
		private static float _deltaTime;
		private static float _timeScale = 1f;
		internal static int frameCount;

		public static float time
		{
			get { return (float)_time; }
		}

		public static float deltaTime
		{
			get { return _deltaTime; }
		}

		public static float timeScale
		{
			get { return _timeScale; }
			set { _timeScale = value; }
		}

		public static float realtimeSinceStartup
		{
			// Moves only with each stepped dt here, not with the wall clock as in Unity.
			get { return (float)_realtime; }
		}

		internal static void BeginFrame(float dt)
		{
			frameCount++;
			_deltaTime = dt * _timeScale;
			_time += _deltaTime;
			_realtime += dt;
		}

		internal static void Reset()
		{
			_time = 0;
			_realtime = 0;
			_deltaTime = 0f;
			_timeScale = 1f;
			frameCount = 0;
		}
	}
}
