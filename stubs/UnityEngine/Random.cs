// Stand-in for Unity's UnityEngine.Random: backed by one System.Random.
namespace UnityEngine
{
	public static class Random
	{
		private static System.Random _random = new System.Random();

		// Integers: min inclusive, max exclusive (min when max <= min).
		public static int Range(int min, int max)
		{
			if (max <= min)
				return min;
			return _random.Next(min, max);
		}

		// Floats: both ends inclusive.
		public static float Range(float min, float max)
		{
			float t = (float)(_random.Next(0, 16777217) / 16777216.0);
			return min + (max - min) * t;
		}
	}
}
