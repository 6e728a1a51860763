/*
 * Follows GameManager.SceneTransition as EngineHost runs it. Each test swaps
 * EngineHost.levelLoaded for a handler that first calls the boot's handler and then builds the
 * LoadingScenePre level. The first test records the order of loaded levels, and the second checks
 * which level each scene parameter type loads.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SceneFlowTests
{
	[Fact]
	public void SceneTransitionToTheTownGoesThroughTheLoadingLevel()
	{
		GameManager gameManager = GameBoot.Fresh();
		gameManager.SetSaveFile(0, new SaveData());

		// The loading level's contents are a scene asset: it holds a LoadingScenePreController, added here as the scene would hold it.
		List<string> levels = new List<string>();
		// Kept and called first so that the boot's own level handling still runs.
		System.Action<string> bootLevelLoaded = EngineHost.levelLoaded;
		EngineHost.levelLoaded = level => {
			bootLevelLoaded(level);
			levels.Add(level);
			if (level == "LoadingScenePre")
				new GameObject("LoadingScenePre", typeof(LoadingScenePreController));
		};

		gameManager.SceneTransition(new TownSceneParamData(SceneType.Town, true, BuildingType.Street));
		// Half a second in, nothing has loaded yet; the later 1.5 seconds bring the total to two.
		EngineHost.Run(0.5f);
		Assert.Empty(levels);	// the screen fades out first
		EngineHost.Run(1.5f);

		// The loading level always comes before the target level, and each is loaded once.
		Assert.Equal(new[] { "LoadingScenePre", "TownScene" }, levels);
		Assert.Equal("TownScene", Application.loadedLevelName);
		Assert.Equal(SceneType.Town, gameManager.currentScene);
		// The loading level's object is gone once the town is in.
		Assert.Null(GameObject.Find("LoadingScenePre"));
		Assert.Empty(EngineHost.exceptions);
	}

	[Fact]
	public void EachSceneParameterTypeLoadsTheLevelItNames()
	{
		GameManager gameManager = GameBoot.Fresh();
		gameManager.SetSaveFile(0, new SaveData());
		System.Action<string> bootLevelLoaded = EngineHost.levelLoaded;
		EngineHost.levelLoaded = level => {
			bootLevelLoaded(level);
			if (level == "LoadingScenePre")
				new GameObject("LoadingScenePre", typeof(LoadingScenePreController));
		};

		gameManager.SceneTransition(new StageSelectSceneParamData(SceneType.StageSelect, false, StageSelectAreaType.YGArea));
		EngineHost.Run(2f);
		Assert.Equal("StageSelectScene", Application.loadedLevelName);
		// The area given in the parameters is the one GameManager records.
		Assert.Equal(StageSelectAreaType.YGArea, gameManager.stageSelectSceneArea);

		gameManager.SceneTransition(new GameSceneParamData(SceneType.Game, false, StageSelectAreaType.YGArea, StageType.Normal, 1, 0));
		EngineHost.Run(2f);
		// Area YG, mainNum 1 and sub number 0 name level YG_01_0.
		Assert.Equal("YG_01_0", Application.loadedLevelName);
		Assert.Equal(1, gameManager.currentGameStage.mainNum);
	}
}
