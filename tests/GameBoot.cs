using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is one world per process: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Boots the game as Player boots it, each test run with its own prefs folder.
public static class GameBoot
{
	public static readonly string runPrefsFolder = Path.Combine(Path.GetTempPath(), "lostrelics-tests-" + Guid.NewGuid().ToString("N"));

	// A first boot on empty prefs.
	public static GameManager Fresh()
	{
		string folder = Path.Combine(runPrefsFolder, Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		return Reboot(folder);
	}

	// As a new process: every object gone, the game's singletons and GameManager's common data dropped, then the
	// game booted again on the prefs in that folder.
	public static GameManager Reboot(string prefsFolder)
	{
		EngineHost.Reset();
		foreach (Type type in typeof(GameManager).Assembly.GetTypes())
		{
			FieldInfo instance = type.GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static);
			if (instance != null && !instance.IsInitOnly && !instance.FieldType.IsValueType)
				instance.SetValue(null, null);
		}
		typeof(GameManager).GetField("_commonSaveData", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		return Program.Boot(prefsFolder);
	}
}
