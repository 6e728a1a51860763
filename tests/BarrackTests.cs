using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class BarrackTests
{
	// The barrack's own-mercenary tab, as its tab touch selects it; a double tap on the middle of its first row.
	[Fact]
	public void AMercenaryDoubleTappedInTheOwnListJoinsTheEntry()
	{
		GameManager gameManager = NewGame.Start();
		gameManager.currentProfile._mercenariesHired[(int)MercenaryId.Harry] = true;
		BarrackController barrack = NewGame.EnterBuilding<BarrackController>("Barrack");
		BarrackInvenDialog inven = (BarrackInvenDialog)typeof(BarrackController).GetField("_barrackInvenDialog", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(barrack);
		inven.TabEnabling(1);

		Transform row = GameObject.Find("MercOwnList").transform.Find("LinearListItem_0");
		Vector2 middle = Camera.main.WorldToScreenPoint(row.position + row.GetComponent<BoxCollider>().center);
		NewGame.Tap(middle);
		NewGame.Tap(middle);

		Assert.Equal(new[] { MercenaryId.Aaron, MercenaryId.Harry, MercenaryId.None, MercenaryId.None }, gameManager.currentProfile._entryMercenary);
		Assert.Equal(new[] { MercenaryId.Aaron, MercenaryId.Harry }, gameManager.GetOwnMercCharData(true).Select(c => c.mercenaryId));
		Assert.Empty(EngineHost.exceptions);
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
