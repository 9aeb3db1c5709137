/*
 * Options window that handles sound, help, serial codes and game reset. The sound state lives in
 * PlayerPrefs as 1 for on and 0 for off, defaulting to on, and soundSprites[0] and [1] show on and
 * off. Reset takes two confirmations: TapReset opens the first ResetWindow, its Yes calls
 * ViewSecondAlert, and the second window's Yes calls ProcReset. Awake renames the object so those
 * windows can find it by name.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionManager : MonoBehaviour {

		GameObject game;
		GameData gameData;
		public GameObject btnSound;
		public GameObject btnHelp;
		public GameObject btnSerial;
		public GameObject btnReset;
		public Sprite[] soundSprites;

		public GameObject resetWindowPref;
		public GameObject resetWindow2Pref;

		public GameObject serialWindowPref;
		public GameObject helpWindowPref;

		LocalizeData localize;

		void Awake(){
				name = Constant.GO_MAIN_OPTION_WINDOW;
				game = GameObject.FindGameObjectWithTag ("GameData");
				gameData = game.GetComponent<GameData> ();
				localize = game.GetComponent<LocalizeData> ();
		}

		// Use this for initialization
		void Start () {
				// A missing key reads as 1, so a fresh install starts with sound on.
				if (PlayerPrefs.GetInt ("pokega_sound_flg", 1) == 1) {
						btnSound.GetComponent<Image>().sprite = soundSprites[0];
				} else {
						btnSound.GetComponent<Image>().sprite = soundSprites[1];
				}
		}

		public void TapSoundButton() {
				if (PlayerPrefs.GetInt ("pokega_sound_flg", 1) == 1) {
						//現在オンだったらオフにする
						if (GoogleAnalytics.instance) {
								GoogleAnalytics.instance.LogScreen("OptionSoundOff");
						}
						PlayerPrefs.SetInt ("pokega_sound_flg", 0);
						SoundManager.Instance.StopBGM ();
						btnSound.GetComponent<Image>().sprite = soundSprites[1];
				} else {
						//現在オフだったらオンにする
						if (GoogleAnalytics.instance) {
								GoogleAnalytics.instance.LogScreen("OptionSoundOn");
						}
						PlayerPrefs.SetInt ("pokega_sound_flg", 1);
						SoundManager.Instance.PlayBGM(SoundManager.ENUM_BGM.MAIN, 0.6f, true);
						btnSound.GetComponent<Image>().sprite = soundSprites[0];
				}
				// Writes the preference to storage right away so the choice survives a quit.
				PlayerPrefs.Save ();
		}

		public void TapHelpButton() {
				SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON, 0.7f);
				if (GoogleAnalytics.instance) {
						GoogleAnalytics.instance.LogScreen("OptionHelp");
				}
				Application.OpenURL (Constant.URL_HELP);
		}

		public void TapSerial() {
				SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON, 0.7f);
				if (GoogleAnalytics.instance) {
						GoogleAnalytics.instance.LogScreen("OptionSerial");
				}
				Instantiate(serialWindowPref);
		}

		public void TapReset() {
				SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON, 0.7f);
				if (GoogleAnalytics.instance) {
						GoogleAnalytics.instance.LogScreen("OptionReset");
				}
				Instantiate(resetWindowPref);
		}

		public void ViewSecondAlert(){
				GameObject alert = Instantiate(resetWindow2Pref) as GameObject;
				// Stage 1 makes this window's Yes call ProcReset instead of opening another alert.
				alert.SendMessage ("SetAlertStage", 1);
		}

		public void ProcReset() {
				gameData.EndGirlData (99);
				Application.LoadLevel ("NameMaking");
		}

		public void DestroyWindow() {
				Destroy(this.gameObject);
		}

}
