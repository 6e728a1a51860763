/*
 * Covers what follows a stage: a won YG 1-0 battle with its ribbon, reward and return to town; a
 * lost battle; the story teller; replay counting with a full bag; and arena leaderboard scores.
 * The won and lost tests play the battle scene through NewGame.EnterBattle, while the others call
 * GameManager.StageClear or ApplyReward directly after setting the stage. Shown waits for a
 * spawned "(Clone)" object and hands back one of its components.
 */
using System.Collections.Generic;
using System.Reflection;
using EasyMotion2D;
using UnityEngine;
using Xunit;

public class StageResultTests
{
	static T Shown<T>(string view) where T : Component
	{
		// If the object never appears, RunUntil gives up after 180 seconds of game time, Find
		// returns null and the test fails on the next line.
		NewGame.RunUntil(() => GameObject.Find(view + "(Clone)") != null);
		return GameObject.Find(view + "(Clone)").GetComponent<T>();
	}

	// Stage YG 1-0 as the stages part's map has it: Aaron alone against its orcs.
	[Fact]
	public void AWonStageShowsItsRibbonAndRewardAndGoesBackToTownWithTheRewardPaid()
	{
		GameManager gameManager = NewGame.Start();
		SaveData profile = gameManager.currentProfile;
		GameSceneManager battle = NewGame.EnterBattle(1);
		StageManager stage = Camera.main.GetComponent<StageManager>();

		// A pocket-money hit on a monster (HitModule: by chance) shows its bounding text and adds to the reward.
		NewGame.RunUntil(() => stage.enemies.Count > 0);
		// Five gold on the first enemy, shown as the text "5" with the gold icon.
		battle.ShowBoundingText(CurrencyType.Gold, 5, stage.enemies[0]);
		Transform bounding = GameObject.Find("BoundingText(Clone)").transform;
		Assert.Equal("5", bounding.Find("Text").GetComponent<BitmapFontTextRenderer>().text);
		Assert.True(bounding.Find("GoldIcon").GetComponent<SpriteRenderer>().visible);

		Assert.NotNull(Shown<SpriteRenderer>("StageClear").transform.Find("Wing"));
		// The gold text reads as base and bonus joined by '+'; for example "100+5" is later paid
		// as 105 on arrival in town.
		string[] gold = Shown<Transform>("BattleReward").Find("GoldText").GetComponent<BitmapFontTextRenderer>().text.Split('+');
		Assert.True(int.Parse(gold[1]) >= 5);	// with any pocket money found since
		SpriteRenderer touchMessage = Shown<SpriteRenderer>("TouchMessage");
		// The tap only counts once the touch message is visible.
		NewGame.RunUntil(() => touchMessage.visible);
		NewGame.Tap(new Vector2(480, 320));
		NewGame.RunUntil(() => Application.loadedLevelName == "TownScene");

		Assert.Equal("TownScene", Application.loadedLevelName);
		Assert.Equal(int.Parse(gold[0]) + int.Parse(gold[1]), gameManager.commonSaveData._ownGolds);
		// The first stage is now Clear, the second Open, and one YG stage is counted as cleared.
		Assert.Equal(StageOpenType.Clear, profile._stageOpenNormalYG[0]);
		Assert.Equal(StageOpenType.Open, profile._stageOpenNormalYG[1]);
		Assert.Equal(1, profile._clearStageCountYG);
		Assert.Equal(StageOpenType.Clear, Prefs.Load<SaveData>("PlayerPref0")._stageOpenNormalYG[0]);
		Assert.Empty(EngineHost.exceptions);
	}

	[Fact]
	public void ALostStageShowsItsRibbonCountsTheLossAndOpensNothing()
	{
		GameManager gameManager = NewGame.Start();
		NewGame.EnterBattle(1);
		StageManager stage = Camera.main.GetComponent<StageManager>();
		NewGame.RunUntil(() => stage.enemies.Count > 0);
		stage.mercenaries[0].statusData.currentHp = 1;	// the first orc's hit ends the battle

		Shown<SpriteRenderer>("StageFail");
		// Waits for any level other than the battle, wherever the loss leads.
		NewGame.RunUntil(() => Application.loadedLevelName != "YG_01_0");

		Assert.Equal(1, gameManager.commonSaveData._loseCount);
		// The loss opens no stage and adds no progress.
		Assert.Equal(StageOpenType.Close, gameManager.currentProfile._stageOpenNormalYG[1]);
		Assert.Equal(0, gameManager.currentProfile._progressStageLevel);
		Assert.Empty(EngineHost.exceptions);
	}

	// The prologue's story and a chapter's ending, as GameSceneDirector and GameSceneManager run the story teller:
	// its lines come one by one, then a touch hides them and the story ends.
	[Theory]
	[InlineData(StoryTellerType.Prologue, "PrologueStory_")]
	[InlineData(StoryTellerType.Chapter1ED, "YGStory_")]
	public void AStoryShowsItsLinesAndEndsOnATouch(StoryTellerType story, string lines)
	{
		NewGame.Start();
		// The teller is spawned straight from its prefab, without a battle scene around it.
		Transform teller = ((GameObject)Object.Instantiate(Resources.Load("Prefab/Prototype/StoryTellerObj", typeof(GameObject)))).transform;
		teller.GetComponent<StoryTeller>().StartStory(story);
		NewGame.RunUntil(() => teller.Find("TabToSkip").GetComponent<BitmapFontTextRenderer>().visible);
		// Keys run lines+0, lines+1 and so on until GetText returns the key itself; line i is
		// expected in Text_0i, so "PrologueStory_2" goes to Text_02.
		for (int i = 0; TextManager.GetText(lines + i) != lines + i; i++)
			Assert.Equal(TextManager.GetText(lines + i), teller.Find("Text_0" + i).GetComponent<BitmapFontTextRenderer>().text);
		// Makes sure there is at least one line, so the loop above checked something.
		Assert.NotEqual(lines + "0", TextManager.GetText(lines + "0"));

		// The mouse is held for one frame, then released, and one second is left for the teller to
		// hide.
		Input.SetMouseButton(0, true);
		EngineHost.Step(1f / 30f);
		Input.SetMouseButton(0, false);
		EngineHost.Run(1f);
		Assert.True(teller.GetComponent<StoryTeller>().isStoryEnd);
		Assert.Empty(EngineHost.exceptions);
	}

	[Fact]
	public void AReplayIsNotCountedTwiceAndAFullBagTakesNoItem()
	{
		GameManager gameManager = NewGame.Start();
		SaveData profile = gameManager.currentProfile;
		NewGame.PlayStage(gameManager, 1);
		gameManager.StageClear();
		NewGame.PlayStage(gameManager, 1);
		gameManager.StageClear();
		// The second clear of the same stage does not raise the total count.
		Assert.Equal(1, profile._clearStageCountTotal);

		for (int i = 0; i < profile._ownItems.Length; ++i)
			profile._ownItems[i] = ItemIndexType.WoodenBow;
		// With the bag full, the 100 gold is paid and the sword is dropped.
		gameManager.ApplyReward(100, 0, ItemIndexType.RustySword);
		Assert.Equal(100, gameManager.commonSaveData._ownGolds);
		Assert.DoesNotContain(ItemIndexType.RustySword, profile._ownItems);
	}

	// Each arena keeps its own best kill count (NF's second arena, mainNum 2): the other arenas post no score to it.
	[Fact]
	public void AnArenaOtherThanTheSecondPostsNoBestKillCount()
	{
		GameManager gameManager = NewGame.Start();
		// An NF infinite stage with mainNum 1, not the second arena.
		gameManager.currentGameStage = new GameStageData(false, false, false, StageSelectAreaType.NFArea, StageType.Infinite, 1, 0);
		gameManager.StageMonsterKillNum = 50;
		gameManager.StageClear();
		// The private _scores dictionary is read by reflection to see which leaderboards were
		// posted.
		var scores = (Dictionary<LeaderboradId, int>)typeof(GameCenterAdaptor).GetField("_scores", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(GameCenterAdaptor.instance);
		Assert.False(scores.ContainsKey(LeaderboradId.Arena02BestKillCount));
		Assert.Equal(0, gameManager.commonSaveData._arena02BestKillCount);
	}
}
