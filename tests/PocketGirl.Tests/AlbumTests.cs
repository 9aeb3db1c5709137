/*
 * Drives the album screen and checks its stage pages, ending pages, item pages and debug button.
 * Each test starts a new game and enters GameMain. It then edits the unlock data on Scenes.Data
 * before calling Scenes.Album(), so the album builds its cards from that data. Page changes and
 * detail popups are driven by calling the UI handlers directly. Engine.Frame and Engine.Run
 * advance frames or simulated seconds between the calls and the checks.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AlbumTests
{
	/// <summary>
	/// A card counts as lit when its Button component is enabled. Locked cards still have the
	/// Button but it is disabled, so this reads the unlock state and not visibility.
	/// </summary>
	static bool Lit(string card) { return Scenes.Card(card).GetComponent<Button>().enabled; }

	[Fact]
	public void L1_StagePagesAndAnUnlockedStageDetail()
	{
		Scenes.Start();
		Scenes.GameMain();
		// The unlock is written before Scenes.Album() is called. The second page then shows
		// btnStage_3 lit, while btnStage_1 keeps its "_s" sprite and a disabled button.
		Scenes.Data.unlockStageData[0, 2] = true;
		Scenes.Album();
		AlbumStageSet stage = Object.FindObjectOfType<AlbumStageSet>();
		Assert.Equal("12岁～13岁", stage.lblAge.text);
		// The previous button is hidden on the first page. After two more SelectNextButton calls
		// the next button is hidden on the last page, as the end of the test checks.
		Assert.False(stage.btnPrev.activeSelf);
		Assert.Equal("AlbumStage/album_stage_0", Scenes.Card("btnStage_0").sprite.name);

		stage.SelectNextButton();
		Engine.Frame();
		Assert.Equal("14岁～16岁", stage.lblAge.text);
		// Each stage page holds five cards under stageBtnBase.
		Assert.Equal(5, GameObject.Find("stageBtnBase").transform.childCount);
		Assert.Equal("AlbumStage/album_stage_3", Scenes.Card("btnStage_3").sprite.name);
		Assert.True(Lit("btnStage_3"));
		Assert.Equal("AlbumStage/album_stage_1_s", Scenes.Card("btnStage_1").sprite.name);
		Assert.False(Lit("btnStage_1"));

		// Selecting a lit card opens AlbumDetail under ui_popup_place. Its face sprite name
		// carries the stage number, so stage 3 shows face_3_0.
		GameObject.Find("btnStage_3").GetComponent<AlbumButtonStage>().SelectThisButton();
		AlbumDetail detail = Object.FindObjectOfType<AlbumDetail>();
		Assert.Equal("ui_popup_place", detail.transform.parent.name);
		CharactorTap chara = detail.charaBaseTransform.GetComponentInChildren<CharactorTap>();
		Assert.Equal("Face/face_3_0", chara.charactorBaseFace.sprite.name);
		// ChangeFace_2 shows face variant 2 and disables the detail buttons. After just over three
		// seconds the face is back to variant 0 and the buttons are enabled again.
		detail.ChangeFace_2();
		Assert.Equal("Face/face_3_2", chara.charactorBaseFace.sprite.name);
		Assert.False(detail.buttons[0].enabled);
		Engine.Run(3.1f);
		Assert.Equal("Face/face_3_0", chara.charactorBaseFace.sprite.name);
		Assert.True(detail.buttons[0].enabled);

		// ShareProc hides the share button first. The share call appears in the captured log
		// within half a second, and by then the button is shown again.
		detail.ShareProc();
		Assert.False(detail.btnShare.activeSelf);
		string log = Scenes.Logged(() => Engine.Run(0.5f));
		Assert.Contains("SocialConnector: share \"" + Constant.TWTSTRING_ALBUM1, log);
		Assert.True(detail.btnShare.activeSelf);
		detail.CloseAlbumDetail();
		Engine.Frame();
		// Assert.False passes on a destroyed Unity object, because Unity's bool conversion reports
		// destroyed objects as false. The close only takes effect after a frame.
		Assert.False(detail);

		stage.SelectNextButton();
		stage.SelectNextButton();
		Engine.Frame();
		Assert.Equal("20岁～21岁", stage.lblAge.text);
		Assert.False(stage.btnNext.activeSelf);
	}

	[Fact]
	public void L2_EndingPagesCompletionAndDetail()
	{
		Scenes.Start();
		Scenes.GameMain();
		// Every ending is unlocked except index 18, so the completion label stays below 100 and
		// card 18 stays locked.
		for (int i = 0; i < Constant.ENDING_NAME.Length; i++) Scenes.Data.unlockEndingData[i] = i != 18;
		AlbumManager album = Scenes.Album();
		album.SelectWindowEnding();
		// SelectWindowEnding swaps the tab sprites and replaces the stage set with the ending set.
		// Half a second lets the switch finish, leaving the ending set at x 0.
		Engine.Run(0.5f);
		Assert.Equal("tab_ending_on", album.tabEnding.GetComponent<Image>().sprite.name);
		Assert.Equal("tab_stage_off", album.tabStage.GetComponent<Image>().sprite.name);
		Assert.Null(Object.FindObjectOfType<AlbumStageSet>());
		AlbumEndingSet ending = Object.FindObjectOfType<AlbumEndingSet>();
		Assert.Equal(0f, ending.transform.localPosition.x);
		Assert.Equal("96", ending.lblComp.text);
		Assert.Equal("AlbumEnding/album_photo_ed00", Scenes.Card("btnEnding_0").sprite.name);

		// Pressing next ALB_MAX_ENDING_PAGE times ends on the last page, where btnNext is hidden.
		for (int i = 0; i < Constant.ALB_MAX_ENDING_PAGE; i++) ending.SelectNextButton();
		Engine.Frame();
		Assert.False(ending.btnNext.activeSelf);
		// A locked ending shows card_back, and its button is disabled.
		Assert.Equal("card_back", Scenes.Card("btnEnding_18").sprite.name);
		Assert.False(Lit("btnEnding_18"));
		Assert.True(Lit("btnEnding_22"));

		// The ending detail takes its title and its ED_ sprite from the card's index, here 19.
		GameObject.Find("btnEnding_19").GetComponent<AlbumButtonEnding>().SelectThisButton();
		AlbumEndingDetail detail = Object.FindObjectOfType<AlbumEndingDetail>();
		Assert.Equal("魔王", detail.title.text);
		Assert.Equal("Ending/ED_19", detail.spriteEnding.sprite.name);
	}

	[Fact]
	public void L3_ItemPagesCompletionAndDetail()
	{
		Scenes.Start();
		Scenes.GameMain();
		// Only the first item is marked collected. The completion label reads 1, btnItem_1 shows
		// its icon and btnItem_2 stays unlit.
		Scenes.Data.itemCompAry[0] = true;
		Scenes.Album().SelectWindowItems();
		Engine.Run(0.5f);
		AlbumItemsSet items = Object.FindObjectOfType<AlbumItemsSet>();
		int count = items.itemData.sheets[0].list.Count;
		Assert.Equal("1", items.lblComp.text);
		// Fifteen item buttons make a page. The first page holds min(15, count) buttons, and
		// btnNext shows only when the sheet has more than 15 items.
		Assert.Equal(System.Math.Min(15, count), GameObject.Find("itemBtnBase").transform.childCount);
		Assert.Equal(count > 15, items.btnNext.activeSelf);
		Assert.Equal("ItemIcon/item_01", Scenes.Card("btnItem_1").sprite.name);
		Assert.False(Lit("btnItem_2"));

		// The item detail shows the name, description and icon of the selected item.
		GameObject.Find("btnItem_1").GetComponent<AlbumButtonItem>().SelectThisButton();
		AlbumItemDetail detail = Object.FindObjectOfType<AlbumItemDetail>();
		Assert.Equal("木剑", detail.nameTxt.text);
		Assert.Equal("练习用的木剑。", detail.itemTxt.text);
		Assert.Equal("ItemIcon/item_01", detail.itemImg.sprite.name);
	}

	[Fact]
	public void L4_AlbumDebugUnlocksEverything()
	{
		Scenes.Start();
		Scenes.GameMain();
		Scenes.Album();
		// Right after PushDebug, Scenes.Album() yields no album. The next call reopens it with
		// every stage card lit and both completion labels at 100.
		GameObject.Find("btnDebug").GetComponent<AlbumDebug>().PushDebug();
		Assert.Null(Scenes.Album());

		AlbumManager album = Scenes.Album();
		AlbumStageSet stage = Object.FindObjectOfType<AlbumStageSet>();
		stage.SelectNextButton();
		Engine.Frame();
		Assert.True(Lit("btnStage_1"));
		Assert.Equal("100", Object.FindObjectOfType<AlbumEndingSet>().lblComp.text);
		Assert.Equal("100", Object.FindObjectOfType<AlbumItemsSet>().lblComp.text);
		album.SelectWindowItems();
		Engine.Run(0.5f);
		Assert.True(Lit("btnItem_2"));
	}
}
