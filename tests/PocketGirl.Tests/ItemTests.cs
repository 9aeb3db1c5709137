/*
 * Tests the item window opened from menu button 6. It covers how the bag is split onto four
 * sheets, equipping and taking off items, using them, and the reasons shown when an item cannot be
 * used. OpenItems loots the given item codes into the bag before opening the window. Rows are then
 * selected by bag number and confirmed through the alert prefab that pops up. A simulated second
 * follows each confirmation so the alert can close and the effects can apply.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static SaveData;

public class ItemTests
{
	/// <summary>GameMain with these items (by item_cd) in the bag, the item window opened from the menu.</summary>
	static ItemManager OpenItems(params int[] itemCodes)
	{
		Scenes.Start();
		Scenes.GameMain();
		Scenes.Loot(itemCodes);
		Scenes.UI.Click_Menu6();
		Engine.Run(1f);
		return GameObject.Find(Constant.GO_MAIN_ITEM_WINDOW).GetComponent<ItemManager>();
	}

	static void Select(int itemNo)
	{
		// Rows are named by the item number in the bag, counting from 1, not by item code.
		// Select(1) picks the first looted item.
		Scenes.Row("allItemScrollBase", itemNo.ToString()).GetComponent<ItemProcess>().SelectItem();
		Engine.Frame();
	}

	static void Confirm(string alert, Action<ItemAlert> ok)
	{
		ok(GameObject.Find(alert + "(Clone)").GetComponent<ItemAlert>());
		Engine.Run(1f);
	}

	static string Reason()
	{
		UnUserAlert alert = UnityEngine.Object.FindObjectOfType<UnUserAlert>();
		// The alert is closed before its text is returned, and the text is still readable through
		// the held reference.
		alert.SelectOK();
		Engine.Frame();
		return alert.message.text;
	}

	[Fact]
	public void I1_ItemWindowListsTheBagOnFourSheets()
	{
		ItemManager items = OpenItems(1, 4, 12);
		// Codes 1, 4 and 12 become bag numbers 1 to 3. Code 1 lands on the equip sheet, 4 on the
		// use sheet and 12 on the other sheet.
		Assert.Equal(new[] { "1", "2", "3" }, Scenes.Children("allItemScrollBase"));
		Assert.Equal(new[] { "1" }, Scenes.Children("equipItemScrollBase"));
		Assert.Equal(new[] { "2" }, Scenes.Children("useItemScrollBase"));
		Assert.Equal(new[] { "3" }, Scenes.Children("othreItemScrollBase"));
		Assert.Equal("5", Scenes.Row("equipItemScrollBase", "1").transform.Find("str_num").GetComponent<Text>().text);
		Assert.Equal("送给女儿的礼物。", Scenes.Row("othreItemScrollBase", "3").transform.Find("description").GetComponent<Text>().text);
		// The sheets are stacked vertically, and the use sheet's container sits at y 1708.
		Assert.Equal(1708, GameObject.Find("useItemScrollBase").transform.parent.localPosition.y);

		// Each tab button switches between its on sprite (index 0) and its off sprite (index 1).
		items.SelectWindowUse();
		Assert.Same(items.useItemSprites[0], items.useItemButtonImage.sprite);
		Assert.Same(items.allItemSprites[1], items.allItemButtonImage.sprite);
		items.SelectWindowAll();
		Assert.Same(items.allItemSprites[0], items.allItemButtonImage.sprite);

		// Pressing menu 6 again closes the window.
		Scenes.UI.Click_Menu6();
		Engine.Run(1f);
		Assert.Null(GameObject.Find(Constant.GO_MAIN_ITEM_WINDOW));
	}

	[Fact]
	public void I2_EquipAndTakeOff()
	{
		OpenItems(1, 2);
		GirlsData girl = Scenes.Data.activeGirl;
		Select(1);
		// Equipping a second item replaces the first. Only the book is marked equipped, and its
		// bonuses (int 5, moral 2) become the girl's item stats.
		Confirm("equipAlert", alert => alert.EquipItemOK());
		Select(2);
		Assert.Equal("【魔法书】将要装备。确认吗？", GameObject.Find("equipAlert(Clone)").GetComponent<ItemAlert>().text.text);
		Confirm("equipAlert", alert => alert.EquipItemOK());
		Assert.Equal(2, girl.equipItemNo);
		Assert.Equal("魔法书", girl.equipItemName);
		Assert.Equal(new[] { 0, 5, 0, 0, 2 }, new[] { girl.itemStr, girl.itemInt, girl.itemDex, girl.itemApeal, girl.itemMoral });
		Assert.Equal(new[] { false, true }, Scenes.Data.itemList.Cast<MyItemData>().Select(item => item.equiped));
		Assert.False(Scenes.Row("equipItemScrollBase", "1").transform.Find("equiped").GetComponent<Image>().enabled);
		Assert.True(Scenes.Row("equipItemScrollBase", "2").transform.Find("equiped").GetComponent<Image>().enabled);

		// Selecting an equipped item offers take-off instead. Declining keeps it equipped;
		// confirming clears equipItemNo, the name, the bonuses and every equipped mark.
		Select(2);
		TakeOffAlert takeOff = UnityEngine.Object.FindObjectOfType<TakeOffAlert>();
		Assert.Equal("【魔法书】将要卸除。确认吗？", takeOff.text.text);
		takeOff.SelectNO();
		Engine.Run(1f);
		Assert.Null(UnityEngine.Object.FindObjectOfType<TakeOffAlert>());
		Assert.Equal(2, girl.equipItemNo);

		Select(2);
		UnityEngine.Object.FindObjectOfType<TakeOffAlert>().SelectOK();
		Engine.Run(1f);
		Assert.Equal(0, girl.equipItemNo);
		Assert.Equal("", girl.equipItemName);
		Assert.Equal(0, girl.itemInt + girl.itemMoral);
		Assert.DoesNotContain(Scenes.Data.itemList.Cast<MyItemData>(), item => item.equiped);
		Assert.False(Scenes.Row("equipItemScrollBase", "2").transform.Find("equiped").GetComponent<Image>().enabled);
	}

	[Fact]
	public void I3_UseAnItem()
	{
		OpenItems(4, 12);
		// With fatigue at 0, the recovery potion is refused and nothing is consumed.
		Select(1);
		Assert.Equal("疲劳度为0时【回复药】无法使用。", Reason());
		Assert.Null(UnityEngine.Object.FindObjectOfType<UnUserAlert>());

		Scenes.Data.activeGirl.fatigue = 30;
		Select(1);
		// Using it clears the fatigue of 30 and removes the potion. The remaining row keeps number
		// 2, and the use sheet is left empty.
		Confirm("useAlert", alert => alert.UseItemOK());
		Assert.Equal(0, Scenes.Data.activeGirl.fatigue);
		Assert.Equal(new[] { "2" }, Scenes.Children("allItemScrollBase"));
		Assert.Empty(Scenes.Children("useItemScrollBase"));
		Assert.Equal("疲劳度100回复", UnityEngine.Object.FindObjectOfType<ToastMessage>().toastMessage.text);

		// Item 2, from the other sheet, opens no alert of either kind when selected and stays in
		// the bag.
		Select(2);
		Assert.Null(UnityEngine.Object.FindObjectOfType<ItemAlert>());
		Assert.Null(UnityEngine.Object.FindObjectOfType<UnUserAlert>());
		Assert.Single(Scenes.Data.itemList);
	}

	[Fact]
	public void I3_EachEffectChangesTheGirlOrTheBag()
	{
		OpenItems(5, 6, 7, 8, 9, 10, 11);
		// advLastDate is set to now so the hourglass has a wait to reset.
		Scenes.Data.advLastDate = DateTime.Now;
		Engine.Frame();
		// Using codes 5 to 11 in turn changes her sizes and moves advLastDate back by
		// ADV_RESET_TIME hours. It also raises maxCarry from 10 to 15 and empties the bag, and the
		// last toast is the one for the bag size.
		for (int itemNo = 1; itemNo <= 7; itemNo++)
		{
			Select(itemNo);
			Confirm("useAlert", alert => alert.UseItemOK());
		}
		GirlsData girl = Scenes.Data.activeGirl;
		Assert.Equal(new[] { 141f, 33f, 51f, 44f, 51f }, new[] { girl.height, girl.weight, girl.bust, girl.waist, girl.hip });
		Assert.InRange((DateTime.Now.AddHours(-Constant.ADV_RESET_TIME) - Scenes.Data.advLastDate).TotalSeconds, 0, 60);
		Assert.Equal(15, Scenes.Data.maxCarry);
		Assert.Empty(Scenes.Data.itemList);
		Assert.Equal("背包的最大所持数+5", GameObject.Find("ui_popup_place").GetComponentsInChildren<ToastMessage>().Last().toastMessage.text);
	}

	[Fact]
	public void I3_UnusableItemsSayWhy()
	{
		OpenItems(5, 6, 10);
		// At the height and weight limits, the milk and the diet tea are refused. The hourglass is
		// refused when no adventure wait is pending, and nothing is consumed.
		Scenes.Data.activeGirl.height = Constant.MAX_GIRL_HEIGHT;
		Scenes.Data.activeGirl.weight = Constant.MIN_GIRL_WEIGHT;
		Select(1);
		Assert.Equal("身高为250cm以上的时候【牛奶】无法使用。", Reason());
		Select(2);
		Assert.Equal("体重为25kg以下的时候【减肥茶】无法使用。", Reason());
		Select(3);
		Assert.Equal("无法冒险需要【冒险沙漏】无法使用。", Reason());
		Assert.Equal(3, Scenes.Data.itemList.Count);
		Assert.Null(UnityEngine.Object.FindObjectOfType<ItemAlert>());
	}
}
