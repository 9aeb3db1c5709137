/*
 * Plays one event window built from a sheet row. SetEventData must set eventDataParam before Start
 * runs, because Start ends by showing that row's message. In a row, per-choice values are
 * '/'-separated slots picked by a choice index, and message text is split into pages on ','. After
 * the message, EventProcess branches to a choice panel, the dance or battle window, an ending stat
 * check, or the birthday gift panel, and each of these leads back to ChoiseResult. ChoiseResult
 * either chains to the next row through EventController.NextEvent or shows the end message, and
 * EventEndProcess applies the results, moves the game flow on and destroys the window.
 */
using UnityEngine;

public class EventManager : MonoBehaviour
{
	GameObject game;
	GameData gameData;

	public GameObject eventCharaBase;
	public GameObject messageBox;
	public GameObject choicesSet;
	public GameObject battleSet;
	public GameObject danceSet;
	public GameObject birthSet;
	public GameObject success;
	public GameObject fail;

	/// <summary>
	/// Holds the current row; SetEventData replaces it when events chain.
	/// </summary>
	EventData.Param eventDataParam;
	bool eventProcess;
	string[] eventMessage_2;

	EventController eventController;

	ItemController itemController;

	/// <summary>
	/// The last choice index; EventProcess reads it in a big event to pick the dance window (0) or
	/// the battle window (any other value).
	/// </summary>
	int choiceNum;

	GameManager gameManager;

	// Use this for initialization
	void Start ()
	{

		game = GameObject.FindGameObjectWithTag("GameData");
		gameData = game.GetComponent<GameData>();
		gameManager = GameObject.FindGameObjectWithTag ("GameManager").GetComponent<GameManager>();
		itemController = game.GetComponent<ItemController>();

		eventController =  GameObject.Find("GameManager").GetComponent<EventController> ();

		//キャラクターをプレハブから読み込んで挿入
		GameObject chara = Instantiate(Resources.Load(Constant.CHARA_PREFAB + "chara" + gameData.activeGirl.step.ToString())) as GameObject;

		chara.name = "chara";
		chara.transform.SetParent(eventCharaBase.transform);
		chara.transform.localScale = Vector2.one;
		chara.transform.localPosition = Vector2.zero;

		// The tap script and all four tap zones are turned off, so the character in the event only
		// displays.
		chara.GetComponent<CharactorTap>().enabled = false;
		chara.transform.Find("headTap").gameObject.SetActive(false);
		chara.transform.Find("Bustap").gameObject.SetActive(false);
		chara.transform.Find("Otherap").gameObject.SetActive(false);
		chara.transform.Find("Otherap2").gameObject.SetActive(false);

		// Body and face are set to opaque white, so both images show unchanged.
		chara.transform.Find("CharactorBody").GetComponent<UnityEngine.UI.Image>().color = new Color(1f,1f,1f,1f);
		chara.transform.Find("CharactorFace").GetComponent<UnityEngine.UI.Image>().color = new Color(1f,1f,1f,1f);
		StartMessage();
	}

	public void SetEventData(EventData.Param occurEventData)
	{
		eventDataParam = occurEventData;

		// A "-" keeps the current background and music; the BGM changes only together with the
		// background.
		if(eventDataParam.event_background != "-")
		{
			SetEventBackGround(eventDataParam.event_background);
			SetEventMusic(eventDataParam.event_bgm);
		}

		// In the prefab column, "del" clears the EventPrefab children, "-" leaves them alone, and
		// any other name replaces them with that prefab.
		if(eventDataParam.prefab != "del")
		{
			if(eventDataParam.prefab != "-")
			{
				GameObject destroyObj = transform.Find("EventPrefab").gameObject;

				foreach(Transform child in destroyObj.transform)
				{
					Destroy(child.gameObject);
				}

				GameObject prefab = Instantiate(Resources.Load("Event/Prefabs/" + eventDataParam.prefab)) as GameObject;
				prefab.transform.SetParent(transform.Find("EventPrefab"));
				// The prefab's own local position is converted from screen to world coordinates,
				// and the result is stored back as its local position.
				prefab.transform.localPosition = Camera.main.ScreenToWorldPoint( prefab.transform.localPosition);
				prefab.transform.localScale  = Vector2.one;
			}
		}else{
			GameObject destroyObj = transform.Find("EventPrefab").gameObject;

			foreach(Transform child in destroyObj.transform)
			{
				Destroy(child.gameObject);
			}
		}
	}

	/// <summary>
	/// 背景を設定
	/// </summary>
	void SetEventBackGround(string spriteName)
	{
		transform.Find("EventBg").GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite>("Event/BackGround/" + spriteName);
	}
	/// <summary>
	/// メッセージ開始
	/// </summary>
	public void StartMessage()
	{
		string[] splitMessage = eventDataParam.message.Split(',');
		splitMessage = ChangeGirlName(splitMessage);
		messageBox.GetComponent<Typewriter>().initMessage(splitMessage);
		messageBox.GetComponent<Typewriter>().StartMessage();
	}

	/// <summary>
	/// イベント終わりメッセージ
	/// </summary>
	public void EvenetEndMessage(int choice)
	{
		// The slot for the choice is picked first and then split into pages; for example, "a,b/c"
		// with choice 1 gives ["c"].
		string[] splitMessage = eventDataParam.Result_Message.Split('/')[choice].Split(',');
		splitMessage = ChangeGirlName(splitMessage);
		// The event flags and the choice are given to the Typewriter before the message is loaded
		// and started.
		messageBox.GetComponent<Typewriter>().InitEventFlag();
		messageBox.GetComponent<Typewriter>().EventEndFlag();
		messageBox.GetComponent<Typewriter>().SetEventEndChoise(choice);
		messageBox.GetComponent<Typewriter>().initMessage(splitMessage);
		messageBox.GetComponent<Typewriter>().StartMessage();
	}

	public void EventEndProcess(int choice)
	{
		// Each result column holds one integer per choice slot; int.Parse throws on "-" or on text
		// that is not a number.
		gameData.activeGirl.strength += int.Parse(eventDataParam.result_str.Split('/')[choice]);
		gameData.activeGirl.intelligence += int.Parse(eventDataParam.result_int.Split('/')[choice]);
		gameData.activeGirl.dextality += int.Parse(eventDataParam.result_dex.Split('/')[choice]);
		gameData.activeGirl.appeal += int.Parse(eventDataParam.result_apl.Split('/')[choice]);
		gameData.activeGirl.moral += int.Parse(eventDataParam.result_mrl.Split('/')[choice]);

		// Likability is not stored on the girl here; a non-zero value is passed on to
		// UIManager.ActionAddHart.
		int addHart = int.Parse(eventDataParam.result_Likability.Split('/')[choice]);
		if(addHart != 0)
		{
			GameObject.Find("Set_UI").GetComponent<UIManager>().ActionAddHart(int.Parse(eventDataParam.result_Likability.Split('/')[choice]));
		}
		gameData.activeGirl.renown += int.Parse(eventDataParam.result_renown.Split('/')[choice]);

		// Clamping runs only after all additions, so each stat and renown ends up within
		// MIN_STATUS..MAX_STATUS.
		if(gameData.activeGirl.strength > Constant.MAX_STATUS)
		{
			gameData.activeGirl.strength = Constant.MAX_STATUS;
		}
		if(gameData.activeGirl.strength < Constant.MIN_STATUS)
		{
			gameData.activeGirl.strength = Constant.MIN_STATUS;
		}

		if(gameData.activeGirl.intelligence > Constant.MAX_STATUS)
		{
			gameData.activeGirl.intelligence = Constant.MAX_STATUS;
		}
		if(gameData.activeGirl.intelligence < Constant.MIN_STATUS)
		{
			gameData.activeGirl.intelligence = Constant.MIN_STATUS;
		}

		if(gameData.activeGirl.dextality > Constant.MAX_STATUS)
		{
			gameData.activeGirl.dextality = Constant.MAX_STATUS;
		}
		if(gameData.activeGirl.dextality < Constant.MIN_STATUS)
		{
			gameData.activeGirl.dextality = Constant.MIN_STATUS;
		}

		if(gameData.activeGirl.appeal > Constant.MAX_STATUS)
		{
			gameData.activeGirl.appeal = Constant.MAX_STATUS;
		}
		if(gameData.activeGirl.appeal < Constant.MIN_STATUS)
		{
			gameData.activeGirl.appeal = Constant.MIN_STATUS;
		}

		if(gameData.activeGirl.moral > Constant.MAX_STATUS)
		{
			gameData.activeGirl.moral = Constant.MAX_STATUS;
		}
		if(gameData.activeGirl.moral < Constant.MIN_STATUS)
		{
			gameData.activeGirl.moral = Constant.MIN_STATUS;
		}

		if(gameData.activeGirl.renown > Constant.MAX_STATUS)
		{
			gameData.activeGirl.renown = Constant.MAX_STATUS;
		}
		if(gameData.activeGirl.renown < Constant.MIN_STATUS)
		{
			gameData.activeGirl.renown = Constant.MIN_STATUS;
		}

		// A "-" in ending_flg leaves specialEnding unchanged.
		if(eventDataParam.ending_flg != "-")
		{
			gameData.activeGirl.specialEnding = int.Parse(eventDataParam.ending_flg.Split('/')[choice]);
		}

		gameData.money += int.Parse(eventDataParam.result_money.Split('/')[choice]);

		if(eventDataParam.result_item.Split('/')[choice] != "-")
		{
			// Item ids in the sheet start at 1, so GetItemData is given the id minus 1.
			ItemData.Param itemParam = itemController.GetItemData(int.Parse(eventDataParam.result_item.Split('/')[choice])-1);
			SaveData.MyItemData lootItem = new SaveData.MyItemData();
			lootItem.itemDetail = itemParam;
			itemController.LootItemToBag(lootItem);
		}

		// Big and ending events clear both flags and ask for the next event; a birthday event goes
		// on to SmallEvent; any other event passes time.
		if(eventController.bigEventFlg || eventController.endingEventFlg)
		{
			eventController.bigEventFlg = false;
			eventController.endingEventFlg = false;
			eventController.JudgeNextEvent();
		}else if(eventController.birthEventFlg)
		{
			eventController.birthEventFlg = false;
			eventController.SmallEvent();
			
		}else{
			GameObject.Find("GameManager").GetComponent<GameManager>().PassTime();
		}




		// The toast is skipped if the whole column is "-" or if the slot for this choice is "-".
		if(eventDataParam.toast_message != "-")
		{
			if(eventDataParam.toast_message.Split('/')[choice]!="-")
			{
				gameManager.SendMessage("ShowToast", eventDataParam.toast_message.Split('/')[choice]);
			}
		}

		// The window is destroyed only after every read of eventDataParam above has finished.
		Destroy(this.gameObject);
	}

	public void EventProcess()
	{
		// A row with choices always shows the choice panel, whatever event flags are set.
		if(eventDataParam.choices != "-")
		{
			GameObject choice = (GameObject)Instantiate(choicesSet);
			choice.transform.SetParent(this.gameObject.transform);
			choice.transform.localScale = Vector2.one;
			choice.transform.localPosition = Vector2.zero;
			choice.GetComponent<EventChoices>().SetChoicesData(eventDataParam);
		}else if(eventController.bigEventFlg)
		{
			if(choiceNum == 0)
			{
				// The window is hidden, not destroyed, because the dance result (ResultProcess)
				// turns it back on and calls ChoiseResult on it.
				this.gameObject.SetActive(false);
				GameObject dance = (GameObject)Instantiate(danceSet);
				dance.transform.SetParent(GameObject.Find("ui_front_place").transform);
				dance.transform.localScale = Vector2.one;
				dance.transform.localPosition = Vector2.zero;
			}else{
				this.gameObject.SetActive(false);
				GameObject battle = (GameObject)Instantiate(battleSet);
				battle.transform.SetParent(GameObject.Find("ui_front_place").transform);
				battle.transform.localScale = Vector2.one;
				battle.transform.localPosition = Vector2.zero;
			}
		}else if(eventController.endingEventFlg)
		{
			JudgeEndingEventSuccess();
		}else if(eventController.birthEventFlg)
		{
			BirthDayEvent();
		}
	}

	/// <summary>
	/// Callers pass 0–2 from the dance result, 0 or 1 from the ending check, and 0–3 from the
	/// birthday handlers; the same index selects the face, NextLine, result and toast slots.
	/// </summary>
	public void ChoiseResult(int choice)
	{
		choiceNum = choice;

		/*表情変え*/
		transform.Find("EventCharactorBase").transform.Find("chara").transform.Find("CharactorFace").GetComponent<UnityEngine.UI.Image>().sprite
		 	= Resources.Load<Sprite>(Constant.CHARA_GRAPHIC_FACE+gameData.activeGirl.step+"_"+eventDataParam.face_no.Split('/')[choice]);

		/*ネクストイベント呼び出し*/
		string[] NextEvent = eventDataParam.NextLine.Split('/');
		// A "-" slot ends the chain with the end message; otherwise the number is the next row
		// handed to NextEvent.
		if(NextEvent[choice] == "-")
		{
			/*イベント終わりメッセージ*/
			EvenetEndMessage(choice);
		}else{
			messageBox.GetComponent<Typewriter>().InitEventFlag();
			eventController.NextEvent(int.Parse(NextEvent[choice]));
		}
	}

	private string[] ChangeGirlName(string[] text)
	{
		string[] resultText = new string[text.Length];

		for(int i=0;i<text.Length;i++)
		{
			resultText[i] = text[i].Replace("[娘]",gameData.activeGirl.name);
		}

		return resultText;
	}

	private void JudgeEndingEventSuccess()
	{
		int allStr = gameData.activeGirl.strength + gameData.activeGirl.itemStr;
		int allInt = gameData.activeGirl.intelligence + gameData.activeGirl.itemInt;
		int allDex = gameData.activeGirl.dextality + gameData.activeGirl.itemDex;
		int allApl = gameData.activeGirl.appeal + gameData.activeGirl.itemApeal;
		int allMrl = gameData.activeGirl.moral + gameData.activeGirl.itemMoral;
		int allRenown = gameData.activeGirl.renown;

		bool totalSuccess = false;

		// Strength, intelligence, dexterity and appeal (with item bonuses) and renown must each
		// reach their thresholds before moral is checked.
		if(allStr >= eventDataParam.event_str && allInt >= eventDataParam.event_int
			&& allDex >= eventDataParam.event_dex && allApl >= eventDataParam.event_apl
		    && allRenown >= eventDataParam.event_renown)
		{
			// The sign of event_mrl sets the moral rule: 0 means no check, a positive value is a
			// minimum, and a negative value is a maximum; for example, -20 passes at moral -25 but
			// fails at -10.
			if(eventDataParam.event_mrl == 0)
			{
				totalSuccess = true;
			}else if(eventDataParam.event_mrl > 0){
				if(allMrl >= eventDataParam.event_mrl)
				{
					totalSuccess = true;
				}
			}else{
				if(allMrl <= eventDataParam.event_mrl)
				{
					totalSuccess = true;
				}
			}
		}

		if(totalSuccess)
		{
			// The success or fail prefab is created without a parent, and the result index is 0
			// for success and 1 for failure.
			Instantiate(success);
			ChoiseResult(0);
		}else{
			Instantiate(fail);
			ChoiseResult(1);
		}
	}

	private void BirthDayEvent()
	{
		GameObject birth = (GameObject)Instantiate(birthSet);
		birth.transform.SetParent(this.gameObject.transform);
	}

	public void BirthDayEndProcess(SaveData.MyItemData itemData)
	{
		string birthStatus =  BirthStatusUp(itemData);

		GameObject.Find("Set_UI").GetComponent<UIManager>().ActionAddHart(itemData.itemDetail.favor);
		// The sign of favor picks the result: positive gives 0, zero gives 1, and negative gives
		// 2.
		if(itemData.itemDetail.favor == 0)
		{
			ChoiseResult(1);
		}else if(itemData.itemDetail.favor >= 1)
		{
			ChoiseResult(0);
		}else if(itemData.itemDetail.favor <= -1)
		{
			ChoiseResult(2);
		}

		// "+" is added only for positive values; a negative favor already prints its own minus
		// sign.
		if(itemData.itemDetail.favor > 0)
		{
			birthStatus += " 好感度+" + itemData.itemDetail.favor;
		}else {
			birthStatus += " 好感度" + itemData.itemDetail.favor;
		}

		gameManager.SendMessage("ShowToast", birthStatus);
	}

	public void BirthDayEndProcessGold(int gold)
	{
		int up = 0;
		// Gold maps to a likability change: 0 gives -10 and result 3, 500 gives 1, 1000 gives 5,
		// and 10000 gives 10. Any other amount leaves up at 0, calls no ChoiseResult, and shows
		// "好感度0".
		if(gold == 0)
		{
			up = -10;
			ChoiseResult(3);
		}else if(gold == 500)
		{
			up = 1;
			ChoiseResult(0);
		}else if(gold == 1000)
		{
			up = 5;
			ChoiseResult(0);
		}else if(gold == 10000)
		{
			up = 10;
			ChoiseResult(0);
		}
		string text;
		if(up > 0)
		{
			text = "好感度+";
		}else {
			text = "好感度";
		}

		gameManager.SendMessage("ShowToast", text+up);
		GameObject.FindGameObjectWithTag("UI").GetComponent<UIManager>().ActionAddHart(up);
	}

	private string BirthStatusUp(SaveData.MyItemData itemData)
	{
		string birthStatusText = string.Empty;

		bool flg = false;

		// Changes are added without clamping. Only positive increases are listed, with flg adding
		// a space between entries; for example, str 3 and int 2 give "筋力+3 知力+2".
		gameData.activeGirl.strength += itemData.itemDetail.up_str;
		if(itemData.itemDetail.up_str > 0)
		{
			birthStatusText = "筋力+" + itemData.itemDetail.up_str;
			flg = true;
		}
		gameData.activeGirl.intelligence += itemData.itemDetail.up_int;
		if(itemData.itemDetail.up_int > 0)
		{
			if(flg)
			{
				birthStatusText += " ";
			}
			birthStatusText += "知力+" + itemData.itemDetail.up_int;
			flg = true;
		}
		gameData.activeGirl.dextality += itemData.itemDetail.up_dex;
		if(itemData.itemDetail.up_dex > 0)
		{
			if(flg)
			{
				birthStatusText += " ";
			}
			birthStatusText += "敏捷力+" + itemData.itemDetail.up_dex;
			flg = true;
		}
		gameData.activeGirl.appeal += itemData.itemDetail.up_apl;
		if(itemData.itemDetail.up_apl > 0)
		{
			if(flg)
			{
				birthStatusText += " ";
			}
			birthStatusText += "魅力+" + itemData.itemDetail.up_apl;
			flg = true;
		}
		gameData.activeGirl.moral += itemData.itemDetail.up_mrl;
		if(itemData.itemDetail.up_mrl > 0)
		{
			if(flg)
			{
				birthStatusText += " ";
			}
			birthStatusText += "礼仪+" + itemData.itemDetail.up_mrl;
		}
		return birthStatusText;
	}

	/// <summary>
	/// イベントごとのBGM
	/// </summary>
	private void SetEventMusic (string eventBgName)
	{
		SoundManager.ENUM_BGM evetSound;
		
		//ファイル名で分岐
		switch (eventBgName)
		{
		// The background name also picks the BGM, and any name not listed falls back to indoor
		// music.
		case "indoor":
			evetSound = SoundManager.ENUM_BGM.EVENT_INDOOR;
			break;
		case "town":
			evetSound = SoundManager.ENUM_BGM.EVENT_TOWN;
			break;
		case "battle":
			evetSound = SoundManager.ENUM_BGM.EVENT_BATTLE;
			break;
		case "dance":
			evetSound = SoundManager.ENUM_BGM.EVENT_DANCE;
			break;
		case "ending":
			evetSound = SoundManager.ENUM_BGM.EVENT_PRE_ENDING;
			break;
		case "forest":
			evetSound = SoundManager.ENUM_BGM.EVENT_FOREST;
			break;
		case "knight":
			evetSound = SoundManager.ENUM_BGM.EVENT_KNIGHT;
			break;
		case "bar":
			evetSound = SoundManager.ENUM_BGM.EVENT_BAR;
			break;
		default:
			evetSound = SoundManager.ENUM_BGM.EVENT_INDOOR;
			break;
		}
		
		//サウンドを鳴らす
		SoundManager.Instance.PlayBGM(evetSound, 0.6f , true);
	}



}
