/*
 * Checks that a slot and the common data outlive a reboot, that older saves reach the current
 * version, and that deleting one slot leaves the other. Each test starts from GameBoot.Fresh and
 * keeps EngineHost.prefsFolder, so that GameBoot.Reboot reads back what this run stored. Writes go
 * through Prefs.Save and are followed by PlayerPrefs.Save before any reboot or read-back. The
 * common data is converted by the reboot itself, while an older slot stays old until it is copied
 * into a new SaveData.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ProfileTests
{
	[Fact]
	public void ANewGameSavedInASlotIsReadBackAfterAReboot()
	{
		GameManager gameManager = GameBoot.Fresh();
		// Taken before anything is saved, so the reboot at the end reads the same prefs store.
		string prefsFolder = EngineHost.prefsFolder;

		// A new game in slot 1, as the main menu's slot select starts one.
		Assert.Null(Prefs.Load<SaveData>("PlayerPref1"));
		SaveData newGame = new SaveData();
		// The slot is stored before UpdateVersion, and SetSaveFile with index 1 makes the later
		// SaveProfile write key PlayerPref1, which is read back below.
		Prefs.Save<SaveData>("PlayerPref1", newGame);
		PlayerPrefs.Save();
		newGame.UpdateVersion();
		gameManager.SetSaveFile(1, newGame);

		gameManager.currentProfile._mercenariesHired[(int)MercenaryId.Harry] = true;
		gameManager.currentProfile._tipLevel = 7;
		gameManager.commonSaveData._ownGolds = 1234;
		// Two seconds of game time are expected back as play time, within 1.9 to 2.1, in both the
		// slot and the common data.
		EngineHost.Run(2f);
		gameManager.SaveProfile();
		gameManager.SaveCommonData();

		gameManager = GameBoot.Reboot(prefsFolder);

		SaveData loaded = Prefs.Load<SaveData>("PlayerPref1");
		Assert.True(loaded.IsLastestVersion());
		Assert.True(loaded._mercenariesHired[(int)MercenaryId.Harry]);
		Assert.Equal(7, loaded._tipLevel);
		Assert.InRange(loaded._playingTime, 1.9f, 2.1f);
		// Slot 0 was never written in this run, so its key stays absent.
		Assert.Null(Prefs.Load<SaveData>("PlayerPref0"));
		Assert.Equal(1234, gameManager.commonSaveData._ownGolds);
		Assert.InRange(gameManager.commonSaveData._totalPlayTime, 1.9f, 2.1f);
	}

	[Fact]
	public void OlderSaveDataIsBroughtToTheCurrentVersion()
	{
		GameManager gameManager = GameBoot.Fresh();
		string prefsFolder = EngineHost.prefsFolder;

		// Common data from the first release: version 0, fewer achievements.
		CommonSaveData oldCommon = new CommonSaveData();
		// Version 0 with only two achievements and an arena count of 99; after the reboot the
		// array has AchievementId.Max entries with the two kept and the rest Close, the arena
		// count is 0 and the language is English.
		oldCommon._version = 0;
		oldCommon._ownGolds = 500;
		oldCommon._achievements = new AchievementStateType[] { AchievementStateType.Clear, AchievementStateType.Reward };
		oldCommon._arena02BestKillCount = 99;
		Prefs.Save<CommonSaveData>("CommonSaveData", oldCommon);

		// A slot from version 1, its last NF stage cleared when the NF area had one infinite stage.
		SaveData oldSlot = new SaveData();
		oldSlot._version = 1;
		oldSlot._progressStageLevel = 40;
		oldSlot._mercenariesLevel[(int)MercenaryId.Harry] = 12;
		oldSlot._ownItems[3] = ItemIndexType.SteelSword;
		oldSlot._stageOpenNormalNF[17] = StageOpenType.Clear;
		// One infinite NF entry in the old slot; the converted slot holds two, both Open.
		oldSlot._stageOpenInfiniteNF = new StageOpenType[1];
		Prefs.Save<SaveData>("PlayerPref0", oldSlot);
		PlayerPrefs.Save();

		gameManager = GameBoot.Reboot(prefsFolder);

		CommonSaveData common = gameManager.commonSaveData;
		Assert.True(common.IsLastestVersion());
		Assert.Equal(500, common._ownGolds);
		Assert.Equal(0, common._arena02BestKillCount);
		Assert.Equal((int)AchievementId.Max, common._achievements.Length);
		Assert.Equal(new[] { AchievementStateType.Clear, AchievementStateType.Reward, AchievementStateType.Close }, common._achievements.Take(3));
		Assert.Equal(LanguageType.English, common._language);

		// As the main menu's slot select converts an older slot.
		SaveData loaded = Prefs.Load<SaveData>("PlayerPref0");
		Assert.False(loaded.IsLastestVersion());
		// The copy constructor is the conversion; the loaded object itself stays at its old
		// version.
		SaveData slot = new SaveData(loaded);
		Assert.True(slot.IsLastestVersion());
		Assert.Equal(40, slot._progressStageLevel);
		Assert.Equal(12, slot._mercenariesLevel[(int)MercenaryId.Harry]);
		Assert.Equal(ItemIndexType.SteelSword, slot._ownItems[3]);
		Assert.Equal(new[] { StageOpenType.Open, StageOpenType.Open }, slot._stageOpenInfiniteNF);
	}

	[Fact]
	public void ADeletedSlotStartsAgainAsANewGameAndLeavesTheOthers()
	{
		GameManager gameManager = GameBoot.Fresh();
		// Progress 5 for slot 0 and 6 for slot 1, each saved right after SetSaveFile, so slot 1's
		// profile is current afterwards.
		foreach (int slotIndex in new[] { 0, 1 })
		{
			SaveData played = new SaveData();
			played._progressStageLevel = 5 + slotIndex;
			gameManager.SetSaveFile(slotIndex, played);
			gameManager.SaveProfile();
		}

		// The main menu's slot delete, then a new game in that slot.
		EncryptedPlayerPrefs.DeleteKey("PlayerPref0");
		PlayerPrefs.Save();
		Assert.Null(Prefs.Load<SaveData>("PlayerPref0"));
		Assert.Equal(6, Prefs.Load<SaveData>("PlayerPref1")._progressStageLevel);

		// Still slot 1's profile, the one that SetSaveFile with slot 0 replaces next.
		SaveData played1 = gameManager.currentProfile;
		gameManager.SetSaveFile(0, new SaveData());
		Assert.Null(played1._mercenariesLevel);	// the profile left behind is released
		gameManager.SaveProfile();
		// The new slot 0 is saved with no progress and the prologue unplayed, while slot 1 keeps
		// its 6.
		Assert.Equal(0, Prefs.Load<SaveData>("PlayerPref0")._progressStageLevel);
		Assert.Equal(ProlougeState.NonPlay, Prefs.Load<SaveData>("PlayerPref0")._isProloguePlayed);
		Assert.Equal(6, Prefs.Load<SaveData>("PlayerPref1")._progressStageLevel);
	}
}
