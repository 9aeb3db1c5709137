/*
 * Schedule button that tells a tap from a long press. A press starts a timer and Update adds frame
 * time while the button is held; after 0.6 seconds the schedule details open once. Release closes
 * the details if they opened, and otherwise selects this schedule.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScheduleButton : MonoBehaviour {
		
		const float DETAIL_VIEW_TIME = 0.6f;  //ロングタップで詳細表示にする秒数
		ScheduleManager schedule;
		float timer;
		bool longtapFlg;
		bool detailFlg;
		bool disableFlg;

		void Start () {
				schedule = GameObject.Find ("ScheduleWindow").GetComponent<ScheduleManager>();
		}

		public void ButtonDown () {
				if(disableFlg){
						return;
				}

				longtapFlg = true;
				timer = 0f;
		}

		public void DisableButton () {
				disableFlg = true;
				GetComponent<Image> ().color = new Color(0.4f, 0.4f, 0.4f, 1f);
				GetComponent<Button> ().enabled = false;
		}

		public void ButtonUp () {
				if(disableFlg){
						return;
				}

				//DETAILビューフラグON
				if (detailFlg) {
						schedule.CloseScheduleDetail();
				}else{
						SoundManager.Instance.PlaySE (SoundManager.ENUM_SE.SELECT, 0.7f);
						//通常のタップ時
						schedule.SelectSchedule(this.gameObject);
				}
				longtapFlg = false;
				detailFlg = false;
		}

		void Update () {
				if (detailFlg) {
						return;
				}

				if (longtapFlg) {
						timer += Time.deltaTime;

						//指定の秒数押し続けた
						if (timer >= DETAIL_VIEW_TIME) {
								schedule.ViewDetail(this.gameObject);
								// Held 0.4 s and released, the button selects; held 0.7 s, it
								// shows details at 0.6 s and release only closes them.
								detailFlg = true;
						}
				}
		}
}
