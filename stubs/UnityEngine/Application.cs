// Stand-in for Unity's UnityEngine.Application: level loading (no scene assets: the host may fill a level through
// EngineHost.levelLoaded), quitting, and the device's fixed answers (Android, English).
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		private static readonly List<string> _levels = new List<string>();
		private static int _loadedLevel;
		private static string _loadedLevelName = string.Empty;
		private static string _pendingLevel;
		private static AsyncOperation _pendingOperation;
		private static int _targetFrameRate = -1;

		public static int loadedLevel
		{
			get { return _loadedLevel; }
		}

		public static string loadedLevelName
		{
			get { return _loadedLevelName; }
		}

		// Carried out at the end of the frame it is called in; at once when called between frames.
		public static void LoadLevel(string name)
		{
			RequestLoad(name, null);
		}

		public static void LoadLevel(int index)
		{
			LoadLevel(LevelName(index));
		}

		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			AsyncOperation op = new AsyncOperation();
			RequestLoad(levelName, op);
			return op;
		}

		// Adds a level's contents to the current one: no scene assets here, so it only records the level.
		public static void LoadLevelAdditive(string levelName)
		{
			IndexOf(levelName);
			if (EngineHost.levelLoaded != null)
				EngineHost.levelLoaded(levelName);
		}

		public static void Quit()
		{
			Messages.Broadcast("OnApplicationQuit");
			PlayerPrefs.Save();
			EngineHost.quitRequested = true;
		}

		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.Android; }
		}

		public static SystemLanguage systemLanguage
		{
			get { return SystemLanguage.English; }
		}

		public static int targetFrameRate
		{
			get { return _targetFrameRate; }
			set { _targetFrameRate = value; }
		}

		public static string temporaryCachePath
		{
			get
			{
				string path = Path.Combine(Path.GetTempPath(), "UnityEngineStandIn-cache");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static string unityVersion
		{
			get { return "4.6.9f1"; }
		}

		// ---- loading ----

		private static string LevelName(int index)
		{
			return index >= 0 && index < _levels.Count ? _levels[index] : index.ToString();
		}

		private static int IndexOf(string levelName)
		{
			int index = _levels.IndexOf(levelName);
			if (index < 0)
			{
				_levels.Add(levelName);
				index = _levels.Count - 1;
			}
			return index;
		}

		private static void RequestLoad(string levelName, AsyncOperation op)
		{
			if (_pendingOperation != null)
				_pendingOperation._isDone = true;
			_pendingLevel = levelName;
			_pendingOperation = op;
			if (!World._inFrame)
				CarryOutPendingLoad();
		}

		// Destroys every object not kept by DontDestroyOnLoad, records the level, lets the host fill it, sends OnLevelWasLoaded.
		internal static bool CarryOutPendingLoad()
		{
			if (_pendingLevel == null)
				return false;
			string levelName = _pendingLevel;
			AsyncOperation op = _pendingOperation;
			_pendingLevel = null;
			_pendingOperation = null;

			foreach (GameObject go in World._live.ToArray())
			{
				if (!go._destroyed && ReferenceEquals(go.transform._parent, null) && !go._dontDestroyOnLoad)
					World.DestroyNow(go);
			}
			_loadedLevel = IndexOf(levelName);
			_loadedLevelName = levelName;
			if (EngineHost.levelLoaded != null)
				EngineHost.levelLoaded(levelName);
			Messages.Broadcast("OnLevelWasLoaded", _loadedLevel);
			if (op != null)
				op._isDone = true;
			return true;
		}

		internal static void Reset()
		{
			_levels.Clear();
			_loadedLevel = 0;
			_loadedLevelName = string.Empty;
			_pendingLevel = null;
			_pendingOperation = null;
			_targetFrameRate = -1;
		}
	}
}
