// Stand-in for Unity's Instantiate: a live deep copy of a GameObject tree (serialized fields copied, references inside
// the copied tree pointed at the copies), then Awake/OnEnable on all of it; other assets get a plain copy.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Cloner
	{
		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (ReferenceEquals(original, null) || original._destroyed)
				throw new ArgumentException("The Object you want to instantiate is null.");

			GameObject source = original as GameObject;
			if (ReferenceEquals(source, null) && original is Component)
				source = ((Component)original)._gameObject;
			if (ReferenceEquals(source, null))
				return CopyAsset(original);

			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			List<GameObject> made = new List<GameObject>();
			GameObject copy = CopyTree(source, map, pairs, made);

			Func<Object, Object> remap = delegate (Object o)
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			};
			foreach (KeyValuePair<Component, Component> pair in pairs)
			{
				Serializer.CopyFields(pair.Key, pair.Value, remap, 0);
				if (pair.Key is Behaviour)
					((Behaviour)pair.Value)._enabled = ((Behaviour)pair.Key)._enabled;
			}

			copy.name = source.name + "(Clone)";
			Transform t = copy.transform;
			t.localPosition = position.HasValue ? position.Value : source.transform.position;
			t.localRotation = rotation.HasValue ? rotation.Value : source.transform.rotation;

			foreach (GameObject go in made)
				World.AddLive(go);
			World.RefreshTree(copy);
			return original is Component ? map[original] : copy;
		}

		private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs, List<GameObject> made)
		{
			GameObject go = new GameObject(source.name, false);
			made.Add(go);
			go.tag = source.tag;
			go._activeSelf = source._activeSelf;
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (Component c in source._components)
			{
				if (c is Transform || c._destroyed)
					continue;
				Component added = go.AddComponentSilently(c.GetType());
				map[c] = added;
				pairs.Add(new KeyValuePair<Component, Component>(c, added));
			}
			foreach (Transform child in source.transform._children)
			{
				GameObject childCopy = CopyTree(child._gameObject, map, pairs, made);
				childCopy.transform.SetParentSilently(go.transform);
			}
			return go;
		}

		// A texture, sound or other asset: a new instance with the same field values.
		private static Object CopyAsset(Object original)
		{
			Type type = original.GetType();
			Object copy = (Object)Serializer.NewInstance(type);
			for (Type k = type; k != null && k != typeof(Object); k = k.BaseType)
			{
				foreach (FieldInfo f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(copy, f.GetValue(original));
			}
			copy.name = original.name + "(Clone)";
			return copy;
		}
	}
}
