// Stand-in for the GoogleAnalytics plugin component (Google Analytics screen tracking): logs the screens instead of sending them.
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour {
	/// <summary>The live component, set in Awake.</summary>
	public static GoogleAnalytics instance;

	void Awake() {
		instance = this;
	}

	public void LogScreen(string title) {
		Debug.Log("GoogleAnalytics: screen " + title);
	}
}
