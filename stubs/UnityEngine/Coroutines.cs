// Stand-in for Unity's coroutine scheduler: runs each coroutine to its first yield at once, then resumes it by what it yielded.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	internal static class Coroutines
	{
		internal enum WaitKind { NextFrame, Seconds, FixedUpdate, Coroutine, Async }

		private static readonly List<Coroutine> _running = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (ReferenceEquals(routine, null))
				return null;
			if (owner._destroyed || ReferenceEquals(owner._gameObject, null) || !owner._gameObject._live || !owner._gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine();
			co._owner = owner;
			co._routine = routine;
			co._methodName = methodName;
			_running.Add(co);
			Advance(co);
			return co;
		}

		// Runs the coroutine to its next yield and notes what it waits for.
		private static void Advance(Coroutine co)
		{
			while (true)
			{
				if (co._done)
					return;
				bool more;
				try
				{
					more = co._routine.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					more = false;
				}
				if (co._done)
					return;   // stopped from inside itself
				if (!more)
				{
					Finish(co);
					return;
				}
				object y = co._routine.Current;
				co._waitFor = null;
				co._yieldFrame = Time.frameCount;
				if (y is WaitForSeconds)
				{
					co._waitKind = WaitKind.Seconds;
					co._resumeAt = Time._time + ((WaitForSeconds)y)._seconds;
				}
				else if (y is WaitForFixedUpdate)
				{
					co._waitKind = WaitKind.FixedUpdate;
				}
				else if (y is Coroutine)
				{
					co._waitKind = WaitKind.Coroutine;
					co._waitFor = y;
					if (((Coroutine)y)._done)
						continue;
				}
				else if (y is IEnumerator)
				{
					Coroutine child = Start(co._owner, (IEnumerator)y, null);
					if (ReferenceEquals(child, null) || child._done)
						continue;
					co._waitKind = WaitKind.Coroutine;
					co._waitFor = child;
				}
				else if (y is AsyncOperation)
				{
					co._waitKind = WaitKind.Async;
					co._waitFor = y;
				}
				else
				{
					// Every other yielded value, null included, resumes after Update on a later
					// frame; Unity instead resumes WaitForEndOfFrame near the end of the same
					// frame.
					co._waitKind = WaitKind.NextFrame;
				}
				return;
			}
		}

		private static void Finish(Coroutine co)
		{
			co._done = true;
			_running.Remove(co);
			// Whoever waits on it goes on at once, as in Unity.
			foreach (Coroutine waiting in _running.ToArray())
			{
				if (!waiting._done && waiting._waitKind == WaitKind.Coroutine && ReferenceEquals(waiting._waitFor, co))
					Advance(waiting);
			}
		}

		// Called by the frame loop: fixedPhase at the start of a frame (WaitForFixedUpdate), else after Update.
		internal static void Resume(bool fixedPhase)
		{
			foreach (Coroutine co in _running.ToArray())
			{
				if (co._done || co._yieldFrame >= Time.frameCount)
					continue;
				bool ready;
				switch (co._waitKind)
				{
					// Unity may run several fixed steps, or none, in one frame; here a
					// WaitForFixedUpdate resumes at most once a frame, in its fixed phase.
					case WaitKind.FixedUpdate: ready = fixedPhase; break;
					case WaitKind.NextFrame: ready = !fixedPhase; break;
					case WaitKind.Seconds: ready = !fixedPhase && Time._time >= co._resumeAt; break;
					case WaitKind.Async: ready = !fixedPhase && ((AsyncOperation)co._waitFor)._isDone; break;
					default: ready = false; break;
				}
				if (ready)
					Advance(co);
			}
		}

		internal static void Stop(MonoBehaviour owner, string methodName, IEnumerator routine)
		{
			foreach (Coroutine co in _running.ToArray())
			{
				if (!ReferenceEquals(co._owner, owner))
					continue;
				if ((methodName != null && co._methodName == methodName) || (routine != null && ReferenceEquals(co._routine, routine)))
					Kill(co);
			}
		}

		internal static void StopAll(MonoBehaviour owner)
		{
			foreach (Coroutine co in _running.ToArray())
			{
				if (ReferenceEquals(co._owner, owner))
					Kill(co);
			}
		}

		private static void Kill(Coroutine co)
		{
			co._done = true;
			_running.Remove(co);
		}

		internal static void Clear()
		{
			foreach (Coroutine co in _running)
				co._done = true;
			_running.Clear();
		}
	}
}
