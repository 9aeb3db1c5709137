// Unity's part for the schedule: the window UIManager.ScheduleSet opens and the windows it opens in turn.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>UIManager.ScheduleSet: ScheduleManager with its tabs, weeks, calendar rows, and the detail, submit,
	/// run (jikkou) and result (kekka) windows.</summary>
	public static GameObject ScheduleSet()
	{
		GameObject set = Engine.Prefab("ScheduleSet");
		Transform s = set.transform;
		ScheduleManager manager = set.AddComponent<ScheduleManager>();
		manager.scheDatas = Resources.Load<ScheduleDatas>("Data/ScheduleDatas");
		manager.scheduleButton = Engine.Prefab("scheduleButton");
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
		manager.selectParentObj = Enumerable.Range(1, 4).Select(i => Picture("select_0" + i, s).gameObject).ToArray();
		for (int i = 1; i <= 4; i++) Make("calendar_0" + i, s);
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
		path.pathName = "PenPath";
		path.nodes.Add(new Vector3(-61, 200, 0));
		path.nodes.Add(new Vector3(60, -200, 0));
		string[] sums = { "str", "int", "dex", "apl", "mrl", "money" };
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
		result.totalUpDownIconSprite = Art("total_down", "total_equal", "total_up");
		result.totalUpDownIcon = sums.Select(n => Picture(n + "UpDown", w)).ToArray();
		result.totalUpDownText = sums.Select(n => Label(n + "UpDownText", w)).ToArray();
		return window;
	}

	static Image Picture(string name, Transform parent) { return Make(name, parent, null, typeof(Image)).GetComponent<Image>(); }

	/// <summary>Placeholder sprites named as given (the art is missing).</summary>
	static Sprite[] Art(params string[] names) { return names.Select(n => Resources.Load<Sprite>(n)).ToArray(); }
}
