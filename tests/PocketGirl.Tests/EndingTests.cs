/*
 * Runs the ending sequence through Scenes.Ending, whose callback shapes the active girl before the
 * ending is judged. The tests check which ending background is chosen and how the special-ending
 * popup behaves. They also check what the finished sequence writes to the game data. The first
 * test walks the whole flow with timed Engine.Run steps: the ending text, the broth segment, the
 * white fade, and then the load of NameMaking for the next girl.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EndingTests
{
	/// <summary>
	/// A message box is a GameObject whose Text children are found by name.
	/// </summary>
	static Text Child(GameObject box, string name) { return box.transform.Find(name).GetComponent<Text>(); }

	[Fact]
	public void N1_EndingUnlocksItAndTheNextGirlIsNamed()
	{
		Scenes.Start();
		// The sword is equipped as item number 5 and added to the bag inside the callback, so the
		// test can see the ending unequip it.
		SaveData.MyItemData sword = new SaveData.MyItemData { itemNo = 5, equiped = true, itemDetail = Resources.Load<ItemData>("Data/ItemData").sheets[0].list[0] };
		EndingManager ending = Scenes.Ending(girl =>
		{
			girl.renown = 1000;
			girl.equipItemNo = 5;
			Scenes.Data.itemList.Add(sword);
		});
		GameData data = Scenes.Data;
		SaveData.GirlsData girl = data.activeGirl;
		Assert.Equal("ui_popup_place", ending.transform.parent.name);
		Assert.Equal("ENDING", Program.Bgm());
		Assert.Equal("Ending/ending_17", ending.endingBg.sprite.name);
		Engine.Run(1f);
		Assert.Equal("小雪长大了。", Child(ending.messageBox, "message").text);

		// Two reads reach the title line, which is shown in endText.
		Scenes.Read(2, ending.messageBox);
		Assert.Equal("女王", Child(ending.messageBox, "endText").text);
		Engine.Run(3.1f);
		Assert.True(ending.broth.activeSelf);
		Assert.False(ending.ending.activeSelf);
		Engine.Run(2f);
		Assert.False(ending.white.activeSelf);
		Engine.Run(1f);
		Assert.Equal("辛苦了。", Child(ending.brothMessageBox, "message").text);

		// Finishing the second box loads NameMaking after one frame. By then the ending is
		// recorded on the girl (endFlg, ending 17) and in unlockEndingData, and the sword is
		// unequipped. A second girl, born in the current month, is also added and made active.
		Scenes.Read(2, ending.brothMessageBox);
		Engine.Frame();
		Assert.Equal("NameMaking", Application.loadedLevelName);
		Assert.True(data.unlockEndingData[17]);
		Assert.True(girl.endFlg);
		Assert.Equal(17, girl.ending);
		Assert.Equal(0, girl.equipItemNo);
		Assert.False(sword.equiped);
		Assert.Equal(2, data.girlAryData.Count);
		Assert.Same(data.activeGirl, data.girlAryData[1]);
		Assert.False(data.activeGirl.endFlg);
		Assert.Equal(data.month, data.activeGirl.birthMonth);
	}

	/// <summary>
	/// Each row sets renown and raises one stat to 50 so it is the highest. For example, STR gives
	/// ending_16 at 800 renown but ending_11 at 600. With INT, 200 renown gives ending_02 while 199
	/// gives ending_00.
	/// </summary>
	[Theory]
	[InlineData(800, Constant.STATUS_TYPE.STR, "ending_16")]
	[InlineData(600, Constant.STATUS_TYPE.STR, "ending_11")]
	[InlineData(600, Constant.STATUS_TYPE.APL, "ending_13")]
	[InlineData(400, Constant.STATUS_TYPE.DEX, "ending_10")]
	[InlineData(200, Constant.STATUS_TYPE.MRL, "ending_04")]
	[InlineData(200, Constant.STATUS_TYPE.INT, "ending_02")]
	[InlineData(199, Constant.STATUS_TYPE.INT, "ending_00")]
	public void N1_NormalEndingFollowsRenownAndTheHighestStat(int renown, Constant.STATUS_TYPE highest, string background)
	{
		Scenes.Start();
		EndingManager ending = Scenes.Ending(girl =>
		{
			girl.renown = renown;
			switch (highest)
			{
				case Constant.STATUS_TYPE.STR: girl.strength = 50; break;
				case Constant.STATUS_TYPE.INT: girl.intelligence = 50; break;
				case Constant.STATUS_TYPE.DEX: girl.dextality = 50; break;
				case Constant.STATUS_TYPE.APL: girl.appeal = 50; break;
				case Constant.STATUS_TYPE.MRL: girl.moral = 50; break;
			}
		});
		Assert.Equal("Ending/" + background, ending.endingBg.sprite.name);
		// Without a special ending, the popup stays hidden.
		Assert.False(ending.endingPopup.activeSelf);
	}

	[Theory]
	[InlineData(true, "ending_19")]
	[InlineData(false, "ending_00")]
	public void N1_SpecialEndingPopupTakenOrDeclined(bool take, string background)
	{
		Scenes.Start();
		// specialEnding 2 shows the popup before the ending itself. SelectOk takes ending_19,
		// while SelectNo falls back to ending_00 for these default stats.
		EndingManager ending = Scenes.Ending(girl => girl.specialEnding = 2);
		Assert.True(ending.endingPopup.activeSelf);
		Assert.False(ending.ending.activeSelf);
		Assert.Equal("小雪想成为魔王。要让她走这条路吗？", ending.endingPopupText.text);

		if (take) ending.SelectOk(); else ending.SelectNo();
		Assert.False(ending.endingPopup.activeSelf);
		Assert.True(ending.ending.activeSelf);
		Assert.Equal("Ending/" + background, ending.endingBg.sprite.name);
		Assert.Equal("ENDING", Program.Bgm());
	}
}
