/*
 * Shows the outcome of a finished schedule and writes it into the game data. Start snapshots the
 * active girl's stats and the money, moves a pen along an iTween path, and starts ReflectionData.
 * ReflectionData reads the results held by the ScheduleProc object and fills one panel for each
 * group of five results. It then fills a totals panel with up/down icons and applies the changes
 * to the girl and the money. Taps count only after that: TapResultWindow stamps the window, and
 * EndSchedule restores the music, shows an ad, asks GameManager to judge events and destroys this
 * window. The fade helpers pass their target to the iTween update callback through the targetObj
 * field.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ScheduleResultManager : MonoBehaviour
{

	/// <summary>
	/// Found by tag in Start; its money is added to at the end of ReflectionData.
	/// </summary>
	private GameData game;
	private SaveData.GirlsData activeGirl;
	/// <summary>
	/// One panel per complete group of five results, filled in order, so it needs at least that
	/// many entries.
	/// </summary>
	public GameObject[] WeekObj;
	public GameObject totalObj;
	public GameObject pen;
	public GameObject hanko;
	public GameObject tapMsg;
	public GameObject resultIcon;
	/// <summary>
	/// Index 0 is shown for each GREAT result and index 1 for each FAILED result; other result
	/// types get no icon.
	/// </summary>
	public Sprite[] resultIconSprites;

	//上下アイコンリソース
	public Sprite[] totalUpDownIconSprite;

	//上下アイコンコンポーネント
	public Image[] totalUpDownIcon;

	//上下テキスト
	public Text[] totalUpDownText;

	//基準値
	private int baseStr = 0;
	/// <summary>
	/// The base fields are a snapshot taken in Start before any result is applied; the totals panel
	/// prints them to the left of the arrow.
	/// </summary>
	private int baseInt = 0;
	private int baseDex = 0;
	private int baseApl = 0;
	private int baseMrl = 0;
	private int baseFat = 0;
	private int baseMoney = 0;
	private float baseHeight = 0.0f;
	private float baseWeight = 0.0f;
	private float baseBust = 0.0f;
	private float baseWaist = 0.0f;
	private float baseHip = 0.0f;

	//体型の変化率
	float updownHeight = 0.2f;
	/// <summary>
	/// These fixed amounts are added once per run of ReflectionData, on top of the summed
	/// per-result body changes.
	/// </summary>
	float updownWeight = 0.15f;
	float updownBust = 0.3f;
	float updownWaist = 0.1f;
	float updownHip = 0.3f;

	/// <summary>
	/// Set only when ReflectionData has applied every change; until then TapResultWindow ignores
	/// taps.
	/// </summary>
	private bool TapEndFlg = false;

	//アニメーションターゲット
	private Transform targetObj;

	// Use this for initialization
	void Awake()
	{
		// Renames the instance and moves it under ui_front_place at the parent's origin with unit
		// scale.
		this.name = "ScheduleResult";
		this.transform.SetParent (GameObject.Find ("ui_front_place").transform);
		this.transform.localPosition = new Vector2 (0, 0);
		this.transform.localScale = new Vector2 (1, 1);
	}

	void Start()
	{
		//GameDataを登録
		game = GameObject.FindGameObjectWithTag ("GameData").GetComponent<GameData> ();
		activeGirl = game.activeGirl;

		//基準値を取得
		baseStr = activeGirl.strength;
		baseInt = activeGirl.intelligence;
		baseDex = activeGirl.dextality;
		baseApl = activeGirl.appeal;
		baseMrl = activeGirl.moral;
		baseHeight = activeGirl.height;
		baseWeight = activeGirl.weight;
		baseBust = activeGirl.bust;
		baseWaist = activeGirl.waist;
		baseHip = activeGirl.hip;


		//いくらの基準値取得
		baseMoney = GameObject.FindGameObjectWithTag ("GameData").GetComponent<GameData> ().money;

		//ペンのオブジェクトを表示
		GameObject penObj = Instantiate(pen, new Vector3(-61.368f, 290.92f, 0), Quaternion.identity)as GameObject;
		// VanishPen later finds the pen by this name; iTween calls VanishPen on this window when
		// the 2 s linear move along PenPath completes.
		penObj.name = "penObj";
		penObj.transform.SetParent(GameObject.Find ("ui_popup_place").transform);
		penObj.transform.localScale = new Vector2 (1, 1);

		Hashtable hashtable = new Hashtable();
		hashtable.Add("path", iTweenPath.GetPath("PenPath"));
		hashtable.Add("time", 2f);
		hashtable.Add("oncompletetarget", gameObject);
		hashtable.Add("oncomplete", "VanishPen");
		hashtable.Add("easetype", iTween.EaseType.linear);
		iTween.MoveTo(penObj,hashtable);

		SoundManager.Instance.PlaySE (SoundManager.ENUM_SE.SCH_PEN, 0.7f);
		// A coroutine runs up to its first yield inside StartCoroutine, so ReflectionData reads
		// procResults from ScheduleProc before the Destroy below, which Unity applies only at the
		// end of the frame anyway.
		StartCoroutine ("ReflectionData");

		//スケジュール実行コンポーネントを削除
		Destroy (GameObject.Find ("ScheduleProc"));
	}

	//結果パネルをタップ
	public void TapResultWindow()
	{
		// Taps before ReflectionData has finished do nothing.
		if (TapEndFlg) 
		{
			Destroy(GameObject.Find("tapMsg"));
			// Cleared at once so that a second tap cannot stamp again; the path clear below
			// empties every entry in iTweenPath's shared table, not just PenPath.
			TapEndFlg = false;

			//パスを消す
			iTweenPath.paths.Clear();

			//判子を押す
			GameObject hankoObj = Instantiate(hanko) as GameObject;
			hankoObj.transform.SetParent(gameObject.transform);
			hankoObj.transform.localScale = new Vector2(1,1);
			hankoObj.transform.localPosition = new Vector2 (140f, -279.8f);

			StartCoroutine("EndSchedule");
		}
	}

	//スケジュール終了コルーチン	
	IEnumerator EndSchedule()
	{
		//判子アニメ
		yield return new WaitForSeconds (0.7f);
		// The stamp sound plays 0.7 s after the tap, and the window stays 2 s more before the
		// music, analytics, ad and event check run.
		SoundManager.Instance.PlaySE (SoundManager.ENUM_SE.SCH_HANKO, 0.7f);
		yield return new WaitForSeconds (2f);

		//BGM流す
		SoundManager.Instance.PlayBGM (SoundManager.ENUM_BGM.MAIN,0.6f,true);

		// Analytics is logged only when its instance exists. The two SendMessage calls below need
		// receivers with those method names on ISManager and GameManager.
		if (GoogleAnalytics.instance) {
			GoogleAnalytics.instance.LogScreen("ScheduleEnd");
		}

		//広告の処理
		GameObject.FindGameObjectWithTag ("ISManager").SendMessage ("ViewInterstatial_Schedule");
		//イベント判定を呼び出す
		GameObject.Find ("GameManager").SendMessage ("JudgeEvent");

		//自分のオブジェクト削除
		Destroy (gameObject);
	}

	private void VanishPen()
	{
		// Finds the pen by the name given in Start.
		Destroy (GameObject.Find ("penObj"));
	}

	//ループ
	IEnumerator ReflectionData()
	{
		// Read before the first yield, while ScheduleProc still exists.
		ScheduleProcManager.ProcResult[] results = GameObject.Find ("ScheduleProc").GetComponent<ScheduleProcManager> ().procResults;

		//少し間を置く
		yield return new WaitForSeconds (0.5f);

		//変化値計算
		int change_total_str = 0;
		int change_total_int = 0;
		int change_total_dex = 0;
		int change_total_apeal = 0;
		int change_total_moral = 0;
		int change_total_fatigue = 0;
		int change_total_reward = 0;

		// Per-week sums, reset after each group of five; only complete groups are added into the
		// change_total_ values.
		int change_str = 0;
		int change_int = 0;
		int change_dex = 0;
		int change_apeal = 0;
		int change_moral = 0;
		int change_fatigue = 0;
		int change_reward = 0;
		// Index into WeekObj, advanced once per group.
		int week = 0;

		//回数用
		int cntGreat = 0;
		int cntFailed = 0;

		//体型用の一時的な値
		decimal changeHeight = 0;
		// Body changes are summed in decimal over every result, not per week, and are applied in
		// one step at the end.
		decimal changeWeight = 0;
		decimal changeBust = 0;
		decimal changeWaist = 0;
		decimal changeHip = 0;
		// The counter is 1-based, so the 5th, 10th and later multiples of five close a group.
		int i = 1;
		// Example: with 10 results, week 0 shows the sums of results 1 to 5 and week 1 those of
		// results 6 to 10. With 12 results, results 11 and 12 still add to the body changes but
		// never reach a panel or the totals.
		foreach (ScheduleProcManager.ProcResult result in results)
		{
			//計算
			change_str += result.status_str;
			change_int += result.status_int;
			change_dex += result.status_dex;
			change_apeal += result.status_apeal;
			change_moral += result.status_moral;
			change_fatigue += result.status_fatigue;
			change_reward += result.reward;

			//大成功小成功のカウントアップ
			if (result.result == (int)Constant.SUCCESS_TYPE.GREAT) {
				cntGreat = cntGreat + 1;
			}
			if (result.result == (int)Constant.SUCCESS_TYPE.FAILED) {
				cntFailed = cntFailed + 1;
			}

			//体型の計算
			changeHeight += (decimal)result.height;
			changeWeight += (decimal)result.weight;
			changeBust += (decimal)result.bust;
			changeWaist += (decimal)result.waist;
			changeHip += (decimal)result.hip;

			//5日働いたら反映
			if (i % 5 == 0) {
				// Each panel appears 0.2 s after the previous one, which also lets its 0.1 s fade
				// finish before targetObj is reassigned.
				yield return new WaitForSeconds (0.2f);

				// The panel is labelled with the name of the last result in the group.
				Transform target = WeekObj [week].transform;

				//仕事を表示
				target.Find ("name").GetComponent<Text> ().text = result.name;

				//週ごとに反映
				target.Find ("str").GetComponent<Text> ().text = change_str.ToString ();
				target.Find("int").GetComponent<Text>().text = change_int.ToString();
				target.Find("dex").GetComponent<Text>().text = change_dex.ToString();
				target.Find("apl").GetComponent<Text>().text = change_apeal.ToString();
				target.Find("mrl").GetComponent<Text>().text = change_moral.ToString();

				//お金
				target.Find("money").GetComponent<Text>().text = change_reward.ToString();

				//アイコン作成
				for (int j = 0; j < cntGreat; j++)
				{
					// One icon for each GREAT in this group is appended under iconPlace; the
					// FAILED icons follow.
					GameObject icon = Instantiate(resultIcon) as GameObject;
					icon.transform.SetParent(target.Find("iconPlace").transform);
					icon.transform.localScale = Vector2.one;

					icon.GetComponent<Image>().sprite = resultIconSprites[0];
				}
				for (int j = 0; j < cntFailed; j++)
				{
					GameObject icon = Instantiate(resultIcon) as GameObject;
					icon.transform.SetParent(target.Find("iconPlace").transform);
					icon.transform.localScale = Vector2.one;

					icon.GetComponent<Image>().sprite = resultIconSprites[1];
				}

				//合計値に反映
				change_total_str += change_str;
				change_total_int += change_int;
				change_total_dex += change_dex;
				change_total_apeal += change_apeal;
				change_total_moral += change_moral;
				// Fatigue is summed and applied, but no week panel or total shows it.
				change_total_fatigue += change_fatigue;
				change_total_reward += change_reward;

				//0に戻す
				change_str = 0;
				change_int = 0;
				change_dex = 0;
				change_apeal = 0;
				change_moral = 0;
				change_fatigue = 0;
				change_reward = 0;
				cntGreat = 0;
				cntFailed = 0;

				//週間アニメーション
				FadeInTextAnimation (target);
				week++;
			}

			i++;
		}

		yield return new WaitForSeconds (0.1f);

		//↑の合算版
		int changeTotalStr = baseStr + change_total_str;
		// Display totals are clamped to MIN_STATUS..MAX_STATUS.
		if (changeTotalStr > Constant.MAX_STATUS) {
			changeTotalStr = Constant.MAX_STATUS;
		} else 	if (changeTotalStr < Constant.MIN_STATUS) {
			changeTotalStr = Constant.MIN_STATUS;
		}

		int changeTotalInt = baseInt + change_total_int;
		if (changeTotalInt > Constant.MAX_STATUS) {
			changeTotalInt = Constant.MAX_STATUS;
		} else 	if (changeTotalInt < Constant.MIN_STATUS) {
			changeTotalInt = Constant.MIN_STATUS;
		}

		int changeTotalDex = baseDex + change_total_dex;
		if (changeTotalDex > Constant.MAX_STATUS) {
			changeTotalDex = Constant.MAX_STATUS;
		} else 	if (changeTotalDex < Constant.MIN_STATUS) {
			changeTotalDex = Constant.MIN_STATUS;
		}

		int changeTotalApl = baseApl + change_total_apeal;
		if (changeTotalApl > Constant.MAX_STATUS) {
			changeTotalApl = Constant.MAX_STATUS;
		} else 	if (changeTotalApl < Constant.MIN_STATUS) {
			changeTotalApl = Constant.MIN_STATUS;
		}
		int changeTotalMrl = baseMrl + change_total_moral;
		if (changeTotalMrl > Constant.MAX_STATUS) {
			changeTotalMrl = Constant.MAX_STATUS;
		} else 	if (changeTotalMrl < Constant.MIN_STATUS) {
			changeTotalMrl = Constant.MIN_STATUS;
		}


		Transform targetTotal = totalObj.transform;

		//表示
		targetTotal.Find("str").GetComponent<Text>().text = baseStr.ToString ("n0") + " ⇒ " + changeTotalStr.ToString ("n0");
		targetTotal.Find("int").GetComponent<Text>().text = baseInt.ToString("n0") + " ⇒ " + changeTotalInt.ToString("n0");
		targetTotal.Find("dex").GetComponent<Text>().text = baseDex.ToString("n0") + " ⇒ " + changeTotalDex.ToString("n0");
		targetTotal.Find("apl").GetComponent<Text>().text = baseApl.ToString("n0") + " ⇒ " + changeTotalApl.ToString("n0");
		targetTotal.Find("mrl").GetComponent<Text>().text = baseMrl.ToString("n0") + " ⇒ " + changeTotalMrl.ToString("n0");
		// Money on the totals panel is not clamped.
		targetTotal.Find("money").GetComponent<Text>().text = baseMoney.ToString("n0") + " ⇒ " + (baseMoney + change_total_reward).ToString("n0");
		
		//パラメータ上下テキスト
		totalUpDownText[0].text = Mathf.Abs(change_total_str).ToString("n0");
		// The up/down row shows the size of the raw total change: sprite 0 for a loss, 2 for a
		// gain, 1 for none; index 5 is money. When a stat was clamped, this number can differ from
		// the gap between the two values shown above.
		if (change_total_str < 0) {
			totalUpDownIcon[0].sprite = totalUpDownIconSprite[0];
		} else if (change_total_str > 0) {
			totalUpDownIcon[0].sprite = totalUpDownIconSprite[2];
		} else {
			totalUpDownIcon[0].sprite = totalUpDownIconSprite[1];
		}

		totalUpDownText[1].text = Mathf.Abs(change_total_int).ToString("n0");
		if (change_total_int < 0) {
			totalUpDownIcon[1].sprite = totalUpDownIconSprite[0];
		} else if (change_total_int > 0) {
			totalUpDownIcon[1].sprite = totalUpDownIconSprite[2];
		} else {
			totalUpDownIcon[1].sprite = totalUpDownIconSprite[1];
		}

		totalUpDownText[2].text = Mathf.Abs(change_total_dex).ToString("n0");
		if (change_total_dex < 0) {
			totalUpDownIcon[2].sprite = totalUpDownIconSprite[0];
		} else if (change_total_dex > 0) {
			totalUpDownIcon[2].sprite = totalUpDownIconSprite[2];
		} else {
			totalUpDownIcon[2].sprite = totalUpDownIconSprite[1];
		}

		totalUpDownText[3].text = Mathf.Abs(change_total_apeal).ToString("n0");
		if (change_total_apeal < 0) {
			totalUpDownIcon[3].sprite = totalUpDownIconSprite[0];
		} else if (change_total_apeal > 0) {
			totalUpDownIcon[3].sprite = totalUpDownIconSprite[2];
		} else {
			totalUpDownIcon[3].sprite = totalUpDownIconSprite[1];
		}

		totalUpDownText[4].text = Mathf.Abs(change_total_moral).ToString("n0");
		if (change_total_moral < 0) {
			totalUpDownIcon[4].sprite = totalUpDownIconSprite[0];
		} else if (change_total_moral > 0) {
			totalUpDownIcon[4].sprite = totalUpDownIconSprite[2];
		} else {
			totalUpDownIcon[4].sprite = totalUpDownIconSprite[1];
		}

		totalUpDownText[5].text = Mathf.Abs(change_total_reward).ToString("n0");
		if (change_total_reward < 0) {
			totalUpDownIcon[5].sprite = totalUpDownIconSprite[0];
		} else if (change_total_reward > 0) {
			totalUpDownIcon[5].sprite = totalUpDownIconSprite[2];
		} else {
			totalUpDownIcon[5].sprite = totalUpDownIconSprite[1];
		}




		//フェードイン
		FadeInTextAnimation (targetTotal);

		//上下表示アニメーション
		FadeInUpDown ();

		//反映
		activeGirl.strength = activeGirl.strength + change_total_str;
		// The girl's stats get the same clamp, applied to their current values.
		if (activeGirl.strength > Constant.MAX_STATUS) {
			activeGirl.strength = Constant.MAX_STATUS;
		} else 	if (activeGirl.strength < Constant.MIN_STATUS) {
			activeGirl.strength = Constant.MIN_STATUS;
		}


		activeGirl.intelligence = activeGirl.intelligence + change_total_int;
		if (activeGirl.intelligence > Constant.MAX_STATUS) {
			activeGirl.intelligence = Constant.MAX_STATUS;
		} else 	if (activeGirl.intelligence < Constant.MIN_STATUS) {
			activeGirl.intelligence = Constant.MIN_STATUS;
		}

		activeGirl.dextality = activeGirl.dextality + change_total_dex;
		if (activeGirl.dextality > Constant.MAX_STATUS) {
			activeGirl.dextality = Constant.MAX_STATUS;
		} else 	if (activeGirl.dextality < Constant.MIN_STATUS) {
			activeGirl.dextality = Constant.MIN_STATUS;
		}

		activeGirl.appeal = activeGirl.appeal + change_total_apeal;
		if (activeGirl.appeal > Constant.MAX_STATUS) {
			activeGirl.appeal = Constant.MAX_STATUS;
		} else 	if (activeGirl.appeal < Constant.MIN_STATUS) {
			activeGirl.appeal = Constant.MIN_STATUS;
		}

		activeGirl.moral = activeGirl.moral + change_total_moral;
		if (activeGirl.moral > Constant.MAX_STATUS) {
			activeGirl.moral = Constant.MAX_STATUS;
		} else 	if (activeGirl.moral < Constant.MIN_STATUS) {
			activeGirl.moral = Constant.MIN_STATUS;
		}

		activeGirl.fatigue = activeGirl.fatigue + change_total_fatigue;
		if (activeGirl.fatigue > Constant.MAX_STATUS) {
			activeGirl.fatigue = Constant.MAX_STATUS;
		} else 	if (activeGirl.fatigue < Constant.MIN_STATUS) {
			activeGirl.fatigue = Constant.MIN_STATUS;
		} 

		// After the clamp, fatigue also gets a floor of 0, so it stays non-negative even if
		// MIN_STATUS is below zero.
		if (activeGirl.fatigue < 0) {
			activeGirl.fatigue = 0;
		}
		// Money changes by the total reward with no bound.
		game.money = game.money + change_total_reward;

		//体型反映
		activeGirl.height = activeGirl.height + (float)((decimal)updownHeight + changeHeight);
		// Each body value grows by its fixed rate plus the summed result changes; for example,
		// height with rate 0.2 and three results of 0.1 each rises by 0.5.
		activeGirl.weight = activeGirl.weight + (float)((decimal)updownWeight + changeWeight);
		activeGirl.bust = activeGirl.bust + (float)((decimal)updownBust + changeBust);
		activeGirl.waist = activeGirl.waist + (float)((decimal)updownWaist + changeWaist);
		activeGirl.hip = activeGirl.hip + (float)((decimal)updownHip + changeHip);

		//・タップして続ける
		TapEndFlg = true;
		// The tap gate is now open; the message is named tapMsg so that TapResultWindow can find
		// and remove it.
		GameObject tapMsgObj = Instantiate (tapMsg) as GameObject;
		tapMsgObj.name = "tapMsg";
		tapMsgObj.transform.SetParent (gameObject.transform);
		tapMsgObj.transform.localScale = new Vector2 (1, 1);
		tapMsgObj.transform.localPosition = new Vector2 (115.6f, -345.2f);
	}
	
	//フェードインアニメーション
	private void FadeInTextAnimation(Transform targetWeek)
	{
		// Stores the target for FadeInText, which iTween calls on this GameObject with a value
		// from 0 to 1 over 0.1 s.
		targetObj = targetWeek;

		//iTween用ハッシュ
		Hashtable hashtable =  new Hashtable();
		hashtable.Add("from",0f);
		hashtable.Add("to",1f);
		hashtable.Add("time",0.1f);
		hashtable.Add("onupdate","FadeInText");
		iTween.ValueTo(gameObject,hashtable);
	}
	private void	FadeInText(float value)
	{
		// Black with the given alpha, applied to every text on the panel.
		Color targetWeekColor = new Color (0, 0, 0, value);

		// name and strArrow are looked up first, so a panel may lack them; the other six children
		// must exist on every panel passed in.
		if (targetObj.Find ("name")) {
			targetObj.Find ("name").GetComponent<Text> ().color = targetWeekColor;
		}

		targetObj.Find ("str").GetComponent<Text> ().color = targetWeekColor;
		targetObj.Find ("int").GetComponent<Text> ().color = targetWeekColor;
		targetObj.Find ("dex").GetComponent<Text> ().color = targetWeekColor;
		targetObj.Find ("apl").GetComponent<Text> ().color = targetWeekColor;
		targetObj.Find ("mrl").GetComponent<Text> ().color = targetWeekColor;
		targetObj.Find ("money").GetComponent<Text> ().color = targetWeekColor;

		if (targetObj.Find ("strArrow")) {
			targetObj.Find ("strArrow").GetComponent<Image> ().color = targetWeekColor;
		}
	}
	//上下表示フェードイン
	private void FadeInUpDown()
	{
		//iTween用ハッシュ
		Hashtable hashtable =  new Hashtable();
		hashtable.Add("from",0f);
		hashtable.Add("to",1f);
		hashtable.Add("time",0.1f);
		hashtable.Add("onupdate","FadeInUpDownProc");
		iTween.ValueTo(gameObject,hashtable);
	}

	private void	FadeInUpDownProc(float value)
	{
		// Icons fade in white and texts black with the same alpha, over every entry in both
		// arrays.
		Color upDownIcon = new Color (1, 1, 1, value);
		for (int i = 0; i < totalUpDownIcon.Length; i++) 
		{
			totalUpDownIcon [i].color = upDownIcon;
		}

		Color upDownText = new Color (0, 0, 0, value);
		for (int i = 0; i < totalUpDownText.Length; i++) 
		{
			totalUpDownText [i].color = upDownText;
		}
	}
}
