/*
 * Tests of the adventure flow in "GameMain", driven frame by frame through the Scenes and Engine
 * helpers. Each test seeds a game with Board or Adventure: Board opens the party board, and
 * Adventure goes on to choose and confirm the first party. Pick and RunToResult then step through
 * card picks, swipe battles and the result window, and the tests check what each step leaves in
 * the UI and in the saved data. Two tests reset the engine but keep the saved prefs, then reload,
 * to check the saved data survives a restart.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Stage = Constant.ADV_CARDSET_1_TYPE;
using Chest = Constant.ADV_CARDSET_2_2_TYPE;

public class AdventureTests
{
	/// <summary>A game past the tutorials in "GameMain", the party board opened with the ADV button.</summary>
	static AdventureManager Board(int seed)
	{
		Scenes.Start(seed);
		Scenes.GameMain();
		// One frame lets the scene start before the ADV button is clicked; the second of frames
		// after it gives the board window time to appear, because GameObject.Find returns null for
		// an absent object and GetComponent would then throw.
		Engine.Frame();
		Scenes.UI.Click_Menu2();
		Engine.Run(1f);
		return GameObject.Find(Constant.GO_MAIN_ADVENTURE_WINDOW).GetComponent<AdventureManager>();
	}

	/// <summary>The board's first party chosen and confirmed: the adventure window.</summary>
	static AdventureProc Adventure(int seed)
	{
		Board(seed);
		// partyItem_0 is the board's first row; selecting it opens the confirm window that Confirm
		// finds.
		GameObject.Find("partyItem_0").GetComponent<PartyListItem>().SelectParty();
		Confirm().SelectYes();
		Engine.Run(0.5f);
		return GameObject.Find(Constant.GO_ADV_PROC_WINDOW).GetComponent<AdventureProc>();
	}

	/// <summary>
	/// Returns null once the confirm window is gone, which A1 asserts after SelectNo.
	/// </summary>
	static AdventurePartySelectWindow Confirm() { return GameObject.FindObjectOfType<AdventurePartySelectWindow>(); }

	/// <summary>Waits for the cards and picks the first one the test wants.</summary>
	static void Pick(AdventureProc proc, Func<AdvCard, bool> which)
	{
		// Cards are picked only in SELECT status; First throws when no card matches, so a wrong
		// expectation fails the test here.
		Scenes.RunUntil(() => proc.proc_status == AdventureProc.ADV_PROC_STATUS.SELECT);
		proc.cardSet.GetComponentsInChildren<AdvCard>().First(which).SelectCard();
	}

	static void RunToResult()
	{
		// Waits until the result window exists by name, then runs one more frame.
		Scenes.RunUntil(() => GameObject.Find("AdventureResultWindow") != null);
		Engine.Frame();
	}

	[Fact]
	public void A1_PartyBoardListsSavedPartiesAndStartsTheChosenOne()
	{
		AdventureManager board = Board(3);
		Assert.Equal(6, Scenes.Data.saveAdvPartyData.partys.Count);
		Transform list = board.listBaseObj.transform;
		Assert.Equal(6, list.childCount);
		// partyData[4] is the party that row partyItem_4 shows, so its name, objective and recruit
		// colour must match that row.
		SaveAdvPartyData.PartyData party = (SaveAdvPartyData.PartyData)board.partyData[4];
		Transform row = list.Find("partyItem_4");
		Assert.Equal(party.partyDetail.name, row.Find("name").GetComponent<Text>().text);
		Assert.Equal(party.GetObjectiveString(), row.Find("objective").GetComponent<Text>().text);
		// The colours are indexed by recruit in this order, so recruit 0 shows
		// ADV_RECRUIT_COLOR_FIG and recruit 4 shows ADV_RECRUIT_COLOR_CLR.
		Color[] colors = { Constant.ADV_RECRUIT_COLOR_FIG, Constant.ADV_RECRUIT_COLOR_MAG, Constant.ADV_RECRUIT_COLOR_RNG,
			Constant.ADV_RECRUIT_COLOR_BRD, Constant.ADV_RECRUIT_COLOR_CLR };
		Assert.Equal(colors[party.recruit], row.Find("recruit").GetComponent<Text>().color);

		row.GetComponent<PartyListItem>().SelectParty();
		Transform window = Confirm().transform;
		Assert.Equal("ui_popup_place", window.parent.name);
		Assert.Equal(party.GetRecruitString(), window.Find("textRecruit").GetComponent<Text>().text);
		// Declining leaves no active party and closes the confirm window.
		Confirm().SelectNo();
		Engine.Run(0.5f);
		Assert.Null(board.activeParty);
		Assert.Null(Confirm());

		row.GetComponent<PartyListItem>().SelectParty();
		Confirm().SelectYes();
		Engine.Run(0.5f);
		// Accepting hands the same party object to the adventure window and removes the board.
		AdventureProc proc = GameObject.Find(Constant.GO_ADV_PROC_WINDOW).GetComponent<AdventureProc>();
		Assert.Same(party, proc.party);
		Assert.Equal("ui_front_place", proc.transform.parent.name);
		Assert.Null(GameObject.Find(Constant.GO_MAIN_ADVENTURE_WINDOW));

		// The names are read before the restart so the reloaded list can be compared in order.
		string[] names = Scenes.Data.saveAdvPartyData.partys.Cast<SaveAdvPartyData.PartyData>().Select(p => p.partyDetail.name).ToArray();
		Engine.Reset(keepSavedPrefs: true);
		Program.Persistent();
		Scenes.Data.Load();
		Scenes.MainScene();
		Engine.Frame();
		Assert.Equal(names, Scenes.Data.saveAdvPartyData.partys.Cast<SaveAdvPartyData.PartyData>().Select(p => p.partyDetail.name));
	}

	[Fact]
	public void A1_AFullBagAsksToGoToTheShop()
	{
		AdventureManager board = Board(4);
		// The loop runs from 0 to maxCarry inclusive, so it adds maxCarry + 1 items; with maxCarry
		// 20 that is 21.
		for (int i = 0; i <= Scenes.Data.maxCarry; i++) Scenes.Data.itemList.Add(new SaveData.MyItemData());
		Transform row = board.listBaseObj.transform.Find("partyItem_0");
		row.GetComponent<PartyListItem>().SelectParty();
		Confirm().SelectYes();
		Engine.Run(0.5f);
		ItemCheckAlert alert = GameObject.FindObjectOfType<ItemCheckAlert>();
		Assert.Equal("ui_popup_place", alert.transform.parent.name);
		// No cancels the adventure; the retry below answers Yes, which opens the shop and closes
		// both adventure windows.
		alert.SelectNo();
		Engine.Run(0.5f);
		Assert.Null(board.activeParty);
		Assert.Null(GameObject.FindObjectOfType<ItemCheckAlert>());

		row.GetComponent<PartyListItem>().SelectParty();
		Confirm().SelectYes();
		Engine.Run(0.5f);
		GameObject.FindObjectOfType<ItemCheckAlert>().SelectYes();
		Engine.Run(1.5f);
		Assert.NotNull(GameObject.Find(Constant.GO_MAIN_SHOP_WINDOW));
		Assert.Null(GameObject.Find(Constant.GO_MAIN_ADVENTURE_WINDOW));
		Assert.Null(GameObject.Find(Constant.GO_ADV_PROC_WINDOW));
	}

	[Fact]
	public void A2_ThreeStagesOfCardPicks()
	{
		AdventureProc proc = Adventure(2);
		AdvPartyData.Param party = proc.party.partyDetail;
		Assert.Equal("勇者队", party.name);
		Scenes.RunUntil(() => proc.proc_status == AdventureProc.ADV_PROC_STATUS.SELECT);
		AdvCard[] cards = proc.cardSet.GetComponentsInChildren<AdvCard>();
		Assert.Equal(12, cards.Length);
		// Twelve cards: five enemies, one boss and one empty card plus the party's own r1 counts.
		Assert.Equal(5 + party.r1_enemy, cards.Count(c => c.card_first == Stage.ENEMY));
		Assert.Equal(1 + party.r1_boss, cards.Count(c => c.card_first == Stage.BOSS));
		Assert.Equal(1 + party.r1_none, cards.Count(c => c.card_first == Stage.NONE));

		// Empty card, treasure, trap chest, then an enemy with no swipe: the result counts one
		// chest, no win and one loss.
		Pick(proc, c => c.card_first == Stage.NONE);
		Pick(proc, c => c.card_first == Stage.TREASURE);
		Scenes.RunUntil(() => proc.proc_status == AdventureProc.ADV_PROC_STATUS.SELECT);
		cards = proc.cardSet.GetComponentsInChildren<AdvCard>();
		Assert.Equal(2 + party.r2_2_trap, cards.Count(c => c.card_tresure == Chest.TRAP));
		Assert.Equal(5 + party.r2_2_money, cards.Count(c => c.card_tresure == Chest.MONEY));
		Pick(proc, c => c.card_tresure == Chest.TRAP);
		Pick(proc, c => c.card_first == Stage.ENEMY);
		RunToResult();

		AdventureResultData result = proc.GetAdventureResult();
		Assert.Equal(new[] { 1, 0, 1, 0, 200 }, new[] { result.chest, result.win, result.lose, result.money, result.changeFat });
		AdventureResult window = GameObject.Find("AdventureResultWindow").GetComponent<AdventureResult>();
		Assert.Equal("200", window.txtFat.text);
		Assert.Equal("1", window.txtBattleCount.text);
	}

	[Fact]
	public void A3_SwipeBattleWonAndLost()
	{
		AdventureProc proc = Adventure(6);
		ActionBattle battle = proc.actionSet.GetComponent<ActionBattle>();
		Pick(proc, c => c.card_first == Stage.ENEMY);
		Scenes.RunUntil(() => battle.battlePad.activeSelf);
		for (int round = 0; round < 3; round++)
		{
			Engine.Frame();
			Assert.Equal(3 - round, battle.hartAreaEnemy.transform.childCount);
			int[] arrows = Arrows(battle);
			Assert.InRange(arrows.Length, 4, 6);
			// Swiping every shown arrow in order wins the round; after three rounds the player
			// keeps all 3 hearts.
			foreach (int arrow in arrows) Scenes.Swipe(arrow);
			Engine.Run(0.5f);
		}
		Assert.Equal(1, proc.GetAdventureResult().win);
		Assert.Equal(3, battle.hartAreaPlayer.transform.childCount);

		Pick(proc, c => c.card_first == Stage.BOSS);
		Scenes.RunUntil(() => battle.battlePad.activeSelf);
		Engine.Frame();
		int[] bossArrows = Arrows(battle);
		Assert.InRange(bossArrows.Length, 8, 12);
		for (int miss = 1; miss <= 3; miss++)
		{
			// (d + 2) % 4 is the opposite direction (0 up gives 2 down, 3 left gives 1 right), so
			// each swipe misses and costs a player heart.
			Scenes.Swipe((bossArrows[0] + 2) % 4);
			Engine.Run(0.5f);
			Assert.Equal(3 - miss, battle.hartAreaPlayer.transform.childCount);
		}
		Assert.Equal(new[] { 2, 1, 1, 100 }, new[] { proc.GetAdventureResult().battleCount, proc.GetAdventureResult().win,
			proc.GetAdventureResult().lose, proc.GetAdventureResult().changeFat });
	}

	/// <summary>The directions the arrows show (0 up, 1 right, 2 down, 3 left).</summary>
	static int[] Arrows(ActionBattle battle)
	{
		// A sprite found in whiteArrows gives its direction; any other sprite gives -1.
		return battle.battleInfo.transform.Find("arrowSpace").Cast<Transform>()
			.Select(a => Array.IndexOf(battle.whiteArrows, a.GetComponent<Image>().sprite)).ToArray();
	}

	[Fact]
	public void A4_ResultAppliesTheLootAndStartsTheCooldown()
	{
		AdventureProc proc = Adventure(7);
		Pick(proc, c => c.card_first == Stage.TREASURE);
		Pick(proc, c => c.card_tresure == Chest.MONEY);
		Pick(proc, c => c.card_first == Stage.TREASURE);
		Pick(proc, c => c.card_tresure == Chest.ITEM);
		Pick(proc, c => c.card_first == Stage.NONE);
		RunToResult();
		AdventureResultData result = proc.GetAdventureResult();
		SaveData.MyItemData item = (SaveData.MyItemData)result.items[0];
		Transform loot = GameObject.Find("ItemSetPlace").transform.GetChild(0);
		Assert.Equal(item.itemDetail.item_name, loot.Find("itemName").GetComponent<Text>().text);

		SaveData.GirlsData girl = Scenes.Data.activeGirl;
		// With all five stats one below the cap, the recruit's stat must reach MAX_STATUS while
		// the other four stay at MAX_STATUS - 1; if MAX_STATUS were 100, the sum less 100 would be
		// 396.
		girl.strength = girl.intelligence = girl.dextality = girl.appeal = girl.moral = Constant.MAX_STATUS - 1;
		int money = Scenes.Data.money, recruit = proc.party.recruit;
		object oldParty = Scenes.Data.saveAdvPartyData.partys[0];
		// This hidden child under the SuruPass object is shown again when the adventure closes, as
		// SuruPass.Show activates every child.
		GameObject back = Scenes.Make("menu", GameObject.FindGameObjectWithTag("SuruPass").transform);
		back.SetActive(false);
		GameObject.Find("AdventureResultWindow").GetComponent<AdventureResult>().CloseAdventure();
		Assert.Equal(money + result.money, Scenes.Data.money);
		int[] stats = { girl.strength, girl.intelligence, girl.dextality, girl.appeal, girl.moral };
		Assert.Equal(Constant.MAX_STATUS, stats[recruit]);
		Assert.Equal(4 * (Constant.MAX_STATUS - 1), stats.Sum() - Constant.MAX_STATUS);
		Assert.Contains(item, Scenes.Data.itemList.Cast<SaveData.MyItemData>());
		// itemCompAry is indexed by item_cd - 1 because item codes start at 1.
		Assert.True(Scenes.Data.itemCompAry[item.itemDetail.item_cd - 1]);
		Assert.True((DateTime.Now - Scenes.Data.advLastDate).TotalSeconds < 60);
		Assert.Equal(6, Scenes.Data.saveAdvPartyData.partys.Count);
		// Still six parties, but the one that was used has been replaced.
		Assert.DoesNotContain(oldParty, Scenes.Data.saveAdvPartyData.partys.Cast<object>());
		Assert.Equal("Charge", Scenes.UI.btnAdventure.GetComponent<Animator>().triggers.Last());
		Assert.True(back.activeSelf);
		Assert.Equal("MAIN", Program.Bgm());
		// The adventure window disappears only after one more frame.
		Engine.Frame();
		Assert.Null(GameObject.Find(Constant.GO_ADV_PROC_WINDOW));

		Engine.Reset(keepSavedPrefs: true);
		Program.Persistent();
		Scenes.Data.Load();
		Assert.Equal(money + result.money, Scenes.Data.money);
		// After the restart the adventure is not yet available, and the new item is matched by
		// itemNo because the reload builds new item objects.
		Assert.False(Scenes.Data.advAvailableFlg);
		Assert.Contains(Scenes.Data.itemList.Cast<SaveData.MyItemData>(), i => i.itemNo == item.itemNo);
	}
}
