using System;
using EasyMotion2D;
using UnityEngine;
using Xunit;

// A new game in slot 0, started as the main menu's slot select starts one; the scenes it goes to, built as their
// scene assets hold them when their level loads; and the touches a player makes.
public static class NewGame
{
	/// <summary>
	/// The steps run in the slot select's order: store the empty save, flush prefs, bring the save
	/// to the current version, then hand it to GameManager.
	/// </summary>
	public static GameManager Start()
	{
		GameManager gameManager = GameBoot.Fresh();
		SaveData saveData = new SaveData();
		Prefs.Save<SaveData>("PlayerPref0", saveData);
		PlayerPrefs.Save();
		saveData.UpdateVersion();
		gameManager.SetSaveFile(0, saveData);
		// The host's handler is kept and called first, so its own level-load work still runs
		// before the test builds the scene.
		Action<string> hostLevelLoaded = EngineHost.levelLoaded;
		EngineHost.levelLoaded = level => {
			hostLevelLoaded(level);
			if (level == "LoadingScenePre")
				new GameObject("LoadingScenePre", typeof(LoadingScenePreController));
			else if (level == "TownScene")
				BuildTown();
			else if (level.StartsWith("YG_") || level.StartsWith("GD_") || level.StartsWith("NF_"))
				BuildBattle();
		};
		return gameManager;
	}

	// The town from the street: a touch on the building's sign, its speech touched through, the building open.
	public static T EnterBuilding<T>(string name) where T : BuildingController
	{
		GameManager.instance.SceneTransition(new TownSceneParamData(SceneType.Town, true, BuildingType.Street));
		// The street scrolls in first, and touches are ignored until isAbleTouch is set. A tap
		// before then would miss the sign.
		RunUntil(() => Application.loadedLevelName == "TownScene" && GameManager.instance.isAbleTouch);	// the street scrolls in first
		TouchThroughSpeech();	// the town's news on arrival
		// The sign's world position is mapped to screen space, so the tap lands inside its 120×120
		// collider.
		Tap(Camera.main.WorldToScreenPoint(GameObject.Find("BuildingSigns").transform.Find(name).position));
		Transform building = Camera.main.transform.Find("BG_Buildings/" + name);
		Assert.True(building.gameObject.active);
		Assert.NotNull(GameObject.Find("Plumage(Clone)"));	// the owner's speech
		TouchThroughSpeech();
		Assert.True(building.Find("Owner").GetComponent<SpriteRenderer>().visible);
		return Camera.main.GetComponent<T>();
	}

	// The stage the stage select sends the player to, as GameManager.SceneTransition records it, and the battle
	// scene's first call once loaded (GameSceneDirector).
	public static void PlayStage(GameManager gameManager, int mainNum)
	{
		gameManager.currentGameStage = new GameStageData(false, false, false, StageSelectAreaType.YGArea, StageType.Normal, mainNum, 0);
		gameManager.DidFinishedSceneTransition();
	}

	// The stage select's start of stage YG mainNum-0, open as the stage select offers it (the prologue opens the
	// first; a cleared one is played again): the battle level loaded with its map, its opening story touched
	// through until the player has control.
	public static GameSceneManager EnterBattle(int mainNum)
	{
		// Index is mainNum - 1, so stage 1 is slot 0. Only a closed stage is opened, so a cleared
		// one stays Clear.
		if (GameManager.instance.currentProfile._stageOpenNormalYG[mainNum - 1] == StageOpenType.Close)
			GameManager.instance.currentProfile._stageOpenNormalYG[mainNum - 1] = StageOpenType.Open;
		GameManager.instance.SceneTransition(new GameSceneParamData(SceneType.Game, false, StageSelectAreaType.YGArea, StageType.Normal, mainNum, 0));
		RunUntil(() => Camera.main.GetComponent<GameSceneManager>() != null);
		GameSceneManager battle = Camera.main.GetComponent<GameSceneManager>();
		// Each pass waits for speech or control and then taps the speech away. The whole loop
		// gives up after 180 s of game time.
		for (float end = Time.time + 180f; !battle.ableToControl && Time.time < end; )
		{
			RunUntil(() => battle.ableToControl || GameObject.Find("Plumage(Clone)") != null);
			TouchThroughSpeech();
		}
		return battle;
	}

	public static void RunUntil(Func<bool> done)
	{
		// Steps of 1/30 s give at most 180 × 30 = 5400 frames before giving up. A condition that
		// never comes true leaves the caller's asserts to fail.
		for (float end = Time.time + 180f; !done() && Time.time < end; )
			EngineHost.Step(1f / 30f);
	}

	public static void TouchThroughSpeech()
	{
		while (GameObject.Find("Plumage(Clone)") != null)
			Tap(new Vector2(480, 40));
	}

	public static void Tap(Vector2 screen)
	{
		// A tap spans three frames: Began, Ended, then no touches. The last frame leaves the touch
		// list empty for the next tap.
		Input.SetTouches(new Touch { phase = TouchPhase.Began, position = screen });
		EngineHost.Step(1f / 30f);
		Input.SetTouches(new Touch { phase = TouchPhase.Ended, position = screen });
		EngineHost.Step(1f / 30f);
		Input.SetTouches();
		EngineHost.Step(1f / 30f);
	}

	// The town scene: the street with its building signs, each building's background and owner under the camera,
	// the camera's buttons, and the town's controllers on the camera.
	static void BuildTown()
	{
		Transform camera = Camera.main.transform;
		foreach (string path in new[] { "EventIndicatorLeft", "EventIndicatorRight", "BackButton/SpriteOrg", "BackButton/SpriteSel", "Btn_ConnectAdSite/SpriteOrg", "Btn_ConnectAdSite/SpriteSel", "Btn_Leaderboard/SpriteOrg", "Btn_Leaderboard/SpriteSel" })
			Put(camera, path, typeof(SpriteRenderer));
		Put(camera, "Title/Text", typeof(BitmapFontTextRenderer));
		Put(camera, "Title/TextShadow", typeof(BitmapFontTextRenderer));
		Put(null, "BG_Street/00", typeof(SpriteRenderer));
		Put(null, "BG_Street/01", typeof(SpriteRenderer));
		new GameObject("SceneData", typeof(StageData));
		string[] signs = { "Gate", "Barrack", "Forge", "HallOfFame", "Pub", "BlackMarket" };
		for (int i = 0; i < signs.Length; i++)
		{
			Transform sign = Put(null, "BuildingSigns/" + signs[i], typeof(SpriteRenderer), typeof(BoxCollider));
			// Signs sit 150 apart from x = 100. With 120-wide colliders there is a 30 gap between
			// neighbours, so a tap hits one sign only.
			sign.position = new Vector3(100f + 150f * i, 0f, 0f);
			sign.GetComponent<BoxCollider>().size = new Vector3(120f, 120f, 1f);
			foreach (string part in new[] { "Select", "Event", "New" })
				Put(sign, part, typeof(SpriteRenderer));
			Put(sign, "Text", typeof(BitmapFontTextRenderer));
			Put(sign, "TextShadow", typeof(BitmapFontTextRenderer));
			// Index 0, Gate, has no building under the camera. Every other building starts
			// inactive until its sign is touched.
			if (i > 0)
			{
				Put(camera, "BG_Buildings/" + signs[i] + "/Owner", typeof(SpriteRenderer));
				camera.Find("BG_Buildings/" + signs[i]).gameObject.active = false;
			}
		}
		AddControllers(typeof(DefaultFlicker), typeof(TownSceneDirector), typeof(BarrackController), typeof(ForgeController),
			typeof(HallOfFameController), typeof(PubController), typeof(BlackMarketController), typeof(TownSceneController));
	}

	// A battle level: the GUI camera with its UI container, the battle field, and the main camera's managers.
	static void BuildBattle()
	{
		BuildBattleField();
		AddControllers(typeof(GameTouchInterface), typeof(ParallaxScroll), typeof(StageManager), typeof(GameSceneManager),
			typeof(CharacterManager), typeof(GameSceneDirector));
	}

	// The battle scene's objects that its managers find: the GUI camera with its UI container, and the battle field.
	internal static void BuildBattleField()
	{
		GameObject uiContainer = new GameObject("UIContainer");
		uiContainer.transform.parent = new GameObject("GUICamera", typeof(Camera), typeof(Camera2D)).transform;
		new GameObject("InGameMenuIcon", typeof(SpriteRenderer)).transform.parent = uiContainer.transform;
		new GameObject("1_BattleField");
	}

	// Scene scripts wake together once every object of the scene is there.
	internal static void AddControllers(params Type[] types)
	{
		GameObject camera = Camera.main.gameObject;
		// Components added to an inactive object do not wake until it is activated. This way every
		// added controller sees the others when they wake.
		camera.active = false;
		foreach (Type type in types)
			camera.AddComponent(type);
		camera.active = true;
	}

	static Transform Put(Transform parent, string path, params Type[] components)
	{
		foreach (string name in path.Split('/'))
		{
			// Without a parent, a segment is looked up by name in the whole scene. Existing
			// objects are reused, so shared prefixes such as "BackButton" are made once.
			Transform child = parent == null ? (GameObject.Find(name) != null ? GameObject.Find(name).transform : null) : parent.Find(name);
			if (child == null)
			{
				child = new GameObject(name).transform;
				child.parent = parent;
			}
			parent = child;
		}
		// Components go only on the last segment of the path.
		foreach (Type type in components)
			parent.gameObject.AddComponent(type);
		return parent;
	}
}
