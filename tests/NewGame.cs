using UnityEngine;

// A new game in slot 0, started as the main menu's slot select starts one, and a town building entered as the
// town scene holds it: its controller on the main camera, its owner sprite under BG_Buildings/<name>/Owner.
public static class NewGame
{
	public static GameManager Start()
	{
		GameManager gameManager = GameBoot.Fresh();
		SaveData saveData = new SaveData();
		Prefs.Save<SaveData>("PlayerPref0", saveData);
		PlayerPrefs.Save();
		saveData.UpdateVersion();
		gameManager.SetSaveFile(0, saveData);
		return gameManager;
	}

	public static T EnterBuilding<T>(string name) where T : BuildingController
	{
		Transform camera = Camera.main.transform;
		Transform buildings = camera.Find("BG_Buildings");
		if (buildings == null)
		{
			buildings = new GameObject("BG_Buildings").transform;
			buildings.parent = camera;
		}
		Transform building = new GameObject(name).transform;
		building.parent = buildings;
		new GameObject("Owner", typeof(EasyMotion2D.SpriteRenderer)).transform.parent = building;

		T controller = camera.gameObject.AddComponent<T>();
		EngineHost.Step(1f / 30f);
		controller.Enter();
		return controller;
	}

	// The stage the stage select sends the player to, as GameManager.SceneTransition records it, and the battle
	// scene's first call once loaded (GameSceneDirector).
	public static void PlayStage(GameManager gameManager, int mainNum)
	{
		gameManager.currentGameStage = new GameStageData(false, false, false, StageSelectAreaType.YGArea, StageType.Normal, mainNum, 0);
		gameManager.DidFinishedSceneTransition();
	}
}
