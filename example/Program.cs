// The start: does Unity's part for the first scene, "Title" (what the scene holds, built in code), runs frames
// through the splash until the title shows, presses Start, and prints what a player would see.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main()
	{
		Engine.Reset(keepSavedPrefs: true);
		TitleManager title = Title();
		Engine.Run(12f);
		Console.WriteLine("logo shown: " + title.logoSet.activeSelf + ", notice shown: " + title.attentionSet.activeSelf);
		Console.WriteLine("BGM: " + Bgm());
		title.PushStart();
		Engine.Frame();
		Console.WriteLine("next scene: " + Application.loadedLevelName);
	}

	/// <summary>The clip the SoundManager's BGM source plays, or "-".</summary>
	public static string Bgm()
	{
		AudioSource source = GameObject.FindGameObjectWithTag("SoundManager").GetComponent<AudioSource>();
		return source.isPlaying ? source.clip.name : "-";
	}

	public static GameObject Make(string name, Transform parent = null, string tag = null, params Type[] components)
	{
		GameObject g = new GameObject(name);
		if (tag != null) g.tag = tag;
		if (parent != null) g.transform.SetParent(parent, false);
		foreach (Type t in components) g.AddComponent(t);
		return g;
	}

	/// <summary>The objects the scenes keep alive: GameData, SoundManager, the AppC object and GoogleAnalytics.</summary>
	public static void Persistent()
	{
		if (GameObject.FindGameObjectWithTag("GameData") != null) return;
		UnityEngine.Object.Instantiate(GameDataPrefab());

		GameObject sound = Make("SoundManager", null, "SoundManager");
		sound.SetActive(false);
		SoundManager manager = sound.AddComponent<SoundManager>();
		manager.BGM = Clips<SoundManager.ENUM_BGM>();
		manager.SE = Clips<SoundManager.ENUM_SE>();
		manager.Voice = new AudioClip[0];
		sound.SetActive(true);

		Make("AppC", null, "APPC", typeof(AppCManager));
		UnityEngine.Object.DontDestroyOnLoad(Make("GoogleAnalytics", null, null, typeof(GoogleAnalytics)));
	}

	/// <summary>The GameData prefab: the Title scene holds an instance, DebugManager makes one where none is.</summary>
	public static GameObject GameDataPrefab()
	{
		GameObject data = Engine.Prefab("GameData");
		data.tag = "GameData";
		data.AddComponent<GameData>();
		data.AddComponent<FileController>();
		data.AddComponent<LocalizeData>();
		data.AddComponent<ItemController>().itemData = Resources.Load<ItemData>("Data/ItemData");
		return data;
	}

	static AudioClip[] Clips<T>() where T : struct, Enum
	{
		return Enum.GetNames(typeof(T)).Select(n => new AudioClip { name = n }).ToArray();
	}

	/// <summary>The "Title" scene.</summary>
	public static TitleManager Title()
	{
		Persistent();
		Transform canvas = Make("Canvas").transform;
		GameObject logoSet = Make("logoSet", canvas);
		GameObject attention = Make("attentionSet", canvas);
		Make("bg", attention.transform, null, typeof(Image));
		Make("Text", attention.transform, null, typeof(Text));
		GameObject reset = Engine.Prefab("ResetWindow");
		GameObject endMsg = Engine.Prefab("TitleResetEndMsg");
		endMsg.AddComponent<TitleResetEndMsg>();

		GameObject managerObj = Make("TitleManager", canvas);
		managerObj.SetActive(false);
		TitleManager title = managerObj.AddComponent<TitleManager>();
		title.logoSet = logoSet;
		title.logoBg = Make("logoBg", logoSet.transform, null, typeof(Image));
		title.logo = Make("logo", logoSet.transform, null, typeof(Image));
		title.attentionSet = attention;
		title.startImg = Make("startImg", canvas, null, typeof(Image)).GetComponent<Image>();
		title.resetWindowPref = reset;
		title.resetEndMsgPref = endMsg;
		managerObj.SetActive(true);
		return title;
	}
}
