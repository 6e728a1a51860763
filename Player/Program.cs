// The start: does the engine's part, as Unity's player would, and no more.
// The scenes themselves are Unity assets and are not here: this boots the game as the
// main menu scene's controller does, steps a few seconds of frames, then quits.
using System;
using System.IO;
using UnityEngine;

static class Program
{
	static int Main(string[] args)
	{
		EngineHost.resourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
		EngineHost.prefsFolder = args.Length > 0 ? args[0] : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "LostRelics");
		CRLog.allLogPrint = true;

		GameManager gameManager = GameManager.instance;
		gameManager.MainMenuSceneRefresh(null);
		EngineHost.Run(3f);

		Application.Quit();
		return 0;
	}
}
