/*
 * Checks a typed serial code against the SerialData list and grants its reward once. The index of
 * the matching entry also indexes GameData.serialGetAry, which records used codes. A first use
 * adds crystals (type 0) or money (type 1), shows the reward message, saves and pushes the crystal
 * count to AppC. A repeated or unknown code just shows a message in the same popup prefab.
 */
using UnityEngine;
using UnityEngine.UI;

public class SerialCodeWindow : MonoBehaviour {

		GameData gameData;
		public InputField ifSerial;
		SerialData serialData;
		public GameObject rewardWindowPref;

		void Awake () {
				transform.SetParent (GameObject.Find ("ui_popup_place").transform);
				transform.localPosition = Vector2.zero;
				transform.localScale = Vector2.one;
		}

		void Start () {
				serialData = new SerialData ();
		}

		public void TapOK() {
				SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON, 0.7f);
				JudgementSerialCode ();
		}

		public void TapCancel() {
				SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON, 0.7f);
				Destroy(this.gameObject);
		}

		/**
		*		SerialCodeチェック
		*/
		void JudgementSerialCode() {
				bool judge = false;
				gameData = GameObject.FindGameObjectWithTag ("GameData").GetComponent<GameData>();
				for (int i = 0; i < serialData.serialCode.Count; i++) {
						SerialData.SerialDataBase serialEntry = (SerialData.SerialDataBase)serialData.serialCode [i];
						// The comparison is an exact string match, and the loop stops at the first
						// match.
						if (ifSerial.text == serialEntry.key) {
								judge = true;
								if (gameData.serialGetAry [i] == false) {
										gameData.serialGetAry [i] = true;
										// Any other reward type grants nothing, but the code is
										// still marked used and its message is shown.
										if (serialEntry.rewardType == 0) {
												gameData.crystal = gameData.crystal + serialEntry.rewardItems;
										}
										if (serialEntry.rewardType == 1) {
												gameData.money = gameData.money + serialEntry.rewardItems;
										}
										GameObject rewardWindow = Instantiate (rewardWindowPref) as GameObject;
										rewardWindow.SendMessage ("InitMessage", serialEntry.rewardMessage);
										gameData.Save ();
										AppCManager appc = GameObject.FindGameObjectWithTag ("APPC").GetComponent<AppCManager> ();
										appc.SetCrystalToAppc ();
										break;
								} else {
										//20. 使用済み
										GameObject messageWindow = Instantiate (rewardWindowPref) as GameObject;
										messageWindow.SendMessage ("InitMessage", "这个代码使用过了。");
										//80. すでに使用済みエラー 
										break;
								}
						}
				}
				// judge is set on any key match, used or not, so only unmatched input reaches
				// here.
				if (!judge) {
						GameObject messageWindow = Instantiate (rewardWindowPref) as GameObject;
						messageWindow.SendMessage ("InitMessage", "这个代码不存在。");
				}
		}

		// Update is called once per frame
		void Update () {
	
		}
}
