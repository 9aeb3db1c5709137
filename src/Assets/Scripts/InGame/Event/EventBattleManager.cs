/*
 * Runs a two-round battle event: a semifinal and, if it is won, a final against a second opponent.
 * Start spawns the first opponent and starts the intro text. NextProcess, which moves forward one
 * step per call through stepCount, walks the characters in, and StartProcess begins the fight. The
 * winner is fixed at once by comparing the girl's stat total with an age-based threshold, then
 * shown after timed Invoke delays. A loss, or a final win, reopens the event window and reports a
 * result code to EventManager; a semifinal win swaps in the final opponent and text.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class EventBattleManager : MonoBehaviour
{
	public GameObject messageBox;
	public GameObject opponent;
	public EventData eventData;
	public AdvPartyData opponentData;
	public GameObject maskObj;
	public GameObject winEffect;
	public GameObject loseEffect;
	private GameObject game;
	private GameObject eventWindow;
	private GameData gameData;
	private LocalizeData localize;
	private EventManager eventManager;
	private EventController eventController;
	private EventData.Param battleParam;
	private bool finalFlg = false;
	private int stepCount = 0;
	private string opponentName;
	/// <summary>
	/// Win thresholds indexed by girlAge minus 12, for ages 12 to 21; e.g. age 15 needs 280 in the
	/// semifinal and 480 in the final.
	/// </summary>
	private int[] semiFinalAbility = { 70, 140, 210, 280, 350, 420, 490, 560, 630, 700 };
	private int[] finalAbility = { 120, 240, 360, 480, 600, 720, 840, 960, 1080, 1200 };
	/// <summary>
	/// Row indexes into the localized event sheet for the semifinal and final battle messages.
	/// </summary>
	private const int BATTLE_EVENT_SEMI_FINAL_LINE = 3;
	private const int BATTLE_EVENT_FINAL_LINE = 4;
	/// <summary>
	/// Opponent sprite numbers 0–3 not yet used; CreateOpponent removes the one it picks, so the
	/// final opponent never repeats the semifinal one.
	/// </summary>
	private ArrayList oppoNo = new ArrayList ();

	void Awake ()
	{
		name = "EventBattleWindow";
		game = GameObject.FindGameObjectWithTag ("GameData");
		gameData = game.GetComponent<GameData> ();
		localize = gameData.GetComponent<LocalizeData> ();
		eventController = GameObject.FindGameObjectWithTag ("GameManager").GetComponent<EventController> ();
		eventWindow = GameObject.Find ("ui_front_place").transform.Find ("EventWindow").gameObject;
		eventManager = eventWindow.GetComponent<EventManager> ();
	}

    void Start ()
    {
        battleParam = eventData.sheets[localize.localType].list[BATTLE_EVENT_SEMI_FINAL_LINE];
        // Integer Random.Range excludes its max, so semifinal names come from indexes 0–4 and
        // final names, in FinalProcess, from 5–9.
        opponentName = Constant.OPPONENT_NAME[UnityEngine.Random.Range(0, 5)];
        for (int i = 0; i < 4; i++) {
            oppoNo.Add (i);
        }
        CreateOpponent ();
        StartMessage ();
    }

    private void CreateOpponent ()
    {
        var obj = Instantiate (opponent) as GameObject;
        obj.name = "opponent";
        // Named "opponent" because every later lookup uses GameObject.Find("opponent"); it starts
        // at local x 300 and walks in through MoveStartPosition.
        obj.transform.SetParent (GameObject.Find ("actionObjDaiza").transform);
        obj.transform.localPosition = new Vector2 (300, -30);
        obj.transform.localScale = Vector2.one;
        obj.transform.localRotation = Quaternion.Euler (0, 0, 0);
        int rand = Random.Range (0, oppoNo.Count);
        obj.SendMessage ("SetMiniChara", oppoNo[rand].ToString ());
        oppoNo.RemoveAt (rand);
    }

    public void StartMessage ()
	{
		// The message field holds comma-separated lines, which are handed to the Typewriter as an
		// array.
		string[] tempText = battleParam.message.Split (',');
		tempText = ChangeName (tempText);
		messageBox.GetComponent<Typewriter> ().initMessage (tempText);
		messageBox.GetComponent<Typewriter> ().StartMessage ();
	}

	private string[] ChangeName (string[] text)
	{
		string[] changeNameText = new string[text.Length];
		string[] changeOpponentNameText = new string[text.Length];
		for (int i = 0; i < text.Length; i++) {
			// Placeholders are replaced in two passes: [娘] with the active girl's name first, then
			// [敵] with the opponent name.
			changeNameText [i] = text [i].Replace ("[娘]", gameData.activeGirl.name);
		}
		for (int i = 0; i < text.Length; i++) {
			changeOpponentNameText [i] = changeNameText [i].Replace ("[敵]", opponentName);
		}
		return changeOpponentNameText;
	}

	public void NextProcess ()
	{
        
		// Each call runs the action for the current step and then counts up: 0 walks the player
		// in, 1 walks the semifinal opponent in, 2 does nothing, 3 walks the final opponent in,
		// and later steps do nothing.
		switch (stepCount) {
		case 0:
			maskObj.transform.Find ("actionChara").gameObject.GetComponent <EventAction> ().WalkChara ();
			maskObj.transform.Find ("actionChara").gameObject.GetComponent <EventAction> ().MoveStartPosition ();
			break;
		case 1:
			GameObject.Find ("opponent").GetComponent <EventOpponentAction> ().WalkChara ();
			GameObject.Find ("opponent").GetComponent <EventOpponentAction> ().MoveStartPosition ();
			messageBox.GetComponent<Typewriter> ().InitEventBattleFlg ();
			break;
		case 3:
			GameObject.Find ("opponent").GetComponent <EventOpponentAction> ().ChangeStat (EventOpponentAction.STAT.WALK);
			GameObject.Find ("opponent").GetComponent <EventOpponentAction> ().MoveStartPosition ();
			messageBox.GetComponent<Typewriter> ().InitEventBattleFlg ();
			break;
		default:
			break;
		}
		stepCount++;
	}

	public void StartProcess ()
	{
		messageBox.SetActive (false);
		// The match starts 2 s after the message box is hidden.
		Invoke ("StartMatch", 2f);
	}

	private void StartMatch ()
	{

		maskObj.transform.Find ("actionChara").gameObject.GetComponent<EventAction> ().ChangeStat (EventAction.STAT.ATTACK);
		GameObject.Find ("opponent").GetComponent <EventOpponentAction> ().ChangeStat (EventOpponentAction.STAT.ATTACK);
		// Base stats plus item bonuses; e.g. 100+80+60 with bonuses 20+10+30 gives 300.
		int tempTotalAbility = gameData.activeGirl.strength + gameData.activeGirl.intelligence + gameData.activeGirl.dextality +
			                   gameData.activeGirl.itemStr + gameData.activeGirl.itemInt + gameData.activeGirl.itemDex;
		if (finalFlg) {
			FinalResult (tempTotalAbility);
		} else {
			SemiFinalResult (tempTotalAbility);
		}
	}

	public void SemiFinalResult (int girlTotalAbility)
	{
		// Ages outside 12–21 match no case, so no result is scheduled and both characters stay in
		// ATTACK.
		switch (eventController.girlAge) {
		case 12:
			BattleResult (girlTotalAbility, semiFinalAbility [0]);
			break;
		case 13:
			BattleResult (girlTotalAbility, semiFinalAbility [1]);
			break;
		case 14:
			BattleResult (girlTotalAbility, semiFinalAbility [2]);
			break;
		case 15:
			BattleResult (girlTotalAbility, semiFinalAbility [3]);
			break;
		case 16:
			BattleResult (girlTotalAbility, semiFinalAbility [4]);
			break;
		case 17:
			BattleResult (girlTotalAbility, semiFinalAbility [5]);
			break;
		case 18:
			BattleResult (girlTotalAbility, semiFinalAbility [6]);
			break;
		case 19:
			BattleResult (girlTotalAbility, semiFinalAbility [7]);
			break;
		case 20:
			BattleResult (girlTotalAbility, semiFinalAbility [8]);
			break;
		case 21:
			BattleResult (girlTotalAbility, semiFinalAbility [9]);
			break;
		default:
			break;
		}
	}

	public void FinalResult (int girlTotalAbility)
	{
		switch (eventController.girlAge) {
		case 12:
			BattleResult (girlTotalAbility, finalAbility [0]);
			break;
		case 13:
			BattleResult (girlTotalAbility, finalAbility [1]);
			break;
		case 14:
			BattleResult (girlTotalAbility, finalAbility [2]);
			break;
		case 15:
			BattleResult (girlTotalAbility, finalAbility [3]);
			break;
		case 16:
			BattleResult (girlTotalAbility, finalAbility [4]);
			break;
		case 17:
			BattleResult (girlTotalAbility, finalAbility [5]);
			break;
		case 18:
			BattleResult (girlTotalAbility, finalAbility [6]);
			break;
		case 19:
			BattleResult (girlTotalAbility, finalAbility [7]);
			break;
		case 20:
			BattleResult (girlTotalAbility, finalAbility [8]);
			break;
		case 21:
			BattleResult (girlTotalAbility, finalAbility [9]);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// 勝負後の処理
	/// </summary>
	/// <param name="girlAbility">娘のステータス合計</param>
	/// <param name="necessaryAbility">必要なステータスで勝つか否か</param>

	public void BattleResult (int girlAbility, int necessaryAbility)
	{
		// Ties win. With a total of 300 at age 15 the semifinal (280) is won and the final (480)
		// lost. The result shows 4 s after both sides start attacking.
		if (girlAbility >= necessaryAbility) {
			Invoke ("Victory", 4f);
		} else {
			Invoke ("Lose", 4f);
		}
	}

	private void Victory ()
	{
		maskObj.transform.Find ("actionChara").gameObject.GetComponent<EventAction> ().Victory ();
		GameObject.Find ("opponent").GetComponent <EventOpponentAction> ().Lose ();
		Instantiate (winEffect);
		// After 2 s, VictoryResultProcess either ends the event or moves on to the final.
		Invoke ("VictoryResultProcess", 2f);
	}

	private void Lose ()
	{
		maskObj.transform.Find ("actionChara").gameObject.GetComponent<EventAction> ().Lose ();
		GameObject.Find ("opponent").GetComponent <EventOpponentAction> ().Victory ();
		Instantiate (loseEffect);
		Invoke ("LoseResultProcess", 2f);

	}

	private void LoseResultProcess ()
	{
		// Destroy is deferred to the end of the frame, so ChoiseResult still runs after it. Result
		// codes: 1 for a final loss, 2 for a semifinal loss, and 0 in VictoryResultProcess for a
		// final win.
		if (finalFlg) {
			eventWindow.SetActive (true);
			Destroy (gameObject);
			eventManager.ChoiseResult (1);
		} else {
			eventWindow.SetActive (true);
			Destroy (gameObject);
			eventManager.ChoiseResult (2);
		}
	}

	private void VictoryResultProcess ()
	{
		if (finalFlg) {
			eventWindow.SetActive (true);
			Destroy (gameObject);
			eventManager.ChoiseResult (0);
		} else {
			// The beaten opponent is removed before FinalProcess, so the new one can be found by
			// the same name.
			Destroy (GameObject.Find ("opponent"));
			Invoke ("FinalProcess", 2f);
		}
	}

	private void FinalProcess ()
	{
		// Ends the victory bounce and puts the player back in STOP before the final's intro text.
		maskObj.transform.Find ("actionChara").gameObject.GetComponent<EventAction> ().StopJump ();
		maskObj.transform.Find ("actionChara").gameObject.GetComponent <EventAction> ().StopChara ();
		messageBox.SetActive (true);
		// Set before the next StartMatch, so the second fight uses finalAbility and the final's
		// result codes.
		finalFlg = true;
		battleParam = eventData.sheets [localize.localType].list [BATTLE_EVENT_FINAL_LINE];
		opponentName = Constant.OPPONENT_NAME[UnityEngine.Random.Range(5, 10)];
		CreateOpponent ();
		StartMessage ();
	}
}
