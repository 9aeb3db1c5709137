// The first-play tutorial (GameManager.TutorialSet): what TutorialManager looks up, and its end set.
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>GameManager.tutorialSet (and AdventureResult's): TutorialManager with its sheet, message box, end set,
	/// the tour's buttons, meters and texts, and the hidden parts each step shows.</summary>
	public static GameObject TutorialSet()
	{
		GameObject set = Engine.Prefab("TutorialSet");
		set.tag = Constant.GO_TUTORIAL;
		Transform t = set.transform;
		TutorialManager tutorial = set.AddComponent<TutorialManager>();
		tutorial.tutorialMessageData = Resources.Load<TutorialMessageData>("Data/TutorialMessageData");
		tutorial.tutorialEndSet = Engine.Prefab("TutorialEndSet");
		tutorial.tutorialEndSet.AddComponent<TutorialEndManager>();
		tutorial.messageBox = MessageBox(t);
		Make("filter", tutorial.messageBox.transform);
		Children(Hidden("Tutorial_TopUI", t), typeof(Text), "money", "girlsName", "year", "month", "week", "crystal");
		Hidden("Feeling", t);
		GameObject status = Hidden("Tutorial_StatusUI", t);
		Children(status, null, "toggleButton", "yajirusi");
		Make("statusbg", status.transform, null, typeof(Animator), typeof(Image));
		GameObject buttons = Hidden("Tutorila_ButtonUI", t);
		tutorial.ScheduleButton = Make("ScheduleButton", buttons.transform, null, typeof(Animator), typeof(Button));
		tutorial.AdventureButton = Make("AdventureButton", buttons.transform, null, typeof(Animator), typeof(Button));
		GameObject[] others = Children(buttons, null, "ItemButton", "ShopButton", "AlbumButton", "OptionButton", "KakinShopButton", "itemDescription");
		tutorial.ItemButton = others[0]; tutorial.ShopButton = others[1]; tutorial.AlbumButton = others[2];
		tutorial.OptionButton = others[3]; tutorial.KakinShopButton = others[4]; tutorial.itemDescription = others[5];
		Children(set, null, "filter", "FRAME");
		GameObject schedule = Hidden("Tutorial_Schedule", t);
		GameObject baito = Make("buttonList_baito", schedule.transform);
		Children(baito, null, "filter", "schedule_icon_kajiya");
		Hidden("ScheduleDetail", baito.transform);
		Make("tutorialScheduleButton", baito.transform, null, typeof(Image), typeof(Button), typeof(TutorialScheduleButton));
		foreach (string name in new[] { "buttonList_lesson", "buttonList_rest", "filter" }) Hidden(name, schedule.transform);
		Hidden("Tutorial_AdvPt", t);
		GameObject adventure = Hidden("Tutorial_adv", t);
		foreach (string name in new[] { "Card_00", "Card_07", "Card_08" })
		{
			GameObject card = Hidden(name, adventure.transform);
			foreach (Type type in new[] { typeof(Image), typeof(Button), typeof(Animator) }) card.AddComponent(type);
			TutoAdvCard tutoCard = card.AddComponent<TutoAdvCard>();
			tutoCard.cardNo = int.Parse(name.Substring(5));
			tutoCard.moveEffectPref = MoveEffect();
		}
		Make("filter", adventure.transform);
		Hidden("tutoBattlePad", adventure.transform);
		foreach (GameObject part in Children(Hidden("adv_filter", adventure.transform), null, "player", "enemy", "arrowSpace", "Slider", "tutoBattlePad")) part.SetActive(false);
		Hidden("Tutorial_ScheduleAction", t);
		tutorial.ren_meter = Meter("ren_meter", t); tutorial.str_meter = Meter("str_meter", t); tutorial.int_meter = Meter("int_meter", t);
		tutorial.dex_meter = Meter("dex_meter", t); tutorial.apeal_meter = Meter("apeal_meter", t); tutorial.moral_meter = Meter("moral_meter", t);
		tutorial.fatigue_meter = Meter("fatigue_meter", t);
		tutorial.age = Label("age", t); tutorial.height = Label("height", t); tutorial.weight = Label("weight", t); tutorial.bust = Label("bust", t);
		tutorial.waist = Label("waist", t); tutorial.hip = Label("hip", t); tutorial.itemName = Label("itemName", t); tutorial.itemCount = Label("itemCount", t);
		return set;
	}

	/// <summary>A first play in "GameMain", with the schedule tabs the tutorial hides and shows ("buttons"):
	/// the tutorial set at step 0.</summary>
	public static TutorialManager FirstPlay()
	{
		GameMain(tutorial: true);
		Children(Make("buttons", UI.ScheduleSet.transform), null, "btn_baito", "btn_naraigoto", "btn_kyuuka");
		Engine.Frame();
		return GameObject.FindGameObjectWithTag(Constant.GO_TUTORIAL).GetComponent<TutorialManager>();
	}

	static GameObject Hidden(string name, Transform parent)
	{
		GameObject g = Make(name, parent);
		g.SetActive(false);
		return g;
	}

	static GameObject[] Children(GameObject parent, Type component, params string[] names)
	{
		return Array.ConvertAll(names, n => component == null ? Make(n, parent.transform) : Make(n, parent.transform, null, component));
	}
}
