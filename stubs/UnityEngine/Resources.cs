// Stand-in for Unity's UnityEngine.Resources: prefabs are JSON files under EngineHost.resourcesPath
// (<path>.json: name, tag, active, position, localScale, components with their serialized fields, children), read as
// Unity's serializer would fill them; art with no file is a blank placeholder named by its path.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public static class Resources
	{
		private static readonly Dictionary<string, GameObject> _prefabs = new Dictionary<string, GameObject>();
		private static readonly Dictionary<string, Object> _assets = new Dictionary<string, Object>();
		private static readonly HashSet<string> _loading = new HashSet<string>();
		private static readonly Dictionary<string, Type> _types = new Dictionary<string, Type>();

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		// A GameObject (or a Component of its root) from a prefab file; for art types, the asset or a blank placeholder.
		public static Object Load(string path, Type systemTypeInstance)
		{
			// Unity's Load with no type, or with Object, returns whatever asset is at the path;
			// here those types look only for a prefab file and give null when there is none, so
			// art must be asked for by its own type.
			Type type = systemTypeInstance ?? typeof(Object);
			if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				GameObject prefab = LoadPrefab(path);
				if (ReferenceEquals(prefab, null))
					return null;
				return typeof(Component).IsAssignableFrom(type) ? prefab.GetComponent(type) : prefab;
			}
			return LoadAsset(path, type);
		}

		// Every object of that type that is not destroyed: live ones, loaded prefabs and loaded art.
		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			return World._all.Values.Where(o => type.IsInstanceOfType(o)).OrderBy(o => o.GetInstanceID()).ToArray();
		}

		internal static void Reset()
		{
			_prefabs.Clear();
			_assets.Clear();
			_loading.Clear();
		}

		private static string FileOf(string path)
		{
			return Path.Combine(EngineHost.resourcesPath, path + ".json");
		}

		private static JsonDocument Parse(string file)
		{
			return JsonDocument.Parse(File.ReadAllText(file), new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip });
		}

		// ---- art and other assets ----

		// An asset file may give the asset's fields: { "fields": { ... } }.
		private static Object LoadAsset(string path, Type type)
		{
			string key = path + "|" + type.FullName;
			Object asset;
			if (_assets.TryGetValue(key, out asset))
				return asset;
			// Unity's Load gives null when no asset exists at the path; this one never does, and
			// instead makes a blank instance that is cached per path and type, so repeated loads
			// return the same placeholder.
			asset = (Object)Serializer.NewInstance(type);
			asset._isAsset = true;
			string file = FileOf(path);
			if (File.Exists(file))
			{
				using (JsonDocument doc = Parse(file))
				{
					JsonElement fields;
					if (doc.RootElement.ValueKind == JsonValueKind.Object && doc.RootElement.TryGetProperty("fields", out fields))
					{
						Context ctx = new Context { file = file };
						FillFields(asset, fields, ctx, 0);
					}
				}
			}
			// Unity names a loaded asset by its file name alone, without the folders; here the
			// whole path becomes the name, even when the file exists.
			asset.name = path;
			_assets[key] = asset;
			return asset;
		}

		// ---- prefabs ----

		private sealed class PendingRef
		{
			internal string path;
			internal Type type;
		}

		private sealed class Context
		{
			internal string file;
			internal GameObject root;
			internal readonly List<Action> fixups = new List<Action>();
		}

		private static GameObject LoadPrefab(string path)
		{
			GameObject prefab;
			if (_prefabs.TryGetValue(path, out prefab))
				return prefab;
			string file = FileOf(path);
			if (!File.Exists(file))
				return null;
			if (!_loading.Add(path))
			{
				Debug.LogError("Prefab " + path + " refers to itself while loading");
				return null;
			}
			try
			{
				using (JsonDocument doc = Parse(file))
				{
					Context ctx = new Context { file = file };
					prefab = BuildObject(doc.RootElement, null, ctx);
					ctx.root = prefab;
					foreach (Action fixup in ctx.fixups)
						fixup();
				}
			}
			finally
			{
				_loading.Remove(path);
			}
			_prefabs[path] = prefab;
			return prefab;
		}

		private static GameObject BuildObject(JsonElement e, Transform parent, Context ctx)
		{
			JsonElement v;
			string name = e.TryGetProperty("name", out v) ? v.GetString() : "GameObject";
			GameObject go = new GameObject(name, false);
			go._isAsset = true;
			go.transform._isAsset = true;
			if (e.TryGetProperty("tag", out v))
				go.tag = v.GetString();
			if (e.TryGetProperty("active", out v))
				go._activeSelf = v.GetBoolean();
			if (e.TryGetProperty("position", out v) || e.TryGetProperty("localPosition", out v))
				go.transform.localPosition = (Vector3)Convert(v, typeof(Vector3), ctx, 0);
			if (e.TryGetProperty("localScale", out v))
				go.transform.localScale = (Vector3)Convert(v, typeof(Vector3), ctx, 0);
			if (e.TryGetProperty("localEulerAngles", out v))
				go.transform.localEulerAngles = (Vector3)Convert(v, typeof(Vector3), ctx, 0);
			if (!ReferenceEquals(parent, null))
				go.transform.SetParentSilently(parent);

			if (e.TryGetProperty("components", out v))
			{
				foreach (JsonElement c in v.EnumerateArray())
				{
					string typeName = c.GetProperty("type").GetString();
					Type type = ResolveType(typeName);
					if (type == null || !typeof(Component).IsAssignableFrom(type))
						throw new InvalidDataException(ctx.file + ": unknown component type '" + typeName + "'");
					Component comp = type == typeof(Transform) ? go.transform : go.AddComponentSilently(type);
					comp._isAsset = true;
					JsonElement x;
					if (c.TryGetProperty("enabled", out x) && comp is Behaviour)
						((Behaviour)comp)._enabled = x.GetBoolean();
					if (c.TryGetProperty("fields", out x))
						FillFields(comp, x, ctx, 0);
					else
						Serializer.FillDefaults(comp, 0);
				}
			}
			if (e.TryGetProperty("children", out v))
			{
				foreach (JsonElement child in v.EnumerateArray())
					BuildObject(child, go.transform, ctx);
			}
			return go;
		}

		// Sets the named fields (or, failing a field, a public property) of target, then gives absent ones Unity's defaults.
		private static void FillFields(object target, JsonElement fields, Context ctx, int depth)
		{
			Type type = target.GetType();
			List<Serializer.SField> known = Serializer.Fields(type);
			foreach (JsonProperty p in fields.EnumerateObject())
			{
				Serializer.SField s = known.FirstOrDefault(k => k.field.Name == p.Name);
				if (s != null)
				{
					FieldInfo f = s.field;
					Assign(Convert(p.Value, f.FieldType, ctx, depth), value => f.SetValue(target, value), ctx);
					continue;
				}
				PropertyInfo prop = type.GetProperty(p.Name, BindingFlags.Instance | BindingFlags.Public);
				if (prop != null && prop.CanWrite)
				{
					Assign(Convert(p.Value, prop.PropertyType, ctx, depth), value => prop.SetValue(target, value), ctx);
					continue;
				}
				Debug.LogWarning(ctx.file + ": " + type.Name + " has no serialized field '" + p.Name + "'");
			}
			Serializer.FillDefaults(target, depth);
		}

		private static void Assign(object value, Action<object> set, Context ctx)
		{
			PendingRef pending = value as PendingRef;
			if (pending == null)
			{
				set(value);
				return;
			}
			set(null);
			ctx.fixups.Add(() => set(Resolve(pending, ctx)));
		}

		// "./" = the prefab's root, "./A/B" = its child A's child B; a Component field gets that object's component.
		private static object Resolve(PendingRef pending, Context ctx)
		{
			Transform t = ctx.root.transform.Find(pending.path.Substring(2));
			if (ReferenceEquals(t, null))
			{
				Debug.LogWarning(ctx.file + ": no object at '" + pending.path + "'");
				return null;
			}
			if (pending.type == typeof(GameObject) || pending.type == typeof(Object))
				return t.gameObject;
			return t.gameObject.GetComponent(pending.type);
		}

		private static object Convert(JsonElement e, Type t, Context ctx, int depth)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Null:
					return null;
				case JsonValueKind.True:
				case JsonValueKind.False:
					return System.Convert.ChangeType(e.GetBoolean(), t, CultureInfo.InvariantCulture);
				case JsonValueKind.Number:
					if (t.IsEnum)
						return Enum.ToObject(t, e.GetInt64());
					if (t == typeof(float))
						return (float)e.GetDouble();
					if (t == typeof(int) || t == typeof(long) || t == typeof(short) || t == typeof(byte) || t == typeof(uint) || t == typeof(ulong) || t == typeof(ushort) || t == typeof(sbyte))
						return System.Convert.ChangeType(e.GetDecimal(), t, CultureInfo.InvariantCulture);
					return System.Convert.ChangeType(e.GetDouble(), t, CultureInfo.InvariantCulture);
				case JsonValueKind.String:
					string s = e.GetString();
					if (t == typeof(string) || t == typeof(object))
						return s;
					if (t.IsEnum)
						return Enum.Parse(t, s);
					if (typeof(Object).IsAssignableFrom(t))
					{
						if (s.StartsWith("./") && (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t)))
							return new PendingRef { path = s, type = t };
						return Load(s, t);
					}
					return System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
				case JsonValueKind.Array:
					return ConvertArray(e, t, ctx, depth);
				case JsonValueKind.Object:
					object o = Serializer.NewInstance(t);
					FillFields(o, e, ctx, depth + 1);
					return o;
			}
			throw new InvalidDataException(ctx.file + ": can't read " + e + " as " + t.Name);
		}

		// A JSON array: an array or List<T> field, or a struct (Vector3, Color...) given as its numbers in field order.
		private static object ConvertArray(JsonElement e, Type t, Context ctx, int depth)
		{
			if (t.IsArray || Serializer.IsList(t))
			{
				Type elementType = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
				int count = e.GetArrayLength();
				IList list = t.IsArray ? (IList)Array.CreateInstance(elementType, count) : (IList)Activator.CreateInstance(t);
				int i = 0;
				foreach (JsonElement item in e.EnumerateArray())
				{
					object value = Convert(item, elementType, ctx, depth);
					int index = i++;
					if (t.IsArray)
						Assign(value, x => list[index] = x, ctx);
					else if (value is PendingRef)
					{
						list.Add(null);
						Assign(value, x => list[index] = x, ctx);
					}
					else
						list.Add(value);
				}
				return list;
			}
			if (t.IsValueType)
			{
				object boxed = Activator.CreateInstance(t);
				List<Serializer.SField> fields = Serializer.Fields(t);
				int i = 0;
				foreach (JsonElement item in e.EnumerateArray())
				{
					if (i >= fields.Count)
						break;
					FieldInfo f = fields[i++].field;
					f.SetValue(boxed, Convert(item, f.FieldType, ctx, depth));
				}
				return boxed;
			}
			throw new InvalidDataException(ctx.file + ": can't read an array as " + t.Name);
		}

		// A type by name: the game's (global namespace) first, then UnityEngine's and EasyMotion2D's, or a full name.
		private static Type ResolveType(string name)
		{
			Type found;
			if (_types.TryGetValue(name, out found))
				return found;
			found = Search(name);
			if (found == null)
			{
				LoadReferencedAssemblies();
				found = Search(name);
			}
			if (found != null)
				_types[name] = found;
			return found;
		}

		private static Type Search(string name)
		{
			Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
			foreach (string candidate in new[] { name, "UnityEngine." + name, "EasyMotion2D." + name })
			{
				foreach (Assembly a in assemblies)
				{
					Type t = a.GetType(candidate);
					if (t != null)
						return t;
				}
			}
			return null;
		}

		private static void LoadReferencedAssemblies()
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				foreach (AssemblyName reference in a.GetReferencedAssemblies())
				{
					try
					{
						Assembly.Load(reference);
					}
					catch (Exception)
					{
					}
				}
			}
		}
	}
}
