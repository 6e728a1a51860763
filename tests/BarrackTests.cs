using System.Linq;
using Xunit;

public class BarrackTests
{
	[Fact]
	public void SetEntryMercPutsMercenariesInTheEntrySlots()
	{
		GameManager gameManager = NewGame.Start();

		gameManager.SetEntryMerc(gameManager.GetEmptyEntrySlot(), MercenaryId.Harry);
		gameManager.SetEntryMerc(gameManager.GetEmptyEntrySlot(), MercenaryId.Olga);

		Assert.Equal(new[] { MercenaryId.Aaron, MercenaryId.Harry, MercenaryId.Olga, MercenaryId.None }, gameManager.currentProfile._entryMercenary);
		Assert.Equal(3, gameManager.GetNumberOfEntryMercenary());
		Assert.Equal(new[] { MercenaryId.Aaron, MercenaryId.Harry, MercenaryId.Olga }, gameManager.GetOwnMercCharData(true).Select(c => c.mercenaryId));
	}

	[Fact]
	public void ARemovedEntryClosesTheGapAndAFullEntryFillsTheLastSlot()
	{
		GameManager gameManager = NewGame.Start();
		gameManager.SetEntryMerc(1, MercenaryId.Harry);
		gameManager.SetEntryMerc(2, MercenaryId.Olga);

		Assert.Equal(1, gameManager.PopEntry(MercenaryId.Harry));
		Assert.Equal(new[] { MercenaryId.Aaron, MercenaryId.Olga, MercenaryId.None, MercenaryId.None }, gameManager.currentProfile._entryMercenary);

		gameManager.SetEntryMerc(2, MercenaryId.Hilda);
		gameManager.SetEntryMerc(3, MercenaryId.Azra);
		Assert.Equal(3, gameManager.GetEmptyEntrySlot());
		Assert.Equal(3, gameManager.EndNumOfEntry());
	}
}
