// Unity's part for the events: the event window and what it opens (choices, dance, tournament, birthday), the
// special-ending list, the banner of the month before the end and the event debug list.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	public static EventData EventSheet { get { return Resources.Load<EventData>("Data/EventData"); } }

	/// <summary>GameManager's EventController: the event sheet, the event window and the special-ending list.</summary>
	public static void EventWindows(EventController events)
	{
		events.eventData = EventSheet;
		events.eventSet = EventSet();
		events.preEndingEventSet = PreEndingEventSet();
	}

	/// <summary>Pages through the message box shown: each page typed out, then tapped.</summary>
	public static void Read(int pages = 1)
	{
		for (int i = 0; i < pages; i++)
		{
			Engine.Run(1f);
			GameObject.Find("messageBox").GetComponent<Typewriter>().PushMsgBox();
		}
	}

	/// <summary>A message box typing page by page (Typewriter), named "messageBox".</summary>
	public static GameObject MessageBox(Transform parent)
	{
		GameObject box = Make("messageBox", parent);
		Typewriter typewriter = box.AddComponent<Typewriter>();
		typewriter.text = Label("Text", box.transform);
		typewriter.msgArrow = Make("msgArrow", box.transform, null, typeof(Image));
		typewriter.stringTime = 0.02f;
		return box;
	}

	/// <summary>EventController.eventSet: the event window (EventManager, tag "Event").</summary>
	public static GameObject EventSet()
	{
		GameObject window = Engine.Prefab("EventWindow");
		window.tag = "Event";
		EventManager manager = window.AddComponent<EventManager>();
		Make("EventBg", window.transform, null, typeof(Image));
		Make("EventPrefab", window.transform);
		manager.eventCharaBase = Make("EventCharactorBase", window.transform);
		manager.messageBox = MessageBox(window.transform);
		manager.choicesSet = Engine.Prefab("choicesSet");
		EventChoices choices = manager.choicesSet.AddComponent<EventChoices>();
		for (int n = 1; n <= 5; n++)
		{
			GameObject button = Make("choices_" + n, manager.choicesSet.transform);
			Label("choices_" + n + "_txt", button.transform);
			typeof(EventChoices).GetField("choices_" + n).SetValue(choices, button);
		}
		manager.danceSet = DanceSet();
		manager.battleSet = BattleSet();
		manager.birthSet = BirthSet();
		manager.success = Engine.Prefab("success");
		manager.fail = Engine.Prefab("fail");
		Engine.Assets["Event/Prefabs/cat"] = Engine.Prefab("cat");
		return window;
	}

	static GameObject DanceSet()
	{
		GameObject dance = Engine.Prefab("EventDanceWindow");
		dance.tag = "EventDance";
		EventDanceManager manager = dance.AddComponent<EventDanceManager>();
		manager.eventData = EventSheet;
		manager.messageBox = MessageBox(dance.transform);
		GameObject chara = Make("actionChara", dance.transform);
		chara.transform.localPosition = new Vector3(-300, 0, 0);
		EventDanceAction action = chara.AddComponent<EventDanceAction>();
		action.charaImg = chara.AddComponent<Image>();
		action.walkSprite = new Sprite[] { new Sprite(), new Sprite() };
		return dance;
	}

	static GameObject BattleSet()
	{
		GameObject battle = Engine.Prefab("EventBattleWindow");
		battle.tag = "EventBattle";
		EventBattleManager manager = battle.AddComponent<EventBattleManager>();
		manager.eventData = EventSheet;
		manager.messageBox = MessageBox(battle.transform);
		manager.maskObj = Make("mask", battle.transform);
		Make("actionObjDaiza", Make("actionSet", manager.maskObj.transform).transform);
		EventAction her = Make("actionChara", manager.maskObj.transform, null, typeof(EventAction)).GetComponent<EventAction>();
		her.charaImg = Make("img", her.transform, null, typeof(Image)).GetComponent<Image>();
		her.effectPrefs = Engine.Prefab("effect");
		manager.opponent = Engine.Prefab("opponent");
		manager.opponent.AddComponent<EventOpponentAction>().charaImg = Make("img", manager.opponent.transform, null, typeof(Image)).GetComponent<Image>();
		manager.winEffect = Engine.Prefab("winEffect");
		manager.loseEffect = Engine.Prefab("loseEffect");
		return battle;
	}

	static GameObject BirthSet()
	{
		GameObject birth = Engine.Prefab("BirthEvent");
		EventBirthManager manager = birth.AddComponent<EventBirthManager>();
		manager.scrollBase = Make("scrollBase", birth.transform);
		manager.presentItemList = manager.presentGoldList = Engine.Prefab("presentList");
		manager.presentItemList.AddComponent<PresentProcess>();
		Make("icon", manager.presentItemList.transform, null, typeof(Image));
		Label("itemName", manager.presentItemList.transform);
		manager.presentAlert = Engine.Prefab("PresentAlert");
		manager.presentAlert.AddComponent<PresentAlert>().text = Label("Text", manager.presentAlert.transform);
		return birth;
	}

	/// <summary>EventController.preEndingEventSet: the list of special endings she may watch (PreEventManager).</summary>
	public static GameObject PreEndingEventSet()
	{
		GameObject list = Engine.Prefab("PreEvent");
		PreEventManager manager = list.AddComponent<PreEventManager>();
		manager.scrollBase = Make("scrollBase", list.transform);
		manager.preEventList = Engine.Prefab("preEventList");
		manager.preEventList.AddComponent<PreEventProcess>().preEventText = Label("Text", manager.preEventList.transform);
		manager.preEventgAlert = Engine.Prefab("PreEventAlert");
		manager.preEventgAlert.AddComponent<PreEventAlert>().text = Label("Text", manager.preEventgAlert.transform);
		return list;
	}

	/// <summary>GameManager.endingBeforeMonth: the banner of the month before her last birthday.</summary>
	public static GameObject EndingBeforeMonth()
	{
		GameObject banner = Engine.Prefab("EndingBeforeMonth");
		BeforeEndingManager manager = banner.AddComponent<BeforeEndingManager>();
		manager.img = Make("img", banner.transform, null, typeof(Image)).GetComponent<Image>();
		manager.text = Label("Text", banner.transform);
		return banner;
	}

	/// <summary>The event debug button (EventDebug) and its window (EventDebugManager listing EventButtons).</summary>
	public static EventDebug EventDebug()
	{
		EventDebug debug = Make("EventDebugButton", null, null, typeof(EventDebug)).GetComponent<EventDebug>();
		debug.eventDebug = Engine.Prefab("EventDebugWindow");
		EventDebugManager manager = debug.eventDebug.AddComponent<EventDebugManager>();
		manager.eventData = EventSheet;
		manager.scrollBase = Make("scrollBase", debug.eventDebug.transform);
		manager.eventButton = Engine.Prefab("EventButton");
		manager.eventButton.AddComponent<EventButton>().text = Label("Text", manager.eventButton.transform);
		return debug;
	}
}
