/*
 * Exercises the town shop and the crystal shop. Each test starts a fresh GameMain with chosen
 * items looted into the bag, opens the shop from the menu, taps a row's buy or sell handler,
 * answers the alert, and checks money, crystals, bag contents and the saved file. Open<T> fixes
 * the setup order: start, main scene, loot, menu click, one second of run time, then Find of the
 * window by name. Tap<T> calls the row handler and returns whichever alert of type T exists a
 * frame later. Saved reloads through FileController, so asserts compare memory against what was
 * written.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static SaveData;

public class ShopTests
{
	/// <summary>GameMain with these items (by item_cd) in the bag, then a shop opened from the menu.</summary>
	static T Open<T>(System.Action click, string window, params int[] itemCodes) where T : Component
	{
		Scenes.Start();
		Scenes.GameMain();
		// Item codes are item_cd values, and each one adds a bag item before the shop opens.
		Scenes.Loot(itemCodes);
		click();
		Engine.Run(1f);
		return GameObject.Find(window).GetComponent<T>();
	}

	static ShopManager OpenShop(params int[] itemCodes) { return Open<ShopManager>(() => Scenes.UI.Click_Menu7(), Constant.GO_MAIN_SHOP_WINDOW, itemCodes); }

	static KakinShopManager OpenCrystalShop(params int[] itemCodes) { return Open<KakinShopManager>(() => Scenes.UI.Click_Menu8(), Constant.GO_MAIN_KAKINSHOP_WINDOW, itemCodes); }

	/// <summary>Taps a row's button; the alert that opens.</summary>
	static T Tap<T>(string row, System.Action<GameObject> tap) where T : Component
	{
		tap(GameObject.Find(row));
		Engine.Frame();
		// FindObjectOfType returns null when no alert of that type is present.
		return Object.FindObjectOfType<T>();
	}

	/// <summary>
	/// Gives the current shop stock as item codes, in list order.
	/// </summary>
	static int[] Stock() { return Scenes.Data.shopItemList.Cast<MyItemData>().Select(item => item.itemDetail.item_cd).ToArray(); }

	static SaveData Saved() { return Scenes.Data.GetComponent<FileController>().load(); }

	[Fact]
	public void P1_TownShopBuy()
	{
		OpenShop();
		GameData data = Scenes.Data;
		int[] stock = Stock();
		// The first opening draws stock for the current year and month, stored as "13001". It
		// holds six distinct codes in ascending order.
		Assert.Equal("13001", data.shopYearMonth);
		Assert.Equal(6, stock.Distinct().Count());
		Assert.Equal(stock.OrderBy(code => code), stock);
		// GetItemData takes a zero-based index while item_cd starts at 1, hence code - 1. For
		// example, code 4 reads entry 3.
		Assert.All(stock, code => Assert.Equal(1, data.GetComponent<ItemController>().GetItemData(code - 1).shop_type));
		Assert.Equal(6, Scenes.Children("buyScrollBase").Length);

		MyItemData first = (MyItemData)data.shopItemList[0];
		int money = data.money;
		ShopAlert alert = Tap<ShopAlert>("shopitem_0", row => row.GetComponent<ShopProcess>().BuyItem());
		// The confirm text wraps the item name in 【】.
		Assert.Equal("【" + first.itemDetail.item_name + "】将要买入。确认吗？", alert.text.text);
		alert.BuyItemOK();
		Engine.Run(1f);
		// Buying takes buying_price from the money and adds the item with itemNo 1. It marks
		// itemCompAry at item_cd - 1 and removes the row from both the stock and the scroll list.
		// The change is saved at once.
		Assert.Equal(money - first.itemDetail.buying_price, data.money);
		Assert.Equal(1, ((MyItemData)data.itemList[0]).itemNo);
		Assert.True(data.itemCompAry[first.itemDetail.item_cd - 1]);
		Assert.Equal(stock.Skip(1), Stock());
		Assert.Equal(5, Scenes.Children("buyScrollBase").Length);
		Assert.Equal(data.money, Saved().money);
		Assert.Single(Saved().itemArray);
	}

	[Fact]
	public void P1_StockIsKeptForTheMonthAndDrawnAgainInTheNext()
	{
		OpenShop();
		System.Collections.ArrayList stock = Scenes.Data.shopItemList;
		Scenes.UI.Click_Menu7();
		Engine.Run(1f);
		Scenes.UI.Click_Menu7();
		Engine.Run(1f);
		// Reopening within the same month keeps the very same list object, not a redrawn copy.
		Assert.Same(stock, Scenes.Data.shopItemList);

		Scenes.UI.Click_Menu7();
		Engine.Run(1f);
		// After month 2 the next opening draws a new list, and the stored year-month becomes
		// "13002".
		Scenes.Data.month = 2;
		Scenes.UI.Click_Menu7();
		Engine.Run(1f);
		Assert.NotSame(stock, Scenes.Data.shopItemList);
		Assert.Equal("13002", Scenes.Data.shopYearMonth);
		Assert.Equal(6, Stock().Distinct().Count());
	}

	[Fact]
	public void P1_TooLittleMoneyOrAFullBagSaySo()
	{
		// Item 4 puts one item in the bag, so maxCarry 1 later makes the bag full.
		OpenShop(4);
		GameData data = Scenes.Data;
		data.money = 0;
		ShopAlert alert = Tap<ShopAlert>("shopitem_0", row => row.GetComponent<ShopProcess>().BuyItem());
		Assert.Equal("所持金不足。", alert.text.text);
		alert.SelectNO();
		Engine.Run(1f);
		// NO removes the alert, and nothing is bought.
		Assert.Null(Object.FindObjectOfType<ShopAlert>());

		data.money = 100000;
		data.maxCarry = 1;
		// When the bag is full the purchase is refused. Money and the bag stay as they were.
		Assert.Equal("背包已满。", Tap<ShopAlert>("shopitem_0", row => row.GetComponent<ShopProcess>().BuyItem()).text.text);
		Assert.Equal(100000, data.money);
		Assert.Single(data.itemList);
	}

	[Fact]
	public void P2_TownShopSell()
	{
		ShopManager shop = OpenShop(1, 4, 10);
		GameData data = Scenes.Data;
		((MyItemData)data.itemList[0]).equiped = true;
		// The first bag item is marked equipped both on the item and through the girl's
		// equipItemNo.
		data.activeGirl.equipItemNo = 1;
		shop.SelectWindowSell();
		Engine.Frame();
		Assert.Same(shop.tabSellSprites[0], shop.tabSellImage.sprite);
		// The sell list has rows named "1" and "2", and the third looted item gets no row.
		Assert.Equal(new[] { "1", "2" }, Scenes.Children("sellScrollBase"));
		Assert.True(Scenes.Row("sellScrollBase", "1").transform.Find("equiped").GetComponent<Image>().enabled);

		ShopAlert alert = Tap<ShopAlert>("1", row => row.GetComponent<ShopProcess>().SellItem());
		// Selling an equipped item is refused with a message to unequip it first.
		Assert.Equal("装备中的道具。卸除装备后才可出售。", alert.text.text);
		alert.SelectNO();
		Engine.Run(1f);

		int money = data.money;
		alert = Tap<ShopAlert>("2", row => row.GetComponent<ShopProcess>().SellItem());
		Assert.Equal("【回复药】将要卖出。确认吗？", alert.text.text);
		alert.SellItemOK();
		Engine.Run(1f);
		// Selling row "2" pays 150. The remaining items keep itemNo 1 and 3, with no renumbering.
		Assert.Equal(money + 150, data.money);
		Assert.Equal(new[] { 1L, 3L }, data.itemList.Cast<MyItemData>().Select(item => item.itemNo));
		Assert.Equal(new[] { "1" }, Scenes.Children("sellScrollBase"));
		Assert.Equal(data.money, Saved().money);
	}

	[Fact]
	public void P3_CrystalShop()
	{
		OpenCrystalShop();
		GameData data = Scenes.Data;
		data.crystal = 40;
		// The crystal shop lists three fixed items, and the hourglass costs 5.
		Assert.Equal(new[] { "水晶发饰", "冒险沙漏", "大背包" }, Enumerable.Range(0, 3).Select(i => GameObject.Find("KakinItem_" + i).transform.Find("itemName").GetComponent<Text>().text));
		Assert.Equal("5", GameObject.Find("KakinItem_1").transform.Find("price").GetComponent<Text>().text);
		for (int i = 0; i < 2; i++)
		{
			KakinShopAlert alert = Tap<KakinShopAlert>("KakinItem_1", row => row.GetComponent<KakinProcess>().BuyItem());
			Assert.Equal("【冒险沙漏】确认用水晶原石交换吗。确认吗？ ", alert.text.text);
			alert.BuyKakinItemOK();
			Engine.Run(1f);
		}
		// Two purchases at 5 crystals each take 40 down to 30. The label, the AppC-side crystal
		// store and the save all agree, and catalogue slot 9 is marked.
		Assert.Equal(30, data.crystal);
		Assert.Equal("30", Scenes.UI.crystal.text);
		Assert.Equal(30, data.GetComponent<FileController>().loadCrystal().GetCrystal());
		Assert.Equal(new[] { 1L, 2L }, data.itemList.Cast<MyItemData>().Select(item => item.itemNo));
		Assert.Equal(new[] { 1L, 2L }, Saved().itemArray.Cast<MyItemData>().Select(item => item.itemNo));
		Assert.True(data.itemCompAry[9]);
	}

	[Fact]
	public void P3_TooFewCrystalsAFullBagOrOfflineSaySo()
	{
		OpenCrystalShop(4);
		GameData data = Scenes.Data;
		data.crystal = 4;
		KakinShopAlert alert = Tap<KakinShopAlert>("KakinItem_1", row => row.GetComponent<KakinProcess>().BuyItem());
		// 4 crystals is below the price of 5, so the purchase is refused.
		Assert.Equal("水晶原石不足", alert.text.text);
		alert.SelectNO();
		Engine.Run(1f);
		data.crystal = 40;
		data.maxCarry = 1;
		// A full bag refuses the exchange, and no crystals are taken.
		Assert.Equal("道具已满。", Tap<KakinShopAlert>("KakinItem_1", row => row.GetComponent<KakinProcess>().BuyItem()).text.text);
		Assert.Equal(40, data.crystal);
		Assert.Single(data.itemList);

		Scenes.UI.Click_Menu8();
		Engine.Run(1f);
		// With the network unreachable, reopening the crystal shop shows NetworkOutWindow.
		// CloseKakin closes that window and the shop.
		Engine.Reachability = NetworkReachability.NotReachable;
		Scenes.UI.Click_Menu8();
		Engine.Run(1f);
		Object.FindObjectOfType<NetworkOutWindow>().CloseKakin();
		Engine.Run(1f);
		Assert.Null(Object.FindObjectOfType<NetworkOutWindow>());
		Assert.Null(GameObject.Find(Constant.GO_MAIN_KAKINSHOP_WINDOW));
	}

	[Fact]
	public void P4_BuyCrystalsOpensThePurchaseViewAndAddsNothing()
	{
		KakinShopManager shop = OpenCrystalShop();
		Scenes.Data.crystal = 7;
		// Opening the purchase view only logs. Closing it changes neither the crystal count nor
		// its label.
		Assert.Contains("AppCCloud: purchase view opened", Scenes.Logged(() => { shop.OpenKakinWindow(); Engine.Run(1f); }));
		Object.FindObjectOfType<KakinAppCWindow>().CloseAppCWindow();
		Engine.Frame();
		Assert.Null(Object.FindObjectOfType<KakinAppCWindow>());
		Assert.Equal(7, Scenes.Data.crystal);
		Assert.Equal("7", Scenes.UI.crystal.text);

		Engine.Reachability = NetworkReachability.NotReachable;
		shop.OpenKakinWindow();
		Engine.Run(1f);
		Object.FindObjectOfType<KakinAppCWindow>().CloseAppCWindow();
		// Offline, the label shows "-" while the stored count stays 7.
		Assert.Equal("-", Scenes.UI.crystal.text);
		Assert.Equal(7, Scenes.Data.crystal);
	}
}
