/*
 * Covers the title screen and the scenes it leads to: splash timing and music, where Start goes
 * depending on the saved first-play flag, resetting the save and crystals, the back-key exit
 * cut-in, a full save and restart round trip, the opening, the name rules, and the debug start.
 * Restarts use Engine.Reset with keepSavedPrefs, so PlayerPrefs survive while objects are rebuilt.
 * Program.Persistent and Load then bring the data back. Crystals are pushed through
 * AppCManager.SetCrystalToAppc before SaveAllData, and loaded crystal counts are checked after
 * that push.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TitleTests
{
	[Fact]
	public void B1_TitleScreenShowsAfterTheSplash()
	{
		Scenes.Start();
		TitleManager title = Scenes.Title();
		// At 2 s the logo is up and Program.Bgm reports "-".
		Engine.Run(2f);
		Assert.True(title.logoSet.activeSelf);
		Assert.Equal("-", Program.Bgm());

		// By 12 s the logo and attention sets are hidden and the TITLE track plays. startImg's
		// alpha keeps changing, so it differs half a second later.
		Engine.Run(10f);
		Assert.False(title.logoSet.activeSelf);
		Assert.False(title.attentionSet.activeSelf);
		Assert.Equal("TITLE", Program.Bgm());
		float alpha = title.startImg.color.a;
		Engine.Run(0.5f);
		Assert.NotEqual(alpha, title.startImg.color.a);
	}

	[Fact]
	public void B2_StartGoesToOpeningOnANewSaveAndToGameMainOnASavedGame()
	{
		Scenes.Start();
		TitleManager title = Scenes.Title();
		// A fresh save has firstFlg set, so Start loads Opening.
		title.PushStart();
		Engine.Frame();
		Assert.Equal("Opening", Application.loadedLevelName);

		// Once firstFlg is saved as false and the engine restarted with prefs kept, Start loads
		// GameMain.
		Scenes.Data.saveData.firstFlg = false;
		Scenes.Data.SaveAllData();
		Engine.Reset(keepSavedPrefs: true);
		title = Scenes.Title();
		title.PushStart();
		Engine.Frame();
		Assert.Equal("GameMain", Application.loadedLevelName);
	}

	[Fact]
	public void B3_ResetFromTheTitleWipesTheSaveAndTheCrystals()
	{
		Scenes.Start();
		TitleManager title = Scenes.Title();
		// Load runs first so saveData exists before the flag and crystals are set and saved.
		Scenes.Data.Load();
		Scenes.Data.saveData.firstFlg = false;
		Scenes.Data.crystal = 30;
		GameObject.FindGameObjectWithTag("APPC").GetComponent<AppCManager>().SetCrystalToAppc();
		Scenes.Data.SaveAllData();
		title.PushReset();
		Assert.NotNull(GameObject.Find("ResetWindow(Clone)"));

		// ProcReset deletes the "PocketGirl" PlayerPrefs key and shows an end message for about 2
		// s. A later Start goes to Opening with 0 crystals.
		title.ProcReset();
		Engine.Frame();
		Assert.False(PlayerPrefs.HasKey("PocketGirl"));
		Assert.NotNull(GameObject.Find("Canvas/TitleResetEndMsg(Clone)"));
		Engine.Run(2.1f);
		Assert.Null(GameObject.Find("Canvas/TitleResetEndMsg(Clone)"));
		title.PushStart();
		Engine.Frame();
		Assert.Equal("Opening", Application.loadedLevelName);
		Assert.Equal(0, Scenes.Data.crystal);
	}

	const string Cutin = "AppCCloud: exit cut-in shown";

	[Fact]
	public void B4_BackKeyOnTheTitleShowsTheExitCutin()
	{
		Scenes.Start();
		Scenes.Title();
		Engine.Keys.Add(KeyCode.Escape);
		// During the first 2 s Escape does not bring up the exit cut-in.
		Assert.DoesNotContain(Cutin, Scenes.Logged(() => Engine.Run(2f)));

		Engine.Keys.Clear();
		Engine.Run(10f);
		// After the splash, the Menu key shows the cut-in within one frame.
		Engine.Keys.Add(KeyCode.Menu);
		Assert.Contains(Cutin, Scenes.Logged(() => Engine.Frame()));
	}

	[Fact]
	public void B4_BackKeyInTheGameShowsTheExitCutin()
	{
		Scenes.Start();
		Scenes.GameMain();
		// In GameMain no cut-in appears without a key, and Escape brings one up in the next frame.
		Assert.DoesNotContain(Cutin, Scenes.Logged(() => Engine.Frame()));
		Engine.Keys.Add(KeyCode.Escape);
		Assert.Contains(Cutin, Scenes.Logged(() => Engine.Frame()));
	}

	[Fact]
	public void B5_WhatWasSavedComesBackAfterARestart()
	{
		Scenes.Start();
		Program.Persistent();
		GameData data = Scenes.Data;
		data.Load();
		data.activeGirl.name = "花子";
		data.money = 1234;
		data.year = 1303;
		data.month = 5;
		// The saved item gets its detail from the first row of the item sheet, and it is flagged
		// equipped.
		data.itemList.Add(new SaveData.MyItemData { itemNo = 7, itemDetail = data.GetComponent<ItemController>().itemData.sheets[0].list[0], equiped = true });
		data.unlockStageData[1, 2] = true;
		data.unlockEndingData[4] = true;
		data.saveAdvPartyData.partys.Add(new SaveAdvPartyData.PartyData { partyDetail = new AdvPartyData.Param { name = "勇者队" }, recruit = 3 });
		data.systemData.SetAutoSave(false);
		data.crystal = 30;
		GameObject.FindGameObjectWithTag("APPC").GetComponent<AppCManager>().SetCrystalToAppc();
		data.SaveAllData();

		Engine.Reset(keepSavedPrefs: true);
		Program.Persistent();
		data = Scenes.Data;
		data.Load();
		Assert.Equal("花子", data.activeGirl.name);
		Assert.Equal(1234, data.money);
		Assert.Equal(1303, data.year);
		Assert.Equal(5, data.month);
		// The item detail comes back as a separate object, so only its name is compared.
		SaveData.MyItemData item = Assert.IsType<SaveData.MyItemData>(Assert.Single(data.itemList));
		Assert.True(item.equiped);
		Assert.Equal(data.GetComponent<ItemController>().itemData.sheets[0].list[0].item_name, item.itemDetail.item_name);
		Assert.True(data.unlockStageData[1, 2]);
		Assert.True(data.unlockEndingData[4]);
		SaveAdvPartyData.PartyData party = Assert.IsType<SaveAdvPartyData.PartyData>(Assert.Single(data.saveAdvPartyData.partys));
		Assert.Equal("勇者队", party.partyDetail.name);
		Assert.False(data.systemData.GetAutoSave());
		Assert.Equal(30, data.crystal);
	}

	[Fact]
	public void B6_OpeningPlaysItsFourScenesThenNameMaking()
	{
		Scenes.Start();
		Scenes.Title().PushStart();
		Engine.Frame();
		OpeningManager opening = Object.FindObjectOfType<OpeningManager>();
		Engine.Run(1f);
		Assert.Equal("OPENING", Program.Bgm());
		Assert.NotNull(opening.imgField.transform.Find("imgOpeningBg1(Clone)"));
		// The fourth background is up after 60 s. The scene stays on Opening until 86.5 s and
		// turns to NameMaking by 87.5 s.
		Engine.Run(59f);
		Assert.NotNull(opening.imgField.transform.Find("imgOpeningBg4(Clone)"));
		Engine.Run(26.5f);
		Assert.Equal("Opening", Application.loadedLevelName);
		Engine.Run(1f);
		Assert.Equal("NameMaking", Application.loadedLevelName);
	}

	[Fact]
	public void B6_SkipOpeningGoesToNameMakingAtOnce()
	{
		Scenes.Start();
		Scenes.Title().PushStart();
		Engine.Frame();
		// SkipOpening loads NameMaking within one frame.
		Object.FindObjectOfType<OpeningManager>().SkipOpening();
		Engine.Frame();
		Assert.Equal("NameMaking", Application.loadedLevelName);
		Assert.NotNull(Object.FindObjectOfType<NameMakingManager>());
	}

	[Fact]
	public void B7_NameIsTrimmedAndSetThenGameMainLoads()
	{
		Scenes.Start();
		NameMakingManager naming = Scenes.NameMaking();
		Scenes.Data.Load();
		// The typed name has spaces on both sides, and it is stored trimmed.
		naming.nameIf.text = "  花子 ";
		naming.PushNext();
		Engine.Run(0.2f);
		Assert.Equal("花子", Scenes.Data.activeGirl.name);
		// The name is set within 0.2 s, but no new level has loaded yet. GameMain follows by 0.4
		// s.
		Assert.Equal("", Application.loadedLevelName);
		Engine.Run(0.2f);
		Assert.Equal("GameMain", Application.loadedLevelName);
	}

	[Theory]
	[InlineData("  花 ")]
	[InlineData("一二三四五六七八九十一")]
	public void B7_NameTooShortOrTooLongOpensTheErrorWindow(string typed)
	{
		Scenes.Start();
		NameMakingManager naming = Scenes.NameMaking();
		Scenes.Data.Load();
		naming.nameIf.text = typed;
		naming.PushNext();
		Engine.Run(0.5f);
		// A rejected name leaves the girl's name empty, loads no scene and opens NameErrorWindow.
		// SelectYes closes that window.
		Assert.Equal("", Scenes.Data.activeGirl.name);
		Assert.Equal("", Application.loadedLevelName);
		GameObject window = GameObject.Find("Canvas/NameErrorWindow");
		window.GetComponent<NameErrorWindow>().SelectYes();
		Engine.Frame();
		Assert.Null(GameObject.Find("Canvas/NameErrorWindow"));
	}

	[Fact]
	public void B8_DebugStartBuildsAGameFromItsFieldsAndSkipsTheTutorial()
	{
		Scenes.Start();
		Scenes.Title().PushDebug();
		Engine.Frame();
		Assert.Equal("DebugScene", Application.loadedLevelName);
		// Exactly one GameData object exists after entering DebugScene from the title.
		Assert.Single(GameObject.FindGameObjectsWithTag("GameData"));
		// Each token is "fieldName=value". The part before '=' finds the InputField and the part
		// after becomes its text.
		foreach (string typed in ("ifYear=1305 ifMonth=4 ifWeek=2 ifBirthYear=1293 ifBirthMonth=4 ifName=花子 ifAge=12 ifHeight=150.5 "
			+ "ifWeight=40 ifBust=70 ifWaist=55 ifHip=72 ifRenown=5 ifStr=20 ifInt=30 ifDex=40 ifApeal=50 ifMoral=60 ifFatigue=7 "
			+ "ifMoney=500 ifStage=2 ifStep=3 ifCrystal=0 ifSpeEnd=2").Split(' '))
			GameObject.Find(typed.Split('=')[0]).GetComponent<InputField>().text = typed.Split('=')[1];
		Object.FindObjectOfType<DebugManager>().StartGame();
		Engine.Frame();
		GameData data = Scenes.Data;
		Assert.Equal(new[] { 1305, 4, 2, 500 }, new[] { data.year, data.month, data.week, data.money });
		SaveData.GirlsData girl = data.activeGirl;
		Assert.Equal("花子", girl.name);
		Assert.Equal(new[] { 1293, 4, 12, 5, 20, 30, 40, 50, 60, 7 }, new[] { girl.birthYear, girl.birthMonth, girl.age, girl.renown, girl.strength, girl.intelligence, girl.dextality, girl.appeal, girl.moral, girl.fatigue });
		Assert.Equal(new[] { 150.5f, 40f, 70f, 55f, 72f }, new[] { girl.height, girl.weight, girl.bust, girl.waist, girl.hip });
		Assert.Equal(new[] { 3, 8, 2 }, new[] { girl.stage_2, girl.step, girl.specialEnding });
		Assert.True(data.unlockStageData[1, 2]);
		// The debug start clears the first-play and tutorial flags, so GameMain shows no tutorial
		// set a frame later.
		Assert.False(data.saveData.firstFlg || data.saveData.tutoFlg_adv || data.saveData.tutoBattleFlg);
		Assert.Equal("GameMain", Application.loadedLevelName);
		Engine.Frame();
		Assert.Null(GameObject.Find(Constant.GO_TUTORIAL_SET));
	}

	[Fact]
	public void B8_DebugSceneMakesGameDataWhereNoneIs()
	{
		Scenes.Start();
		// Entering DebugScene directly with no GameData present creates one.
		Scenes.DebugScene();
		Assert.NotNull(GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>());
	}
}
