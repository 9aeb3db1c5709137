// Unity's part for the items (I1–I3): the item window prefab, its sheets, list rows and alerts.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static SaveData;

public static partial class Scenes
{
	static readonly string[] EquipTexts = { "itemName", "str_num", "int_num", "dex_num", "apl_num", "mrl_num" };

	/// <summary>The "ItemWindow" prefab (UIManager.ItemSet): ItemManager with its four sheets, rows and alerts.</summary>
	public static GameObject ItemSet()
	{
		GameObject window = Engine.Prefab("ItemSet");
		ItemManager manager = window.AddComponent<ItemManager>();
		manager.itemData = Resources.Load<ItemData>("Data/ItemData");
		manager.scrollBase = Make("scrollBase", window.transform).transform;
		manager.AllItemSet = Sheet("AllItemSet", "allItemScrollBase");
		manager.EquipItemSet = Sheet("EquipItemSet", "equipItemScrollBase");
		manager.UseItemSet = Sheet("UseItemSet", "useItemScrollBase");
		manager.OthreItemSet = Sheet("OthreItemSet", "othreItemScrollBase");
		manager.equipItemList = ItemRow("equipItemList", true, false, typeof(ItemProcess));
		manager.othreItemList = ItemRow("othreItemList", false, false, typeof(ItemProcess));
		manager.equipAlert = Alert<ItemAlert>("equipAlert", (alert, text) => alert.text = text);
		manager.useAlert = Alert<ItemAlert>("useAlert", (alert, text) => alert.text = text);
		manager.takeOffAlert = Alert<TakeOffAlert>("takeOffAlert", (alert, text) => alert.text = text);
		manager.unUserAlert = Alert<UnUserAlert>("unUserAlert", (alert, text) => alert.message = text);
		manager.allItemButtonImage = Tab("tabAll", window, out manager.allItemSprites);
		manager.equipItemButtonImage = Tab("tabEquip", window, out manager.equipItemSprites);
		manager.useItemButtonImage = Tab("tabUse", window, out manager.useItemSprites);
		manager.otherItemButtonImage = Tab("tabOther", window, out manager.otherItemSprites);
		return window;
	}

	static GameObject Sheet(string name, string scrollBase)
	{
		GameObject sheet = Engine.Prefab(name);
		Make(scrollBase, sheet.transform);
		return sheet;
	}

	/// <summary>A list row prefab: icon, name, the five bonuses and the equipped mark, or the description.</summary>
	public static GameObject ItemRow(string name, bool equip, bool price, params Type[] components)
	{
		GameObject row = Engine.Prefab(name);
		foreach (Type component in components) row.AddComponent(component);
		Make("icon", row.transform, null, typeof(Image));
		foreach (string text in equip ? EquipTexts : new[] { "itemName", "description" }) Make(text, row.transform, null, typeof(Text));
		if (price) Make("price", row.transform, null, typeof(Text));
		if (equip) Make("equiped", row.transform, null, typeof(Image)).GetComponent<Image>().enabled = false;
		return row;
	}

	/// <summary>An alert prefab with its "Text" child, handed to the alert's text field.</summary>
	public static GameObject Alert<T>(string name, Action<T, Text> setText) where T : Component
	{
		GameObject alert = Engine.Prefab(name);
		Text text = Label("Text", alert.transform);
		setText(alert.AddComponent<T>(), text);
		return alert;
	}

	/// <summary>A tab image and its two sprites (on, off).</summary>
	public static Image Tab(string name, GameObject window, out Sprite[] sprites)
	{
		sprites = new[] { new Sprite { name = name + "On" }, new Sprite { name = name + "Off" } };
		return Make(name, window.transform, null, typeof(Image)).GetComponent<Image>();
	}

	/// <summary>Puts items of the sheet into the bag by item_cd, as the game loots them.</summary>
	public static void Loot(params int[] itemCodes)
	{
		ItemController controller = Data.GetComponent<ItemController>();
		foreach (int code in itemCodes) controller.LootItemToBag(new MyItemData { itemDetail = controller.GetItemData(code - 1) });
	}

	/// <summary>The row of a list (under the named scroll base) for the given name.</summary>
	public static GameObject Row(string scrollBase, string name)
	{
		return GameObject.Find(scrollBase).transform.Find(name).gameObject;
	}

	/// <summary>The names of the rows under the named scroll base.</summary>
	public static string[] Children(string scrollBase)
	{
		return GameObject.Find(scrollBase).transform.Cast<Transform>().Select(row => row.name).ToArray();
	}
}
