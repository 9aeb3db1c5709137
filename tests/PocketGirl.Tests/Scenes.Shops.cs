// Unity's part for the shops (P1–P4): the town shop and crystal shop prefabs, their sheets, rows and alerts.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>The "ShopWindow" prefab (UIManager.ShopSet): ShopManager with the buy and sell sheets and alerts.</summary>
	public static GameObject ShopSet()
	{
		GameObject window = Engine.Prefab("ShopSet");
		ShopManager manager = window.AddComponent<ShopManager>();
		manager.baseTrans = Make("baseTrans", window.transform).transform;
		GameObject buySet = Engine.Prefab("buySet");
		ShopBuySet buy = buySet.AddComponent<ShopBuySet>();
		buy.itemData = Resources.Load<ItemData>("Data/ItemData");
		buy.itemList = ItemRow("itemList", true, true, typeof(ShopItemData), typeof(ShopProcess));
		buy.itemOtherList = ItemRow("itemOtherList", false, true, typeof(ShopItemData), typeof(ShopProcess));
		buy.scrollBase = Make("buyScrollBase", buySet.transform);
		manager.buySet = buySet;
		GameObject sellSet = Engine.Prefab("sellSet");
		ShopSellSet sell = sellSet.AddComponent<ShopSellSet>();
		sell.equipItemList = ItemRow("equipItemList", true, true, typeof(ShopProcess));
		sell.othreItemList = ItemRow("othreItemList", false, true, typeof(ShopProcess));
		sell.scrollBase = Make("sellScrollBase", sellSet.transform);
		manager.sellSet = sellSet;
		manager.shortageAlert = Alert<ShopAlert>("shortageAlert", (alert, text) => alert.text = text);
		manager.buyAlert = Alert<ShopAlert>("buyAlert", (alert, text) => alert.text = text);
		manager.sellAlert = Alert<ShopAlert>("sellAlert", (alert, text) => alert.text = text);
		manager.tabBuyImage = Tab("tabBuy", window, out manager.tabBuySprites);
		manager.tabSellImage = Tab("tabSell", window, out manager.tabSellSprites);
		return window;
	}

	/// <summary>The "KakinShopWindow" prefab (UIManager.KakinShopSet): KakinShopManager, its KakinShopSet list,
	/// alerts, the AppC purchase window and the offline window.</summary>
	public static GameObject KakinShopSet()
	{
		GameObject window = Engine.Prefab("KakinShopSet");
		KakinShopManager manager = window.AddComponent<KakinShopManager>();
		GameObject list = Make("kakinShopSet", window.transform, null, typeof(KakinShopSet));
		KakinShopSet set = list.GetComponent<KakinShopSet>();
		set.itemData = Resources.Load<ItemData>("Data/ItemData");
		set.equipItemList = ItemRow("equipItemList", true, true, typeof(ShopItemData), typeof(KakinProcess));
		set.othreItemList = ItemRow("othreItemList", false, true, typeof(ShopItemData), typeof(KakinProcess));
		set.scrollBase = Make("kakinScrollBase", list.transform);
		manager.shortageAlert = Alert<KakinShopAlert>("shortageAlert", (alert, text) => alert.text = text);
		manager.buyAlert = Alert<KakinShopAlert>("buyAlert", (alert, text) => alert.text = text);
		manager.kakinAppCSet = Engine.Prefab("KakinAppCWindow");
		manager.kakinAppCSet.AddComponent<KakinAppCWindow>();
		manager.networkOutSet = Engine.Prefab("NetworkOutWindow");
		manager.networkOutSet.AddComponent<NetworkOutWindow>();
		return window;
	}
}
