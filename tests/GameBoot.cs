using System;
using System.IO;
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

	// Every object gone, then the game booted again on the prefs in that folder.
	public static GameManager Reboot(string prefsFolder)
	{
		EngineHost.Reset();
		return Program.Boot(prefsFolder);
	}
}
