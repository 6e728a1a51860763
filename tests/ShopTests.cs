/*
 * Buys and sells at the forge and attempts a sefirah purchase at the black market, each reached
 * through NewGame.EnterBuilding. Deal double taps an item, lets two frames pass, and answers Yes
 * only if a popup is up, so a refused deal that shows no popup still passes through.
 * OpenSellingPage reaches the forge's private dialog fields by reflection to switch tabs. Prices
 * come from CRItemData, so the asserts are worked out from the item data.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class ShopTests
{
	// A double tap on an item of the forge's list, then Yes on the asking popup.
	static void Deal(ForgeController forge, ItemIndexType item, int listIndex)
	{
		// The same call serves buying and selling; the tab that is open decides which one happens.
		forge.DoubleTabListElement(ListCallerType.Inven, null, ListElementType.ItemWeaponSword, (int)item, listIndex);
		// Two frames give the asking popup time to show before popupFloating is checked.
		EngineHost.Step(1f / 30f);
		EngineHost.Step(1f / 30f);
		if (GameManager.instance.popupFloating)
			forge.PopupButtonDo(PopupButtonType.Yes);
	}

	// The forge's fourth tab, the selling page, as its tab touch selects it.
	static void OpenSellingPage(ForgeController forge)
	{
		// The field names must match the private fields exactly; if they differ, GetField returns
		// null and the next call throws.
		object inven = typeof(ForgeController).GetField("_forgeInvenDialog", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(forge);
		TabDialog tabs = (TabDialog)typeof(ForgeInvenDialog).GetField("_tabDialog", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(inven);
		// Tab index 3 is the fourth tab, the selling page.
		tabs.TabEnabling(3);
	}

	[Fact]
	public void BuyingAndSellingAtTheForgeMovesGoldAndItems()
	{
		GameManager gameManager = NewGame.Start();
		ItemMerchantData prices = CRItemData.GetItemData(ItemIndexType.RustySword).merchantData;
		gameManager.commonSaveData._ownGolds = 1000;
		ForgeController forge = NewGame.EnterBuilding<ForgeController>("Forge");

		Deal(forge, ItemIndexType.RustySword, 0);
		// With price p, gold goes from 1000 to 1000 - p, and the sword lands in bag slot 0.
		Assert.Equal(1000 - prices._price, gameManager.commonSaveData._ownGolds);
		Assert.Equal(ItemIndexType.RustySword, gameManager.currentProfile._ownItems[0]);

		OpenSellingPage(forge);
		Deal(forge, ItemIndexType.RustySword, 0);
		Assert.Equal(1000 - prices._price + prices.sellPrice, gameManager.commonSaveData._ownGolds);
		Assert.Equal(ItemIndexType.None, gameManager.currentProfile._ownItems[0]);
		Assert.Equal(1000 - prices._price + prices.sellPrice, Prefs.Load<CommonSaveData>("CommonSaveData")._ownGolds);
	}

	[Fact]
	public void ASefirahPurchaseAnsweredUnpaidAddsNoSefirah()
	{
		GameManager gameManager = NewGame.Start();
		BlackMarketController blackMarket = NewGame.EnterBuilding<BlackMarketController>("BlackMarket");
		bool unpaid = false;
		// Either a failed or a cancelled purchase sets the flag.
		IAPAdaptor.instance.listener.onFailToPurchase += () => unpaid = true;
		IAPAdaptor.instance.listener.onCancelToPurchase += () => unpaid = true;

		blackMarket.PageScroll(ListElementType.SefirahBuyList, (int)CashItemType.Sefirah500);
		blackMarket.DescriptionButtonDo();
		blackMarket.PopupButtonDo(PopupButtonType.Yes);
		// Three frames pass for the purchase answer and the popup to arrive.
		EngineHost.Step(1f / 30f);
		EngineHost.Step(1f / 30f);
		EngineHost.Step(1f / 30f);

		Assert.True(unpaid);
		Assert.Equal(0, gameManager.commonSaveData._ownSefirahs);
		Assert.True(gameManager.popupFloating);	// the black market's failure popup is up
	}

	[Fact]
	public void NoDealWithoutTheMoneyOrBagRoomAndSefirahItemsSellAtTheirSetPrice()
	{
		GameManager gameManager = NewGame.Start();
		CommonSaveData common = gameManager.commonSaveData;
		SaveData profile = gameManager.currentProfile;
		ForgeController forge = NewGame.EnterBuilding<ForgeController>("Forge");

		// One gold short of the price: no item is bought.
		common._ownGolds = CRItemData.GetItemData(ItemIndexType.RustySword).merchantData._price - 1;
		Deal(forge, ItemIndexType.RustySword, 0);
		Assert.Equal(ItemIndexType.None, profile._ownItems[0]);

		common._ownGolds = 100000;
		// Every bag slot is filled, so the purchase is refused and the gold stays at 100000.
		for (int i = 0; i < profile._ownItems.Length; ++i)
			profile._ownItems[i] = ItemIndexType.WoodenBow;
		Deal(forge, ItemIndexType.RustySword, 0);
		Assert.Equal(100000, common._ownGolds);
		Assert.DoesNotContain(ItemIndexType.RustySword, profile._ownItems);

		profile._ownItems[0] = ItemIndexType.Arondight;
		OpenSellingPage(forge);
		Deal(forge, ItemIndexType.Arondight, 0);
		// A sefirah item sells for gold at its set sellPrice, and no sefirah is added.
		Assert.Equal(100000 + CRItemData.GetItemData(ItemIndexType.Arondight).merchantData.sellPrice, common._ownGolds);
		Assert.Equal(0, common._ownSefirahs);
	}
}
