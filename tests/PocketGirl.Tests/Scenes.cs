// Unity's part for the tests: what the scenes and prefabs hold for each job, built in code.
// The persistent objects and the "Title" scene are the start's own (example/Program.cs).
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static SaveData;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds in code the scene objects and prefabs that each game component reads from its public
/// fields, using Program.Make for placed objects and Engine.Prefab for prefabs. It also has helpers
/// that drive play: Read, Swipe, RunUntil, Logged and FirstPlay. Engine.Scenes, Engine.Assets and
/// Console.Out are shared global state, which is why the assembly attribute turns off parallel
/// tests.
/// </summary>
public static class Scenes
{
	/// <summary>A new run: empty engine, cleared prefs, seeded Random.</summary>
	public static void Start(int seed = 1)
	{
		// Engine.Reset has to come first, since it clears the engine and prefs. Seeding
		// UnityEngine.Random afterwards makes every random draw repeat for a given seed.
		// Registering "GameMain" lets Application.LoadLevel rebuild the main scene through
		// MainScene, so GameMain and Restart depend on Start having run.
		Engine.Reset();
		UnityEngine.Random.InitState(seed);
		Engine.Scenes["GameMain"] = MainScene;
	}

	public static GameObject Make(string name, Transform parent = null, string tag = null, params Type[] components)
	{
		return Program.Make(name, parent, tag, components);
	}

	/// <summary>
	/// The tag is looked up on every access, so Data follows whichever GameData object exists after
	/// a reset or reload. Before Program.Persistent has made one, Find gives null and the
	/// GetComponent call throws.
	/// </summary>
	public static GameData Data { get { return GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>(); } }

	// Unity's part for the title's flow: the scenes the title leads to ("Opening", "NameMaking", "DebugScene").
	/// <summary>The "Title" scene, with the scenes it leads to registered.</summary>
	public static TitleManager Title()
	{
		// These are wrapped in lambdas because the builders return their managers while the scene
		// entry takes no result. MainScene returns nothing, so it is registered directly in Start.
		// Each scene load runs the builder again and creates new objects.
		Engine.Scenes["Opening"] = () => Opening();
		Engine.Scenes["NameMaking"] = () => NameMaking();
		Engine.Scenes["DebugScene"] = () => DebugScene();
		return Program.Title();
	}

	public static OpeningManager Opening()
	{
		// As in every scene builder here, the persistent objects are set up first, so that Data
		// and other lookups by tag find them in the new scene.
		Program.Persistent();
		Transform canvas = Make("Canvas").transform;
		OpeningManager opening = Make("OpeningManager", canvas, null, typeof(OpeningManager)).GetComponent<OpeningManager>();
		opening.imgField = Make("imgField", canvas);
		// With a count of 4 this gives four prefabs named imgOpeningBg1 to imgOpeningBg4, each
		// with an Image.
		opening.imgOpeningBg = ImagePrefabs("imgOpeningBg", 4);
		opening.imgOpeningScn3Objs = ImagePrefabs("imgOpeningScn3Obj", 3);
		opening.imgOpeningScn4Objs = ImagePrefabs("imgOpeningScn4Obj", 3);
		opening.frontFilter = Make("frontFilter", canvas, null, typeof(Image)).GetComponent<Image>();
		opening.openingString = Make("openingString", canvas, null, typeof(Text)).GetComponent<Text>();
		opening.stringFilter = Make("stringFilter", canvas);
		return opening;
	}

	static GameObject[] ImagePrefabs(string name, int count)
	{
		// Numbering starts at 1, so ("imgOpeningScn3Obj", 3) gives imgOpeningScn3Obj1,
		// imgOpeningScn3Obj2 and imgOpeningScn3Obj3. Each is a separate prefab with its own Image.
		return Enumerable.Range(1, count).Select(i => { GameObject prefab = Engine.Prefab(name + i); prefab.AddComponent<Image>(); return prefab; }).ToArray();
	}

	public static NameMakingManager NameMaking()
	{
		Program.Persistent();
		Transform canvas = Make("Canvas").transform;
		// The error window stays a prefab handed to the manager. It is not placed in the scene.
		GameObject errorWindow = Engine.Prefab("NameErrorWindow");
		errorWindow.AddComponent<NameErrorWindow>();
		NameMakingManager naming = Make("NameMakingManager", canvas, null, typeof(NameMakingManager)).GetComponent<NameMakingManager>();
		naming.nameIf = Make("nameIf", canvas, null, typeof(InputField)).GetComponent<InputField>();
		naming.nameErrorWindowPref = errorWindow;
		naming.filter = Make("filter", canvas, null, typeof(Image)).GetComponent<Image>();
		return naming;
	}

	/// <summary>The "DebugScene": DebugManager with an InputField named after each of its fields.</summary>
	public static DebugManager DebugScene()
	{
		GameObject managerObj = Make("DebugManager");
		managerObj.SetActive(false);
		DebugManager debug = managerObj.AddComponent<DebugManager>();
		debug.gameData = Program.GameDataPrefab();
		// Every public InputField field of DebugManager gets a child InputField named after that
		// field. A field added later is covered without editing this method.
		foreach (FieldInfo field in typeof(DebugManager).GetFields().Where(f => f.FieldType == typeof(InputField)))
			field.SetValue(debug, Make(field.Name, managerObj.transform, null, typeof(InputField)).GetComponent<InputField>());
		managerObj.SetActive(true);
		return debug;
	}

	// Unity's part for the "GameMain" scene: GameManager, Set_UI (UIManager), the places, the chara prefabs.

	/// <summary>A new game (GameData.New(), girl "小雪") in the "GameMain" scene. tutorial false: first play and the
	/// adventure tutorial are done. Change GameData before the first Engine.Frame (Start reads it).</summary>
	public static GameManager GameMain(bool tutorial = false)
	{
		Program.Persistent();
		// Data.New replaces the save data before the girl's name and the three tutorial flags are
		// set. All three flags take the argument, so the default false skips first play and both
		// adventure tutorials.
		Data.New();
		Data.activeGirl.name = "小雪";
		Data.saveData.firstFlg = Data.saveData.tutoFlg_adv = Data.saveData.tutoBattleFlg = tutorial;
		// This calls the MainScene entry registered in Start, so Scenes.Start must have run
		// before. The single frame lets the new objects run Start, which reads GameData as it is
		// at that moment.
		Application.LoadLevel("GameMain");
		Engine.Frame();
		return GameObject.FindGameObjectWithTag(Constant.GO_GAME_MANAGER).GetComponent<GameManager>();
	}

	public static UIManager UI { get { return GameObject.FindGameObjectWithTag(Constant.GO_UI).GetComponent<UIManager>(); } }

	/// <summary>The "GameMain" scene over the GameData as it is: what Application.LoadLevel("GameMain") builds.</summary>
	public static void MainScene()
	{
		Program.Persistent();
		// The adventure charge-time data is taken from adv_time.txt in the test binaries' folder,
		// written as a file URI.
		Constant.ADV_CHARGE_TIME_DATA = new Uri(Path.Combine(AppContext.BaseDirectory, "adv_time.txt")).AbsoluteUri;
		// Sixteen chara prefabs, for steps 0 to 15, are registered under CHARA_PREFAB + "chara" +
		// step, so a load by path finds the right one. For example step 3 is stored as
		// CHARA_PREFAB + "chara3".
		for (int step = 0; step <= 15; step++) Engine.Assets[Constant.CHARA_PREFAB + "chara" + step] = Chara(step);
		Transform canvas = Make("Canvas").transform;
		Make("CharactorSet", canvas);
		Transform window = Make("window_place", canvas).transform;
		Make("ui_front_place", canvas);
		Make("shutter_place", canvas);
		// Popups opened from the main screen are placed under "ui_popup_place", which is where the
		// tests find them by name.
		Make("ui_popup_place", canvas);
		Make("SuruPass", canvas, "SuruPass", typeof(SuruPass));
		Make("ISManager", null, "ISManager", typeof(InterstatialManager));
		Make("ADGManager", null, null, typeof(ADGManager));
		Make("Main Camera", null, "MainCamera", typeof(Camera));

		GameObject set = Make(Constant.SET_UI, canvas, Constant.GO_UI);
		set.SetActive(false);
		Transform s = set.transform;
		UIManager ui = set.AddComponent<UIManager>();
		// Each window set is a prefab built by its own method. UIManager keeps them and
		// instantiates them when a menu opens.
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
		// The heart meter runs from 0 to 100, while the stat meters from Meter run from 0 to 1000.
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
		// TopButton is nested under a "BOTTOMUI" object rather than sitting directly under Set_UI.
		ui.btnTop = Make("TopButton", Make("BOTTOMUI", s).transform, null, typeof(Button));
		ui.btnAdventure = Make("btnAdventure", s, null, typeof(Animator), typeof(Button));
		ui.btnAdvTime = Label("btnAdvTime", ui.btnAdventure.transform);
		ui.reviewBtnSet = Make("reviewBtnSet", s);
		Make("ReviewInfo", ui.reviewBtnSet.transform);
		// The review button set is built with its "ReviewInfo" child and then hidden.
		ui.reviewBtnSet.SetActive(false);
		ui.reviewWindowPref = Engine.Prefab("ReviewWindow");
		Make("btnNowReview", ui.reviewWindowPref.transform, null, typeof(Button));
		ui.reviewWindowPref.AddComponent<ReviewWindow>();
		// Index 0 is the "hartDown" prefab and index 1 is "hartUp".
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
		// The tester message prefab is named "testFilter". Once instantiated it appears as
		// "testFilter(Clone)", the name the tester test looks for.
		manager.testFilterPref = Prefab("testFilter", typeof(TesterMessage));
		managerObj.SetActive(true);
	}

	public static Text Label(string name, Transform parent) { return Make(name, parent, null, typeof(Text)).GetComponent<Text>(); }

	/// <summary>A stat meter: Slider (0..1000) with "Fill Area/Fill" Image and "Text".</summary>
	public static GameObject Meter(string name, Transform parent)
	{
		GameObject meter = Make(name, parent, null, typeof(Slider));
		// The meter's children form the path "Fill Area/Fill" with an Image at the end, and a
		// "Text" label sits beside them.
		meter.GetComponent<Slider>().maxValue = 1000;
		Make("Fill", Make("Fill Area", meter.transform).transform, null, typeof(Image));
		Label("Text", meter.transform);
		return meter;
	}

	/// <summary>The girl at her step: CharactorTap with its sheets, body, face, tap buttons and message bubble.</summary>
	static GameObject Chara(int step)
	{
		// Each step has its own prefab carrying CharactorTap. Sheets, body, face, buttons and the
		// message bubble prefab are built for each one.
		GameObject chara = Engine.Prefab("chara" + step);
		Transform c = chara.transform;
		CharactorTap tap = chara.AddComponent<CharactorTap>();
		tap.tapData = Resources.Load<CharaTapData>("Data/CharaTapData");
		tap.faceData = Resources.Load<CharaFaceData>("Data/CharaFaceData");
		tap.charactorBaseBody = Make("CharactorBody", c, null, typeof(Image)).GetComponent<Image>();
		tap.charactorBaseFace = Make("CharactorFace", c, null, typeof(Image)).GetComponent<Image>();
		// Four tap buttons are made, in this order: headTap, Bustap, Otherap, Otherap2.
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
		// Each row is a child of the set with a "num" label. Only the stat rows from renown to
		// fatigue also get a "slider" meter, and the five profile rows get none.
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
		// Console output is sent to a StringWriter while the action runs. The finally block puts
		// the previous writer back even when the action throws, so later tests still write to the
		// real console.
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try { action(); } finally { Console.SetOut(console); }
		return log.ToString();
	}

	// Unity's part for the items (I1–I3): the item window prefab, its sheets, list rows and alerts.
	static readonly string[] EquipTexts = { "itemName", "str_num", "int_num", "dex_num", "apl_num", "mrl_num" };

	/// <summary>The "ItemWindow" prefab (UIManager.ItemSet): ItemManager with its four sheets, rows and alerts.</summary>
	public static GameObject ItemSet()
	{
		// The item window is a prefab. Its sheets, row templates and alerts are separate prefabs
		// held in ItemManager's fields.
		GameObject window = Engine.Prefab("ItemSet");
		ItemManager manager = window.AddComponent<ItemManager>();
		manager.itemData = Resources.Load<ItemData>("Data/ItemData");
		manager.scrollBase = Make("scrollBase", window.transform).transform;
		manager.AllItemSet = Sheet<ItemAllSet>("allItemScrollBase");
		manager.EquipItemSet = Sheet<ItemEquipSet>("equipItemScrollBase");
		manager.UseItemSet = Sheet<ItemUseSet>("useItemScrollBase");
		manager.OthreItemSet = Sheet<ItemOthreSet>("othreItemScrollBase");
		manager.equipItemList = ItemRow("equipItemList", true, false, typeof(ItemProcess));
		manager.othreItemList = ItemRow("othreItemList", false, false, typeof(ItemProcess));
		// Each alert type is given its label through a lambda, because UnUserAlert stores it in
		// "message" while the others use "text".
		manager.equipAlert = Alert<ItemAlert>("equipAlert", (alert, text) => alert.text = text);
		manager.useAlert = Alert<ItemAlert>("useAlert", (alert, text) => alert.text = text);
		manager.takeOffAlert = Alert<TakeOffAlert>("takeOffAlert", (alert, text) => alert.text = text);
		manager.unUserAlert = Alert<UnUserAlert>("unUserAlert", (alert, text) => alert.message = text);
		// Tab builds the tab image and fills the matching sprite field through the out parameter.
		manager.allItemButtonImage = Tab("tabAll", window, out manager.allItemSprites);
		manager.equipItemButtonImage = Tab("tabEquip", window, out manager.equipItemSprites);
		manager.useItemButtonImage = Tab("tabUse", window, out manager.useItemSprites);
		manager.otherItemButtonImage = Tab("tabOther", window, out manager.otherItemSprites);
		return window;
	}

	/// <summary>A sheet prefab: its own component (which places it) and its scroll base.</summary>
	static GameObject Sheet<T>(string scrollBase) where T : Component
	{
		// The sheet prefab is named after its component type, for example "ItemAllSet". It holds
		// the scroll base child that its rows go under.
		GameObject sheet = Prefab(typeof(T).Name, typeof(T));
		Make(scrollBase, sheet.transform);
		return sheet;
	}

	/// <summary>A list row prefab: icon, name, the five bonuses and the equipped mark, or the description.</summary>
	public static GameObject ItemRow(string name, bool equip, bool price, params Type[] components)
	{
		GameObject row = Engine.Prefab(name);
		// Every given component is added before the children, so a row can carry several
		// behaviours, for example ShopItemData and ShopProcess in the shop.
		foreach (Type component in components) row.AddComponent(component);
		Make("icon", row.transform, null, typeof(Image));
		// Equipment rows get the name and the five bonus texts. Other rows get the name and a
		// description.
		foreach (string text in equip ? EquipTexts : new[] { "itemName", "description" }) Make(text, row.transform, null, typeof(Text));
		if (price) Make("price", row.transform, null, typeof(Text));
		// The equipped mark starts disabled. Only equipment rows have one.
		if (equip) Make("equiped", row.transform, null, typeof(Image)).GetComponent<Image>().enabled = false;
		return row;
	}

	/// <summary>An alert prefab with its "Text" child, handed to the alert's text field.</summary>
	public static GameObject Alert<T>(string name, Action<T, Text> setText) where T : Component
	{
		GameObject alert = Engine.Prefab(name);
		Text text = Label("Text", alert.transform);
		setText(alert.AddComponent<T>(), text);
		return alert;
	}

	/// <summary>A tab image and its two sprites (on, off).</summary>
	public static Image Tab(string name, GameObject window, out Sprite[] sprites)
	{
		// Index 0 is the "On" sprite and index 1 is the "Off" sprite, for example tabAllOn and
		// tabAllOff.
		sprites = new[] { new Sprite { name = name + "On" }, new Sprite { name = name + "Off" } };
		return Make(name, window.transform, null, typeof(Image)).GetComponent<Image>();
	}

	/// <summary>Puts items of the sheet into the bag by item_cd, as the game loots them.</summary>
	public static void Loot(params int[] itemCodes)
	{
		ItemController controller = Data.GetComponent<ItemController>();
		// Codes here count from 1, while GetItemData is indexed from 0. Loot(1) therefore adds
		// GetItemData(0), and each code adds one item through the same loot path the game uses.
		foreach (int code in itemCodes) controller.LootItemToBag(new MyItemData { itemDetail = controller.GetItemData(code - 1) });
	}

	/// <summary>The row of a list (under the named scroll base) for the given name.</summary>
	public static GameObject Row(string scrollBase, string name)
	{
		// Transform.Find only searches under the scroll base, so rows with the same name in other
		// lists are not matched. If the row is absent, this throws.
		return GameObject.Find(scrollBase).transform.Find(name).gameObject;
	}

	/// <summary>The names of the rows under the named scroll base.</summary>
	public static string[] Children(string scrollBase)
	{
		// The row names come back in child order, which lets a test assert on the order of a list.
		return GameObject.Find(scrollBase).transform.Cast<Transform>().Select(row => row.name).ToArray();
	}

	// Unity's part for the shops (P1–P4): the town shop and crystal shop prefabs, their sheets, rows and alerts.
	/// <summary>The "ShopWindow" prefab (UIManager.ShopSet): ShopManager with the buy and sell sheets and alerts.</summary>
	public static GameObject ShopSet()
	{
		GameObject window = Engine.Prefab("ShopSet");
		ShopManager manager = window.AddComponent<ShopManager>();
		manager.baseTrans = Make("baseTrans", window.transform).transform;
		// The buy sheet is a prefab with rows for equipment and for other items. Both carry
		// ShopItemData and ShopProcess and show a price.
		GameObject buySet = Engine.Prefab("buySet");
		ShopBuySet buy = buySet.AddComponent<ShopBuySet>();
		buy.itemData = Resources.Load<ItemData>("Data/ItemData");
		buy.itemList = ItemRow("itemList", true, true, typeof(ShopItemData), typeof(ShopProcess));
		buy.itemOtherList = ItemRow("itemOtherList", false, true, typeof(ShopItemData), typeof(ShopProcess));
		buy.scrollBase = Make("buyScrollBase", buySet.transform);
		manager.buySet = buySet;
		GameObject sellSet = Engine.Prefab("sellSet");
		ShopSellSet sell = sellSet.AddComponent<ShopSellSet>();
		// Sell rows carry only ShopProcess, since they are built from items already in the bag.
		sell.equipItemList = ItemRow("equipItemList", true, true, typeof(ShopProcess));
		sell.othreItemList = ItemRow("othreItemList", false, true, typeof(ShopProcess));
		sell.scrollBase = Make("sellScrollBase", sellSet.transform);
		manager.sellSet = sellSet;
		manager.shortageAlert = Alert<ShopAlert>("shortageAlert", (alert, text) => alert.text = text);
		manager.buyAlert = Alert<ShopAlert>("buyAlert", (alert, text) => alert.text = text);
		manager.sellAlert = Alert<ShopAlert>("sellAlert", (alert, text) => alert.text = text);
		manager.tabBuyImage = Tab("tabBuy", window, out manager.tabBuySprites);
		manager.tabSellImage = Tab("tabSell", window, out manager.tabSellSprites);
		return window;
	}

	/// <summary>The "KakinShopWindow" prefab (UIManager.KakinShopSet): KakinShopManager, its KakinShopSet list,
	/// alerts, the AppC purchase window and the offline window.</summary>
	public static GameObject KakinShopSet()
	{
		GameObject window = Engine.Prefab("KakinShopSet");
		KakinShopManager manager = window.AddComponent<KakinShopManager>();
		// The crystal shop's list lives inside the window as a child, not as a separate prefab
		// like the town shop's sheets.
		GameObject list = Make("kakinShopSet", window.transform, null, typeof(KakinShopSet));
		KakinShopSet set = list.GetComponent<KakinShopSet>();
		set.itemData = Resources.Load<ItemData>("Data/ItemData");
		set.equipItemList = ItemRow("equipItemList", true, true, typeof(ShopItemData), typeof(KakinProcess));
		set.othreItemList = ItemRow("othreItemList", false, true, typeof(ShopItemData), typeof(KakinProcess));
		set.scrollBase = Make("kakinScrollBase", list.transform);
		manager.shortageAlert = Alert<KakinShopAlert>("shortageAlert", (alert, text) => alert.text = text);
		manager.buyAlert = Alert<KakinShopAlert>("buyAlert", (alert, text) => alert.text = text);
		// The purchase window and the offline window are prefabs that the manager instantiates
		// when it needs them.
		manager.kakinAppCSet = Engine.Prefab("KakinAppCWindow");
		manager.kakinAppCSet.AddComponent<KakinAppCWindow>();
		manager.networkOutSet = Engine.Prefab("NetworkOutWindow");
		manager.networkOutSet.AddComponent<NetworkOutWindow>();
		return window;
	}

	// Unity's part for the schedule: the window UIManager.ScheduleSet opens and the windows it opens in turn.
	/// <summary>UIManager.ScheduleSet: ScheduleManager with its tabs, weeks, calendar rows, and the detail, submit,
	/// run (jikkou) and result (kekka) windows.</summary>
	public static GameObject ScheduleSet()
	{
		GameObject set = Engine.Prefab("ScheduleSet");
		Transform s = set.transform;
		ScheduleManager manager = set.AddComponent<ScheduleManager>();
		manager.scheDatas = Resources.Load<ScheduleDatas>("Data/ScheduleDatas");
		manager.scheduleButton = Engine.Prefab("scheduleButton");
		// The button template is tagged "ScheduleButton", so code that looks buttons up by tag
		// finds its instances.
		manager.scheduleButton.tag = "ScheduleButton";
		manager.scheduleButton.AddComponent<Image>();
		manager.scheduleButton.AddComponent<Button>();
		manager.scheduleButton.AddComponent<ScheduleButton>();
		manager.tabSelector = Make("tabSelector", s);
		manager.featureFatigue = Meter("featureFatigue", s);
		manager.fatigueBar = Picture("fatigueBar", s);
		manager.fatigueBarsSprite = Art("bar_fatigue", "bar_danger");
		manager.txtCost = Label("txtCost", s);
		manager.scheduleImage = Engine.Prefab("scheIcon");
		manager.scheduleImage.AddComponent<Image>();
		manager.scheduleImage.AddComponent<ScheduleCalendarIcon>();
		Make("buttonList", s);
		// Four "select_0N" Images, for weeks 1 to 4, are handed over as GameObjects. Four
		// "calendar_0N" places are made beside them.
		manager.selectParentObj = Enumerable.Range(1, 4).Select(i => Picture("select_0" + i, s).gameObject).ToArray();
		for (int i = 1; i <= 4; i++) Make("calendar_0" + i, s);
		// The three category buttons are plain objects with no components.
		Children(Make("buttons", s), null, "btn_baito", "btn_naraigoto", "btn_kyuuka");
		manager.scheduleDetailWindow = ScheduleDetailWindow();
		manager.scheduleSubmitWindow = ScheduleSubmitWindow();
		manager.jikkouWindow = ScheduleProcWindow();
		manager.kekkaWindow = ScheduleResultWindow();
		return set;
	}

	static GameObject ScheduleDetailWindow()
	{
		GameObject window = Engine.Prefab("ScheduleDetail");
		Transform w = window.transform;
		ScheduleDetail detail = window.AddComponent<ScheduleDetail>();
		detail.icon = Picture("icon", w);
		detail.txtName = Label("txtName", w);
		detail.txtFatigue = Label("txtFatigue", w);
		detail.txtMoney = Label("txtMoney", w);
		detail.arrowStr = Picture("arrowStr", w);
		detail.arrowInt = Picture("arrowInt", w);
		detail.arrowDex = Picture("arrowDex", w);
		detail.arrowApl = Picture("arrowApl", w);
		detail.arrowMrl = Picture("arrowMrl", w);
		detail.txtMoneyLabel = Picture("txtMoneyLabel", w);
		// Art returns the sprites in the order the names are given. The indexes below follow that
		// order.
		Sprite[] sprites = Art("label_hiyou", "label_housyu", "arrow_up", "arrow_down", "arrow_equal");
		detail.moneyLabelHiyou = sprites[0];
		detail.moneyLabelHousyu = sprites[1];
		detail.arrowUp = sprites[2];
		detail.arrowDown = sprites[3];
		detail.arrowEqual = sprites[4];
		return window;
	}

	static GameObject ScheduleSubmitWindow()
	{
		GameObject window = Engine.Prefab("ScheduleSubmitAlert");
		Transform w = window.transform;
		Label("sbmtAltMsg", w);
		ScheduleSubmitAlert alert = window.AddComponent<ScheduleSubmitAlert>();
		// There is one bar per stat, plus fatigue, each with a "now" and an "after" meter. Array
		// index 0 to 5 matches the field order below.
		GameObject[] bars = new[] { "str", "int", "dex", "apl", "mrl", "fat" }.Select(n =>
		{
			GameObject bar = Make(n, w);
			Meter("now", bar.transform);
			Meter("after", bar.transform);
			return bar;
		}).ToArray();
		alert.strSliderObj = bars[0];
		alert.intSliderObj = bars[1];
		alert.dexSliderObj = bars[2];
		alert.aplSliderObj = bars[3];
		alert.mrlSliderObj = bars[4];
		alert.fatSliderObj = bars[5];
		Sprite[] sprites = Art("bar_plus", "bar_minus", "bar_fatigue");
		alert.bar_plus = sprites[0];
		alert.bar_minus = sprites[1];
		alert.bar_fatigue = sprites[2];
		// The four week icons are named weekIcon_01 to weekIcon_04.
		alert.weekIcons = Enumerable.Range(1, 4).Select(i => Picture("weekIcon_0" + i, w)).ToArray();
		alert.txtCost = Label("txtCost", w);
		alert.txtReward = Label("txtReward", w);
		return window;
	}

	/// <summary>The month running: ScheduleProcManager with the mini chara (ScheduleChara) and the doing icon.</summary>
	static GameObject ScheduleProcWindow()
	{
		GameObject window = Engine.Prefab("ScheduleProc");
		ScheduleProcManager proc = window.AddComponent<ScheduleProcManager>();
		proc.chara = Make("chara", window.transform);
		ScheduleChara chara = proc.chara.AddComponent<ScheduleChara>();
		chara.charaImg = Picture("charaImg", proc.chara.transform);
		chara.msg = Picture("msg", proc.chara.transform);
		Sprite[] sprites = Art("msg_great", "msg_failed", "msg_sleep");
		chara.msgGreat = sprites[0];
		chara.msgFailed = sprites[1];
		chara.msgSleep = sprites[2];
		proc.doingIcon = Picture("doingIcon", window.transform).gameObject;
		return window;
	}

	/// <summary>The month's result: ScheduleResultManager with the four weeks, the totals, the pen on its "PenPath",
	/// the stamp and the tap message.</summary>
	static GameObject ScheduleResultWindow()
	{
		GameObject window = Engine.Prefab("ScheduleResult");
		Transform w = window.transform;
		ScheduleResultManager result = window.AddComponent<ScheduleResultManager>();
		iTweenPath path = window.AddComponent<iTweenPath>();
		// The pen path is registered under the name "PenPath" and has two nodes.
		path.pathName = "PenPath";
		path.nodes.Add(new Vector3(-61, 200, 0));
		path.nodes.Add(new Vector3(60, -200, 0));
		string[] sums = { "str", "int", "dex", "apl", "mrl", "money" };
		// Each of the four weeks gets a "name" label, one label per entry in sums, and an
		// "iconPlace" for that week's result icon.
		result.WeekObj = Enumerable.Range(1, 4).Select(i =>
		{
			GameObject week = Make("week_0" + i, w);
			Label("name", week.transform);
			foreach (string n in sums) Label(n, week.transform);
			Make("iconPlace", week.transform);
			return week;
		}).ToArray();
		result.totalObj = Make("total", w);
		foreach (string n in sums) Label(n, result.totalObj.transform);
		result.pen = Engine.Prefab("pen");
		result.hanko = Engine.Prefab("hanko");
		result.tapMsg = Engine.Prefab("tapMsg");
		result.resultIcon = Engine.Prefab("resultIcon");
		result.resultIcon.AddComponent<Image>();
		result.resultIconSprites = Art("icon_great", "icon_failed");
		// The up-down sprites are ordered down, equal, up.
		result.totalUpDownIconSprite = Art("total_down", "total_equal", "total_up");
		// There is one up-down icon and one up-down text per entry in sums, in the same order as
		// the total labels.
		result.totalUpDownIcon = sums.Select(n => Picture(n + "UpDown", w)).ToArray();
		result.totalUpDownText = sums.Select(n => Label(n + "UpDownText", w)).ToArray();
		return window;
	}

	static Image Picture(string name, Transform parent) { return Make(name, parent, null, typeof(Image)).GetComponent<Image>(); }

	/// <summary>Placeholder sprites named as given (the art is missing).</summary>
	static Sprite[] Art(params string[] names) { return names.Select(n => Resources.Load<Sprite>(n)).ToArray(); }

	// Unity's part for the events: the event window and what it opens (choices, dance, tournament, birthday), the
	// special-ending list, the banner of the month before the end and the event debug list.
	public static EventData EventSheet { get { return Resources.Load<EventData>("Data/EventData"); } }

	/// <summary>GameManager's EventController: the event sheet, the event window and the special-ending list.</summary>
	public static void EventWindows(EventController events)
	{
		// The event window and the special-ending list are prefabs held by the controller and
		// instantiated when an event starts.
		events.eventData = EventSheet;
		events.eventSet = EventSet();
		events.preEndingEventSet = PreEndingEventSet();
	}

	/// <summary>Pages through a message box (the "messageBox" shown, unless one is given): each page typed out, then
	/// tapped (its Button calls PushMsgBox).</summary>
	public static void Read(int pages = 1, GameObject box = null)
	{
		// Each page gets one second of frames so the typing can finish before the tap. The box is
		// looked up again for every page, so a box that replaces the previous one is still found.
		for (int i = 0; i < pages; i++)
		{
			Engine.Run(1f);
			(box ?? GameObject.Find("messageBox")).SendMessage("PushMsgBox");
		}
	}

	/// <summary>A message box typing page by page (Typewriter), named "messageBox".</summary>
	public static GameObject MessageBox(Transform parent)
	{
		// The box is named "messageBox" so that Read can find it when no box is passed in.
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
		// The window is tagged "Event" so that code looking for the event window by tag finds it.
		window.tag = "Event";
		EventManager manager = window.AddComponent<EventManager>();
		Make("EventBg", window.transform, null, typeof(Image));
		Make("EventPrefab", window.transform);
		manager.eventCharaBase = Make("EventCharactorBase", window.transform);
		manager.messageBox = MessageBox(window.transform);
		manager.choicesSet = Engine.Prefab("choicesSet");
		EventChoices choices = manager.choicesSet.AddComponent<EventChoices>();
		// Five choice buttons are made, each with its "choices_N_txt" label. They are assigned to
		// EventChoices' public fields choices_1 to choices_5 by name through reflection.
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
		// The cat prefab is registered under the asset path "Event/Prefabs/cat" so that a load by
		// that path finds it.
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
		// The walk animation gets two empty sprites.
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
		// "actionObjDaiza" sits under "actionSet", which sits under the mask.
		Make("actionObjDaiza", Make("actionSet", manager.maskObj.transform).transform);
		EventAction her = Make("actionChara", manager.maskObj.transform, null, typeof(EventAction)).GetComponent<EventAction>();
		her.charaImg = Make("img", her.transform, null, typeof(Image)).GetComponent<Image>();
		her.effectPrefs = Engine.Prefab("effect");
		manager.opponent = Engine.Prefab("opponent");
		// The opponent prefab gets its own "img" Image, handed to EventOpponentAction.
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
		// The item list and the gold list are the same prefab. The single PresentProcess and the
		// children added to it serve both.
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
		// The list row template and the alert each keep their "Text" label in the component's text
		// field.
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
		// The banner shows an image and a text, both set by BeforeEndingManager.
		manager.img = Make("img", banner.transform, null, typeof(Image)).GetComponent<Image>();
		manager.text = Label("Text", banner.transform);
		return banner;
	}

	/// <summary>The event debug button (EventDebug) and its window (EventDebugManager listing EventButtons).</summary>
	public static EventDebug EventDebug()
	{
		EventDebug debug = Make("EventDebugButton", null, null, typeof(EventDebug)).GetComponent<EventDebug>();
		// The debug window is a prefab the button opens. Its EventButton rows go under its scroll
		// base.
		debug.eventDebug = Engine.Prefab("EventDebugWindow");
		EventDebugManager manager = debug.eventDebug.AddComponent<EventDebugManager>();
		manager.eventData = EventSheet;
		manager.scrollBase = Make("scrollBase", debug.eventDebug.transform);
		manager.eventButton = Engine.Prefab("EventButton");
		manager.eventButton.AddComponent<EventButton>().text = Label("Text", manager.eventButton.transform);
		return debug;
	}

	/// <summary>GameManager's endingSet: the ending window (popup, ending, white, the brother).</summary>
	public static GameObject EndingSet()
	{
		GameObject set = Engine.Prefab("EndingSet");
		EndingManager manager = set.AddComponent<EndingManager>();
		manager.endingData = Resources.Load<EndingData>("Data/EndingData");
		manager.endingPopup = Make("endingPopup", set.transform);
		manager.endingPopupText = Label("endingPopupText", manager.endingPopup.transform);
		manager.ending = Make("ending", set.transform);
		manager.endingBg = Make("endingBg", manager.ending.transform, null, typeof(Image)).GetComponent<Image>();
		// The message box carries both a Button and the EndingTypeWriter. Its "endText" child
		// starts hidden.
		manager.messageBox = Make("messageBox", manager.ending.transform, null, typeof(Button), typeof(EndingTypeWriter));
		EndingTypeWriter writer = manager.messageBox.GetComponent<EndingTypeWriter>();
		writer.text = Label("message", manager.messageBox.transform);
		writer.stringTime = 0.05f;
		Make("endText", manager.messageBox.transform, null, typeof(Text)).SetActive(false);
		// The white overlay and the brother part start hidden. The brother part has its own
		// typewriter message box.
		manager.white = Make("white", set.transform, null, typeof(Image));
		manager.white.SetActive(false);
		manager.broth = Make("broth", set.transform);
		manager.broth.SetActive(false);
		manager.brothMessageBox = Make("brothMessageBox", manager.broth.transform, null, typeof(EndingBrothTypeWriter));
		EndingBrothTypeWriter brothWriter = manager.brothMessageBox.GetComponent<EndingBrothTypeWriter>();
		brothWriter.text = Label("message", manager.brothMessageBox.transform);
		brothWriter.stringTime = 0.05f;
		return set;
	}

	/// <summary>GameMain with the girl set up by the test turning 22 next month: PassTime opens the ending.</summary>
	public static EndingManager Ending(Action<SaveData.GirlsData> setGirl)
	{
		GameManager manager = GameMain();
		// The girl is made 21 with her birthday next month, for example birthMonth 5 when
		// Data.month is 4. setGirl runs after this, so a test can change these values as well.
		// After one second of frames, PassTime opens "EndingWindow".
		Data.activeGirl.age = Constant.AGE_21;
		Data.activeGirl.birthMonth = Data.month + 1;
		setGirl(Data.activeGirl);
		Engine.Run(1f);
		manager.PassTime();
		Engine.Frame();
		return GameObject.Find("EndingWindow").GetComponent<EndingManager>();
	}

	// Unity's part for the adventure: the party board (UIManager.AdventureSet) and the adventure window it opens.
	/// <summary>UIManager.AdventureSet: AdventureManager with the party row, the confirm window, the full-bag alert
	/// and the adventure window.</summary>
	public static GameObject AdventureSet()
	{
		// The adventure board is a prefab. Its party row, confirm window, item check alert and
		// adventure window are further prefabs held in its fields.
		GameObject set = Prefab("AdventureSet", typeof(AdventureManager));
		AdventureManager board = set.GetComponent<AdventureManager>();
		board.listBaseObj = Make("listBaseObj", set.transform);
		board.partyListBase = Prefab("partyListBase", typeof(PartyListItem));
		foreach (string n in new[] { "name", "objective", "recruit" }) Label(n, board.partyListBase.transform);
		board.partySelectWindow = Prefab("partySelectWindow", typeof(AdventurePartySelectWindow));
		foreach (string n in new[] { "textName", "textObjective", "textRecruit" }) Label(n, board.partySelectWindow.transform);
		board.itemCheckAlert = Prefab("ItemCheckAlert", typeof(ItemCheckAlert));
		board.adventureProcWindow = AdventureProcWindow();
		return set;
	}

	public static GameObject Prefab(string name, params Type[] components)
	{
		// Components are added in the order given to an empty prefab named as given.
		GameObject g = Engine.Prefab(name);
		foreach (Type t in components) g.AddComponent(t);
		return g;
	}

	/// <summary>Frames until the condition holds (at most the given seconds).</summary>
	public static void RunUntil(Func<bool> done, float seconds = 60f)
	{
		// Each pass adds 1/30 second to the budget and runs one frame. The default 60 seconds
		// therefore allows about 1800 frames. The condition is checked before every frame, and if
		// it never holds the method just returns without failing.
		for (float t = 0; t < seconds && !done(); t += 1f / 30) Engine.Frame();
	}

	/// <summary>AdventureManager.adventureProcWindow: AdventureProc with the cards, the stage and the swipe battle.</summary>
	static GameObject AdventureProcWindow()
	{
		// The adventure window prefab carries both AdventureProc and AdventureResultData. The
		// action battle is built as its "actionSet" child.
		GameObject window = Prefab(Constant.GO_ADV_PROC_WINDOW, typeof(AdventureProc), typeof(AdventureResultData));
		AdventureProc proc = window.GetComponent<AdventureProc>();
		Transform w = window.transform;
		Make("EffectCamera", w, null, typeof(Camera));
		proc.cardSet = Make("CardSet", w);
		Make("SelectCardSet", w);
		proc.actionSet = Make("actionSet", w, null, typeof(ActionBattle));
		ActionBattle battle = proc.actionSet.GetComponent<ActionBattle>();
		Transform a = proc.actionSet.transform;
		Make("scrollBg", a);
		Make("actionObjDaiza", a);
		proc.advStageChara = AdventureChara("advStageChara", w, battle);
		proc.actionChara = AdventureChara("actionChara", a, battle);
		// actionSet is hidden only after both charas are built. advStageChara sits directly on the
		// window, actionChara under actionSet.
		proc.actionSet.SetActive(false);
		battle.battleInfo = Make("battleInfo", a);
		Make("arrowSpace", battle.battleInfo.transform);
		battle.timerSlider = Make("timerSlider", battle.battleInfo.transform, null, typeof(Slider)).GetComponent<Slider>();
		// The battle timer slider runs from 0 to 5.
		battle.timerSlider.maxValue = 5;
		battle.hartAreaPlayer = Make("hartAreaPlayer", battle.battleInfo.transform);
		battle.hartAreaEnemy = Make("hartAreaEnemy", battle.battleInfo.transform);
		battle.battlePad = Make("battlePad", w);
		// "padBg" has a BoxCollider2D and a set size below the centre. Swipe starts from this
		// object's position.
		RectTransform pad = (RectTransform)Make("padBg", battle.battlePad.transform, null, typeof(BoxCollider2D)).transform;
		pad.localPosition = new Vector3(0, -250, 0);
		pad.sizeDelta = new Vector2(400, 200);
		battle.trail = Make("trail", a, null, typeof(TrailRenderer));
		// The battle info and the pad start hidden.
		battle.battleInfo.SetActive(false);
		battle.battlePad.SetActive(false);
		// There are four arrows of each colour, named arrowWhite0 to arrowWhite3 and arrowRed0 to
		// arrowRed3.
		battle.whiteArrows = Sprites("arrowWhite", 4);
		battle.redArrows = Sprites("arrowRed", 4);
		battle.arrowPref = Prefab("arrow", typeof(Image));
		battle.hartPref = Prefab("hart", typeof(Image));
		battle.attackEffectPref = Prefab("attackEffect", typeof(ActionAttackEffect));
		battle.attackEffectEnemyPref = Prefab("attackEffectEnemy", typeof(ActionAttackEffect));
		battle.changeArrowEffectPref = Prefab("changeArrowEffect");

		proc.cardPref = Prefab("card", typeof(AdvCard), typeof(Image), typeof(Button), typeof(Animator));
		proc.cardPref.GetComponent<AdvCard>().moveEffectPref = MoveEffect();
		proc.msgPlzSelectCardPref = Prefab("SelectCardMsg", typeof(SelectCardMsg), typeof(Image));
		proc.advStartEffect = Prefab("advStartEffect", typeof(AdvStartText));
		proc.actionEnemySprite = Sprites("enemy", 1);
		// Sprites returns an array, so the boss takes element 0, named "boss0".
		proc.actionBossSprite = Sprites("boss", 1)[0];
		proc.monster = Prefab("monster", typeof(ActionObject), typeof(Image));
		proc.chest = Prefab("chest", typeof(ActionObject), typeof(Animator));
		// Each of the nine names is both a public field of AdventureProc and the name of the
		// prefab assigned to it through reflection.
		foreach (string n in new[] { "msgWinEffect", "msgLoseEffect", "msgItemEffect", "msgMoneyEffect", "msgTrapEffect",
			"goldSplashEffect", "itemSplashEffect", "chest_ItemPref", "chest_trapEffect" })
			typeof(AdventureProc).GetField(n).SetValue(proc, Engine.Prefab(n));
		proc.resultWindow = AdventureResultWindow();
		return window;
	}

	/// <summary>The cards' moveEffectPref (AdvCard, TutoAdvCard): CardMoveEffect with its particles.</summary>
	public static GameObject MoveEffect()
	{
		GameObject move = Prefab("cardMoveEffect", typeof(CardMoveEffect));
		// The effect child carries a ParticleSystem and is given to CardMoveEffect.
		move.GetComponent<CardMoveEffect>().effect = Make("effect", move.transform, null, typeof(ParticleSystem));
		return move;
	}

	/// <summary>A finger swipe over "padBg" in the given direction (0 up, 1 right, 2 down, 3 left).</summary>
	public static void Swipe(int direction)
	{
		// The pointer is pressed at the pad's position for one frame, moved 60 units in the
		// direction for the next frame, and released on a third frame. For example, direction 1
		// ends at the pad position plus (60, 0, 0).
		Vector3 pad = GameObject.Find("padBg").transform.position;
		Vector3[] moves = { new Vector3(0, 60, 0), new Vector3(60, 0, 0), new Vector3(0, -60, 0), new Vector3(-60, 0, 0) };
		Engine.MousePosition = pad;
		Engine.MouseHeld = true;
		Engine.Frame();
		Engine.MousePosition = pad + moves[direction];
		Engine.Frame();
		Engine.MouseHeld = false;
		Engine.Frame();
	}

	static GameObject AdventureChara(string name, Transform parent, ActionBattle battle)
	{
		// Both adventure charas share the same ActionBattle and each get an Image child named
		// "chara".
		AdventureChara chara = Make(name, parent, null, typeof(AdventureChara)).GetComponent<AdventureChara>();
		chara.chara = Make("chara", chara.transform, null, typeof(Image));
		chara.actionBattle = battle;
		return chara.gameObject;
	}

	static Sprite[] Sprites(string name, int count)
	{
		// Names are numbered from 0, so Sprites("enemy", 1) makes one sprite named "enemy0".
		return Enumerable.Range(0, count).Select(i => new Sprite { name = name + i }).ToArray();
	}

	/// <summary>AdventureProc.resultWindow: AdventureResult with its texts, "ItemSetPlace" and the loot row.</summary>
	static GameObject AdventureResultWindow()
	{
		GameObject window = Prefab("AdventureResultWindow", typeof(AdventureResult));
		AdventureResult result = window.GetComponent<AdventureResult>();
		// Every public Text field of AdventureResult gets a label named after the field, so fields
		// added later are filled without edits here.
		foreach (FieldInfo f in typeof(AdventureResult).GetFields().Where(f => f.FieldType == typeof(Text)))
			f.SetValue(result, Label(f.Name, window.transform));
		Make("ItemSetPlace", window.transform);
		// The result window gets its own TutorialSet. It is a different prefab from the one given
		// to GameManager.
		result.tutorialSet = TutorialSet();
		result.itemSet = Engine.Prefab("itemSet");
		Make("itemIcon", result.itemSet.transform, null, typeof(Image));
		Label("itemName", result.itemSet.transform);
		return window;
	}

	/// <summary>UIManager's AlbumSet: tabs, "SetBase" for the three sets, the debug button.</summary>
	public static GameObject AlbumSet()
	{
		GameObject set = Engine.Prefab("AlbumSet");
		AlbumManager album = set.AddComponent<AlbumManager>();
		album.tabStage = Make("tabStage", set.transform, null, typeof(Image));
		album.tabEnding = Make("tabEnding", set.transform, null, typeof(Image));
		album.tabItems = Make("tabItems", set.transform, null, typeof(Image));
		// Each tab has two sprites: index 0 is "tab_X_on" and index 1 is "tab_X_off".
		album.stageTabSprite = TabSprites("stage");
		album.endingTabSprite = TabSprites("ending");
		album.itemTabSprite = TabSprites("items");
		Make("SetBase", set.transform);
		Make("btnDebug", set.transform, null, typeof(AlbumDebug));

		// Each album page is a prefab with prev and next buttons, a card template and a detail
		// window prefab.
		AlbumStageSet stage = AlbumPage<AlbumStageSet>("stageBtnBase");
		stage.btnPrev = Make("btnPrev", stage.transform);
		stage.btnNext = Make("btnNext", stage.transform);
		stage.lblAge = Label("lblAge", stage.transform);
		stage.albStageButon = AlbumCard<AlbumButtonStage>();
		AlbumDetail detail = Engine.Prefab("AlbumDetail").AddComponent<AlbumDetail>();
		detail.charaBaseTransform = Make("charaBase", detail.transform).transform;
		detail.btnClose = Make("btnClose", detail.transform, null, typeof(Button));
		detail.btnShare = Make("btnShare", detail.transform, null, typeof(Button));
		detail.btnFaces = new GameObject[4];
		detail.buttons = new Button[4];
		// Four face buttons are made, btnFace1 to btnFace4. The buttons array holds their Button
		// components at the same indexes.
		for (int i = 0; i < 4; i++)
		{
			detail.btnFaces[i] = Make("btnFace" + (i + 1), detail.transform, null, typeof(Button));
			detail.buttons[i] = detail.btnFaces[i].GetComponent<Button>();
		}
		stage.stageDetailWindow = detail.gameObject;
		album.stageSetPref = stage.gameObject;

		AlbumEndingSet ending = AlbumPage<AlbumEndingSet>("endingBtnBase");
		ending.btnPrev = Make("btnPrev", ending.transform);
		ending.btnNext = Make("btnNext", ending.transform);
		ending.lblComp = Label("lblComp", ending.transform);
		ending.cardBackSprite = new Sprite { name = "card_back" };
		ending.albEndingButon = AlbumCard<AlbumButtonEnding>();
		AlbumEndingDetail endingDetail = Engine.Prefab("AlbumEndingDetail").AddComponent<AlbumEndingDetail>();
		endingDetail.spriteEnding = Make("spriteEnding", endingDetail.transform, null, typeof(Image)).GetComponent<Image>();
		endingDetail.title = Label("title", endingDetail.transform);
		ending.endingDetailWindow = endingDetail.gameObject;
		album.endingSetPref = ending.gameObject;

		AlbumItemsSet items = AlbumPage<AlbumItemsSet>("itemBtnBase");
		items.itemData = Resources.Load<ItemData>("Data/ItemData");
		items.btnPrev = Make("btnPrev", items.transform);
		items.btnNext = Make("btnNext", items.transform);
		items.lblComp = Label("lblComp", items.transform);
		// The item page reuses the ending page's card back sprite instead of making its own.
		items.cardBackSprite = ending.cardBackSprite;
		items.albItemButon = AlbumCard<AlbumButtonItem>();
		AlbumItemDetail itemDetail = Engine.Prefab("AlbumItemDetail").AddComponent<AlbumItemDetail>();
		itemDetail.itemImg = Make("itemImg", itemDetail.transform, null, typeof(Image)).GetComponent<Image>();
		itemDetail.nameTxt = Label("nameTxt", itemDetail.transform);
		itemDetail.itemTxt = Label("itemTxt", itemDetail.transform);
		items.itemDetailWindow = itemDetail.gameObject;
		album.itemsSetPref = items.gameObject;
		return set;
	}

	/// <summary>Opens the album from its menu button (or closes it, when open).</summary>
	public static AlbumManager Album()
	{
		UI.Click_Menu4();
		Engine.Run(1f);
		GameObject album = GameObject.Find(Constant.GO_MAIN_ALBUM_WINDOW);
		// The result is null when no album window is found, for example when the menu button has
		// just closed it.
		return album ? album.GetComponent<AlbumManager>() : null;
	}

	/// <summary>An album card (stage, ending or item button) on the page shown.</summary>
	public static Image Card(string name) { return GameObject.Find(name).GetComponent<Image>(); }

	static Sprite[] TabSprites(string tab)
	{
		return new[] { new Sprite { name = "tab_" + tab + "_on" }, new Sprite { name = "tab_" + tab + "_off" } };
	}

	/// <summary>A set's prefab: its buttons sit under btnBase, so that they reach the set as parent.parent.</summary>
	static T AlbumPage<T>(string btnBase) where T : Component
	{
		GameObject page = Engine.Prefab(typeof(T).Name);
		Make(btnBase, page.transform);
		// The component is added after the btnBase child exists, so the page's own setup already
		// finds it.
		return page.AddComponent<T>();
	}

	static GameObject AlbumCard<T>() where T : Component
	{
		// The card prefab is named after its button type and carries an Image, a Button and that
		// type.
		GameObject card = Engine.Prefab(typeof(T).Name);
		card.AddComponent<Image>();
		card.AddComponent<Button>();
		card.AddComponent<T>();
		return card;
	}

	// The options window (UIManager.OptionSet) and its popups: reset, serial code, reward.
	/// <summary>UIManager.OptionSet: OptionManager with the sound button and sprites, the reset window (both stages)
	/// and the serial code window with its reward window.</summary>
	public static GameObject OptionSet()
	{
		GameObject window = Engine.Prefab("OptionWindow");
		OptionManager option = window.AddComponent<OptionManager>();
		option.btnSound = Make("btnSound", window.transform, null, typeof(Image));
		option.soundSprites = new[] { new Sprite { name = "sound_on" }, new Sprite { name = "sound_off" } };
		// One prefab serves both reset stages, so the two fields refer to the same object and one
		// ResetWindow component covers both.
		option.resetWindowPref = option.resetWindow2Pref = Engine.Prefab("ResetWindow");
		option.resetWindowPref.AddComponent<ResetWindow>();
		option.serialWindowPref = Engine.Prefab("SerialCodeWindow");
		SerialCodeWindow serial = option.serialWindowPref.AddComponent<SerialCodeWindow>();
		// The serial window's input field and the reward window prefab it opens are built inside
		// the serial window prefab.
		serial.ifSerial = Make("ifSerial", serial.transform, null, typeof(InputField)).GetComponent<InputField>();
		serial.rewardWindowPref = Engine.Prefab("RewardWindow");
		RewardWindow reward = serial.rewardWindowPref.AddComponent<RewardWindow>();
		reward.message = Label("message", reward.transform);
		return window;
	}

	// The first-play tutorial (GameManager.TutorialSet): what TutorialManager looks up, and its end set.
	/// <summary>GameManager.tutorialSet (and AdventureResult's): TutorialManager with its sheet, message box, end set,
	/// the tour's buttons, meters and texts, and the hidden parts each step shows.</summary>
	public static GameObject TutorialSet()
	{
		GameObject set = Engine.Prefab("TutorialSet");
		// The set is tagged GO_TUTORIAL, the tag FirstPlay waits for.
		set.tag = Constant.GO_TUTORIAL;
		Transform t = set.transform;
		TutorialManager tutorial = set.AddComponent<TutorialManager>();
		tutorial.tutorialMessageData = Resources.Load<TutorialMessageData>("Data/TutorialMessageData");
		tutorial.tutorialEndSet = Engine.Prefab("TutorialEndSet");
		tutorial.tutorialEndSet.AddComponent<TutorialEndManager>();
		tutorial.messageBox = MessageBox(t);
		Make("filter", tutorial.messageBox.transform);
		// The hidden top UI gets six Text children. Most other tour parts are plain hidden objects
		// that the tutorial shows step by step.
		Children(Hidden("Tutorial_TopUI", t), typeof(Text), "money", "girlsName", "year", "month", "week", "crystal");
		Hidden("Feeling", t);
		GameObject status = Hidden("Tutorial_StatusUI", t);
		Children(status, null, "toggleButton", "yajirusi");
		Make("statusbg", status.transform, null, typeof(Animator), typeof(Image));
		GameObject buttons = Hidden("Tutorila_ButtonUI", t);
		tutorial.ScheduleButton = Make("ScheduleButton", buttons.transform, null, typeof(Animator), typeof(Button));
		tutorial.AdventureButton = Make("AdventureButton", buttons.transform, null, typeof(Animator), typeof(Button));
		// Children returns the objects in the order of the names, which the six assignments below
		// follow.
		GameObject[] others = Children(buttons, null, "ItemButton", "ShopButton", "AlbumButton", "OptionButton", "KakinShopButton", "itemDescription");
		tutorial.ItemButton = others[0]; tutorial.ShopButton = others[1]; tutorial.AlbumButton = others[2];
		tutorial.OptionButton = others[3]; tutorial.KakinShopButton = others[4]; tutorial.itemDescription = others[5];
		Children(set, null, "filter", "FRAME");
		GameObject schedule = Hidden("Tutorial_Schedule", t);
		GameObject baito = Make("buttonList_baito", schedule.transform);
		Children(baito, null, "filter", "schedule_icon_kajiya");
		Hidden("ScheduleDetail", baito.transform);
		Make("tutorialScheduleButton", baito.transform, null, typeof(Image), typeof(Button), typeof(TutorialScheduleButton));
		// Only the "buttonList_baito" branch of the schedule tour has content. The lesson list,
		// the rest list and the filter are empty hidden objects.
		foreach (string name in new[] { "buttonList_lesson", "buttonList_rest", "filter" }) Hidden(name, schedule.transform);
		Hidden("Tutorial_AdvPt", t);
		GameObject adventure = Hidden("Tutorial_adv", t);
		foreach (string name in new[] { "Card_00", "Card_07", "Card_08" })
		{
			GameObject card = Hidden(name, adventure.transform);
			foreach (Type type in new[] { typeof(Image), typeof(Button), typeof(Animator) }) card.AddComponent(type);
			TutoAdvCard tutoCard = card.AddComponent<TutoAdvCard>();
			// The card number is read from the name after "Card_": "Card_07" gives "07", which
			// parses to 7.
			tutoCard.cardNo = int.Parse(name.Substring(5));
			tutoCard.moveEffectPref = MoveEffect();
		}
		Make("filter", adventure.transform);
		Hidden("tutoBattlePad", adventure.transform);
		// Each child of the hidden "adv_filter" is also deactivated, so each one has to be shown
		// on its own.
		foreach (GameObject part in Children(Hidden("adv_filter", adventure.transform), null, "player", "enemy", "arrowSpace", "Slider", "tutoBattlePad")) part.SetActive(false);
		Hidden("Tutorial_ScheduleAction", t);
		tutorial.ren_meter = Meter("ren_meter", t); tutorial.str_meter = Meter("str_meter", t); tutorial.int_meter = Meter("int_meter", t);
		tutorial.dex_meter = Meter("dex_meter", t); tutorial.apeal_meter = Meter("apeal_meter", t); tutorial.moral_meter = Meter("moral_meter", t);
		tutorial.fatigue_meter = Meter("fatigue_meter", t);
		tutorial.age = Label("age", t); tutorial.height = Label("height", t); tutorial.weight = Label("weight", t); tutorial.bust = Label("bust", t);
		tutorial.waist = Label("waist", t); tutorial.hip = Label("hip", t); tutorial.itemName = Label("itemName", t); tutorial.itemCount = Label("itemCount", t);
		return set;
	}

	/// <summary>A first play as a new player reaches it: the title's Start, the opening skipped, the girl named "小雪",
	/// "GameMain" loaded: the tutorial set at step 0.</summary>
	public static TutorialManager FirstPlay()
	{
		// This needs Scenes.Start first, because that is where "GameMain" is registered. Title
		// registers the other three scenes. Each step of the title flow gets a frame before the
		// next step reads its scene.
		Title().PushStart();
		Engine.Frame();
		UnityEngine.Object.FindObjectOfType<OpeningManager>().SkipOpening();
		Engine.Frame();
		NameMakingManager naming = UnityEngine.Object.FindObjectOfType<NameMakingManager>();
		naming.nameIf.text = "小雪";
		naming.PushNext();
		// The wait ends once an active object with the tutorial tag exists, or after RunUntil's
		// budget. If it never appears, the lookup below throws.
		RunUntil(() => GameObject.FindGameObjectWithTag(Constant.GO_TUTORIAL) != null);
		return GameObject.FindGameObjectWithTag(Constant.GO_TUTORIAL).GetComponent<TutorialManager>();
	}

	static GameObject Hidden(string name, Transform parent)
	{
		// The object is deactivated as soon as it is made, so any children added later start
		// hidden too.
		GameObject g = Make(name, parent);
		g.SetActive(false);
		return g;
	}

	static GameObject[] Children(GameObject parent, Type component, params string[] names)
	{
		// With no component, plain objects are made. Otherwise each child gets that one component.
		// The result keeps the order of the names.
		return Array.ConvertAll(names, n => component == null ? Make(n, parent.transform) : Make(n, parent.transform, null, component));
	}
}
