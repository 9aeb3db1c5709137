// The first-play tutorial (GameManager.TutorialSet): what TutorialManager looks up, and its end set.
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	public static GameObject TutorialSet()
	{
		GameObject set = Engine.Prefab("TutorialSet");
		set.tag = "Tutorial";
		Transform t = set.transform;
		TutorialManager tutorial = set.AddComponent<TutorialManager>();
		tutorial.tutorialMessageData = Resources.Load<TutorialMessageData>("Data/TutorialMessageData");
		tutorial.tutorialEndSet = Engine.Prefab("TutorialEndSet");
		tutorial.tutorialEndSet.AddComponent<TutorialEndManager>();
		tutorial.messageBox = Make("messageBox", t, null, typeof(Typewriter));
		Typewriter typewriter = tutorial.messageBox.GetComponent<Typewriter>();
		typewriter.text = Make("Text", tutorial.messageBox.transform, null, typeof(Text)).GetComponent<Text>();
		typewriter.msgArrow = Make("msgArrow", tutorial.messageBox.transform, null, typeof(Image));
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
			foreach (Type type in new[] { typeof(Image), typeof(Button), typeof(Animator), typeof(TutoAdvCard) }) card.AddComponent(type);
		}
		Make("filter", adventure.transform);
		Hidden("tutoBattlePad", adventure.transform);
		foreach (GameObject part in Children(Hidden("adv_filter", adventure.transform), null, "player", "enemy", "arrowSpace", "Slider", "tutoBattlePad")) part.SetActive(false);
		Hidden("Tutorial_ScheduleAction", t);
		GameObject[] meters = Children(set, typeof(Slider), "ren", "str", "int", "dex", "apeal", "moral", "fatigue");
		foreach (GameObject meter in meters)
		{
			Make("Fill", Make("Fill Area", meter.transform).transform, null, typeof(Image));
			Make("Text", meter.transform, null, typeof(Text));
		}
		tutorial.ren_meter = meters[0]; tutorial.str_meter = meters[1]; tutorial.int_meter = meters[2]; tutorial.dex_meter = meters[3];
		tutorial.apeal_meter = meters[4]; tutorial.moral_meter = meters[5]; tutorial.fatigue_meter = meters[6];
		Text[] texts = Array.ConvertAll(Children(set, typeof(Text), "age", "height", "weight", "bust", "waist", "hip", "itemName", "itemCount"), g => g.GetComponent<Text>());
		tutorial.age = texts[0]; tutorial.height = texts[1]; tutorial.weight = texts[2]; tutorial.bust = texts[3];
		tutorial.waist = texts[4]; tutorial.hip = texts[5]; tutorial.itemName = texts[6]; tutorial.itemCount = texts[7];
		return set;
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
