// Stand-in for Unity's UnityEngine.PlayerPrefs: int/float/string values kept in one JSON file in EngineHost.prefsFolder,
// read when first needed and written by Save.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// Every value lives in a dictionary that is read from the file the first time it is needed.
	/// Unity also writes its prefs to disk when the application quits, but here the file changes
	/// only when Save is called, so unsaved changes are lost on DropCache or when the process
	/// exits.
	/// </summary>
	public static class PlayerPrefs
	{
		private const string FileName = "PlayerPrefs.json";
		private static Dictionary<string, object> _values;

		private static string FilePath
		{
			get { return Path.Combine(EngineHost.prefsFolder, FileName); }
		}

		// Each value is stored as "i:", "f:" or "s:" followed by its text.
		private static Dictionary<string, object> Values
		{
			get
			{
				if (_values != null)
					return _values;
				_values = new Dictionary<string, object>();
				if (File.Exists(FilePath))
				{
					Dictionary<string, string> stored = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath));
					foreach (KeyValuePair<string, string> pair in stored)
					{
						string text = pair.Value.Substring(2);
						if (pair.Value.StartsWith("i:"))
							_values[pair.Key] = int.Parse(text, CultureInfo.InvariantCulture);
						else if (pair.Value.StartsWith("f:"))
							_values[pair.Key] = float.Parse(text, CultureInfo.InvariantCulture);
						else
							_values[pair.Key] = text;
					}
				}
				return _values;
			}
		}

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}
		public static void SetInt(string key, int value) { Values[key] = value; }

		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
		}
		public static void SetFloat(string key, float value) { Values[key] = value; }

		public static string GetString(string key) { return GetString(key, string.Empty); }
		public static string GetString(string key, string defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}
		public static void SetString(string key, string value) { Values[key] = value ?? string.Empty; }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); }
		public static void DeleteAll() { Values.Clear(); }

		public static void Save()
		{
			Dictionary<string, string> stored = new Dictionary<string, string>();
			foreach (KeyValuePair<string, object> pair in Values)
			{
				if (pair.Value is int)
					stored[pair.Key] = "i:" + ((int)pair.Value).ToString(CultureInfo.InvariantCulture);
				else if (pair.Value is float)
					stored[pair.Key] = "f:" + ((float)pair.Value).ToString("R", CultureInfo.InvariantCulture);
				else
					stored[pair.Key] = "s:" + pair.Value;
			}
			Directory.CreateDirectory(EngineHost.prefsFolder);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(stored));
		}

		// Forget what was read (EngineHost.Reset); the file stays.
		internal static void DropCache()
		{
			_values = null;
		}
	}
}
