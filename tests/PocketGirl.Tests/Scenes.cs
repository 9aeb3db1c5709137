// Unity's part for the tests: what the scenes and prefabs hold for each job, built in code.
// The persistent objects and the "Title" scene are the start's own (example/Program.cs).
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static partial class Scenes
{
	/// <summary>A new run: empty engine, cleared prefs, seeded Random.</summary>
	public static void Start(int seed = 1)
	{
		Engine.Reset();
		UnityEngine.Random.InitState(seed);
		Engine.Scenes["GameMain"] = MainScene;
	}

	public static GameObject Make(string name, Transform parent = null, string tag = null, params Type[] components)
	{
		return Program.Make(name, parent, tag, components);
	}

	public static GameData Data { get { return GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>(); } }
}
