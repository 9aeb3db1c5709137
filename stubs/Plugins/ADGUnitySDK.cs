// Stand-in for the ADGUnitySDK plugin (AdGeneration banner ads): shows nothing, logs its calls.
using UnityEngine;

public static class ADGUnitySDK {
	public static string IOSLocationID;
	public static string AndroidLocationID;
	public static string AdType;
	public static string Horizontal;
	public static string Vertical;
	public static string MessageObjName;

	public static void initADG() {
		Debug.Log("ADGUnitySDK: initADG " + AndroidLocationID + " " + AdType + " " + Horizontal + " " + Vertical);
	}

	public static void finishADG() {
		Debug.Log("ADGUnitySDK: finishADG");
	}
}
