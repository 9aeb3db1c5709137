/*
 * Sets the localization index from the device's system language at Awake: Japanese gives
 * LOCALIZE_JA, and every other language gives LOCALIZE_EN.
 */
using UnityEngine;

public class LocalizeData : MonoBehaviour {

	//日本語か英語かを割り当てる
	public int localType;

	void Awake () {
		//日本語か英語かを決定する
		switch(Application.systemLanguage){
			//日本語だったら
			case SystemLanguage.Japanese:
				localType = Constant.LOCALIZE_JA;
				break;
			default:
				localType = Constant.LOCALIZE_EN;
				break;
		}
	}
}
