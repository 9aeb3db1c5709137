// Stand-in for the IMobileSdkAdsUnityPlugin (i-mobile full-screen interstitial ads): shows nothing, logs its calls.
using UnityEngine;

public static class IMobileSdkAdsUnityPlugin {
	public static void registerFullScreen(string publisherId, string mediaId, string spotId) {
		Debug.Log("IMobileSdkAdsUnityPlugin: registerFullScreen " + publisherId + " " + mediaId + " " + spotId);
	}

	public static void start(string spotId) {
		Debug.Log("IMobileSdkAdsUnityPlugin: start " + spotId);
	}

	public static void show(string spotId) {
		Debug.Log("IMobileSdkAdsUnityPlugin: show " + spotId);
	}
}
