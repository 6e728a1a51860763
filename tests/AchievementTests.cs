using UnityEngine;
using Xunit;

public class AchievementTests
{
	// The first win, as the battle's report clears the stage; in the hall of fame a touch on the achievement's row
	// selects it, a double tap asks to receive it, and Yes on the asking popup pays it.
	[Fact]
	public void AnAchievementReachedInPlayIsSelectedInTheHallOfFameAndItsRewardPaid()
	{
		GameManager gameManager = NewGame.Start();
		BaseAchievementData firstWin = AchievementManager.instance.GetAchievementData(AchievementId.WinCountAch01);
		NewGame.PlayStage(gameManager, 1);
		gameManager.StageClear();
		Assert.Equal(AchievementStateType.Clear, firstWin.achievementState);

		HallOfFameController hallOfFame = NewGame.EnterBuilding<HallOfFameController>("HallOfFame");
		Transform row = GameObject.Find("LinearListItem_0").transform;
		Vector2 touch = Camera.main.WorldToScreenPoint(row.position);
		NewGame.Tap(touch);
		Assert.True(row.Find("MainSelect").GetComponent<EasyMotion2D.SpriteRenderer>().visible);
		NewGame.Tap(touch);
		Assert.True(gameManager.popupFloating);
		hallOfFame.PopupButtonDo(PopupButtonType.Yes);

		Assert.Equal(AchievementStateType.Reward, firstWin.achievementState);
		Assert.Equal(300, gameManager.commonSaveData._ownGolds);
		Assert.Empty(EngineHost.exceptions);
	}

	[Fact]
	public void ARewardIsPaidOnceOnlyAfterClearAndNotAgainAfterAReboot()
	{
		GameManager gameManager = NewGame.Start();
		string prefsFolder = UnityEngine.EngineHost.prefsFolder;
		BaseAchievementData loseOnce = AchievementManager.instance.GetAchievementData(AchievementId.LoseCountAch01);

		loseOnce.GetReward();
		Assert.Equal(AchievementStateType.Close, loseOnce.achievementState);
		Assert.Equal(0, gameManager.commonSaveData._ownGolds);

		NewGame.PlayStage(gameManager, 1);
		gameManager.StageFail();
		Assert.Equal(AchievementStateType.Clear, loseOnce.achievementState);
		loseOnce.GetReward();
		loseOnce.GetReward();
		Assert.Equal(200, gameManager.commonSaveData._ownGolds);

		gameManager = GameBoot.Reboot(prefsFolder);
		gameManager.SetSaveFile(0, Prefs.Load<SaveData>("PlayerPref0"));
		loseOnce = AchievementManager.instance.GetAchievementData(AchievementId.LoseCountAch01);
		loseOnce.GetReward();
		Assert.Equal(AchievementStateType.Reward, loseOnce.achievementState);
		Assert.Equal(200, gameManager.commonSaveData._ownGolds);
	}
}
