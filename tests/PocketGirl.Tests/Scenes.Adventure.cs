// Unity's part for the adventure: the party board (UIManager.AdventureSet) and the adventure window it opens.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>UIManager.AdventureSet: AdventureManager with the party row, the confirm window, the full-bag alert
	/// and the adventure window.</summary>
	public static GameObject AdventureSet()
	{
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
		GameObject g = Engine.Prefab(name);
		foreach (Type t in components) g.AddComponent(t);
		return g;
	}

	/// <summary>Frames until the condition holds (at most the given seconds).</summary>
	public static void RunUntil(Func<bool> done, float seconds = 60f)
	{
		for (float t = 0; t < seconds && !done(); t += 1f / 30) Engine.Frame();
	}

	/// <summary>AdventureManager.adventureProcWindow: AdventureProc with the cards, the stage and the swipe battle.</summary>
	static GameObject AdventureProcWindow()
	{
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
		proc.actionSet.SetActive(false);
		battle.battleInfo = Make("battleInfo", a);
		Make("arrowSpace", battle.battleInfo.transform);
		battle.timerSlider = Make("timerSlider", battle.battleInfo.transform, null, typeof(Slider)).GetComponent<Slider>();
		battle.timerSlider.maxValue = 5;
		battle.hartAreaPlayer = Make("hartAreaPlayer", battle.battleInfo.transform);
		battle.hartAreaEnemy = Make("hartAreaEnemy", battle.battleInfo.transform);
		battle.battlePad = Make("battlePad", w);
		RectTransform pad = (RectTransform)Make("padBg", battle.battlePad.transform, null, typeof(BoxCollider2D)).transform;
		pad.localPosition = new Vector3(0, -250, 0);
		pad.sizeDelta = new Vector2(400, 200);
		battle.trail = Make("trail", a, null, typeof(TrailRenderer));
		battle.battleInfo.SetActive(false);
		battle.battlePad.SetActive(false);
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
		proc.actionBossSprite = Sprites("boss", 1)[0];
		proc.monster = Prefab("monster", typeof(ActionObject), typeof(Image));
		proc.chest = Prefab("chest", typeof(ActionObject), typeof(Animator));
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
		move.GetComponent<CardMoveEffect>().effect = Make("effect", move.transform, null, typeof(ParticleSystem));
		return move;
	}

	/// <summary>A finger swipe over "padBg" in the given direction (0 up, 1 right, 2 down, 3 left).</summary>
	public static void Swipe(int direction)
	{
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
		AdventureChara chara = Make(name, parent, null, typeof(AdventureChara)).GetComponent<AdventureChara>();
		chara.chara = Make("chara", chara.transform, null, typeof(Image));
		chara.actionBattle = battle;
		return chara.gameObject;
	}

	static Sprite[] Sprites(string name, int count)
	{
		return Enumerable.Range(0, count).Select(i => new Sprite { name = name + i }).ToArray();
	}

	/// <summary>AdventureProc.resultWindow: AdventureResult with its texts, "ItemSetPlace" and the loot row.</summary>
	static GameObject AdventureResultWindow()
	{
		GameObject window = Prefab("AdventureResultWindow", typeof(AdventureResult));
		AdventureResult result = window.GetComponent<AdventureResult>();
		foreach (FieldInfo f in typeof(AdventureResult).GetFields().Where(f => f.FieldType == typeof(Text)))
			f.SetValue(result, Label(f.Name, window.transform));
		Make("ItemSetPlace", window.transform);
		result.tutorialSet = TutorialSet();
		result.itemSet = Engine.Prefab("itemSet");
		Make("itemIcon", result.itemSet.transform, null, typeof(Image));
		Label("itemName", result.itemSet.transform);
		return window;
	}
}
