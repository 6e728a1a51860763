// Stand-in for Unity's UnityEngine.Touch and TouchPhase: a plain settable record of one finger, filled by the host.
namespace UnityEngine
{
	public struct Touch
	{
		public TouchPhase phase { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public int fingerId { get; set; }
		public int tapCount { get; set; }
	}

	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Ended = 3
	}
}
