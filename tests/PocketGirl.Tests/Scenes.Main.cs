// Unity's part for the "GameMain" scene: GameManager, Set_UI (UIManager), the places, the chara prefabs.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	// The window prefabs UIManager and GameManager instantiate; each area's helper replaces its own line with the real builder.

	/// <summary>A new game (GameData.New(), girl "小雪") in the "GameMain" scene. tutorial false: first play and the
	/// adventure tutorial are done. Change GameData before the first Engine.Frame (Start reads it).</summary>
	public static GameManager GameMain(bool tutorial = false)
	{
		Program.Persistent();
		Data.New();
		Data.activeGirl.name = "小雪";
		Data.saveData.firstFlg = Data.saveData.tutoFlg_adv = tutorial;
		Application.LoadLevel("GameMain");
		Engine.Frame();
		return GameObject.FindGameObjectWithTag(Constant.GO_GAME_MANAGER).GetComponent<GameManager>();
	}

	public static UIManager UI { get { return GameObject.FindGameObjectWithTag(Constant.GO_UI).GetComponent<UIManager>(); } }

	/// <summary>The "GameMain" scene over the GameData as it is: what Application.LoadLevel("GameMain") builds.</summary>
	public static void MainScene()
	{
		Program.Persistent();
		Constant.ADV_CHARGE_TIME_DATA = new Uri(Path.Combine(AppContext.BaseDirectory, "adv_time.txt")).AbsoluteUri;
		for (int step = 0; step <= 15; step++) Engine.Assets[Constant.CHARA_PREFAB + "chara" + step] = Chara(step);
		Transform canvas = Make("Canvas").transform;
		Make("CharactorSet", canvas);
		Transform window = Make("window_place", canvas).transform;
		Make("ui_front_place", canvas);
		Make("shutter_place", canvas);
		Make("ui_popup_place", canvas);
		Make("SuruPass", canvas, "SuruPass", typeof(SuruPass));
		Make("ISManager", null, "ISManager", typeof(InterstatialManager));
		Make("ADGManager", null, null, typeof(ADGManager));
		Make("Main Camera", null, "MainCamera", typeof(Camera));

		GameObject set = Make(Constant.SET_UI, canvas, Constant.GO_UI);
		set.SetActive(false);
		Transform s = set.transform;
		UIManager ui = set.AddComponent<UIManager>();
		ui.ScheduleSet = ScheduleSet(); ui.AdventureSet = AdventureSet(); ui.AlbumSet = AlbumSet(); ui.OptionSet = OptionSet();
		ui.ItemSet = ItemSet(); ui.ShopSet = ShopSet(); ui.KakinShopSet = KakinShopSet(); ui.StatusSet = StatusSet();
		ui.bar_plus = Resources.Load<Sprite>("bar_plus");
		ui.bar_minus = Resources.Load<Sprite>("bar_minus");
		ui.statusWindow = Make("statusWindow", s);
		ui.statusWindow.transform.localPosition = new Vector3(0, 287, 0);
		ui.ren_meter = Meter("ren_meter", s); ui.str_meter = Meter("str_meter", s); ui.int_meter = Meter("int_meter", s);
		ui.dex_meter = Meter("dex_meter", s); ui.apeal_meter = Meter("apeal_meter", s); ui.moral_meter = Meter("moral_meter", s);
		ui.fatigue_meter = Meter("fatigue_meter", s);
		ui.hartMeter = Make("hartMeter", s, null, typeof(Slider));
		ui.hartMeter.GetComponent<Slider>().maxValue = 100;
		Label("hartText", ui.hartMeter.transform);
		ui.birthYear = Label("birthYear", s); ui.birthMonth = Label("birthMonth", s); ui.age = Label("age", s);
		ui.height = Label("height", s); ui.weight = Label("weight", s); ui.bust = Label("bust", s); ui.waist = Label("waist", s);
		ui.hip = Label("hip", s); ui.girlsName = Label("girlsName", s); ui.year = Label("year", s); ui.month = Label("month", s);
		ui.week = Label("week", s); ui.money = Label("money", s); ui.crystal = Label("crystal", s); ui.itemName = Label("itemName", s);
		ui.itemCount = Label("itemCount", s); ui.carryMaxCount = Label("carryMaxCount", s);
		ui.itemIcon = Make("itemIcon", s, null, typeof(Image)).GetComponent<Image>();
		ui.shutter = Engine.Prefab("Shutter");
		ui.underPanel = Make("underPanel", s, null, typeof(Animator)); ui.upperRight = Make("upperRight", s, null, typeof(Animator));
		ui.upperPipe = Make("upperPipe", s, null, typeof(Animator)); ui.upperLeft = Make("upperLeft", s, null, typeof(Animator));
		ui.centerLeft = Make("centerLeft", s, null, typeof(Animator));
		ui.btnTop = Make("TopButton", Make("BOTTOMUI", s).transform, null, typeof(Button));
		ui.btnAdventure = Make("btnAdventure", s, null, typeof(Animator), typeof(Button));
		ui.btnAdvTime = Label("btnAdvTime", ui.btnAdventure.transform);
		ui.reviewBtnSet = Make("reviewBtnSet", s);
		Make("ReviewInfo", ui.reviewBtnSet.transform);
		ui.reviewBtnSet.SetActive(false);
		ui.reviewWindowPref = Engine.Prefab("ReviewWindow");
		Make("btnNowReview", ui.reviewWindowPref.transform, null, typeof(Button));
		ui.reviewWindowPref.AddComponent<ReviewWindow>();
		ui.hartEffect = new[] { Engine.Prefab("hartDown"), Engine.Prefab("hartUp") };
		ui.windowPlaceTransform = window;
		GameObject share = Make("btnShare", s, null, typeof(TwitterButton));
		share.GetComponent<TwitterButton>().shareCrystalImgObj = Make("shareCrystal", share.transform);
		set.SetActive(true);

		GameObject managerObj = Make(Constant.GO_GAME_MANAGER, null, Constant.GO_GAME_MANAGER);
		managerObj.SetActive(false);
		GameManager manager = managerObj.AddComponent<GameManager>();
		EventWindows(managerObj.AddComponent<EventController>());
		managerObj.AddComponent<AdventureParty>().advPtData = Resources.Load<AdvPartyData>("Data/AdvPartyData");
		manager.tutorialSet = TutorialSet();
		manager.endingSet = EndingSet();
		manager.endingBeforeMonth = EndingBeforeMonth();
		manager.toast = Toast();
		manager.testFilterPref = Engine.Prefab("testFilter");
		managerObj.SetActive(true);
	}

	/// <summary>A window stand-in: named as its manager names it, it goes on "DestroyWindow".</summary>
	public static GameObject Window(string name) { GameObject g = Engine.Prefab(name); g.AddComponent<BareWindow>(); return g; }

	public static Text Label(string name, Transform parent) { return Make(name, parent, null, typeof(Text)).GetComponent<Text>(); }

	/// <summary>A stat meter: Slider (0..1000) with "Fill Area/Fill" Image and "Text".</summary>
	public static GameObject Meter(string name, Transform parent)
	{
		GameObject meter = Make(name, parent, null, typeof(Slider));
		meter.GetComponent<Slider>().maxValue = 1000;
		Make("Fill", Make("Fill Area", meter.transform).transform, null, typeof(Image));
		Label("Text", meter.transform);
		return meter;
	}

	/// <summary>The girl at her step: CharactorTap with its sheets, body, face, tap buttons and message bubble.</summary>
	static GameObject Chara(int step)
	{
		GameObject chara = Engine.Prefab("chara" + step);
		Transform c = chara.transform;
		CharactorTap tap = chara.AddComponent<CharactorTap>();
		tap.tapData = Resources.Load<CharaTapData>("Data/CharaTapData");
		tap.faceData = Resources.Load<CharaFaceData>("Data/CharaFaceData");
		tap.charactorBaseBody = Make("CharactorBody", c, null, typeof(Image)).GetComponent<Image>();
		tap.charactorBaseFace = Make("CharactorFace", c, null, typeof(Image)).GetComponent<Image>();
		tap.anyButton = new[] { "headTap", "Bustap", "Otherap", "Otherap2" }.Select(n => Make(n, c, null, typeof(Button)).GetComponent<Button>()).ToArray();
		tap.charaMessagePref = Engine.Prefab("MessageSet");
		Make("msgBg", tap.charaMessagePref.transform, null, typeof(Image));
		Label("msgText", tap.charaMessagePref.transform);
		return chara;
	}

	/// <summary>UIManager.StatusSet: the status window (StatusWindowManager) with its rows.</summary>
	static GameObject StatusSet()
	{
		GameObject set = Engine.Prefab("StatusSet");
		StatusWindowManager status = set.AddComponent<StatusWindowManager>();
		status.bar_plus = Resources.Load<Sprite>("bar_plus");
		status.bar_minus = Resources.Load<Sprite>("bar_minus");
		Func<string, bool, GameObject> row = (name, slider) =>
		{
			GameObject r = Make(name, set.transform);
			Label("num", r.transform);
			if (slider) Meter("slider", r.transform);
			return r;
		};
		status.objName = row("name", false); status.objAge = row("age", false); status.objHeight = row("height", false);
		status.objWeight = row("weight", false); status.objThreeSize = row("threeSize", false); status.objRenown = row("renown", true);
		status.objStr = row("str", true); status.objInt = row("int", true); status.objApeal = row("apeal", true);
		status.objMoral = row("moral", true); status.objFatigue = row("fatigue", true);
		return set;
	}

	/// <summary>GameManager.toast: ToastMessage with its background and text.</summary>
	public static GameObject Toast()
	{
		GameObject toast = Engine.Prefab("Toast");
		ToastMessage message = toast.AddComponent<ToastMessage>();
		message.toastBg = Make("toastBg", toast.transform, null, typeof(Image)).GetComponent<Image>();
		message.toastMessage = Label("toastMessage", toast.transform);
		return toast;
	}

	/// <summary>What the action writes to the console (the stand-ins log what they would show).</summary>
	public static string Logged(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try { action(); } finally { Console.SetOut(console); }
		return log.ToString();
	}
}

public class BareWindow : MonoBehaviour
{
	void Awake() { name = name.Replace("(Clone)", ""); }
	void DestroyWindow() { Destroy(gameObject); }
}
