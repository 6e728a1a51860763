/*
 * Hires mercenaries at the pub reached through NewGame, after clearing stage YG 1-0 has made them
 * hirable. HirePrice reads the price from the MercHireData resource, indexed by mercenary id, so
 * the asserts follow the data rather than fixed numbers. Hire drives the pub as a player does:
 * scroll to the mercenary, press the description button, answer Yes.
 */
using UnityEngine;
using Xunit;

public class PubTests
{
	static int HirePrice(MercenaryId id)
	{
		GameObject data = (GameObject)Resources.Load("GameData/MercHireData", typeof(GameObject));
		return data.GetComponent<MercHireData>()._hirableData[(int)id]._price;
	}

	static void Hire(PubController pub, MercenaryId id)
	{
		// The list position passed is the mercenary id itself.
		pub.PageScroll(ListElementType.MercenaryHireList, (int)id);
		pub.DescriptionButtonDo();
		pub.PopupButtonDo(PopupButtonType.Yes);
	}

	[Fact]
	public void AMercenaryOpenedByStageProgressIsHiredAtItsPrice()
	{
		GameManager gameManager = NewGame.Start();
		SaveData profile = gameManager.currentProfile;
		Assert.False(profile._mercenariesHirable[(int)MercenaryId.Harry]);

		NewGame.PlayStage(gameManager, 1);
		// Clearing YG 1-0 opens Harry but not Konrad.
		gameManager.StageClear();
		Assert.True(profile._mercenariesHirable[(int)MercenaryId.Harry]);
		Assert.False(profile._mercenariesHirable[(int)MercenaryId.Konrad]);

		gameManager.commonSaveData._ownGolds = 5000;
		Hire(NewGame.EnterBuilding<PubController>("Pub"), MercenaryId.Harry);

		Assert.Equal(5000 - HirePrice(MercenaryId.Harry), gameManager.commonSaveData._ownGolds);
		Assert.True(profile._mercenariesHired[(int)MercenaryId.Harry]);
		Assert.DoesNotContain(MercenaryId.Harry, gameManager.GetHirableMercenaries());
		// The hire is already in slot 0's stored prefs, with no explicit save in the test.
		Assert.True(Prefs.Load<SaveData>("PlayerPref0")._mercenariesHired[(int)MercenaryId.Harry]);
	}

	[Fact]
	public void ASefirahOnlyMercenaryCostsSefirahAndNothingIsHiredUnpaid()
	{
		GameManager gameManager = NewGame.Start();
		NewGame.PlayStage(gameManager, 1);
		gameManager.StageClear();
		CommonSaveData common = gameManager.commonSaveData;
		common._ownGolds = 5000;
		// One sefirah short, so the first hire fails; after one more is added the second succeeds,
		// leaving 0 sefirahs and the 5000 gold untouched.
		common._ownSefirahs = HirePrice(MercenaryId.Azra) - 1;
		PubController pub = NewGame.EnterBuilding<PubController>("Pub");

		Hire(pub, MercenaryId.Azra);
		Assert.False(gameManager.currentProfile._mercenariesHired[(int)MercenaryId.Azra]);

		common._ownSefirahs += 1;
		Hire(pub, MercenaryId.Azra);
		Assert.True(gameManager.currentProfile._mercenariesHired[(int)MercenaryId.Azra]);
		Assert.Equal(0, common._ownSefirahs);
		Assert.Equal(5000, common._ownGolds);
	}
}
