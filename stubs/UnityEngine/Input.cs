// Stand-in for Unity's UnityEngine.Input: no device; touches, mouse and keys are state that the host sets and the game reads.
// "Down"/"Up" compare this frame's state with the previous frame's: EngineHost.Step calls Input.EndFrame() at the end of each frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		private static Touch[] _touches = new Touch[0];
		private static Vector3 _mousePosition;
		private static bool[] _mouseButtons = new bool[3];
		private static bool[] _previousMouseButtons = new bool[3];
		private static HashSet<KeyCode> _keys = new HashSet<KeyCode>();
		private static HashSet<KeyCode> _previousKeys = new HashSet<KeyCode>();

		// ---- what the game reads ----

		public static Touch[] touches
		{
			get { return (Touch[])_touches.Clone(); }
		}

		public static int touchCount
		{
			get { return _touches.Length; }
		}

		public static Touch GetTouch(int index)
		{
			return _touches[index];
		}

		public static Vector3 mousePosition
		{
			get { return _mousePosition; }
		}

		public static bool GetMouseButtonDown(int button)
		{
			return _mouseButtons[button] && !_previousMouseButtons[button];
		}

		public static bool GetMouseButtonUp(int button)
		{
			return !_mouseButtons[button] && _previousMouseButtons[button];
		}

		public static bool GetKey(KeyCode key)
		{
			return _keys.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return !_keys.Contains(key) && _previousKeys.Contains(key);
		}

		// ---- what the host sets ----

		public static void SetTouches(params Touch[] touches)
		{
			_touches = touches == null ? new Touch[0] : (Touch[])touches.Clone();
		}

		public static void SetMousePosition(Vector3 position)
		{
			_mousePosition = position;
		}

		public static void SetMouseButton(int button, bool pressed)
		{
			_mouseButtons[button] = pressed;
		}

		public static void SetKey(KeyCode key, bool pressed)
		{
			if (pressed)
				_keys.Add(key);
			else
				_keys.Remove(key);
		}

		// End of a frame (called by EngineHost.Step): this frame's state becomes the previous frame's.
		internal static void EndFrame()
		{
			for (int i = 0; i < _mouseButtons.Length; i++)
				_previousMouseButtons[i] = _mouseButtons[i];
			_previousKeys = new HashSet<KeyCode>(_keys);
		}

		// Everything released (called by EngineHost.Reset).
		internal static void Reset()
		{
			_touches = new Touch[0];
			_mousePosition = Vector3.zero;
			_mouseButtons = new bool[3];
			_previousMouseButtons = new bool[3];
			_keys.Clear();
			_previousKeys.Clear();
		}
	}
}
