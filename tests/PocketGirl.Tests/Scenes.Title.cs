// Unity's part for the title's flow: the scenes the title leads to ("Opening", "NameMaking", "DebugScene").
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>The "Title" scene, with the scenes it leads to registered.</summary>
	public static TitleManager Title()
	{
		Engine.Scenes["Opening"] = () => Opening();
		Engine.Scenes["NameMaking"] = () => NameMaking();
		Engine.Scenes["DebugScene"] = () => DebugScene();
		return Program.Title();
	}

	public static OpeningManager Opening()
	{
		Program.Persistent();
		Transform canvas = Make("Canvas").transform;
		OpeningManager opening = Make("OpeningManager", canvas, null, typeof(OpeningManager)).GetComponent<OpeningManager>();
		opening.imgField = Make("imgField", canvas);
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
		return Enumerable.Range(1, count).Select(i => { GameObject prefab = Engine.Prefab(name + i); prefab.AddComponent<Image>(); return prefab; }).ToArray();
	}

	public static NameMakingManager NameMaking()
	{
		Program.Persistent();
		Transform canvas = Make("Canvas").transform;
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
		foreach (FieldInfo field in typeof(DebugManager).GetFields().Where(f => f.FieldType == typeof(InputField)))
			field.SetValue(debug, Make(field.Name, managerObj.transform, null, typeof(InputField)).GetComponent<InputField>());
		managerObj.SetActive(true);
		return debug;
	}
}
