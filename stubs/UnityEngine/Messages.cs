// Stand-in for Unity's script message dispatch: Awake, Start, Update... found by name on each script (any visibility, base classes too).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		private static readonly Dictionary<(Type, string, int), MethodInfo> _cache = new Dictionary<(Type, string, int), MethodInfo>();

		// The most derived method of that name; paramCount -1 = any (no parameters preferred).
		internal static MethodInfo FindMethod(Type type, string name, int paramCount)
		{
			var key = (type, name, paramCount);
			MethodInfo found;
			if (_cache.TryGetValue(key, out found))
				return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo any = null;
				foreach (MethodInfo m in t.GetMethods(Flags))
				{
					if (m.Name != name || m.IsGenericMethodDefinition)
						continue;
					int n = m.GetParameters().Length;
					if (n == paramCount || (paramCount == -1 && n == 0))
					{
						found = m;
						break;
					}
					if (paramCount == -1 && n == 1 && any == null)
						any = m;
				}
				if (found == null)
					found = any;
				if (found != null)
					break;
			}
			_cache[key] = found;
			return found;
		}

		internal static object Invoke(Component target, MethodInfo method, object[] args)
		{
			try
			{
				return method.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			return null;
		}

		// Sends a message to one component if it is a script that has the method. A Start that is a coroutine is started as one.
		internal static void Send(Component target, string name, params object[] args)
		{
			MonoBehaviour script = target as MonoBehaviour;
			if (ReferenceEquals(script, null) || target._destroyed)
				return;
			MethodInfo method = FindMethod(target.GetType(), name, args == null ? 0 : args.Length);
			if (method == null)
				return;
			object result = Invoke(target, method, args == null || args.Length == 0 ? null : args);
			if (result is IEnumerator && method.ReturnType == typeof(IEnumerator))
				Coroutines.Start(script, (IEnumerator)result, null);
		}

		// Sends a message to every live component on an active object.
		internal static void Broadcast(string name, params object[] args)
		{
			foreach (Component c in World.LiveComponents())
			{
				if (!c._destroyed && c._awoken && c._gameObject.activeInHierarchy)
					Send(c, name, args);
			}
		}
	}
}
