/*
 * Yes/No confirmation for the reset. With alertStage 0, Yes asks the options window for a second
 * alert; with 1, Yes triggers the reset.
 */
using UnityEngine;

public class ResetWindow : MonoBehaviour {
		int alertStage;

		void Awake () {
				name = "ResetWindow";
				transform.SetParent (GameObject.Find ("ui_popup_place").transform);
				transform.localScale = Vector2.one;
				transform.localPosition = Vector2.zero;

				// Awake runs during Instantiate, so a SetAlertStage sent right after it is not
				// overwritten here.
				alertStage = 0;
		}

		public void SetAlertStage(int no){
				alertStage = no;
		}

		public void SelectYes(){
				if (alertStage == 1) {
						GameObject.Find (Constant.GO_MAIN_OPTION_WINDOW).SendMessage ("ProcReset");
				} else {
						GameObject.Find (Constant.GO_MAIN_OPTION_WINDOW).SendMessage ("ViewSecondAlert");
				}
				SoundManager.Instance.PlaySE (SoundManager.ENUM_SE.BUTTON, 0.7f);
				DestroyWindow ();
		}

		public void SelectNo(){
				SoundManager.Instance.PlaySE (SoundManager.ENUM_SE.BUTTON, 0.7f);
				DestroyWindow ();
		}

		void DestroyWindow() {
				Destroy(this.gameObject);
		}

}
