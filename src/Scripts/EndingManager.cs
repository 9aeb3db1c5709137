/*
 * Runs one ending from choice to scene change. Start either shows the special-ending popup,
 * answered by SelectOk or SelectNo, or goes straight to a normal ending picked from renown and the
 * highest stat. StartEnding loads that ending's text row and hands its lines to the message box
 * typewriter. ShowEndingName then chains iTween steps through ShowWhite, BrothActive and
 * HideWhite, each named as the previous step's oncomplete. The brother typewriter finally calls
 * EndingEndProcess, which records the ending and loads the NameMaking scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>エンディングの処理をまとめたクラス</summary>
public class EndingManager : MonoBehaviour {

	public GameObject endingPopup;							//通常エンディング前のポップアップ一式
	public GameObject ending;								//エンディング一式
	public Text endingPopupText;							//エンディング直前のポップアップメッセージ
	public EndingData endingData;							//エンディングのテキストデータ
	public Image endingBg;									//エンディングの背景
	public Text endingText;									//エンディングのネームオブジェクト
	public GameObject white;								//エンディング中の、エンディング名を隠すための白イメージ
	public GameObject messageBox;							//エンディングメッセージ
	public GameObject brothMessageBox;						//兄メッセージ
	public GameObject broth;								//兄オブジェクト

	//エンディングリスト
	private const int VILLAGER_END = 0;
	private const int KNIGHT_END = 1;
	private const int MAGICIAN_END = 2;
	private const int BARD_END = 3;
	private const int PRIEST_END = 4;
	private const int DETECTIVE_END = 5;
	private const int GENERAL_END = 6;
	private const int MAGE_END = 7;
	private const int MODEL_END = 8;
	private const int BISHOP_END = 9;
	private const int RANGER_END = 10;
	private const int PALADIN_END = 11;
	private const int COURT_MAGICIAN_END = 12;
	private const int DANCER_END = 13;
	private const int ARCH_BISHOP_END = 14;
	private const int ASSASSIN_END = 15;
	private const int PRINCESS_END = 16;
	private const int QUEEN_END = 17;

	private GameObject game;				//GameData取得用
	private GameData gameData;				//GameDataクラス取得用
	private LocalizeData localize;			//LocalizeDataクラス取得用

	//特殊エンディングのエンディングリスト
	private int[] specialEndingLine = new int[]{18,19,20,21,22};

	//知名度ランクと能力ごとの通常エンディングリスト
	private int[ ,] normalEnding = new int[,]{{1,2,3,4,5},{6,7,8,9,10},{11,12,13,14,15}};

	/// <summary>
	/// Index into unlockEndingData and the value passed to EndGirlData. StartEnding sets it, so it
	/// only has meaning once an ending has started.
	/// </summary>
	private int unlockEnding;		//アンロックするエンディング
	private string endingName;		//アンロックするエンディングの名前
	private Text endingNameTxt;		//アンロックするエンディングのオブジェクト




	/// <summary>生成時に直ぐに呼び出される</summary>
	private void Awake ()
	{
		//エンディングのあるクラスは親を変えておく
		name = "EndingWindow";
		// The name EndingWindow is what lets EndingBrothTypeWriter find this object with
		// GameObject.Find. The object is then moved under ui_popup_place and reset to that
		// parent's origin at unit scale.
		transform.SetParent(GameObject.Find("ui_popup_place").transform);
		transform.localPosition = Vector2.zero;
		transform.localScale = Vector2.one;

		// Needs an object tagged GameData that carries both GameData and LocalizeData;
		// localize.localType picks which sheet of endingData is read.
		game = GameObject.FindGameObjectWithTag("GameData");
		gameData = game.GetComponent<GameData>();
		localize = gameData.GetComponent<LocalizeData>();
	}

	private void Start () {
		// A specialEnding of 0 means no special ending. Any other value first shows the
		// confirmation popup, and the normal path stays reachable through SelectNo.
		if(gameData.activeGirl.specialEnding == 0){
			SelectNormalEndingData();
		} else {
			endingPopup.SetActive(true);
			ending.SetActive(false);
			CreateEndingPopupMessage();
		}
	}

	/// <summary>エンディング直前に娘が何になるか確認するMBが出るが、その肯定ボタン用の関数</summary>
	public void SelectOk(){
		// specialEndingLine maps specialEnding 1 to 5 onto endings 18 to 22. For example, 3 gives
		// index 2 and ending 20.
		unlockEnding = specialEndingLine[gameData.activeGirl.specialEnding -1];
		StartEnding(specialEndingLine[gameData.activeGirl.specialEnding -1]);
	}

	/// <summary>エンディング直前に娘が何になるか確認するMBが出るが、その否定ボタン用の関数</summary>
	public void SelectNo(){
		SelectNormalEndingData();
	}

	/// <summary>エンディング開始</summary>
	/// <param name="endingLine">エンディングの番号。上記のクラス定数に対応している</param>
	private void StartEnding(int endingLine){

		SoundManager.Instance.PlayBGM(SoundManager.ENUM_BGM.ENDING, 0.6f, true);

		if(GoogleAnalytics.instance)
		{
			GoogleAnalytics.instance.LogScreen("Ending-" + Constant.ENDING_NAME[endingLine]);
		}
			
		unlockEnding = endingLine;

		endingPopup.SetActive(false);
		ending.SetActive(true);

		//流れるメッセージなど。エンディングデータから選択して渡している
		EndingData.Param param = endingData.sheets[localize.localType].list[endingLine];

		// The ending number is also the row index in the sheet for the current language; rows 23
		// and 24 hold the popup and brother texts instead. The background sprite is loaded from
		// Resources under Ending/ using the row's background name.
		endingBg.sprite = Resources.Load<Sprite>("Ending/" + param.ending_background);	
		endingName		= param.end_message;
		// Commas split the text into the lines the typewriter shows one at a time, so a single
		// line cannot contain a comma. Each line then gets the girl's name put in place of the
		// name placeholder.
		string[] messageAry = param.message.Split(',');
		messageAry = ChangeGirlName(messageAry);								//エンディングに流す文章を一行ずつ分けておく

		messageBox.GetComponent<EndingTypeWriter>().initMessage(messageAry);
		messageBox.GetComponent<EndingTypeWriter>().StartMessage();
	}

	/// <summary>特殊エンディング直前のポップアップメッセージ生成</summary>
	private void CreateEndingPopupMessage(){
		//テキストを取得し、
		string popupMessage = endingData.sheets[localize.localType].list[23].message;	
		//「娘」にエンディングの物語描写に必要なデータを入れていく
		popupMessage = popupMessage.Replace("[娘]",gameData.activeGirl.name);
		// Each special ending from 1 to 5 has a fixed job name that fills the popup's job
		// placeholder; any other value leaves it empty.
		string jobName = string.Empty;
		switch (gameData.activeGirl.specialEnding) {
			case 1:
				jobName = "屠龙者";
				break;
			case 2:
				jobName = "魔王";
				break;
			case 3:
				jobName = "勇者";
				break;
			case 4:
				jobName = "大盗贼";
				break;
			case 5:
				jobName = "冒险家";
				break;
		}
		popupMessage = popupMessage.Replace("[job]",jobName);

		endingPopupText.text = popupMessage;
	}

	/// <summary>通常エンディングを選んでスタートする</summary>
	private void SelectNormalEndingData(){
		// Renown of 1000 or more gives the queen ending and 800 or more the princess ending. From
		// 600, 400 and 200 it picks rank 2, 1 or 0 for JudgeEnding, and below 200 it gives the
		// villager ending. For example, renown 650 calls JudgeEnding(2).
		if(gameData.activeGirl.renown >= 1000){
			StartEnding(QUEEN_END);
		} else if(gameData.activeGirl.renown >= 800){
			StartEnding(PRINCESS_END);
		} else if(gameData.activeGirl.renown >= 600){
			JudgeEnding(2);
		} else if(gameData.activeGirl.renown >= 400){
			JudgeEnding(1);
		} else if(gameData.activeGirl.renown >= 200){
			JudgeEnding(0);
		} else {
			StartEnding(VILLAGER_END);
		}
	}

	/// <summary>
	/// Finds the highest of the five stats using strict greater-than, so a tie keeps the stat
	/// checked earlier: strength, intelligence, dexterity, appeal, then moral. The column into
	/// normalEnding is 0 for strength, 1 for intelligence, 2 for appeal, 3 for moral and 4 for
	/// dexterity; the rank picks the row. For example, intelligence 80 and dexterity 80 with lower
	/// other stats at rank 1 give normalEnding[1,1] = 7, which is MAGE_END.
	/// </summary>
	private void JudgeEnding(int renownRnak){
		int endTypeNo = 0;
		SaveData.GirlsData data = gameData.activeGirl;
		int judgeInt = data.strength;
		if(data.intelligence > judgeInt){
			judgeInt = data.intelligence;
			endTypeNo = 1;
		}
		if (data.dextality > judgeInt){
			judgeInt = data.dextality;
			endTypeNo = 4;
		}
		if (data.appeal > judgeInt){
			judgeInt = data.appeal;
			endTypeNo = 2;
		}
		if (data.moral > judgeInt){
			judgeInt = data.moral;
			endTypeNo = 3;
		}
		
		StartEnding(normalEnding[renownRnak,endTypeNo]);
	}

	/// <summary>エンディングネームを表示する</summary>
	public void ShowEndingName () {
		// The message box button stays off through the name and white fades; BrothActive turns it
		// back on.
		messageBox.GetComponent<Button>().enabled = false;
		messageBox.transform.Find("message").gameObject.SetActive(false);
		messageBox.transform.Find("endText").gameObject.SetActive(true);

		endingNameTxt = messageBox.transform.Find("endText").gameObject.GetComponent<Text>();
		endingNameTxt.text = endingName;

		//エンディングネームの表示に関する処理
		Hashtable hash = new Hashtable();
		hash.Add("from", 0f);
		hash.Add("to", 1f);
		hash.Add("time", 1f);
		
		hash.Add("onupdate", "FadeInEndingName");
		
		hash.Add("oncompletetarget", gameObject);
		hash.Add("oncomplete", "ShowWhite");
		hash.Add("easetype", iTween.EaseType.linear);
		iTween.ValueTo(gameObject, hash);
	}

	/// <summary>フェードイン</summary>
	private void FadeInEndingName(float value){
		// The ending name fades in as black text while the tween raises alpha from 0 to 1.
		endingNameTxt.GetComponent<Text>().color = new Color(0,0,0,value);
	}

	/// <summary>白いイメージを出す</summary>
	public void ShowWhite(){
		white.SetActive(true);
		Hashtable hash = new Hashtable();
		hash.Add("from", 0f);
		hash.Add("to", 1f);
		hash.Add("time", 2f);

		hash.Add("onupdate", "SplashWhiteBg");

		hash.Add("oncompletetarget", gameObject);
		hash.Add("oncomplete", "BrothActive");
		hash.Add("easetype", iTween.EaseType.linear);
		iTween.ValueTo(gameObject, hash);
	}

	/// <summary>白いイメージをフェードで表示させる</summary>
	private void SplashWhiteBg(float value){
		// Serves both the fade-in started by ShowWhite and the fade-out started by BrothActive,
		// which tween alpha in opposite directions.
		white.GetComponent<Image>().color = new Color(1,1,1,value);
	}

	/// <summary>兄を表示させる</summary>
	private void BrothActive(){		
		messageBox.GetComponent<Button>().enabled = true;
		//白いイメージを消し、兄を登場させる
		ending.gameObject.SetActive(false);
		// The ending group is hidden and the brother shown while the white image still covers the
		// screen, so the swap cannot be seen.
		broth.SetActive(true);
		brothMessageBox.transform.Find("message").GetComponent<Text>().text = string.Empty;

		EndingData.Param param = endingData.sheets[localize.localType].list[24];		//兄のメッセージを取得する

		// Row 24 holds the brother's text; unlike the ending text, its lines get no name
		// substitution.
		string[] messageAry = param.message.Split(',');									//エンディングに流す文章を一行ずつ分けておく

		// Only the list is set here. StartMessage waits for HideWhite, after the white image has
		// faded out.
		brothMessageBox.GetComponent<EndingBrothTypeWriter>().initMessage(messageAry);

		Hashtable hash = new Hashtable();
		hash.Add("from", 1f);
		hash.Add("to", 0f);
		hash.Add("time", 2f);
		
		hash.Add("onupdate", "SplashWhiteBg");
		
		hash.Add("oncompletetarget", gameObject);
		hash.Add("oncomplete", "HideWhite");
		hash.Add("easetype", iTween.EaseType.linear);
		iTween.ValueTo(gameObject, hash);
	}

	/// <summary>白いイメージを消して、兄メッセージを流す</summary>
	private void HideWhite(){
		white.SetActive(false);
		brothMessageBox.GetComponent<EndingBrothTypeWriter>().StartMessage();
	}

	/// <summary>エンディングが終わったときに呼ばれる</summary>
	public void EndingEndProcess(){
		// Marks the ending unlocked and passes it to EndGirlData, which replaces activeGirl with
		// the next girl before the scene changes.
		gameData.unlockEndingData[unlockEnding] = true;
		gameData.EndGirlData(unlockEnding);
		Application.LoadLevel("NameMaking");
	}

	/// <summary>各メッセージの「娘」部分に娘の名前を挿入する</summary>
	private string[] ChangeGirlName(string[] text){		

		// Builds and returns a new array and leaves the input array unchanged.
		string[] tempAry = new string[text.Length];

		for(int i = 0;i < text.Length; i++) {
			tempAry[i] = text[i].Replace("[娘]", gameData.activeGirl.name);
		}
		return tempAry;
	}

}
