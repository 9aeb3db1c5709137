/*
 * Drives the schedule feature through the scene helpers: the schedule window is opened from the
 * menu, one schedule is picked per week with short taps, the submit alert's forecast is checked,
 * and then the month is run and its results are read. The helpers keep the order the game needs.
 * Open waits a second so the window exists. Plan switches to the right tab with SelectScheduleType
 * before each Tap. Submit accepts the alert that appears once the fourth week is filled. Every
 * step is followed by Engine.Frame or Engine.Run, so the scene has updated before GameObject.Find
 * or an assert looks at it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScheduleTests
{
	/// <summary>
	/// These are the GameObject names of the schedule buttons. Plan maps Sword to tab 1 and Cinema
	/// to tab 2; every other icon, Castle and Pub here, goes to tab 0.
	/// </summary>
	const string Castle = "schedule_icon_castle", Pub = "schedule_icon_pub", Sword = "schedule_icon_sword", Cinema = "schedule_icon_cinema";

	/// <summary>The schedule window opened from the menu.</summary>
	static ScheduleManager Open()
	{
		Scenes.UI.Click_Menu1();
		// One second lets the menu open the window before Find looks for it by name.
		Engine.Run(1f);
		return GameObject.Find("ScheduleWindow").GetComponent<ScheduleManager>();
	}

	/// <summary>A short tap on the schedule's button in the open tab.</summary>
	static void Tap(string icon)
	{
		ScheduleButton button = GameObject.Find(icon).GetComponent<ScheduleButton>();
		// Down, one frame, then up counts as a tap and selects the schedule for the active week.
		// Holding longer shows the detail popup instead, as S1 shows with 0.7 s.
		button.ButtonDown();
		Engine.Frame();
		button.ButtonUp();
		// The 0.3 s wait lets the selection settle and the next week become active, so
		// back-to-back Taps fill consecutive weeks.
		Engine.Run(0.3f);
	}

	/// <summary>Each week in turn, from the tab its schedule is on.</summary>
	static void Plan(ScheduleManager schedule, params string[] icons)
	{
		foreach (string icon in icons)
		{
			// A tap only finds a button whose tab is open. For example, Plan(schedule, Cinema,
			// Castle) opens tab 2, taps, then opens tab 0 and taps.
			schedule.SelectScheduleType(icon == Sword ? 1 : icon == Cinema ? 2 : 0);
			// One frame builds the tab's buttons before Tap's Find.
			Engine.Frame();
			Tap(icon);
		}
	}

	static string[] Buttons() { return GameObject.FindGameObjectsWithTag("ScheduleButton").Select(b => b.name).ToArray(); }

	/// <summary>
	/// Reads the Text component at a child path under the window, such as "str/after/Text" in the
	/// submit alert.
	/// </summary>
	static string Shown(GameObject window, string path) { return window.transform.Find(path).GetComponent<Text>().text; }

	static ScheduleSubmitAlert Alert() { return GameObject.Find("ScheduleSubmitAlert").GetComponent<ScheduleSubmitAlert>(); }

	/// <summary>OK on the plan: the month starts running, its days rolled.</summary>
	static ScheduleProcManager Submit()
	{
		Alert().SelectOK();
		// After OK and one frame the ScheduleProc object exists, and its procResults already holds
		// every rolled day before any animation runs.
		Engine.Frame();
		return GameObject.Find("ScheduleProc").GetComponent<ScheduleProcManager>();
	}

	[Fact]
	public void S1_PlanAMonth()
	{
		Scenes.Start();
		Scenes.GameMain();
		ScheduleManager schedule = Open();
		Assert.Equal("window_place", schedule.transform.parent.name);
		// On a fresh game only the castle job is offered on tab 0.
		Assert.Equal(new[] { Castle }, Buttons());
		Tap(Castle);
		// After the first tap week 0 is filled, activeObjNo moves to week 1 and that week's frame
		// is highlighted.
		Assert.Equal(5, GameObject.Find("calendar_01").transform.childCount);
		Assert.Equal(1, schedule.activeObjNo);
		Assert.True(schedule.selectParentObj[1].GetComponent<Image>().enabled);
		Assert.Equal(50f, schedule.featureFatigue.GetComponent<Slider>().value);

		schedule.SelectScheduleType(1);
		Engine.Frame();
		Assert.Equal(new[] { Sword }, Buttons());
		ScheduleButton sword = GameObject.Find(Sword).GetComponent<ScheduleButton>();
		sword.ButtonDown();
		// Pressing without releasing for 0.7 s opens the detail popup under ui_popup_place. It
		// shows the lesson's name, stat arrows, fatigue and cost.
		Engine.Run(0.7f);
		GameObject detailObj = GameObject.Find(Constant.GO_SCHEDULE_DETAIL_WINDOW);
		ScheduleDetail detail = detailObj.GetComponent<ScheduleDetail>();
		Assert.Equal("ui_popup_place", detailObj.transform.parent.name);
		Assert.Equal("剑术训练", detail.txtName.text);
		Assert.Equal("arrow_up", detail.arrowStr.sprite.name);
		Assert.Equal("arrow_equal", detail.arrowInt.sprite.name);
		Assert.Equal("75", detail.txtFatigue.text);
		Assert.Equal("50 G", detail.txtMoney.text);
		Assert.Equal("label_hiyou", detail.txtMoneyLabel.sprite.name);
		// Releasing after a long press only closes the popup. Week 1 stays empty, as the Null
		// assert shows.
		sword.ButtonUp();
		Engine.Frame();
		Assert.Null(GameObject.Find(Constant.GO_SCHEDULE_DETAIL_WINDOW));
		Assert.Null(schedule.selectedSchedule[1]);

		// The tap fills week 1, then Plan fills weeks 2 and 3. With all four weeks set, the submit
		// alert opens.
		Tap(Sword);
		Assert.Equal("50 G", schedule.txtCost.text);
		Plan(schedule, Cinema, Castle);
		GameObject alert = Alert().gameObject;
		Assert.Equal("ui_popup_place", alert.transform.parent.name);
		// The alert shows the forecast before anything is committed: current and resulting
		// strength, resulting fatigue, total cost and reward.
		Assert.Equal("10", Shown(alert, "str/now/Text"));
		Assert.Equal("45", Shown(alert, "str/after/Text"));
		Assert.Equal("125", Shown(alert, "fat/after/Text"));
		Assert.Equal("50 G", Alert().txtCost.text);
		Assert.Equal("200 G", Alert().txtReward.text);
		// An alpha of 0 means the over-fatigue warning is hidden for this plan.
		Assert.Equal(0f, GameObject.Find("sbmtAltMsg").GetComponent<Text>().color.a);

		// NO closes only the alert. The four choices stay, so tapping Castle after SelectWeek(2)
		// replaces week 2's cinema. The alert then reopens at once with strength after raised to
		// 55.
		Alert().SelectNO();
		Engine.Run(0.5f);
		Assert.Null(GameObject.Find("ScheduleSubmitAlert"));
		schedule.SelectWeek(2);
		Tap(Castle);
		Assert.Equal("城堡守卫", schedule.selectedSchedule[2].name);
		Assert.Equal("55", Shown(Alert().gameObject, "str/after/Text"));
		schedule.CloseSchedule();
		Engine.Frame();
		Assert.Null(GameObject.Find("ScheduleWindow"));
	}

	[Fact]
	public void S1_OlderGirlsGetMoreJobsUnaffordableLessonsAreDisabledAndFatigueWarnsUnlessAllRest()
	{
		Scenes.Start();
		Scenes.GameMain();
		// With money at 40 the 50 G sword lesson is unaffordable. stage_1 = 1 adds the pub job,
		// and fatigue 1000 sets up the warning below.
		Scenes.Data.money = 40;
		Scenes.Data.activeGirl.stage_1 = 1;
		Scenes.Data.activeGirl.fatigue = 1000;
		ScheduleManager schedule = Open();
		Assert.Equal(new[] { Castle, Pub }, Buttons());
		schedule.SelectScheduleType(1);
		Engine.Frame();
		GameObject sword = GameObject.Find(Sword);
		Assert.False(sword.GetComponent<Button>().enabled);
		// A disabled lesson is dimmed to 0.4 red. Tapping it leaves week 0 empty, so the Plan that
		// follows still fills all four weeks.
		Assert.Equal(0.4f, sword.GetComponent<Image>().color.r);
		Tap(Sword);
		Assert.Null(schedule.selectedSchedule[0]);

		Plan(schedule, Cinema, Cinema, Cinema, Cinema);
		// Four rest weeks raise no warning even at fatigue 1000.
		Assert.Equal(0f, GameObject.Find("sbmtAltMsg").GetComponent<Text>().color.a);
		Alert().SelectNO();
		Engine.Run(0.5f);
		// After NO, a pub week replaces the active week's choice. With a job in the plan, the
		// alert shows MSG_OVER_FATIGUE at full alpha.
		Plan(schedule, Pub);
		Text warning = GameObject.Find("sbmtAltMsg").GetComponent<Text>();
		Assert.Equal(Constant.MSG_OVER_FATIGUE, warning.text);
		Assert.Equal(1f, warning.color.a);

		// a paid week chosen again as a free one: the lessons the money allows again are enabled
		Alert().SelectNO();
		Engine.Run(0.5f);
		// At 60 G the lesson is affordable, yet the sword button stays disabled after this tap. It
		// is enabled again only once week 1 is re-chosen below, so affordability is refreshed on
		// selection.
		Scenes.Data.money = 60;
		// This edits the schedule data held by this open window in place.
		schedule.scheDatas.sheets[0].list[3].type = 1;
		schedule.SelectScheduleType(1);
		Engine.Frame();
		Tap(Sword);
		Assert.False(GameObject.Find(Sword).GetComponent<Button>().enabled);
		Alert().SelectNO();
		Engine.Run(0.5f);
		schedule.SelectWeek(1);
		Tap(Cinema);
		Assert.Equal("看电影", schedule.selectedSchedule[1].name);
		Assert.True(GameObject.Find(Sword).GetComponent<Button>().enabled);
	}

	[Fact]
	public void S2_RunTheMonth()
	{
		Scenes.Start();
		Scenes.GameMain();
		ScheduleManager schedule = Open();
		// The weeks are castle, sword, cinema, castle. procResults holds five days per week, so
		// days 0–4 are week 0 and days 15–19 are week 3.
		Plan(schedule, Castle, Sword, Cinema, Castle);
		int money = Scenes.Data.money;
		// The same object is read after the month, so the asserts below see the stats the run
		// wrote.
		SaveData.GirlsData girl = Scenes.Data.activeGirl;
		ScheduleProcManager proc = Submit();
		ScheduleProcManager.ProcResult[] days = proc.procResults;
		Assert.Equal("ui_front_place", proc.transform.parent.name);
		Assert.Null(GameObject.Find("ScheduleWindow"));
		Assert.Equal("SCHEDULEPROC", Program.Bgm());
		// After 3.5 s the character stands at the castle position and the doing icon shows the
		// castle sprite.
		Engine.Run(3.5f);
		Assert.Equal(Constant.PLACE_CASTLE.x, proc.chara.transform.localPosition.x);
		Assert.Equal("ScheduleBtn/" + Castle, proc.doingIcon.GetComponent<Image>().sprite.name);
		// Among the rolled days at least one has result 0 and one has result 2.
		Assert.Contains(days, d => d.result == 0);
		Assert.Contains(days, d => d.result == 2);

		// 40 s covers the whole month. The proc window is gone and the week counter reads 4.
		Engine.Run(40f);
		Assert.Null(GameObject.Find("ScheduleProc"));
		Assert.Equal(4, Scenes.Data.week);
		ScheduleResultManager result = GameObject.Find("ScheduleResult").GetComponent<ScheduleResultManager>();
		// Each stat is its start value plus the sum of the daily deltas. For example, strength is
		// 10 plus every day's status_str. Height is compared to 3 decimals after the extra 0.2.
		Assert.Equal(10 + days.Sum(d => d.status_str), girl.strength);
		Assert.Equal(10 + days.Sum(d => d.status_apeal), girl.appeal);
		Assert.Equal(days.Sum(d => d.status_fatigue), girl.fatigue);
		Assert.Equal(140f + 0.2f + days.Sum(d => d.height), girl.height, 3);
		Assert.Equal(money + days.Sum(d => d.reward), Scenes.Data.money);
		Assert.Equal("剑术训练", Shown(result.WeekObj[1], "name"));
		// Skip(15) drops weeks 0–2 at five days each, leaving week 3's reward, which the result
		// window shows in its fourth row.
		Assert.Equal(days.Skip(15).Sum(d => d.reward).ToString(), Shown(result.WeekObj[3], "money"));
		Assert.Equal("10 ⇒ " + girl.strength, Shown(result.totalObj, "str"));
		Assert.NotNull(GameObject.Find("tapMsg"));

		// Scenes.Logged captures log output while the result is tapped. That tap shows an ad,
		// returns to the MAIN track and moves to month 2.
		string log = Scenes.Logged(() => { result.TapResultWindow(); Engine.Run(3f); });
		Assert.Contains("IMobileSdkAdsUnityPlugin: show", log);
		Assert.Null(GameObject.Find("ScheduleResult"));
		Assert.Equal("MAIN", Program.Bgm());
		Assert.Equal(2, Scenes.Data.month);
	}

	[Fact]
	public void S2_SkipShowsTheRestedMonthAtOnce()
	{
		Scenes.Start();
		Scenes.GameMain();
		ScheduleManager schedule = Open();
		Plan(schedule, Cinema, Cinema, Cinema, Cinema);
		ScheduleProcManager proc = Submit();
		Engine.Run(1f);
		// Skipping one second into the run jumps the animation to its end.
		proc.SkipProc();
		Engine.Run(1f);
		// The pen object has moved away from the asserted x within a second, and it is gone 1.5 s
		// later.
		Assert.NotEqual(-61.368f, GameObject.Find("penObj").transform.position.x);
		Engine.Run(1.5f);
		Assert.Null(GameObject.Find("penObj"));
		Assert.Null(GameObject.Find("ScheduleProc"));
		Assert.NotNull(GameObject.Find("tapMsg"));
		// Rest weeks give result 1 on every day. Fatigue drops to 0 and intelligence reaches 30.
		Assert.All(proc.procResults, d => Assert.Equal(1, d.result));
		Assert.Equal(0, Scenes.Data.activeGirl.fatigue);
		Assert.Equal(30, Scenes.Data.activeGirl.intelligence);
	}

	[Fact]
	public void S2_DiceFollowItemsAndFatigueAndStatsStayInRange()
	{
		Scenes.Start();
		Scenes.GameMain();
		SaveData.GirlsData girl = Scenes.Data.activeGirl;
		// itemJobSuccess 100 makes every castle day in week 0 succeed, with a reward of at least
		// 36.
		girl.itemJobSuccess = 100;
		// At fatigue 900 the two sword weeks (days 5–14) never get result 1 and get result 2 at
		// least once.
		girl.fatigue = 900;
		girl.strength = 995;
		ScheduleManager schedule = Open();
		Plan(schedule, Castle, Sword, Sword, Cinema);
		ScheduleProcManager proc = Submit();
		ScheduleProcManager.ProcResult[] days = proc.procResults;
		Assert.All(days.Take(5), d => Assert.Equal(0, d.result));
		Assert.All(days.Take(5), d => Assert.True(d.reward >= 36));
		Assert.DoesNotContain(days.Skip(5).Take(10), d => d.result == 1);
		Assert.Contains(days.Skip(5).Take(10), d => d.result == 2);
		proc.SkipProc();
		Engine.Run(2f);
		// Starting from 995, strength and fatigue end clamped at MAX_STATUS after the skip.
		Assert.Equal(Constant.MAX_STATUS, girl.strength);
		Assert.Equal(Constant.MAX_STATUS, girl.fatigue);
	}
}
