using Xunit;

public class AchievementTests
{
	[Fact]
	public void AGoldAchievementClearsAtItsGoalAndItsRewardIsPaid()
	{
		GameManager gameManager = NewGame.Start();
		BaseAchievementData achievement = AchievementManager.instance.GetAchievementData(AchievementId.GoldAcquisitionAch01);

		gameManager.ApplyReward(9999, 0, ItemIndexType.None);
		Assert.Equal(AchievementStateType.Close, achievement.achievementState);
		gameManager.ApplyReward(1, 0, ItemIndexType.None);
		Assert.Equal(AchievementStateType.Clear, achievement.achievementState);
		Assert.Equal(AchievementStateType.Clear, gameManager.commonSaveData._achievements[(int)AchievementId.GoldAcquisitionAch01]);

		// The hall of fame's receive button.
		achievement.GetReward();
		Assert.Equal(AchievementStateType.Reward, achievement.achievementState);
		Assert.Equal(10000 + 1000, gameManager.commonSaveData._ownGolds);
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
