/*
 * Plays the whole first-play tutorial and checks at each stage which tutorial panels are active
 * and which flags are cleared. The stages are the screen introduction, a guided schedule month, a
 * guided adventure with a battle won by swipes, and the closing window. Tutorial is looked up by
 * tag on every use because a new tutorial object replaces the old one after the month ends, as the
 * NotSame assert shows. Read waits for each page and taps the message box, Pick waits and taps the
 * tutorial card, and Scenes.RunUntil advances until the box shows again.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TutorialTests
{
	static TutorialManager Tutorial { get { return GameObject.FindGameObjectWithTag(Constant.GO_TUTORIAL).GetComponent<TutorialManager>(); } }

	static string Message { get { return Tutorial.messageBox.GetComponent<Typewriter>().text.text; } }

	/// <summary>Waits for each page to be typed out and taps the message box.</summary>
	static void Read(int pages = 1) { Scenes.Read(pages, Tutorial.messageBox); }

	/// <summary>
	/// Uses activeInHierarchy, so a panel counts as shown only when all its parents are active too.
	/// </summary>
	static bool Shown(string path) { return Tutorial.transform.Find(path).gameObject.activeInHierarchy; }

	[Fact]
	public void U1_FirstPlayTutorial()
	{
		Scenes.Start();
		TutorialManager tutorial = Scenes.FirstPlay();
		Assert.Equal(Constant.SET_UI, tutorial.transform.parent.name);
		Engine.Run(1f);
		Assert.Equal("欢迎！我来介绍一下画面。", Message);
		Read();
		Assert.True(Shown("Tutorial_TopUI"));
		Assert.Equal("小雪", tutorial.transform.Find("Tutorial_TopUI/girlsName").GetComponent<Text>().text);
		Read();
		Assert.True(Shown("Tutorial_StatusUI"));
		// The status panel is opened for one page and closed again. Then 0.7 s passes before the
		// button introduction is shown.
		tutorial.ToggleStatus();
		Read();
		tutorial.ToggleStatus();
		Engine.Run(0.7f);
		Assert.True(Shown("Tutorila_ButtonUI"));
		// Seven pages later the option button is shown. One more page swaps it for the schedule
		// button.
		Read(7);
		Assert.True(tutorial.OptionButton.activeSelf);
		Read();
		Assert.True(tutorial.ScheduleButton.activeSelf);
		Assert.False(tutorial.OptionButton.activeSelf);

		// Click_Schedule opens the real schedule window, and the top button stays disabled while
		// the tutorial runs.
		tutorial.Click_Schedule();
		Engine.Run(1.1f);
		Assert.NotNull(GameObject.Find(Constant.GO_MAIN_SCHEDULE_WINDOW));
		Assert.False(GameObject.Find("TopButton").GetComponent<Button>().enabled);
		Read();
		Assert.True(Shown("Tutorial_Schedule"));
		// The job button stays hidden until the schedule explanation ends, and it reappears once
		// the message box closes.
		Assert.False(GameObject.Find("buttons").transform.Find("btn_baito").gameObject.activeSelf);
		TutorialScheduleButton hold = tutorial.GetComponentInChildren<TutorialScheduleButton>();
		// A 0.7 s hold shows the detail inside the tutorial panel, and release hides it with no
		// frame needed.
		hold.ButtonDown();
		Engine.Run(0.7f);
		Assert.True(Shown("Tutorial_Schedule/buttonList_baito/ScheduleDetail"));
		hold.ButtonUp();
		Assert.False(Shown("Tutorial_Schedule/buttonList_baito/ScheduleDetail"));
		Read(2);
		Assert.True(Shown("Tutorial_Schedule/buttonList_lesson"));
		Read(2);
		Assert.True(Shown("Tutorial_Schedule/buttonList_baito"));
		Read();
		Assert.False(Shown("messageBox"));
		Assert.True(GameObject.Find("buttons").transform.Find("btn_baito").gameObject.activeSelf);

		for (int week = 0; week < 4; week++)
		{
			// Each pass takes the first tagged button and short-presses it as ScheduleTests.Tap
			// does. Four passes fill the month and bring up the submit alert.
			ScheduleButton job = GameObject.FindGameObjectWithTag("ScheduleButton").GetComponent<ScheduleButton>();
			job.ButtonDown();
			Engine.Frame();
			job.ButtonUp();
			Engine.Run(0.3f);
		}
		GameObject.Find("ScheduleSubmitAlert").GetComponent<ScheduleSubmitAlert>().SelectOK();
		Engine.Frame();
		Assert.True(Shown("Tutorial_ScheduleAction"));
		// 40 s runs the whole month, after which the schedule-action panel is hidden.
		Engine.Run(40f);
		Assert.False(Shown("Tutorial_ScheduleAction"));
		Assert.Equal("日程结束了！", Message);
		Read();
		Assert.False(Shown("messageBox"));
		GameObject.Find("ScheduleResult").GetComponent<ScheduleResultManager>().TapResultWindow();
		Engine.Run(3f);
		Assert.Equal(2, Scenes.Data.month);
		Assert.False(Scenes.Data.saveData.firstFlg);
		// After the month a new tutorial object carries on with the adventure part.
		Assert.NotSame(tutorial, Tutorial);
		tutorial = Tutorial;
		Assert.Equal("接下来去冒险吧。", Message);
		Read();
		Assert.True(tutorial.AdventureButton.activeInHierarchy);

		tutorial.Click_Adventure();
		Engine.Run(1.1f);
		Read();
		Assert.True(Shown("Tutorial_AdvPt"));
		GameObject.Find("partyItem_0").GetComponent<PartyListItem>().SelectParty();
		// Confirming the first party hides the party-selection panel.
		Object.FindObjectOfType<AdventurePartySelectWindow>().SelectYes();
		Assert.False(Shown("Tutorial_AdvPt"));
		Scenes.RunUntil(() => Shown("messageBox"));
		AdventureProc proc = GameObject.Find(Constant.GO_ADV_PROC_WINDOW).GetComponent<AdventureProc>();
		Assert.True(Shown("Tutorial_adv"));
		Read(2);
		Pick();
		Scenes.RunUntil(() => Shown("messageBox"));
		// The first guided card leads to an enemy.
		Assert.Equal(Constant.ADV_CARDSET_1_TYPE.ENEMY, proc.activeType_First);
		Read(4);
		Assert.True(Shown("Tutorial_adv/adv_filter/player"));
		Read(5);
		Engine.Run(0.3f);
		Assert.False(Shown("Tutorial_adv"));
		ActionBattle battle = proc.actionSet.GetComponent<ActionBattle>();
		Assert.True(battle.battlePad.activeInHierarchy);
		Engine.Run(10f);
		// After 10 s the battle timer slider reads 5.
		Assert.Equal(5f, battle.timerSlider.value);
		for (int round = 0; round < 3; round++)
		{
			// The same five-swipe sequence is repeated three times with half a second between
			// rounds. This is enough for the win asserted below, which clears tutoBattleFlg.
			Scenes.Swipe(1);
			foreach (int arrow in new[] { 0, 2, 3, 1 }) Scenes.Swipe(arrow);
			Engine.Run(0.5f);
		}
		Scenes.RunUntil(() => Shown("messageBox"));
		Assert.Equal(1, proc.GetAdventureResult().win);
		Assert.False(Scenes.Data.saveData.tutoBattleFlg);
		Read();
		Pick();
		Scenes.RunUntil(() => Shown("messageBox"));
		// The second guided card is a treasure, and picking it raises the adventure's money.
		Assert.Equal(Constant.ADV_CARDSET_1_TYPE.TREASURE, proc.activeType_First);
		Read();
		int money = proc.GetAdventureResult().money;
		Pick();
		Scenes.RunUntil(() => Shown("messageBox"));
		Assert.True(proc.GetAdventureResult().money > money);
		Read();
		Assert.False(Shown("Tutorial_adv"));
		// Up to three free picks are made with the first card, stopping as soon as the message box
		// reappears.
		for (int pick = 0; pick < 3 && !Shown("messageBox"); pick++)
		{
			Scenes.RunUntil(() => proc.proc_status == AdventureProc.ADV_PROC_STATUS.SELECT || Shown("messageBox"));
			if (!Shown("messageBox")) proc.cardSet.GetComponentsInChildren<AdvCard>()[0].SelectCard();
		}
		Engine.Run(1f);
		Assert.Equal("冒险结束了！", Message);
		Read();
		GameObject.Find("AdventureResultWindow").GetComponent<AdventureResult>().CloseAdventure();
		Engine.Run(1f);
		// Closing the adventure result brings the final tutorial page. After it the tutorial
		// object is gone and TutorialEndManager takes its place under SET_UI.
		Assert.Equal("教程到此结束！", Message);
		Read();
		Engine.Frame();
		Assert.Null(GameObject.FindGameObjectWithTag(Constant.GO_TUTORIAL));
		TutorialEndManager end = Object.FindObjectOfType<TutorialEndManager>();
		Assert.Equal(Constant.SET_UI, end.transform.parent.name);
		end.Close();
		Engine.Frame();
		Assert.True(Scenes.UI.btnTop.GetComponent<Button>().enabled);
		Assert.False(Scenes.Data.saveData.tutoFlg_adv);
		Assert.Null(Object.FindObjectOfType<TutorialEndManager>());
		// A restart with prefs kept shows that tutoFlg_adv was saved as false.
		Engine.Reset(keepSavedPrefs: true);
		Program.Persistent();
		Scenes.Data.Load();
		Assert.False(Scenes.Data.saveData.tutoFlg_adv);
	}

	/// <summary>Waits for the tutorial's card and taps it.</summary>
	static void Pick()
	{
		// The tutorial card appears only after a short delay, so 0.3 s passes before its lookup.
		Engine.Run(0.3f);
		Tutorial.transform.Find("Tutorial_adv/tuto_card").GetComponent<TutoAdvCard>().SelectCard();
	}
}
