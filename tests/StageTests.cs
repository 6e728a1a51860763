using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class StageTests
{
	// The map path GameSceneDirector.InitMapData builds for a stage.
	static string MapPath(StageSelectAreaType area, StageType type, int mainNum, int subNum, bool replay)
	{
		// Any area other than YG or GD maps to "2_NF". For example, NFArea, Infinite, 2, 0, first
		// play gives "GameData/MapData/2_NF/Arena/02_0_DR".
		string areaName = area == StageSelectAreaType.YGArea ? "0_YG" : area == StageSelectAreaType.GDArea ? "1_GD" : "2_NF";
		if (type == StageType.Infinite)
			areaName += "/Arena";
		// The main number is padded to two digits and the sub number is not, so main 2, sub 0
		// gives "02_0". "_DR" is the first-play map and "_RE" is the replay map.
		return "GameData/MapData/" + areaName + "/" + mainNum.ToString("00") + "_" + subNum + (replay ? "_RE" : "_DR");
	}

	[Fact]
	public void AStageChosenInTheStageSelectLoadsItsMapThroughTheDirectorAndClearingItOpensTheNext()
	{
		GameManager gameManager = NewGame.Start();
		SaveData profile = gameManager.currentProfile;
		gameManager.currentGameStage = new GameStageData(true);
		gameManager.DidFinishedSceneTransition();
		gameManager.StageClear();	// the prologue hires Aaron and Harry and opens stage 1
		NewGame.PlayStage(gameManager, 1);
		gameManager.StageClear();

		// The stage select sends the player to stage 2 as its touch on the selected icon does; the Game scene is built
		// as its level loads (NewGame), and the director loads the stage's first-play map.
		Assert.Equal(StageOpenType.Open, profile._stageOpenNormalYG[1]);
		NewGame.EnterBattle(2);
		Assert.Equal("YG_02_0", Application.loadedLevelName);
		GameObject camera = Camera.main.gameObject;

		StageDataCopy map = camera.GetComponent<GameSceneDirector>().stageData;
		Assert.Equal("2. Forest Road", map._segments[0]._titleText);
		Assert.True(map._directionData._direction);
		// These are the two mercenaries the prologue hired.
		Assert.Equal(2, camera.GetComponent<StageManager>().mercenaries.Count);

		gameManager.StageClear();
		// Clearing stage 2 marks its own slot Clear and opens index 2, which is stage 3.
		Assert.Equal(StageOpenType.Clear, profile._stageOpenNormalYG[1]);
		Assert.Equal(StageOpenType.Open, profile._stageOpenNormalYG[2]);
		Assert.Empty(EngineHost.exceptions);
	}

	// Endless Graveyard keeps up to 15 monsters on the field (StageManager.RepeatEnemyPhase), each of a type picked
	// at random: each type's pool holds at least 15 (CharacterManager pools 3 for each time the wave lists a type), as
	// a type the pool lacks is waited for (WaitForRecycling), each wait moves the wave on a phase, and once past its
	// phase count the wave, with it the stage, ended on the next empty field long before the timer.
	[Fact]
	public void TheEndlessArenaPoolsAsManyOfEachMonsterAsTheFieldHolds()
	{
		CharacterManager characters = BattleTests.OpenBattle();
		GameObject mapObject = (GameObject)Resources.Load(MapPath(StageSelectAreaType.NFArea, StageType.Infinite, 2, 0, false), typeof(GameObject));
		characters.SetStageData(new StageDataCopy(mapObject.GetComponent<StageData>()));
		// The pools are built from the stage data, so SetStageData has to come first.
		characters.LoadSegmentEnemies();
		foreach (MonsterSetting monster in mapObject.GetComponent<StageData>()._monsterSettings)
			for (int i = 0; i < 15; i++)
				Assert.NotNull(characters.PutEnemyReal(monster._type, new Vector3(1500f, 250f, 0f), false, true, false, 44));
		Assert.Empty(EngineHost.exceptions);
	}

	// Endless Graveyard ends only by its timer: its random wave (StageManager.RepeatEnemyPhase, one monster each phase
	// delay less 0.5 s) holds more monsters than the timer can bring out, as an emptied wave ends the stage.
	[Fact]
	public void TheEndlessArenaWaveHoldsMoreMonstersThanItsTimerBringsOut()
	{
		StageData map = ((GameObject)Resources.Load(MapPath(StageSelectAreaType.NFArea, StageType.Infinite, 2, 0, false), typeof(GameObject))).GetComponent<StageData>();
		Wave wave = map._segments[0]._waves[0];
		RandomDungeon randomSet = new RandomDungeon(wave._phases, wave.m_OutMonsterNum);
		int monsters = 0;
		// OneMonsterSet returns null once the wave is used up, so this loop drains it and counts
		// every monster.
		while (randomSet.OneMonsterSet() != null)
			monsters++;
		// For instance, a 300 s timer with a 2.5 s phase delay brings out at most 150 monsters.
		Assert.True(monsters > map.m_AllTimer / (wave._phases[0]._phaseDelay - 0.5f), monsters + " monsters");
	}

	// Every stage the stage select offers (the profile's stage arrays; of the arenas, only Nefardart's are ever
	// opened), first play and replay: its map and stage data load, every monster and boss is met in some stage,
	// each chapter's ending is played, every character a map names loads (its prefab and its module data), and a
	// slot that has cleared any number of stages continues.
	[Fact]
	public void EveryStageLoadsItsMapAndStageDataAndNamesOnlyCharactersThatLoad()
	{
		GameManager gameManager = GameBoot.Fresh();
		gameManager.SetSaveFile(0, new SaveData());
		SaveData profile = gameManager.currentProfile;
		List<GameStageData> stages = new List<GameStageData>();
		foreach (StageSelectAreaType area in new[] { StageSelectAreaType.YGArea, StageSelectAreaType.GDArea, StageSelectAreaType.NFArea })
		{
			int normals = profile.GetStageOpenDataArray(area, StageType.Normal, 0).Length;
			for (int main = 1; main <= normals; ++main)
			{
				stages.Add(new GameStageData(false, false, false, area, StageType.Normal, main, 0));
				StageOpenType[] subs = profile.GetStageOpenDataArray(area, StageType.Sub, main);
				// A main stage without side stages gives null here and adds no sub stages.
				for (int sub = 1; subs != null && sub <= subs.Length; ++sub)
					stages.Add(new GameStageData(false, false, false, area, StageType.Sub, main, sub));
			}
		}
		// Only Nefardart's arenas are opened, so only they are listed.
		for (int main = 1; main <= profile.GetStageOpenDataArray(StageSelectAreaType.NFArea, StageType.Infinite, 0).Length; ++main)
			stages.Add(new GameStageData(false, false, false, StageSelectAreaType.NFArea, StageType.Infinite, main, 0));

		// The prologue is not in any stage array, so its map is added by hand.
		List<string> maps = new List<string> { "GameData/MapData/Prologue_DR" };
		foreach (GameStageData stage in stages)
		{
			gameManager.currentGameStage = stage;
			StageRewardData reward = gameManager.StageClearRewardData();
			// The message names the stage whose reward is missing.
			Assert.True(reward != null && reward._goldMin > 0, stage.areaType + " " + stage.stageType + " " + stage.mainNum + "-" + stage.subNum);
			maps.Add(MapPath(stage.areaType, stage.stageType, stage.mainNum, stage.subNum, false));
			// An arena has only a first-play map.
			if (stage.stageType != StageType.Infinite)
				maps.Add(MapPath(stage.areaType, stage.stageType, stage.mainNum, stage.subNum, true));
		}

		// Sorted, so the unloadable list comes out in a stable order.
		SortedSet<CharacterType> named = new SortedSet<CharacterType>();
		HashSet<StoryTellerType> endings = new HashSet<StoryTellerType>();
		foreach (string path in maps)
		{
			GameObject mapObject = (GameObject)Resources.Load(path, typeof(GameObject));
			Assert.True(mapObject != null && mapObject.GetComponent<StageData>() != null, path);
			StageDataCopy map = new StageDataCopy(mapObject.GetComponent<StageData>());
			Assert.True(map._segments.Length > 0 && map._directionData != null && map._endingData != null && map._battleInitData != null, path);
			foreach (Segment segment in map._segments)
				foreach (Wave wave in segment._waves)
					foreach (Phase phase in wave._phases)
						named.Add(phase._characterType);
			foreach (DRCharcterData character in map._directionData._characters)
				named.Add(character._type);
			foreach (SlotMercenaryData mercenary in map._slotMercenaries)
				named.Add((CharacterType)mercenary._type);
			endings.Add(map._endingData._type);
		}
		foreach (EnemyType monster in Enum.GetValues(typeof(EnemyType)))
			Assert.Contains((CharacterType)monster, named);
		Assert.Superset(new HashSet<StoryTellerType> { StoryTellerType.Chapter1ED, StoryTellerType.Chapter2ED, StoryTellerType.Chapter3ED, StoryTellerType.Chapter3NED }, endings);

		// Continuing reads the clear data of the last stage cleared (GameManager.SetTownDirectionSettings): each
		// area's first and last stage (every stage's clear data was read above).
		foreach (int progress in new[] { 0, 1, 15, 16, 28, 29, 47 })
			gameManager.SetSaveFile(0, new SaveData { _isProloguePlayed = ProlougeState.DirectionComplete, _progressStageLevel = progress });

		List<string> unloadable = new List<string>();
		foreach (CharacterType type in named)
		{
			// Values of 200 and up are monsters, lower ones mercenaries. A character needs both
			// its prefab and its module data, which is loaded by the CharacterType's own string.
			string prefab = (int)type >= 200 ? ((EnemyType)type).GetStringValue() : ((MercenaryType)type).GetStringValue();
			if (Resources.Load(prefab, typeof(GameObject)) == null || Resources.Load(type.GetStringValue(), typeof(GameObject)) == null)
				unloadable.Add(type.ToString());
		}
		Assert.Empty(unloadable);
	}
}
