/*
 * Animates the active girl's mini character on the schedule screen as a small state machine driven
 * from Update. ChangeStatus sets the action and resets the timer. SUCCESS, GREAT, FAILED and SLEEP
 * show their pose, and all but SUCCESS show a message bubble, until their time runs out and they
 * fall back to STOP; WALK loops four frames. Sprite paths join the directory, the girl's step as
 * two digits and a suffix.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScheduleChara : MonoBehaviour {

		public enum CHARA_ACTION{
				STOP,
				WALK,
				SUCCESS,
				GREAT,
				FAILED,
				SLEEP
		}

		const string MINICHARA_DIR = "MiniChara/Schedule/";
		const string MINICHARA_FILE_SLEEP = "_t_01";
		const string MINICHARA_FILE_FAILED = "_t_02";
		const string MINICHARA_FILE_SUCCESS = "_t_03";
		const string MINICHARA_FILE_GREAT = "_t_04";
		const string MINICHARA_FILE_WALK1 = "_t_05";
		const string MINICHARA_FILE_WALK2 = "_t_06";
		const string MINICHARA_FILE_WALK3 = "_t_07";
		const string MINICHARA_FILE_WALK4 = "_t_08";
		const string MINICHARA_FILE_STOP = "_t_09";
		SaveData.GirlsData girlData;

		public Image charaImg;
		public Image msg;
		public Sprite msgGreat;
		public Sprite msgFailed;
		public Sprite msgSleep;

		//アクション
		public CHARA_ACTION action;
		int walkFlg;
		/// <summary>
		/// Times are in seconds: walk frames change every 0.3, the three short poses last 0.5, and
		/// sleep lasts 1.5.
		/// </summary>
		float actionTimer, walkChangeTime = 0.3f, successTime = 0.5f, greatTime = 0.5f, sleepTime = 1.5f, failedTime = 0.5f;

		void Awake () {
				girlData = GameObject.FindGameObjectWithTag ("GameData").GetComponent<GameData> ().activeGirl;
		}

		public void ChangeStatus(CHARA_ACTION toAction){
				actionTimer = 0;
				action = toAction;

				//Walk始めは速攻
				if (action == CHARA_ACTION.WALK) {
						// The first walk frame is set at once; otherwise the old pose would stay
						// for 0.3 s until ActionWalk changes it. For step 3 the path is
						// MiniChara/Schedule/03_t_05.
						charaImg.sprite = Resources.Load<Sprite> (MINICHARA_DIR + girlData.step.ToString ("00") + MINICHARA_FILE_WALK1);
				}
		}

		void Update () {
				switch (action) {
						case CHARA_ACTION.STOP:
								// STOP reloads its sprite every frame and has no timer, so it
								// lasts until ChangeStatus is called.
								charaImg.sprite = Resources.Load<Sprite> (MINICHARA_DIR + girlData.step.ToString ("00") + MINICHARA_FILE_STOP);
								break;
						case CHARA_ACTION.SUCCESS:
								ActionSuccess ();
								break;
						case CHARA_ACTION.GREAT:
								ActionGreat();
								break;
						case CHARA_ACTION.FAILED:
								ActionFailed();
								break;
						case CHARA_ACTION.SLEEP:
								ActionSleep();
								break;
						case CHARA_ACTION.WALK:
								ActionWalk ();
								break;
				}
		}

		void ActionSuccess(){
				actionTimer += Time.deltaTime;

				charaImg.sprite = Resources.Load<Sprite>(MINICHARA_DIR + girlData.step.ToString("00") + MINICHARA_FILE_SUCCESS);
				
				// Success shows no message, so there is none to fade here.
				if (actionTimer >= successTime) {
						ChangeStatus (CHARA_ACTION.STOP);
				}
		}

		void ActionGreat(){
				CharaMsg_Great ();
				actionTimer += Time.deltaTime;

				charaImg.sprite = Resources.Load<Sprite>(MINICHARA_DIR + girlData.step.ToString("00") + MINICHARA_FILE_GREAT);				

				if (actionTimer >= greatTime) {
						ChangeStatus (CHARA_ACTION.STOP);
						// The bubble is hidden by setting alpha to 0 rather than clearing its
						// sprite.
						CharaMsg_Fade ();
				}
		}

		void ActionFailed(){
				CharaMsg_Failed ();
				actionTimer += Time.deltaTime;

				charaImg.sprite = Resources.Load<Sprite>(MINICHARA_DIR + girlData.step.ToString("00") + MINICHARA_FILE_FAILED);				

				if (actionTimer >= failedTime) {
						ChangeStatus (CHARA_ACTION.STOP);
						CharaMsg_Fade ();
				}
		}

		void ActionSleep(){
				CharaMsg_Sleep ();
				actionTimer += Time.deltaTime;
		
				charaImg.sprite = Resources.Load<Sprite>(MINICHARA_DIR + girlData.step.ToString("00") + MINICHARA_FILE_SLEEP);				

				if (actionTimer >= sleepTime) {
						ChangeStatus (CHARA_ACTION.STOP);
						CharaMsg_Fade ();
				}
		}

		void ActionWalk(){
				actionTimer += Time.deltaTime;
				
				if(actionTimer >= walkChangeTime){
						// The timer restarts at 0, dropping any overshoot past 0.3 s.
						actionTimer = 0;
						// walkFlg is incremented before the frame is chosen and is not reset by
						// ChangeStatus. From 0, the frames after WALK1 run WALK2, WALK3, WALK4,
						// WALK1 in 0.3 s steps, and a later walk resumes where the last one
						// stopped.
						walkFlg ++;
						if(walkFlg >= 4){
								walkFlg = 0;
						}
		
						//画像設置
						switch(walkFlg){
								case 0:
										charaImg.sprite = Resources.Load<Sprite>(MINICHARA_DIR + girlData.step.ToString("00") + MINICHARA_FILE_WALK1);
										break;
								case 1:
										charaImg.sprite = Resources.Load<Sprite>(MINICHARA_DIR + girlData.step.ToString("00") + MINICHARA_FILE_WALK2);
										break;
								case 2:
										charaImg.sprite = Resources.Load<Sprite>(MINICHARA_DIR + girlData.step.ToString("00") + MINICHARA_FILE_WALK3);
										break;
								case 3:
										charaImg.sprite = Resources.Load<Sprite>(MINICHARA_DIR + girlData.step.ToString("00") + MINICHARA_FILE_WALK4);
										break;
						}
				}
		}

		void CharaMsg_Great(){
				msg.sprite = msgGreat;
				msg.color = new Color(1, 1, 1, 1);
		}

		void CharaMsg_Failed(){
				msg.sprite = msgFailed;
				msg.color = new Color(1, 1, 1, 1);
		}

		void CharaMsg_Sleep(){
				msg.sprite = msgSleep;
				msg.color = new Color(1, 1, 1, 1);
		}

		void CharaMsg_Fade(){
				msg.color = new Color(1, 1, 1, 0);
		}
}
