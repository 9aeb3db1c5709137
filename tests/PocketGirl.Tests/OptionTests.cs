/*
 * Drives the main screen's options window through its sound toggle, help link, serial code entry
 * and daughter reset, and checks sprites, background music, prefs and save data. Each test begins
 * a new run with Scenes.Start and Scenes.GameMain. Restart rebuilds the engine but keeps saved
 * prefs, so the tests can check what survives a relaunch. The helpers open the window from the
 * menu and find popups by name under "ui_popup_place", so they rely on the object names that
 * Scenes.OptionSet and Scenes.MainScene build.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OptionTests
{
	/// <summary>The options window opened from the main screen's menu (M2).</summary>
	static OptionManager Options()
	{
		Scenes.UI.Click_Menu5();
		// One second of frames lets the window open before it is looked up by name.
		// GameObject.Find only returns active objects, so a window that has not opened yet would
		// give null here.
		Engine.Run(1f);
		return GameObject.Find(Constant.GO_MAIN_OPTION_WINDOW).GetComponent<OptionManager>();
	}

	/// <summary>The game restarted on its saves, back on the main screen.</summary>
	static void Restart()
	{
		// keepSavedPrefs keeps PlayerPrefs, so the sound flag and the saved game survive.
		// Program.Persistent has to come before Scenes.Data.Load, because Data looks up the tagged
		// GameData object that Persistent provides. MainScene then builds the screen over the
		// loaded data.
		Engine.Reset(keepSavedPrefs: true);
		Program.Persistent();
		Scenes.Data.Load();
		Scenes.MainScene();
		Engine.Frame();
	}

	/// <summary>The popup of that name under "ui_popup_place".</summary>
	static T Popup<T>(string name) { return GameObject.Find("ui_popup_place").transform.Find(name).GetComponent<T>(); }

	/// <summary>
	/// The tests read the sound state from the button's sprite name, which is one of the two
	/// sprites Scenes.OptionSet puts in soundSprites.
	/// </summary>
	static string SoundSprite(OptionManager option) { return option.btnSound.GetComponent<Image>().sprite.name; }

	[Fact]
	public void O1_SoundTurnsOffAndOn()
	{
		Scenes.Start();
		Scenes.GameMain();
		OptionManager option = Options();
		Assert.Equal("sound_on", SoundSprite(option));
		Assert.Equal("MAIN", Program.Bgm());

		option.TapSoundButton();
		Assert.Equal("-", Program.Bgm());
		Assert.Equal("sound_off", SoundSprite(option));
		// The number of playing sources is counted while sound is off. The test then asks for
		// another BGM and taps help, and the count must stay the same, so neither call may start
		// audio while the flag is off.
		AudioSource[] sources = GameObject.FindGameObjectWithTag("SoundManager").GetComponents<AudioSource>();
		int playing = sources.Count(source => source.isPlaying);
		SoundManager.Instance.PlayBGM(SoundManager.ENUM_BGM.ADVENTURE);
		option.TapHelpButton();
		Assert.Equal(playing, sources.Count(source => source.isPlaying));

		Restart();
		// The flag is saved as 0 while sound is off. The check at the end of the test shows it
		// becomes 1 when the sound is turned back on.
		Assert.Equal(0, PlayerPrefs.GetInt(Constant.SOUND_FLG_NAME));
		option = Options();
		Assert.Equal("sound_off", SoundSprite(option));
		option.TapSoundButton();
		Assert.Equal("MAIN", Program.Bgm());
		Assert.Equal("sound_on", SoundSprite(option));
		Assert.Equal(1, PlayerPrefs.GetInt(Constant.SOUND_FLG_NAME));
	}

	[Fact]
	public void O2_HelpOpensTheHelpPage()
	{
		Scenes.Start();
		Scenes.GameMain();
		OptionManager option = Options();
		// The help page is detected through console output: Scenes.Logged returns what
		// TapHelpButton writes while it runs.
		Assert.Contains("OpenURL " + Constant.URL_HELP, Scenes.Logged(option.TapHelpButton));
	}

	/// <summary>Types the code in the serial code window and taps OK: the reward window's message.</summary>
	static string Serial(OptionManager option, string code)
	{
		// TapSerial instantiates the serial window under "ui_popup_place" as a clone. Only after
		// that can Popup find it by its "(Clone)" name.
		option.TapSerial();
		SerialCodeWindow serial = Popup<SerialCodeWindow>("SerialCodeWindow(Clone)");
		Engine.Frame();
		serial.ifSerial.text = code;
		serial.TapOK();
		// TapCancel closes the serial window after OK has opened the reward window. The assert
		// below needs both windows gone once the reward is closed and one frame has run.
		serial.TapCancel();
		RewardWindow reward = Popup<RewardWindow>("RewardWindow(Clone)");
		reward.TapClose();
		Engine.Frame();
		// If any popup is left under "ui_popup_place", a later Serial call would find the wrong
		// window by name, so the helper fails right here.
		Assert.Equal(0, GameObject.Find("ui_popup_place").transform.childCount);
		return reward.message.text;
	}

	[Fact]
	public void O3_SerialCodeGivesItsRewardOnce()
	{
		Scenes.Start();
		Scenes.GameMain();
		// This is the crystal count before any code is used. The first use must add exactly 10,
		// and using the code again must add nothing.
		int crystal = Scenes.Data.crystal;
		Assert.Equal("提前预约的奖励！ 水晶原石10个入手了！ ", Serial(Options(), "开始育成吧"));
		Assert.Equal(crystal + 10, Scenes.Data.crystal);

		Restart();
		Assert.Equal(crystal + 10, Scenes.Data.crystal);
		// Slot 0 of serialGetAry records that this code was used. It was saved before Restart and
		// loaded again, which is why a second use is refused.
		Assert.True(Scenes.Data.serialGetAry[0]);
		OptionManager option = Options();
		Assert.Equal("这个代码使用过了。", Serial(option, "开始育成吧"));
		// An unknown code shows a different message and grants nothing. The crystal check below
		// confirms this.
		Assert.Equal("这个代码不存在。", Serial(option, "不是代码"));
		Assert.Equal(crystal + 10, Scenes.Data.crystal);
	}

	/// <summary>Yes or No on the reset window now showing (stage 0 or 1).</summary>
	static void ResetWindow(bool yes)
	{
		// Both reset stages are built from one "ResetWindow" prefab in Scenes.OptionSet, so one
		// name finds whichever stage is showing.
		ResetWindow window = Popup<ResetWindow>("ResetWindow");
		if (yes) window.SelectYes(); else window.SelectNo();
		Engine.Frame();
	}

	[Fact]
	public void O4_GiveUpTheDaughterAfterTwoYes()
	{
		Scenes.Start();
		Scenes.GameMain();
		SaveData.GirlsData girl = Scenes.Data.activeGirl;
		OptionManager option = Options();
		option.TapReset();
		// No on the first stage closes the reset. No on the second stage after a Yes must also
		// close it, and leave the same girl active and not ended.
		ResetWindow(false);
		option.TapReset();
		ResetWindow(true);
		ResetWindow(false);
		Assert.Null(GameObject.Find("ResetWindow"));
		Assert.Same(girl, Scenes.Data.activeGirl);
		Assert.False(girl.endFlg);

		option.TapReset();
		ResetWindow(true);
		ResetWindow(true);
		// Two Yes answers end the girl with ending 99 and load the naming scene. A new girl then
		// becomes active in slot 1 of girlAryData.
		Assert.Equal("NameMaking", Application.loadedLevelName);
		Assert.True(girl.endFlg);
		Assert.Equal(99, girl.ending);
		Assert.NotSame(girl, Scenes.Data.activeGirl);
		Assert.Same(Scenes.Data.activeGirl, Scenes.Data.girlAryData[1]);
	}

	[Fact]
	public void O4_TesterMessageAt14InTheTesterBuildGivesUpTheDaughterToo()
	{
		Scenes.Start();
		GameManager manager = Scenes.GameMain();
		// With TestFlg on, age 13 and birth month 2, one PassTime opens the "testFilter" popup. OK
		// on that popup leads to the same result as two Yes answers on the reset window.
		manager.TestFlg = true;
		SaveData.GirlsData girl = Scenes.Data.activeGirl;
		girl.age = 13;
		girl.birthMonth = 2;
		Engine.Run(1f);
		manager.PassTime();
		Engine.Run(1f);
		Popup<TesterMessage>("testFilter(Clone)").SelectOK();
		Engine.Frame();
		Assert.Equal("NameMaking", Application.loadedLevelName);
		Assert.Equal(99, girl.ending);
		Assert.Same(Scenes.Data.activeGirl, Scenes.Data.girlAryData[1]);
	}
}
