using Xunit;

public class StageResultTests
{
	[Fact]
	public void ClearingAStageOpensTheNextAndPaysItsReward()
	{
		GameManager gameManager = NewGame.Start();
		SaveData profile = gameManager.currentProfile;
		NewGame.PlayStage(gameManager, 1);

		gameManager.StageClear();
		Assert.Equal(StageOpenType.Clear, profile._stageOpenNormalYG[0]);
		Assert.Equal(StageOpenType.Open, profile._stageOpenNormalYG[1]);
		Assert.Equal(1, profile._progressStageLevel);
		Assert.Equal(1, profile._clearStageCountYG);

		// The battle report pays the stage's reward.
		StageRewardData reward = gameManager.StageClearRewardData();
		gameManager.ApplyReward(reward._goldMin, reward._sefiraMin, ItemIndexType.RustySword);
		Assert.Equal(reward._goldMin, gameManager.commonSaveData._ownGolds);
		Assert.Equal(reward._sefiraMin, gameManager.commonSaveData._ownSefirahs);
		Assert.Equal(ItemIndexType.RustySword, profile._ownItems[0]);
		Assert.Equal(StageOpenType.Clear, Prefs.Load<SaveData>("PlayerPref0")._stageOpenNormalYG[0]);
	}

	[Fact]
	public void ALossIsCountedAndOpensNothing()
	{
		GameManager gameManager = NewGame.Start();
		NewGame.PlayStage(gameManager, 1);

		gameManager.StageFail();

		Assert.Equal(1, gameManager.commonSaveData._loseCount);
		Assert.Equal(StageOpenType.Close, gameManager.currentProfile._stageOpenNormalYG[1]);
		Assert.Equal(0, gameManager.currentProfile._progressStageLevel);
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
		Assert.Equal(1, profile._clearStageCountTotal);

		for (int i = 0; i < profile._ownItems.Length; ++i)
			profile._ownItems[i] = ItemIndexType.WoodenBow;
		gameManager.ApplyReward(100, 0, ItemIndexType.RustySword);
		Assert.Equal(100, gameManager.commonSaveData._ownGolds);
		Assert.DoesNotContain(ItemIndexType.RustySword, profile._ownItems);
	}
}
