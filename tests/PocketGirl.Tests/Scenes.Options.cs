// The options window (UIManager.OptionSet) and its popups: reset, serial code, reward.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>UIManager.OptionSet: OptionManager with the sound button and sprites, the reset window (both stages)
	/// and the serial code window with its reward window.</summary>
	public static GameObject OptionSet()
	{
		GameObject window = Engine.Prefab("OptionWindow");
		OptionManager option = window.AddComponent<OptionManager>();
		option.btnSound = Make("btnSound", window.transform, null, typeof(Image));
		option.soundSprites = new[] { new Sprite { name = "sound_on" }, new Sprite { name = "sound_off" } };
		option.resetWindowPref = option.resetWindow2Pref = Engine.Prefab("ResetWindow");
		option.resetWindowPref.AddComponent<ResetWindow>();
		option.serialWindowPref = Engine.Prefab("SerialCodeWindow");
		SerialCodeWindow serial = option.serialWindowPref.AddComponent<SerialCodeWindow>();
		serial.ifSerial = Make("ifSerial", serial.transform, null, typeof(InputField)).GetComponent<InputField>();
		serial.rewardWindowPref = Engine.Prefab("RewardWindow");
		RewardWindow reward = serial.rewardWindowPref.AddComponent<RewardWindow>();
		reward.message = Label("message", reward.transform);
		return window;
	}
}
