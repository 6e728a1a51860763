// Stand-in for the Unity player's main loop: the host (Player program, tests) steps frames and sets folders.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class EngineHost
	{
		// Folder holding the Resources files (prefab JSON files); default: "Resources" beside the running assembly.
		public static string resourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");

		// Folder of the PlayerPrefs file.
		public static string prefsFolder = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs");

		// Called with a level's name when it is loaded (after the old level's objects are gone, before OnLevelWasLoaded),
		// and by LoadLevelAdditive: scenes are Unity assets that are not here, so the host may build a level's objects.
		public static Action<string> levelLoaded;

		// Set by Application.Quit.
		public static bool quitRequested;

		// Exceptions thrown by scripts (messages, coroutines) and passed to Debug.LogException; Unity logs them and goes on.
		public static readonly List<Exception> exceptions = new List<Exception>();

		// One frame: time advances by dt * timeScale; pending Starts, Update, coroutines, LateUpdate, then the deferred
		// Destroys and level load.
		public static void Step(float dt)
		{
			World.Step(dt);
		}

		// Steps frames until that much game time has passed (while timeScale is 0, frames count their unscaled time).
		public static void Run(float seconds, float dt = 1f / 30f)
		{
			double passed = 0;
			while (passed < seconds - 1e-6)
			{
				Step(dt);
				passed += Time.deltaTime > 0f ? Time.deltaTime : dt;
			}
		}

		// Sends OnApplicationPause(paused) to every live script, as Unity does when the app goes to or comes from the background.
		public static void SendApplicationPause(bool paused)
		{
			Messages.Broadcast("OnApplicationPause", paused);
		}

		// Destroys every object (DontDestroyOnLoad ones too) without messages; time, input, levels, loaded prefabs and the
		// PlayerPrefs cache start over.
		public static void Reset()
		{
			World.Clear();
			Time.Reset();
			Input.Reset();
			Application.Reset();
			Resources.Reset();
			PlayerPrefs.DropCache();
			quitRequested = false;
			exceptions.Clear();
		}
	}
}
