/*
 * Covers the monthly event flow of EventController. JudgeEvent chooses between the December
 * festival, the birthday, small events drawn from the schedule and the ending choice at the last
 * birthday, or it simply passes the month. Start builds a known state: a seeded game, GameMain,
 * then month, age, birth month and hart on the active girl. It also sets an empty small-event
 * list, so no schedule event is drawn unless a test supplies one. Helpers read the shown message,
 * pick choices and close windows. Later tests follow into the dance, tournament, birthday present,
 * special-ending list, banner and event debug windows, advancing simulated time between steps.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EventTests
{
	static SaveData.GirlsData Girl { get { return Scenes.Data.activeGirl; } }
	static string Shown { get { return GameObject.Find("messageBox").GetComponent<Typewriter>().text.text; } }
	static EventData.Param Row(int line) { return Scenes.EventSheet.sheets[0].list[line]; }
	/// <summary>
	/// Takes the first Text under each child, in order, so that labels of choices and lists can be
	/// compared as arrays.
	/// </summary>
	static string[] Names(Transform list) { return list.Cast<Transform>().Select(t => t.GetComponentInChildren<Text>().text).ToArray(); }

	static EventController Start(int month, int age = 13, int birthMonth = 5, int hart = 100, int seed = 1)
	{
		// The seed goes to Scenes.Start so the random rolls repeat from run to run. The half
		// second after GameMain lets the scene finish starting before the fields are overwritten.
		Scenes.Start(seed);
		Scenes.GameMain();
		Engine.Run(0.5f);
		EventController events = GameObject.Find("GameManager").GetComponent<EventController>();
		Scenes.Data.month = month;
		Girl.age = age;
		Girl.birthMonth = birthMonth;
		Girl.hart = hart;
		Girl.name = "小美";
		// Building the list from no schedule entries leaves the small-event pool empty.
		events.CreateSmallEventList(new ScheduleDatas.Param[0]);
		return events;
	}

	static void Choose(int choice)
	{
		Object.FindObjectOfType<EventChoices>().Choices_Click(choice);
		Engine.Run(1f);
	}

	static void Close()
	{
		// The window is destroyed directly instead of being read through. The frame lets the
		// destruction take effect, so later Find calls miss it.
		Object.Destroy(GameObject.Find("EventWindow"));
		Engine.Frame();
	}

	[Fact]
	public void E1_MonthlyRollBringsTheMonthsEventOrPassesTheMonth()
	{
		EventController events = Start(month: 3);
		// While a TutorialSet is present, JudgeEvent in month 3 only moves the month on to 4.
		GameObject tutorial = Scenes.Make("TutorialSet", null, "Tutorial");
		events.JudgeEvent();
		Assert.Equal(4, Scenes.Data.month);
		Object.Destroy(tutorial);
		Engine.Frame();

		Scenes.Data.month = 12;
		events.JudgeEvent();
		Engine.Run(1f);
		Assert.Equal("十二月的王国祭典开始了。", Shown);
		Assert.True(events.bigEventFlg);
		Close();
		// bigEventFlg stays set after its window closes, so it is cleared before the next roll,
		// just as birthEventFlg is after the birthday.
		events.bigEventFlg = false;

		Scenes.Data.month = 5;
		events.JudgeEvent();
		Engine.Run(1f);
		Assert.Equal("今天是小美的生日。", Shown);
		Close();
		events.birthEventFlg = false;

		ScheduleDatas.Param[] sheet = Resources.Load<ScheduleDatas>("Data/ScheduleDatas").sheets[0].list.ToArray();
		ScheduleDatas.Param castle = sheet.First(s => s.actionPlace == (int)Constant.PROC_SCHEDULE_PLACE.CASTLE);
		ScheduleDatas.Param pub = sheet.First(s => s.actionPlace == (int)Constant.PROC_SCHEDULE_PLACE.PUB);
		// With castle and pub entries in the pool, the pick follows UnityEngine.Random. In month
		// 3, seed 3 gives the castle event and seed 2 the pub event.
		events.CreateSmallEventList(new[] { castle, pub, castle, pub });
		Scenes.Data.month = 3;
		foreach (var roll in new[] { new { seed = 3, shown = "骑士团长注意到了小美。" }, new { seed = 2, shown = "客人们都夸小美能干。" } })
		{
			UnityEngine.Random.InitState(roll.seed);
			events.JudgeEvent();
			Engine.Run(1f);
			Assert.Equal(roll.shown, Shown);
			Close();
		}

		// With hart at -15, JudgeEvent passes the month without opening any window.
		Girl.hart = -15;
		events.JudgeEvent();
		Assert.Equal(4, Scenes.Data.month);
		Assert.Null(GameObject.Find("EventWindow"));
	}

	[Fact]
	public void E1_AtTwelveHerBirthMonthBringsASmallEventThatPassesTheMonth()
	{
		// At age 12 in her birth month, a small event plays instead of the birthday. Once it is
		// read and answered, the month moves to 6 and birthEventFlg is false.
		EventController events = Start(month: 5, age: 12);
		events.JudgeEvent();
		Engine.Run(1f);
		Assert.Equal("小美在森林边发现了一只小猫。", Shown);
		Scenes.Read(2);
		Choose(1);
		Scenes.Read();
		Engine.Frame();
		Assert.False(events.birthEventFlg);
		Assert.Equal(6, Scenes.Data.month);
		Assert.Null(GameObject.Find("EventWindow"));
	}

	[Fact]
	public void E2_EventWindowShowsTheEventAndAppliesTheChoice()
	{
		EventController events = Start(month: 3, hart: 50);
		// Strength just under MAX_STATUS shows that the gain from the choice stops at MAX_STATUS.
		Girl.strength = 998;
		int money = Scenes.Data.money, moral = Girl.moral, items = Scenes.Data.itemList.Count;
		// Row 7 of the event sheet is opened directly, without JudgeEvent. It sets the forest
		// background, the EVENT_FOREST music, a cat prefab and the girl.
		events.EventOccurs(Row(7));
		Engine.Run(1f);
		Transform window = GameObject.Find("EventWindow").transform;
		Assert.Equal("Event/BackGround/forest", window.Find("EventBg").GetComponent<Image>().sprite.name);
		Assert.Equal("EVENT_FOREST", Program.Bgm());
		Assert.NotNull(window.Find("EventPrefab/cat(Clone)"));
		Assert.NotNull(window.Find("EventCharactorBase/chara"));
		Assert.Equal("小美在森林边发现了一只小猫。", Shown);
		Scenes.Read(2);
		// Five choice slots are always created. The unused slots have empty text and are inactive,
		// as choices_3 shows.
		Assert.Equal(new[] { "喂它", "离开", "", "", "" }, Names(window.Find("choicesSet(Clone)")));
		Assert.False(window.Find("choicesSet(Clone)/choices_3").gameObject.activeSelf);

		// Choice 0 removes the cat prefab and continues the event.
		Choose(0);
		Assert.Equal(0, window.Find("EventPrefab").childCount);
		Assert.Equal("小猫吃得很开心。", Shown);
		Scenes.Read();
		Choose(0);
		Assert.Equal("小猫成了家里的一员。", Shown);
		Assert.Equal("Face/face_" + Girl.step + "_1", window.Find("EventCharactorBase/chara/CharactorFace").GetComponent<Image>().sprite.name);
		Scenes.Read();
		// The result lands after the last read and a frame. It raises moral by 10 and hart from 50
		// to 55, takes 100 money and adds an item announced by a toast, then the month passes and
		// the window closes.
		Engine.Frame();
		Assert.Equal(Constant.MAX_STATUS, Girl.strength);
		Assert.Equal(moral + 10, Girl.moral);
		Assert.Equal(55, Girl.hart);
		Assert.Equal(money - 100, Scenes.Data.money);
		Assert.Equal("布偶", (Scenes.Data.itemList[items] as SaveData.MyItemData).itemDetail.item_name);
		Assert.Equal("得到了布偶", Object.FindObjectOfType<ToastMessage>().toastMessage.text);
		Assert.Equal(4, Scenes.Data.month);
		Assert.Null(GameObject.Find("EventWindow"));
	}

	[Fact]
	public void E3_DecemberDanceIsJudgedAgainstHerAge()
	{
		// Hart at -15 keeps the month roll quiet, but December at age 12 still brings the
		// festival, where choice 0 starts the dance.
		EventController events = Start(month: 12, age: 12, hart: -15);
		Girl.dextality = Girl.appeal = Girl.moral = 50;
		int renown = Girl.renown;
		events.JudgeEvent();
		Scenes.Read(2);
		Choose(0);
		Scenes.Read();
		// During the dance, the EventWindow is deactivated rather than destroyed.
		Assert.False(GameObject.Find("ui_front_place").transform.Find("EventWindow").gameObject.activeSelf);
		Engine.Run(3f);
		Assert.Equal("音乐响起来了。", Shown);
		Typewriter box = GameObject.Find("messageBox").GetComponent<Typewriter>();
		Scenes.Read(2);
		// a second tap once the dance has started does not judge it before it ends
		box.PushMsgBox();
		Engine.Frame();
		Assert.NotNull(GameObject.Find("EventDanceWindow"));
		// Seven seconds carry the dance to its end. After the last read, the dance window is gone
		// and these stats earn renown +30, appeal 60 and the hair ornament.
		Engine.Run(7f);
		Assert.Equal("舞曲结束了。", Shown);
		Scenes.Read(2);
		Engine.Run(1f);
		Assert.Null(GameObject.Find("EventDanceWindow"));
		Assert.Equal("小美成为了舞会的主角！", Shown);
		Scenes.Read();
		Assert.Equal(renown + 30, Girl.renown);
		Assert.Equal(60, Girl.appeal);
		Assert.Contains(Scenes.Data.itemList.Cast<SaveData.MyItemData>(), item => item.itemDetail.item_name == "水晶发饰");
	}

	[Fact]
	public void E4_DecemberTournamentWinsTheSemiFinalAndLosesTheFinal()
	{
		// Choice 1 starts the tournament. With stats at 30 she wins the semi-final in about eleven
		// seconds and loses the final in nine, ending with strength 35 and money +300.
		EventController events = Start(month: 12, age: 12, hart: -15);
		Girl.strength = Girl.intelligence = Girl.dextality = 30;
		int money = Scenes.Data.money;
		events.JudgeEvent();
		Scenes.Read(2);
		Choose(1);
		Scenes.Read();
		Engine.Run(1f);
		Assert.Equal("半决赛开始了！", Shown);
		Scenes.Read(3);
		// While the battle plays, the battle window's own message box is hidden.
		Assert.False(GameObject.Find("EventBattleWindow").GetComponent<EventBattleManager>().messageBox.activeSelf);
		Engine.Run(11f);
		Assert.Equal("决赛开始了！", Shown);
		Scenes.Read(3);
		Engine.Run(9f);
		Assert.Null(GameObject.Find("EventBattleWindow"));
		Assert.Equal("小美在决赛中输了。", Shown);
		Scenes.Read();
		Assert.Equal(35, Girl.strength);
		Assert.Equal(money + 300, Scenes.Data.money);
	}

	static Transform BirthdayList(EventController events)
	{
		// Reaching the present list takes two reads of the birthday message and a frame for the
		// list to be built.
		events.JudgeEvent();
		Scenes.Read(2);
		Engine.Frame();
		return GameObject.Find("BirthEvent").GetComponent<EventBirthManager>().scrollBase.transform;
	}

	[Fact]
	public void E5_BirthdayPresentOfAnItem()
	{
		EventController events = Start(month: 5, hart: 50);
		// Money of 1200 allows both gold rows. Of the two looted items only item 11 is offered,
		// and item 0 is still in the bag after the gift.
		Scenes.Data.money = 1200;
		ItemController items = Scenes.Data.GetComponent<ItemController>();
		items.LootItemToBag(new SaveData.MyItemData { itemDetail = items.GetItemData(11) });
		items.LootItemToBag(new SaveData.MyItemData { itemDetail = items.GetItemData(0) });
		int appeal = Girl.appeal;
		Transform list = BirthdayList(events);
		Assert.Equal(new[] { "没有礼物", "花束", "500G", "1000G" }, Names(list));

		// Giving the item removes it from the bag, raises appeal by 2 and hart by 5, toasts both
		// changes and closes the birthday list.
		list.GetChild(1).GetComponent<PresentProcess>().PresentItem();
		PresentAlert alert = Object.FindObjectOfType<PresentAlert>();
		Assert.Equal("【花束】作为礼物送出。确认吗？", alert.text.text);
		alert.SelectItemOK();
		Engine.Run(1f);
		Assert.Equal(new[] { "木剑" }, Scenes.Data.itemList.Cast<SaveData.MyItemData>().Select(i => i.itemDetail.item_name));
		Assert.Equal(appeal + 2, Girl.appeal);
		Assert.Equal(55, Girl.hart);
		Assert.Equal("小美非常高兴！", Shown);
		Assert.Equal("魅力+2 好感度+5", Object.FindObjectOfType<ToastMessage>().toastMessage.text);
		Assert.Null(GameObject.Find("BirthEvent"));
	}

	[Fact]
	public void E5_BirthdayPresentOfGoldAfterCancellingNone()
	{
		EventController events = Start(month: 5, hart: 50);
		Scenes.Data.money = 1200;
		Transform list = BirthdayList(events);
		// Gold rows are named by amount, and "0" means no present. Declining the alert removes it
		// and keeps the list open; giving 1000 then leaves 200 of the 1200.
		list.Find("0").GetComponent<PresentProcess>().PresentGold();
		PresentAlert alert = Object.FindObjectOfType<PresentAlert>();
		Assert.Equal("什么礼物都不送确认吗？", alert.text.text);
		alert.SelectNO();
		Engine.Run(1f);
		Assert.Null(Object.FindObjectOfType<PresentAlert>());

		list.Find("1000").GetComponent<PresentProcess>().PresentGold();
		Object.FindObjectOfType<PresentAlert>().SelectItemOK();
		Engine.Run(1f);
		Assert.Equal(200, Scenes.Data.money);
		Assert.Equal(55, Girl.hart);
		Assert.Equal("小美非常高兴！", Shown);
	}

	static EventController EndingList()
	{
		// At 21, in October with birth month 3, JudgeEvent opens the ending list. Strength and
		// intelligence at 600 and moral 400 earn two special endings, which are followed by an
		// entry for not watching.
		EventController events = Start(month: 10, age: 21, birthMonth: 3, hart: -15);
		Girl.strength = Girl.intelligence = 600;
		Girl.dextality = Girl.appeal = 0;
		Girl.moral = 400;
		events.JudgeEvent();
		Engine.Frame();
		return events;
	}

	static void Pick(int entry)
	{
		// Entries are picked by their position in the scroll list.
		GameObject.Find("PreEvent").GetComponent<PreEventManager>().scrollBase.transform.GetChild(entry).GetComponent<PreEventProcess>().SelectEvent();
	}

	[Fact]
	public void E6_SpecialEndingSheEarnedIsChosenAndWatched()
	{
		EventController events = EndingList();
		Assert.Equal(new[] { "骑士结局", "学者结局", "不观看特殊结局的剧情" }, Names(GameObject.Find("PreEvent").GetComponent<PreEventManager>().scrollBase.transform));
		Pick(1);
		PreEventAlert alert = Object.FindObjectOfType<PreEventAlert>();
		Assert.Equal("学者结局确认跳过剧情继续吗？", alert.text.text);
		// Confirming entry 1 closes the list and plays that ending's event. Afterwards
		// specialEnding is 2 and endingEventFlg is cleared.
		alert.SelectOk();
		Engine.Run(1f);
		Assert.Null(GameObject.Find("PreEvent"));
		Assert.Equal("学院来信邀请小美。", Shown);
		Scenes.Read();
		Engine.Run(1f);
		Assert.Equal("小美成为了学者！", Shown);
		Scenes.Read();
		Assert.Equal(2, Girl.specialEnding);
		Assert.False(events.endingEventFlg);
	}

	[Fact]
	public void E6_DontWatchAfterCancellingAnEndingStartsNone()
	{
		EventController events = EndingList();
		// Cancelling the alert keeps the list. The skip entry then starts no event, and the month
		// passes to 11.
		Pick(0);
		Object.FindObjectOfType<PreEventAlert>().SelectNo();
		Engine.Frame();
		Pick(2);
		Object.FindObjectOfType<PreEventAlert>().SelectOk();
		Engine.Frame();
		Assert.Null(GameObject.Find("EventWindow"));
		Assert.False(events.endingEventFlg);
		Assert.Equal(11, Scenes.Data.month);
	}

	[Fact]
	public void E7_BannerTheMonthBeforeHerLastBirthdayFadesInAndOut()
	{
		Start(month: 3, age: 21, birthMonth: 5);
		// In month 3, with her birthday in month 5 at age 21, PassTime shows a banner. Its image
		// is opaque at about one second while the text is still faint. The text is opaque by four
		// seconds, and the banner is destroyed by eight.
		GameObject.Find("GameManager").GetComponent<GameManager>().PassTime();
		BeforeEndingManager banner = GameObject.Find("ui_popup_place").GetComponentInChildren<BeforeEndingManager>();
		Engine.Run(1.1f);
		Assert.Equal(1f, banner.img.color.a, 2);
		Assert.True(banner.text.color.a < 0.1f);
		Engine.Run(3f);
		Assert.Equal(1f, banner.text.color.a, 2);
		Engine.Run(4f);
		Assert.False(banner);
	}

	[Fact]
	public void E8_EventDebugListsTheEventsAndStartsOne()
	{
		Start(month: 3);
		// The debug window lists event sheet rows, named by index. GoEvent on row 11 closes the
		// window and starts that row, the same castle event the roll picked earlier.
		Scenes.EventDebug().CerateEventDebugWindow();
		Engine.Frame();
		Transform list = GameObject.Find("EventDebug").GetComponent<EventDebugManager>().scrollBase.transform;
		Assert.Equal(new[] { "7", "9", "10", "11", "12", "13", "14", "15", "16" }, list.Cast<Transform>().Select(t => t.name));
		list.Find("11").GetComponent<EventButton>().GoEvent();
		Engine.Run(1f);
		Assert.Null(GameObject.Find("EventDebug"));
		Assert.Equal("骑士团长注意到了小美。", Shown);
	}
}
