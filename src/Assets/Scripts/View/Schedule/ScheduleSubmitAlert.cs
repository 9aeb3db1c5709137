/*
 * Confirmation popup shown before a schedule runs. SettingScheduleSubmitWindow sums the stat,
 * fatigue and money effects of the chosen entries and sets one icon per entry. It previews each
 * stat through SetupSlider as a pair of now/after sliders. SelectOK passes control to the schedule
 * window and the event controller, while SelectNO only closes; both destroy the popup after
 * Constant.SOUND_WAIT.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScheduleSubmitAlert : MonoBehaviour {

	private SaveData.GirlsData activeGirl;

	//スライダー
	public GameObject strSliderObj;
	public GameObject intSliderObj;
	public GameObject dexSliderObj;
	public GameObject aplSliderObj;
	public GameObject mrlSliderObj;
	public GameObject fatSliderObj;

	//スライダー用画像
	public Sprite bar_plus;
	public Sprite bar_minus;
	public Sprite bar_fatigue;

	//曜日毎のアイコン
	public Image[] weekIcons;

	public Text txtCost;
	public Text txtReward;

	private bool okflg = false;

	// Use this for initialization
	void Awake () {
		this.name = Constant.GO_SCHEDULE_ALART_WINDOW;
		this.transform.SetParent (GameObject.Find ("ui_popup_place").transform);
		this.transform.localScale = Vector2.one;
		this.transform.localPosition = Vector2.zero;
		// The alert message starts hidden with alpha 0, and ViewAddInfo makes it visible.
		GameObject.Find ("sbmtAltMsg").GetComponent<Text>().color = new Color(1,0,0,0);

		activeGirl = GameObject.FindGameObjectWithTag ("GameData").GetComponent<GameData> ().activeGirl;
	}

	//スケジュール提出ウィンドウを出す
	public void SettingScheduleSubmitWindow(ScheduleDatas.Param[] schedules)
	{
		int total_status_str = 0;
		int total_status_int = 0;
		int total_status_dex = 0;
		int total_status_apl = 0;
		int total_status_mrl = 0;
		int total_status_fag = 0;

		int total_cost = 0;
		int total_reward = 0;

		int i = 0;
		// weekIcons needs an entry for each schedule, filled in order.
		foreach (ScheduleDatas.Param schedule in schedules) {
			total_status_str = total_status_str + schedule.status_str;
			total_status_int = total_status_int + schedule.status_int;
			total_status_dex = total_status_dex + schedule.status_dex;
			total_status_apl = total_status_apl + schedule.status_apeal;
			total_status_mrl = total_status_mrl + schedule.status_moral;
			total_status_fag = total_status_fag + schedule.status_fatigue;

			// Each entry counts five times. Negative rewards go to cost and positive ones to
			// reward; for example, a reward of -100 adds -500 to cost, which is shown as 500 G.
			if(schedule.reward < 0)
			{
				total_cost = total_cost + (schedule.reward * 5);
			}
			if(schedule.reward > 0)
			{
				total_reward = total_reward + (schedule.reward * 5);
			}

			//アイコンのセット
			Sprite rsrcIcon = Resources.Load<Sprite> ("ScheduleBtn/" + schedule.icon);
			// The sprite is loaded from Resources under ScheduleBtn by the entry's icon name.
			weekIcons [i].sprite = rsrcIcon;
			i++;
		}

		//スライダーのセットアップ
		SetupSlider (strSliderObj, activeGirl.strength, total_status_str);
		SetupSlider (intSliderObj, activeGirl.intelligence, total_status_int);
		SetupSlider (dexSliderObj, activeGirl.dextality, total_status_dex);
		SetupSlider (aplSliderObj, activeGirl.appeal, total_status_apl);
		SetupSlider (mrlSliderObj, activeGirl.moral, total_status_mrl);
		// Fatigue passes true, so SetupSlider uses the fatigue bar sprite for both bars.
		SetupSlider (fatSliderObj, activeGirl.fatigue, total_status_fag, true);


		//¥テキスト
		txtCost.text = Mathf.Abs(total_cost).ToString("n0") + " G";
		txtReward.text = total_reward.ToString ("n0") + " G";



	}

	private void SetupSlider(GameObject sliderObj, int baseNum, int addNum, bool fatigueFlg = false)
	{
		// The stat sums are scaled by five here, matching the money totals; for example, base 200
		// and addNum 30 preview 350 before clamping.
		addNum = addNum * 5;

		//Now
		Slider nowSlider = sliderObj.transform.Find ("now").GetComponent<Slider> ();
		Text nowText = sliderObj.transform.FindChild ("now/Text").GetComponent<Text> ();
		Image nowImage = sliderObj.transform.Find ("now").FindChild ("Fill Area/Fill").GetComponent<Image> ();

		//After
		Slider afterSlider = sliderObj.transform.Find ("after").GetComponent<Slider> ();
		Text afterText = sliderObj.transform.FindChild ("after/Text").GetComponent<Text> ();
		Image afterImage = sliderObj.transform.Find ("after").FindChild ("Fill Area/Fill").GetComponent<Image> ();

		// Sliders show magnitudes and the sign only picks the sprite; zero gets bar_minus.
		nowSlider.value = (float)Mathf.Abs (baseNum);
		if (baseNum > 0) {
			nowImage.sprite = bar_plus;
		} else {
			nowImage.sprite = bar_minus;

		}

		nowText.text = baseNum.ToString ("n0");

		//条件分岐
		int afterNum = baseNum + addNum;
		// afterNum is clamped to MIN_STATUS..MAX_STATUS.
		if (afterNum > Constant.MAX_STATUS) {
			afterNum = Constant.MAX_STATUS;
		}
		if (afterNum < Constant.MIN_STATUS) {
			afterNum = Constant.MIN_STATUS;
		}



		afterSlider.value = (float)Mathf.Abs (afterNum);
		if (afterNum > 0) {
			afterImage.sprite = bar_plus;
		} else {
			afterImage.sprite = bar_minus;
		}
		afterText.text = afterNum.ToString ("n0");

		if (fatigueFlg) {
			nowImage.sprite = bar_fatigue;
			afterImage.sprite = bar_fatigue;

			// For fatigue, the unclamped sum is checked again: below 0 shows 0, and above
			// MAX_STATUS shows MAX_STATUS with fixed text.
			if (baseNum + addNum < 0) {
				afterSlider.value = 0;
				afterText.text = "0";
			}
			if (baseNum + addNum > Constant.MAX_STATUS) {
				afterSlider.value = Constant.MAX_STATUS;
				afterText.text = "1,000";
			}
		}
	}

	//追加情報を見る
	public void ViewAddInfo()
	{
		// Makes the hidden alert visible in red with the over-fatigue message.
		GameObject.Find ("sbmtAltMsg").GetComponent<Text>().color = new Color(1,0,0,1);
		GameObject.Find ("sbmtAltMsg").GetComponent<Text>().text = Constant.MSG_OVER_FATIGUE;
	}
	//OK押した
	public void SelectOK()
	{
		// Ignores further presses while the window waits to be destroyed.
		if (okflg) 
		{
			return;
		}
		okflg = true;

		//SE
		SoundManager.Instance.PlaySE (SoundManager.ENUM_SE.BUTTON, 0.7f);

		//Proc画面へ
		TransitionScheProc();

		// Passes the ScheduleWindow's selectedSchedule to EventController after
		// ProcScheduleRunning has been sent.
		GameObject.Find ("GameManager").GetComponent<EventController>().CreateSmallEventList( GameObject.Find ("ScheduleWindow").GetComponent<ScheduleManager>().selectedSchedule);

		//チュートリアルに通知
		if(GameObject.Find("TutorialSet")){
			GameObject.Find("TutorialSet").GetComponent<TutorialManager>().ScheduleAction();
		}
		Invoke ("DestroyWindow", Constant.SOUND_WAIT);


	}
	//NO押してみた
	public void SelectNO()
	{
		//SE
		SoundManager.Instance.PlaySE (SoundManager.ENUM_SE.BUTTON, 0.7f);

		//スケジュール画面に戻る
		Invoke ("DestroyWindow", Constant.SOUND_WAIT);

		//スケジュールチュートリアルのフィルターを再表示する
		Invoke ("ShowTutoFilter", Constant.SOUND_WAIT);
	}

	//スケジュール実行画面へ以降
	private void TransitionScheProc()
	{
		GameObject.Find ("ScheduleWindow").SendMessage("ProcScheduleRunning");

	}

	//自作破棄
	private void DestroyWindow()
	{
		Destroy (gameObject);
	}

	//スケジュールチュートリアルのフィルターを再表示
	private void ShowTutoFilter()
	{
		// Runs only while a TutorialSet object exists.
		if (GameObject.Find ("TutorialSet")) {
			GameObject.Find ("Tutorial_Schedule").transform.Find ("filter").gameObject.SetActive(true);
		}	
	}
}
