// Stand-in for Unity's scene bookkeeping: every object, the live GameObjects, activation messages, Destroy and the frame loop.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	internal static class World
	{
		// Every object not destroyed (live ones, loaded prefabs and art), by instance id.
		internal static readonly Dictionary<int, Object> _all = new Dictionary<int, Object>();
		// Live GameObjects in order of creation.
		internal static readonly List<GameObject> _live = new List<GameObject>();

		internal static bool _inFrame;
		private static readonly List<Object> _pendingDestroy = new List<Object>();
		private static readonly List<KeyValuePair<Object, double>> _delayedDestroy = new List<KeyValuePair<Object, double>>();

		internal static void Register(Object o)
		{
			_all[o.GetInstanceID()] = o;
		}

		internal static void AddLive(GameObject go)
		{
			go._live = true;
			_live.Add(go);
		}

		internal static List<Component> LiveComponents()
		{
			List<Component> list = new List<Component>();
			foreach (GameObject go in _live)
				list.AddRange(go._components);
			return list;
		}

		// ---- activation: Awake the first time an object is active, OnEnable/OnDisable as a component turns on/off ----

		internal static void RefreshComponent(Component c)
		{
			GameObject go = c._gameObject;
			if (c._destroyed || ReferenceEquals(go, null) || !go._live || go._destroyed)
				return;
			bool active = go.activeInHierarchy;
			if (active && !c._awoken)
			{
				c._awoken = true;
				Messages.Send(c, "Awake");
				if (c._destroyed)
					return;
			}
			bool on = c._awoken && c.IsOn();
			if (on && !c._enabledSent)
			{
				c._enabledSent = true;
				Messages.Send(c, "OnEnable");
			}
			else if (!on && c._enabledSent)
			{
				c._enabledSent = false;
				Messages.Send(c, "OnDisable");
			}
			if (!go.activeInHierarchy && c is MonoBehaviour)
				Coroutines.StopAll((MonoBehaviour)c);
		}

		internal static void RefreshTree(GameObject go)
		{
			if (go._destroyed || !go._live)
				return;
			foreach (Component c in go._components.ToArray())
				RefreshComponent(c);
			foreach (Transform child in go.transform._children.ToArray())
				RefreshTree(child.gameObject);
		}

		// ---- Destroy ----

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			if (delay > 0f)
				_delayedDestroy.Add(new KeyValuePair<Object, double>(obj, Time._time + delay));
			else if (_inFrame)
			{
				if (!_pendingDestroy.Contains(obj))
					_pendingDestroy.Add(obj);
			}
			else
				DestroyNow(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj._destroyed)
				return;
			if (obj._isAsset)
			{
				Debug.LogError("Destroying assets is not permitted to avoid data loss: " + obj.name);
				return;
			}
			GameObject go = obj as GameObject;
			Component comp = obj as Component;
			if (!ReferenceEquals(go, null))
				DestroyGameObject(go);
			else if (!ReferenceEquals(comp, null))
				DestroyComponent(comp);
			else
			{
				obj._destroyed = true;
				_all.Remove(obj.GetInstanceID());
			}
		}

		private static void DestroyGameObject(GameObject root)
		{
			List<GameObject> tree = new List<GameObject>();
			Collect(root, tree);
			foreach (GameObject go in tree)
			{
				foreach (Component c in go._components.ToArray())
				{
					if (c._enabledSent && !c._destroyed)
					{
						c._enabledSent = false;
						Messages.Send(c, "OnDisable");
					}
				}
			}
			foreach (GameObject go in tree)
			{
				foreach (Component c in go._components.ToArray())
				{
					if (c._awoken && !c._destroyed)
						Messages.Send(c, "OnDestroy");
				}
			}
			foreach (GameObject go in tree)
			{
				foreach (Component c in go._components)
				{
					if (c is MonoBehaviour)
						Coroutines.StopAll((MonoBehaviour)c);
					c._destroyed = true;
					_all.Remove(c.GetInstanceID());
				}
				go._destroyed = true;
				_all.Remove(go.GetInstanceID());
				_live.Remove(go);
			}
			Transform t = root.transform;
			if (!ReferenceEquals(t._parent, null))
			{
				t._parent._children.Remove(t);
				t._parent = null;
			}
		}

		private static void Collect(GameObject go, List<GameObject> into)
		{
			into.Add(go);
			foreach (Transform child in go.transform._children)
				Collect(child.gameObject, into);
		}

		private static void DestroyComponent(Component c)
		{
			if (c is Transform)
			{
				Debug.LogError("Can't destroy Transform component of '" + c.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
				return;
			}
			if (c._enabledSent)
			{
				c._enabledSent = false;
				Messages.Send(c, "OnDisable");
			}
			if (c._awoken)
				Messages.Send(c, "OnDestroy");
			if (c is MonoBehaviour)
				Coroutines.StopAll((MonoBehaviour)c);
			c._destroyed = true;
			_all.Remove(c.GetInstanceID());
			if (!ReferenceEquals(c._gameObject, null))
				c._gameObject._components.Remove(c);
		}

		// ---- the frame ----

		internal static void Step(float dt)
		{
			if (_inFrame)
				throw new InvalidOperationException("EngineHost.Step called from inside a frame");
			_inFrame = true;
			try
			{
				Time.BeginFrame(dt);
				Coroutines.Resume(true);

				// Step sends no FixedUpdate message itself, unlike Unity's player loop, which runs
				// FixedUpdate steps before Update.
				List<Component> comps = LiveComponents();
				foreach (Component c in comps)
				{
					if (!c._started && !c._destroyed && c._awoken && c.IsOn() && c is MonoBehaviour)
					{
						c._started = true;
						Messages.Send(c, "Start");
					}
				}
				foreach (Component c in comps)
				{
					if (c._started && !c._destroyed && c.IsOn())
						Messages.Send(c, "Update");
				}
				Coroutines.Resume(false);
				foreach (Component c in comps)
				{
					if (c._started && !c._destroyed && c.IsOn())
						Messages.Send(c, "LateUpdate");
				}
				EndOfFrame();
			}
			finally
			{
				_inFrame = false;
			}
		}

		private static void EndOfFrame()
		{
			while (true)
			{
				if (_pendingDestroy.Count > 0)
				{
					Object obj = _pendingDestroy[0];
					_pendingDestroy.RemoveAt(0);
					DestroyNow(obj);
					continue;
				}
				int due = _delayedDestroy.FindIndex(p => p.Value <= Time._time);
				if (due >= 0)
				{
					Object obj = _delayedDestroy[due].Key;
					_delayedDestroy.RemoveAt(due);
					DestroyNow(obj);
					continue;
				}
				if (Application.CarryOutPendingLoad())
					continue;
				break;
			}
			Input.EndFrame();
		}

		// Everything goes without messages (EngineHost.Reset).
		internal static void Clear()
		{
			foreach (Object o in _all.Values)
				o._destroyed = true;
			_all.Clear();
			_live.Clear();
			_pendingDestroy.Clear();
			_delayedDestroy.Clear();
			Coroutines.Clear();
		}
	}
}
