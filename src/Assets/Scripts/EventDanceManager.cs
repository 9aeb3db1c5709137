/*
 * Runs the dance mini-event inside a big event. Awake finds the shared game data, the event
 * controller and the EventWindow, and Start loads the dance intro row and hides the message box.
 * StartDance shows the intro text. DanceProcess works in two phases switched by resultFlg: the
 * first call hides the box and starts the dance animation, and the next call scores the active
 * girl against age-based thresholds. ResultProcess re-enables the EventWindow, reports result 0, 1
 * or 2 through EventManager.ChoiseResult, and destroys this window.
 */
using UnityEngine;

public class EventDanceManager : MonoBehaviour
{
	GameObject game;
	GameObject eventWindow;
	GameData gameData;
	LocalizeData localize;
	EventManager eventManager;
	EventController eventController;
	EventData.Param danceParam;
	int stepCount;
	bool resultFlg;

	const int DANCE_EVENT_LINE = 5;
	const int DANCE_EVENT_RESULT_LINE = 6;

	public GameObject messageBox;

	//階層1はこの値以上でクリア。２はこの値以上で声援あり失敗、このあたいしたであれば、声援もなし失敗
	private int[] firstAbility = new int[]{120,240,360,480,600,720,840,960,1080,1200};
	private int[] secondAbility = new int[]{70,140,210,280,350,420,490,560,630,700};

	public EventData eventData;

	// Use this for initialization
	void Awake ()
	{
		name = "EventDanceWindow";
		game = GameObject.FindGameObjectWithTag("GameData");
		gameData = game.GetComponent<GameData>();
		localize = gameData.GetComponent<LocalizeData>();
		eventController = GameObject.FindGameObjectWithTag("GameManager").GetComponent<EventController>();
		eventWindow = GameObject.Find("ui_front_place").transform.Find("EventWindow").gameObject;
		eventManager = eventWindow.GetComponent<EventManager>();
	}

	void Start()
	{
		// Row 5 of the sheet for the current language holds the intro text; EndDance later swaps
		// in row 6.
		danceParam = eventData.sheets[localize.localType].list[DANCE_EVENT_LINE];
		transform.Find("actionChara").gameObject.GetComponent<EventDanceAction>().MoveStartPosition();
		messageBox.SetActive(false);
	}

	public void StartDance()
	{
		messageBox.SetActive(true);
		StartMessage();
		messageBox.GetComponent<Typewriter>().InitEventDanceFlg();
	}

	public void DanceProcess()
	{
		if(resultFlg)
		{
			// Only dexterity, appeal and moral count toward the score, plus their item bonuses;
			// strength and intelligence are left out.
			int girlAbility = gameData.activeGirl.dextality + gameData.activeGirl.appeal + gameData.activeGirl.moral
				+ gameData.activeGirl.itemDex + gameData.activeGirl.itemApeal + gameData.activeGirl.itemMoral;

			DanceResult(girlAbility);
		}else{

			// Setting the flag first makes the next DanceProcess call score the dance instead of
			// starting it again.
			resultFlg = true;
			messageBox.SetActive(false);
			transform.Find("actionChara").gameObject.GetComponent<EventDanceAction>().Dance();
		}
	}

	public void EndDance()
	{
		messageBox.SetActive(true);
		danceParam = eventData.sheets[localize.localType].list[DANCE_EVENT_RESULT_LINE];
		StartMessage();
		messageBox.GetComponent<Typewriter>().InitEventDanceFlg();
	}

	public void DanceResult(int girlTotalAbility)
	{
		//12～21で年齢判定
		switch (eventController.girlAge) {
		case 12:
			ResultProcess(girlTotalAbility,0);
			break;
		case 13:
			ResultProcess(girlTotalAbility,1);
			break;
		case 14:
			ResultProcess(girlTotalAbility,2);
			break;
		case 15:
			ResultProcess(girlTotalAbility,3);
			break;
		case 16:
			ResultProcess(girlTotalAbility,4);
			break;
		case 17:
			ResultProcess(girlTotalAbility,5);
			break;
		case 18:
			ResultProcess(girlTotalAbility,6);
			break;
		case 19:
			ResultProcess(girlTotalAbility,7);
			break;
		case 20:
			ResultProcess(girlTotalAbility,8);
			break;
		case 21:
			ResultProcess(girlTotalAbility,9);
			break;
		default:
			break;
		}

	}

	private void ResultProcess(int girlAbility,int ageNum)
	{
		eventWindow.SetActive(true);
		// For example, at age 15 with a total of 300: 300 is below 480 but at least 280, so
		// ChoiseResult(1) is called.
		if(girlAbility >= firstAbility[ageNum])
		{
			eventManager.ChoiseResult(0);
		}else if (girlAbility >= secondAbility[ageNum])
		{
			eventManager.ChoiseResult(1);
		}else{
			eventManager.ChoiseResult(2);
		}

		Destroy(this.gameObject);
	}

	public void StartMessage()
	{
		// Pages are split on commas, and [娘] in each page is replaced with the active girl's name
		// before the Typewriter starts.
		string[] splitMessage = danceParam.message.Split(',');
		splitMessage = ChangeName(splitMessage);
		messageBox.GetComponent<Typewriter>().initMessage(splitMessage);
		messageBox.GetComponent<Typewriter>().StartMessage();
	}

	private string[] ChangeName(string[] text)
	{
		string[] resultText = new string[text.Length];

		for(int i=0;i<text.Length;i++)
		{
			resultText[i] = text[i].Replace("[娘]",gameData.activeGirl.name);
		}

		return resultText;
	}

	public void NextProcess()
	{
		switch (stepCount) {
		case 0:
			break;
		case 1:
			break;
		default:
			break;
		}
		// stepCount goes up on every call, whichever case ran.
		stepCount++;
	}
}
