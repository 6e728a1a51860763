// The start: does the engine's part, as Unity's player would, and no more.
// The scenes themselves are Unity assets and are not here: each level gets only the camera that every scene
// of the game holds, and the game boots as the main menu scene's controller boots it.
using System;
using System.IO;
using EasyMotion2D;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		Boot(args.Length > 0 ? args[0] : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "LostRelics"));
		for (MercenaryId id = 0; id < MercenaryId.Max; ++id)
		{
			BaseCharacterData data = CharacterDataPool.instance.GetCharacterData(id);
			Console.WriteLine("Hire price " + id + ": " + data.priceGold + " gold, " + data.priceSefirah + " Sefirah");
		}
		EngineHost.Run(3f);
		Application.Quit();
		return EngineHost.exceptions.Count == 0 ? 0 : 1;
	}

	// Points the engine at the game's data and a prefs folder, turns the game's log on, then makes the
	// calls that the main menu scene's controller makes on its first frame.
	public static GameManager Boot(string prefsFolder)
	{
		EngineHost.resourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
		EngineHost.prefsFolder = prefsFolder;
		EngineHost.levelLoaded = level => CreateSceneCamera();
		CRLog.allLogPrint = true;

		CreateSceneCamera();
		GameManager gameManager = GameManager.instance;
		gameManager.MainMenuSceneRefresh(null);
		return gameManager;
	}

	// The main camera of each scene: the 2D camera that CameraUtil reads, with the touch interface on it.
	static void CreateSceneCamera()
	{
		GameObject camera = new GameObject("Camera", typeof(Camera), typeof(Camera2D), typeof(CommonTouchInterface));
		camera.tag = "MainCamera";
	}
}
