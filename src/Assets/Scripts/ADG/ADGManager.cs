/*
 * Configures the ADGUnitySDK ad settings when Start runs and then initialises it;
 * OnApplicationQuit shuts it down.
 */
using UnityEngine;

/// <summary>
/// ADGUnitySDKに入ったメソッドを使用するためのクラス
/// </summary>
public class ADGManager : MonoBehaviour {
	/// <summary>
	/// All the static settings are assigned before initADG, which comes last.
	/// </summary>
	void Start () {
		//iOSのID登録
		ADGUnitySDK.IOSLocationID = "";
		//AndroidのID登録
		ADGUnitySDK.AndroidLocationID = "YOUR_ADG_LOCATION_ID";

		//広告の種類を入力
		ADGUnitySDK.AdType = "SP";
		//ADGのイメージから表示位置を設定
		ADGUnitySDK.Horizontal = "CENTER";
		ADGUnitySDK.Vertical = "BOTTOM";
		//通知を受け取るMonoBehaviourを持つGameObject名を登録。
		ADGUnitySDK.MessageObjName = "";
		//初期化
		ADGUnitySDK.initADG();
	}

	void OnApplicationQuit(){
		//アプリ終了前に必要
		ADGUnitySDK.finishADG();
	}
}
