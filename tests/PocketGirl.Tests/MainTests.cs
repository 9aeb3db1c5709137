/*
 * Covers the main screen run by UIManager and GameManager: the top bar and the save written on
 * start, and where the tutorial starts. It also covers month passing with its birthday, stage and
 * ending checks, and the menu windows behind the shutter. The status panel, taps on the girl, the
 * adventure charge, the review and share prompts, and the toast are covered too. Each test starts
 * a new game with Scenes.Start and GameMain, edits GameData or the active girl, and then advances
 * frames or simulated seconds. It then reads back the UI text and the files saved through
 * FileController.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainTests
{
	static Transform SetUI { get { return GameObject.Find(Constant.SET_UI).transform; } }

	[Fact]
	public void M1_MainSceneStartShowsTheGirlAndTheTopBar()
	{
		Scenes.Start();
		// AdType is cleared before GameMain, so the last check shows that GameMain sets it to
		// "SP".
		ADGUnitySDK.AdType = null;
		Scenes.GameMain();
		GameData data = Scenes.Data;
		data.money = 1234;
		data.crystal = 7;
		data.activeGirl.strength = 30;
		data.activeGirl.itemStr = 5;
		// An advLastDate of now keeps the adventure button charging, disabled and with Charge as
		// its last animator trigger.
		data.advLastDate = DateTime.Now;
		Engine.Run(1f);

		UIManager ui = Scenes.UI;
		Assert.Equal("MAIN", Program.Bgm());
		Assert.Equal("chara", GameObject.Find("CharactorSet").transform.GetChild(0).name);
		Assert.Equal("小雪", ui.girlsName.text);
		// The year is shown as digits separated by spaces, and money is grouped with commas.
		Assert.Equal("1 3 0 0", ui.year.text);
		Assert.Equal(Constant.WORD_MONTH[0], ui.month.text);
		Assert.Equal("1,234", ui.money.text);
		Assert.Equal("7", ui.crystal.text);
		// The strength meter shows base plus item bonus as "30+5", and its slider holds the sum,
		// 35.
		Assert.Equal("30+5", ui.str_meter.transform.Find("Text").GetComponent<Text>().text);
		Assert.Equal(35, ui.str_meter.GetComponent<Slider>().value);
		Assert.Equal("12", ui.age.text);
		Assert.Equal("140.0", ui.height.text);
		Assert.Equal("0", ui.itemCount.text);
		Assert.Equal("10", ui.carryMaxCount.text);
		Assert.False(ui.btnAdventure.GetComponent<Button>().enabled);
		Assert.Equal("Charge", ui.btnAdventure.GetComponent<Animator>().triggers[^1]);
		Assert.False(ui.btnTop.activeSelf);
		// Starting GameMain writes the save, so the name can already be loaded from it.
		Assert.Equal("小雪", FileController.Load<SaveData>("PocketGirl").girl.name);
		Assert.Null(SetUI.Find(Constant.GO_TUTORIAL_SET));
		Assert.Equal("SP", ADGUnitySDK.AdType);
	}

	[Fact]
	public void M1_TutorialSetOnFirstPlayAndAtStep12WhileTheAdventureTutorialRuns()
	{
		Scenes.Start();
		// On first play the tutorial set starts at story count 0. After firstFlg is cleared and
		// GameMain is reloaded, it starts at 13.
		Scenes.GameMain(tutorial: true);
		Engine.Frame();
		Assert.Equal(0, SetUI.Find(Constant.GO_TUTORIAL_SET).GetComponent<TutorialManager>().tutorialStoryCount);

		Scenes.Data.saveData.firstFlg = false;
		Application.LoadLevel("GameMain");
		Engine.Run(0.1f);
		Assert.Equal(13, SetUI.Find(Constant.GO_TUTORIAL_SET).GetComponent<TutorialManager>().tutorialStoryCount);
	}

	[Fact]
	public void M5_AMonthPassesAndTheYearRolls()
	{
		Scenes.Start();
		GameManager manager = Scenes.GameMain();
		GameData data = Scenes.Data;
		// From week 4 of month 12, one PassTime rolls over to week 1 of month 1 in year 1301. It
		// also saves with firstFlg cleared and her age at 13.
		data.month = 12;
		data.week = 4;
		Engine.Run(0.5f);
		data.saveData.firstFlg = true;
		// The first adventure party is replaced, and the list still holds six.
		object party = data.saveAdvPartyData.partys[0];
		manager.PassTime();
		Engine.Run(1.1f);

		Assert.Equal(1, data.week);
		Assert.Equal(1, data.month);
		Assert.Equal(1301, data.year);
		Assert.Equal("1 3 0 1", Scenes.UI.year.text);
		Assert.Equal(Constant.WORD_MONTH[0], Scenes.UI.month.text);
		Assert.Equal(6, data.saveAdvPartyData.partys.Count);
		Assert.False(data.saveAdvPartyData.partys.Contains(party));
		SaveData saved = FileController.Load<SaveData>("PocketGirl");
		Assert.False(saved.firstFlg);
		Assert.Equal(1, saved.nowMonth);
		Assert.Equal(13, saved.girl.age);
	}

	[Fact]
	public void M5_BirthdayAt14ChangesTheStageByTheHighestStat()
	{
		Scenes.Start();
		GameManager manager = Scenes.GameMain();
		SaveData.GirlsData girl = Scenes.Data.activeGirl;
		// Starting in month 1, with age 13 and birth month 2, one PassTime reaches her birthday.
		// Intelligence is the highest stat at 50, which sets stage_1 and step 2 and unlocks album
		// stage [0,1]. The girl is rebuilt with face_2_0.
		girl.age = 13;
		girl.birthMonth = 2;
		girl.intelligence = 50;
		Engine.Run(1f);
		manager.PassTime();
		Engine.Run(1f);

		Assert.Equal(14, girl.age);
		Assert.Equal(2, girl.stage_1);
		Assert.Equal(2, girl.step);
		Assert.True(Scenes.Data.unlockStageData[0, 1]);
		Transform charas = GameObject.Find("CharactorSet").transform;
		Assert.Equal(1, charas.childCount);
		Assert.Equal("Face/face_2_0", charas.Find("chara/CharactorFace").GetComponent<Image>().sprite.name);
	}

	[Fact]
	public void M2_MenuButtonsOpenTheirWindowAndTheSameButtonClosesIt()
	{
		Scenes.Start();
		Scenes.GameMain();
		Engine.Run(0.5f);
		UIManager ui = Scenes.UI;
		Transform windows = ui.windowPlaceTransform;
		var menus = new (Action click, string window)[] {
			(ui.Click_Menu1, Constant.GO_MAIN_SCHEDULE_WINDOW), (ui.Click_Menu2, Constant.GO_MAIN_ADVENTURE_WINDOW),
			(ui.Click_Menu4, Constant.GO_MAIN_ALBUM_WINDOW), (ui.Click_Menu5, Constant.GO_MAIN_OPTION_WINDOW),
			(ui.Click_Menu6, Constant.GO_MAIN_ITEM_WINDOW), (ui.Click_Menu7, Constant.GO_MAIN_SHOP_WINDOW),
			(ui.Click_Menu8, Constant.GO_MAIN_KAKINSHOP_WINDOW) };
		// Each menu opens its window behind a shutter. At 0.3 s the shutter covers the screen at y
		// 0. By 0.9 s it is gone, the window is the only child of windowPlaceTransform and btnTop
		// is shown.
		foreach (var (click, window) in menus)
		{
			click();
			Engine.Run(0.3f);
			Assert.Equal(0, GameObject.Find("Canvas/shutter_place/Shutter").transform.localPosition.y);
			Engine.Run(0.6f);
			Assert.Equal(window, ((Transform)Assert.Single(windows)).name);
			Assert.True(ui.btnTop.activeSelf);
			Assert.Null(GameObject.Find("Shutter"));
		}
		Assert.Contains("underPanelAnimation", ui.underPanel.GetComponent<Animator>().triggers);

		// Menu 8 closes the open shop window, and the Menu 1 press right after it leaves no window
		// open either.
		ui.Click_Menu8();
		ui.Click_Menu1();
		Engine.Run(1f);
		Assert.Empty(windows);
		Assert.False(ui.btnTop.activeSelf);

		ui.Click_Menu1();
		Engine.Run(1f);
		// The top button and a click on the background also close an open window and hide btnTop.
		ui.Click_Top();
		Engine.Run(1f);
		Assert.Empty(windows);
		Assert.False(ui.btnTop.activeSelf);

		ui.Click_Menu1();
		Engine.Run(1f);
		ui.Click_Background();
		Engine.Frame();
		Assert.Empty(windows);
	}

	[Fact]
	public void M3_StatusPanelSlidesInAndOutAndOpensAtOnceAfterAMenuClosedIt()
	{
		Scenes.Start();
		Scenes.GameMain();
		Engine.Run(0.5f);
		UIManager ui = Scenes.UI;
		Transform status = ui.statusWindow.transform;
		// The status panel moves between y 0 and y 287 within 0.7 s. Opening a menu slides it out,
		// and the next toggle opens it again.
		ui.ToggleStatus();
		Engine.Run(0.7f);
		Assert.Equal(0, status.localPosition.y);
		ui.ToggleStatus();
		Engine.Run(0.7f);
		Assert.Equal(287, status.localPosition.y);

		ui.ToggleStatus();
		Engine.Run(0.7f);
		ui.Click_Menu1();
		Engine.Run(1f);
		Assert.Equal(287, status.localPosition.y);
		ui.ToggleStatus();
		Engine.Run(0.7f);
		Assert.Equal(0, status.localPosition.y);
	}

	[Fact]
	public void M3_StatusMenuOpensTheStatusWindowWithTheStatsAndClosesItOnASecondPress()
	{
		Scenes.Start();
		Scenes.GameMain();
		SaveData.GirlsData girl = Scenes.Data.activeGirl;
		girl.renown = -20;
		Engine.Run(0.5f);
		UIManager ui = Scenes.UI;
		// Scenes.Logged returns the log output written during the call, which here includes the
		// analytics screen name.
		Assert.Contains("GoogleAnalytics: screen BtnStatus", Scenes.Logged(ui.Click_Menu3));
		Engine.Run(1f);
		Transform window = GameObject.Find(Constant.GO_MAIN_STATUS_WINDOW).transform;
		Assert.Same(ui.windowPlaceTransform, window.parent);
		Assert.True(ui.btnTop.activeSelf);
		Assert.Equal("小雪", window.Find("name/num").GetComponent<Text>().text);
		Assert.Equal("12", window.Find("age/num").GetComponent<Text>().text);
		Assert.Equal("B:50/W:45/H:50", window.Find("threeSize/num").GetComponent<Text>().text);
		Assert.Equal("-20", window.Find("renown/num").GetComponent<Text>().text);
		// Negative renown uses the bar_minus fill, and the slider shows its size, 20.
		Assert.Equal("bar_minus", window.Find("renown/slider/Fill Area/Fill").GetComponent<Image>().sprite.name);
		Assert.Equal(20, window.Find("renown/slider").GetComponent<Slider>().value);
		// The open window shows the new strength within a second.
		girl.strength = 35;
		Engine.Run(1f);
		Assert.Equal("35", window.Find("str/num").GetComponent<Text>().text);

		ui.Click_Menu3();
		Engine.Run(1f);
		Assert.Null(GameObject.Find(Constant.GO_MAIN_STATUS_WINDOW));
		Assert.False(ui.btnTop.activeSelf);
	}

	static CharactorTap Girl { get { return GameObject.Find("chara").GetComponent<CharactorTap>(); } }

	static string Face { get { return Girl.charactorBaseFace.sprite.name; } }

	/// <summary>
	/// Returns null while no message bubble exists.
	/// </summary>
	static string Bubble { get { GameObject message = GameObject.Find("MessageSet"); return message ? message.transform.Find("msgText").GetComponent<Text>().text : null; } }

	[Fact]
	public void M4_TappingTheGirlChangesHerFaceAndSaysHerLineForTheStepAndPlace()
	{
		Scenes.Start();
		Scenes.GameMain(tutorial: true);
		Scenes.Data.saveData.firstFlg = false;
		Scenes.Data.activeGirl.step = 3;
		Engine.Run(1f);
		Assert.Equal("Face/face_3_0", Face);
		// TapOther comes first; the head tap then shows face 2 and a line while hart stays 0. The
		// face returns to 0 and the bubble goes within 2.6 s. With fatigue at 800, a bust tap
		// shows face 4 and then face 5, which is still shown a minute later.
		Girl.TapOther();
		Girl.TapHead();
		Engine.Run(1f);
		Assert.Equal("Face/face_3_2", Face);
		Assert.Equal("嗯？怎么了？", Bubble);
		Assert.Equal(0, Scenes.Data.activeGirl.hart);
		Engine.Run(2.6f);
		Assert.Equal("Face/face_3_0", Face);
		Assert.Null(Bubble);
		Scenes.Data.activeGirl.fatigue = 800;
		Engine.Run(1f);
		Girl.TapBust();
		Engine.Run(1f);
		Assert.Equal("Face/face_3_4", Face);
		Assert.Equal("讨厌！不许碰那里！", Bubble);
		Engine.Run(2.5f);
		Assert.Equal("Face/face_3_5", Face);
		Engine.Run(60f);
		Assert.Equal("Face/face_3_5", Face);
	}

	[Fact]
	public void M4_HeadTapsMayRaiseHartAndBustTapsLowerItWithinZeroTo100AndSaveIt()
	{
		Scenes.Start();
		Scenes.GameMain();
		SaveData.GirlsData girl = Scenes.Data.activeGirl;
		Engine.Run(1f);
		// Head taps are repeated, up to 20 of them each followed by 4.1 s, until hart rises from
		// 0. Hart 1 is shown on the meter and saved at once.
		for (int i = 0; i < 20 && girl.hart == 0; i++) { Girl.TapHead(); Engine.Run(4.1f); }
		Assert.Equal(1, girl.hart);
		Assert.Equal("1", Scenes.UI.hartMeter.transform.Find("hartText").GetComponent<Text>().text);
		Assert.Equal(1, FileController.Load<SaveData>("PocketGirl").girl.hart);
		// Bust taps are repeated the same way until hart falls back to 0. ActionAddHart then
		// leaves hart at 100 when it is already 100.
		for (int i = 0; i < 20 && girl.hart == 1; i++) { Girl.TapBust(); Engine.Run(4.1f); }
		Assert.Equal(0, girl.hart);
		girl.hart = 100;
		Scenes.UI.ActionAddHart(1);
		Assert.Equal(100, girl.hart);
	}

	[Fact]
	public void M4_OutsideTheTutorialSheChangesFaceAndSpeaksByHerselfWithin50Seconds()
	{
		Scenes.Start();
		Scenes.GameMain();
		Engine.Run(1f);
		// Waits up to 50 seconds for her to speak on her own. That remark comes with face_0_3.
		for (int i = 0; i < 50 && Bubble == null; i++) Engine.Run(1f);
		Assert.Equal("Face/face_0_3", Face);
		Assert.Equal("今天也要加油哦！", Bubble);
	}

	[Fact]
	public void M6_AdventureButtonChargesWithItsCountdownThenIsEnabled()
	{
		Scenes.Start();
		Scenes.GameMain();
		GameData data = Scenes.Data;
		// 100.5 seconds have passed, so the button keeps charging and the countdown shows the time
		// left as spaced digits.
		data.advLastDate = DateTime.Now.AddSeconds(-100.5);
		// the first frames, before the charge time is read, keep the button charging
		Engine.Frame();
		Assert.False(data.advAvailableFlg);
		Assert.False(Scenes.UI.btnAdventure.GetComponent<Button>().enabled);
		Engine.Run(1f);
		// the countdown is read from the clock: set again just before the frame that shows it (a cold start is slow)
		data.advLastDate = DateTime.Now.AddSeconds(-100.5);
		Engine.Frame();
		UIManager ui = Scenes.UI;
		Assert.False(ui.btnAdventure.GetComponent<Button>().enabled);
		Assert.True(ui.btnAdvTime.enabled);
		Assert.Equal("5 8   1 9", ui.btnAdvTime.text);

		// Once the elapsed time reaches ADV_CHARGE_TIME, the next frame sets advAvailableFlg and
		// enables the button. It also hides the countdown and sets the Normal trigger.
		data.advAvailableFlg = false;
		data.advLastDate = DateTime.Now.AddSeconds(-Constant.ADV_CHARGE_TIME);
		Engine.Frame();
		Assert.True(data.advAvailableFlg);
		Assert.True(ui.btnAdventure.GetComponent<Button>().enabled);
		Assert.False(ui.btnAdvTime.enabled);
		Assert.Equal("Normal", ui.btnAdventure.GetComponent<Animator>().triggers[^1]);
	}

	[Fact]
	public void M5_BannerTheMonthBeforeHerLastBirthdayAndTheEndingAt22()
	{
		Scenes.Start();
		GameManager manager = Scenes.GameMain();
		SaveData.GirlsData girl = Scenes.Data.activeGirl;
		// Starting from month 1, age 21 and birth month 3, the first PassTime shows the banner but
		// no ending. The second makes her 22 and starts EndingManager.
		girl.age = 21;
		girl.birthMonth = 3;
		Engine.Run(1f);
		manager.PassTime();
		Engine.Run(1f);
		Assert.NotNull(GameObject.Find("Canvas/ui_popup_place/EndingBeforeMonth(Clone)"));
		Assert.Null(UnityEngine.Object.FindObjectOfType<EndingManager>());
		manager.PassTime();
		Engine.Run(1f);
		Assert.Equal(22, girl.age);
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<EndingManager>());
	}

	[Fact]
	public void M7_ReviewPromptTheMonthAfterHerBirthdayFrom14AndReviewNow()
	{
		Scenes.Start();
		Scenes.GameMain();
		GameData data = Scenes.Data;
		// At age 14 in month 2, the review set is shown and the review window opens. "Review now"
		// logs the Android URL, and after 1.5 s it gives 5 crystals, saves them and sets the
		// review flag. It also hides ReviewInfo, and CheckReViewSet does not reopen the window.
		data.activeGirl.age = 14;
		data.month = 2;
		Engine.Frame();
		UIManager ui = Scenes.UI;
		Assert.True(ui.reviewBtnSet.activeSelf);
		ReviewWindow review = GameObject.Find("Canvas/ui_popup_place/ReviewWindow").GetComponent<ReviewWindow>();
		Assert.Contains("OpenURL " + Constant.REVIEW_URL_ANDROID, Scenes.Logged(review.SelectNowReview));
		Engine.Run(1.5f);
		Assert.Equal(5, data.crystal);
		Assert.Equal(5, FileController.Load<SaveCrystalData>("PocketGirlCrystal").GetCrystal());
		Assert.True(FileController.Load<SaveSystemData>("PocketGirlSystem").GetReviewFlg());
		Assert.False(ui.reviewBtnSet.transform.Find("ReviewInfo").gameObject.activeSelf);
		Assert.Null(GameObject.Find("ReviewWindow"));
		ui.CheckReViewSet();
		Engine.Frame();
		Assert.Null(GameObject.Find("ReviewWindow"));
	}

	[Fact]
	public void M7_ReviewLaterClosesAndNeverSetsTheFlag()
	{
		Scenes.Start();
		Scenes.GameMain();
		// In the starting month the window does not open by itself. "Later" closes it without
		// setting the flag, while "no review" sets the flag and gives no crystals.
		Scenes.Data.activeGirl.age = 14;
		Engine.Frame();
		UIManager ui = Scenes.UI;
		Assert.Null(GameObject.Find("ReviewWindow"));
		ui.SelectReviewBtn();
		GameObject.Find("ReviewWindow").GetComponent<ReviewWindow>().SelectAfterReview();
		Engine.Frame();
		Assert.Null(GameObject.Find("ReviewWindow"));
		Assert.False(Scenes.Data.systemData.GetReviewFlg());
		ui.SelectReviewBtn();
		GameObject.Find("ReviewWindow").GetComponent<ReviewWindow>().SelectNoReview();
		Engine.Frame();
		Assert.Null(GameObject.Find("ReviewWindow"));
		Assert.True(FileController.Load<SaveSystemData>("PocketGirlSystem").GetReviewFlg());
		Assert.Equal(0, Scenes.Data.crystal);
	}

	[Fact]
	public void M8_ShareSendsSizesAndCompletionRatesAndGivesOneCrystalADay()
	{
		Scenes.Start();
		Scenes.GameMain();
		GameData data = Scenes.Data;
		// Thirty-three collected items and one unlocked ending give the rates of 33% and 5% in the
		// share text.
		for (int i = 0; i < 33; i++) data.itemCompAry[i] = true;
		data.unlockEndingData[0] = true;
		Engine.Frame();
		TwitterButton share = UnityEngine.Object.FindObjectOfType<TwitterButton>();
		Assert.True(share.shareCrystalImgObj.activeSelf);
		string log = Scenes.Logged(share.Click_Share);
		Assert.Contains("育成中 小雪 |B:50.0cm W:45.0cm H:50.0cm | 结局达成率 5%  道具收集率 33%  #炼金少女 ", log);
		Assert.Contains(Application.persistentDataPath + "/image.png", log);
		Assert.Equal(1, data.crystal);
		Assert.Equal(1, FileController.Load<SaveCrystalData>("PocketGirlCrystal").GetCrystal());
		Assert.Equal(DateTime.Today, FileController.Load<SaveData>("PocketGirl").lastShareCrystalDay.Date);
		Assert.False(share.shareCrystalImgObj.activeSelf);
		// A second share on the same day gives no further crystal.
		share.Click_Share();
		Assert.Equal(1, data.crystal);
	}

	[Fact]
	public void M9_ToastFadesInAndOutUnderThePopupPlaceAndRemovesItself()
	{
		Scenes.Start();
		GameManager manager = Scenes.GameMain();
		Engine.Frame();
		// The toast under ui_popup_place is partly faded in at 0.5 s and opaque at 1.5 s. It is
		// fading out at 2.5 s and destroyed by 3.5 s.
		manager.ShowToast("获得了道具");
		Engine.Run(0.5f);
		GameObject toast = GameObject.Find("Canvas/ui_popup_place/Toast(Clone)");
		ToastMessage message = toast.GetComponent<ToastMessage>();
		Assert.Equal("获得了道具", message.toastMessage.text);
		Assert.InRange(message.toastBg.color.a, 0.3f, 0.7f);
		Engine.Run(1f);
		Assert.Equal(1, message.toastBg.color.a);
		Engine.Run(1f);
		Assert.InRange(message.toastBg.color.a, 0.3f, 0.9f);
		Engine.Run(1f);
		Assert.False(toast);
	}
}
