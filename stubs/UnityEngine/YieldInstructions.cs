// Stand-in for Unity's coroutine yield types: YieldInstruction, Coroutine, WaitForSeconds, WaitForFixedUpdate, AsyncOperation.
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	// A running coroutine; `yield return` of it waits until it has finished.
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour _owner;
		internal IEnumerator _routine;
		internal string _methodName;
		internal bool _done;
		internal Coroutines.WaitKind _waitKind;
		internal object _waitFor;
		internal double _resumeAt;
		internal int _yieldFrame;

		internal Coroutine() { }
	}

	// Waits this many seconds of game time (scaled by Time.timeScale).
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float _seconds;

		public WaitForSeconds(float seconds)
		{
			_seconds = seconds;
		}
	}

	// Waits for the next fixed step (here: the start of the next frame).
	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	// A level loading in the background; done once the load has been carried out.
	public class AsyncOperation : YieldInstruction
	{
		internal bool _isDone;

		public bool isDone
		{
			get { return _isDone; }
		}

		public float progress
		{
			get { return _isDone ? 1f : 0f; }
		}
	}
}
