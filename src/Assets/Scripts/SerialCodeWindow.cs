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
						SerialData.SerialDataBase tmp = (SerialData.SerialDataBase)serialData.serialCode [i];
						if (ifSerial.text == tmp.key) {
								judge = true;
								if (gameData.serialGetAry [i] == false) {
										gameData.serialGetAry [i] = true;
										if (tmp.rewardType == 0) {
												gameData.crystal = gameData.crystal + tmp.rewardItems;
										}
										if (tmp.rewardType == 1) {
												gameData.money = gameData.money + tmp.rewardItems;
										}
										GameObject obj2 = Instantiate (rewardWindowPref) as GameObject;
										obj2.SendMessage ("InitMessage", tmp.rewardMessage);
										gameData.Save ();
										AppCManager obj = GameObject.FindGameObjectWithTag ("APPC").GetComponent<AppCManager> ();
										obj.SetCrystalToAppc ();
										break;
								} else {
										//20. 使用済み
										GameObject obj3 = Instantiate (rewardWindowPref) as GameObject;
										obj3.SendMessage ("InitMessage", "这个代码使用过了。");
										//80. すでに使用済みエラー 
										break;
								}
						}
				}
				if (!judge) {
						GameObject obj3 = Instantiate (rewardWindowPref) as GameObject;
						obj3.SendMessage ("InitMessage", "这个代码不存在。");
				}
		}

		// Update is called once per frame
		void Update () {
	
		}
}
