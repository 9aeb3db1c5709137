using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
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
		manager.messageBox = Make("messageBox", manager.ending.transform, null, typeof(Button), typeof(EndingTypeWriter));
		EndingTypeWriter writer = manager.messageBox.GetComponent<EndingTypeWriter>();
		writer.text = Label("message", manager.messageBox.transform);
		writer.stringTime = 0.05f;
		Make("endText", manager.messageBox.transform, null, typeof(Text)).SetActive(false);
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
		Data.activeGirl.age = Constant.AGE_21;
		Data.activeGirl.birthMonth = Data.month + 1;
		setGirl(Data.activeGirl);
		Engine.Run(1f);
		manager.PassTime();
		Engine.Frame();
		return GameObject.Find("EndingWindow").GetComponent<EndingManager>();
	}

	/// <summary>Taps a message box (its Button calls PushMsgBox) once per line, after the line is typed.</summary>
	public static void ReadMessages(GameObject box, int lines)
	{
		for (int i = 0; i < lines; i++)
		{
			Engine.Run(1f);
			box.SendMessage("PushMsgBox");
		}
	}
}
