/*
 * Drives the party-list screen. Awake renames this object to the shared constant so popups can
 * find it with GameObject.Find, and takes the party list from the AdventureParty on GameManager.
 * Start fills listBaseObj with one row per party and slides the window in. SelectParty opens a
 * confirmation popup for a row index and records the chosen party in activeParty.
 * CheckBagItemCount then either shows an over-capacity alert or launches the adventure window.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class AdventureManager : MonoBehaviour{

	/// <summary>
	/// Local x positions: centre when shown, 500 units off to the left or right when hidden; the
	/// speed is an iTween time in seconds.
	/// </summary>
	private const float POSITION_ACTIVE_X = 0.0f;		//アクティブウィンドウのｘ座標位置
	private const float POSITION_PASSIVE_X_L = -500.0f;	//非アクティブウィンドウのｘ座標位置（左側）
	private const float POSITION_PASSIVE_X_R = 500.0f;	//非アクティブウィンドウのｘ座標位置（右側）
	private const float WINDOW_MOVE_SPEED = 0.15f;		//ウィンドウの移動速度

	GameObject game;
	GameData gameData;
	SaveData saveData;

	public GameObject partyListBase;
	public GameObject listBaseObj;
	/// <summary>
	/// The same list as saveAdvPartyData.partys; SelectParty indexes into it.
	/// </summary>
	public ArrayList  partyData;
	    
	/// <summary>
	/// Set by SelectParty and set back to null by the No handlers of the popups.
	/// </summary>
	public SaveAdvPartyData.PartyData activeParty;
	public GameObject partySelectWindow;
	public GameObject itemCheckAlert;
	public GameObject adventureProcWindow;

	public SaveAdvPartyData saveAdvPartyData;


	LocalizeData localize;

	//ダイアログ初期化
	void Awake()
	{ 
		//自身のオブジェクト名を記録
		name = Constant.GO_MAIN_ADVENTURE_WINDOW;

		game = GameObject.FindGameObjectWithTag ("GameData");
		gameData = game.GetComponent<GameData> ();
		saveData = gameData.saveData;

		localize = game.GetComponent<LocalizeData>();


		gameData = game.GetComponent<GameData>();

		// Requires a GameManager object carrying AdventureParty.
		saveAdvPartyData = GameObject.Find ("GameManager").GetComponent<AdventureParty >().saveAdvPartyData;
		this.partyData = this.saveAdvPartyData.partys;	// データの受け取り
	}

	void Start () {
		ViewPartyList ();	

		//ウインドウのアニメーション表示
		FadeInWindow();
	}


	/// <summary>
	/// Each row is named partyItem_i, with i its list index. PartyListItem parses that number back,
	/// so this name format and list order tie rows to partyData. A recruit type outside the five
	/// cases keeps the prefab colour.
	/// </summary>
	void ViewPartyList()
	{
		// パーティデータの中身を表示する
		for( int i = 0; i< this.saveAdvPartyData.partys.Count; i++ ){
						
			SaveAdvPartyData.PartyData elem  = this.saveAdvPartyData.partys[i] as SaveAdvPartyData.PartyData;
			
			//パーティリスト表示
			GameObject partyOne = Instantiate(partyListBase) as GameObject;			
			partyOne.name = "partyItem_" + i;
			partyOne.transform.SetParent(listBaseObj.transform);
			
			//パーティ名表示
			partyOne.transform.Find("name").GetComponent<Text>().text = elem.partyDetail.name;

			//パーティ目的表示
			partyOne.transform.Find("objective").GetComponent<Text>().text = elem.GetObjectiveString ();
			
			//募集種別表示
			partyOne.transform.Find("recruit").GetComponent<Text>().text = elem.GetRecruitString ();



			//募集種別カラー
			switch( elem.GetRecruit() ) {
				
			case (int)Constant.ADV_RECRUIT_TYPE.FIG	: partyOne.transform.Find("recruit").GetComponent<Text>().color 
					= Constant.ADV_RECRUIT_COLOR_FIG; break;
				
			case (int)Constant.ADV_RECRUIT_TYPE.MAG	: partyOne.transform.Find("recruit").GetComponent<Text>().color 
					= Constant.ADV_RECRUIT_COLOR_MAG; break;
				
			case (int)Constant.ADV_RECRUIT_TYPE.RNG	: partyOne.transform.Find("recruit").GetComponent<Text>().color 
					= Constant.ADV_RECRUIT_COLOR_RNG; break;
				
			case (int)Constant.ADV_RECRUIT_TYPE.BRD	: partyOne.transform.Find("recruit").GetComponent<Text>().color 
					= Constant.ADV_RECRUIT_COLOR_BRD; break;
			
			case (int)Constant.ADV_RECRUIT_TYPE.CLR	: partyOne.transform.Find("recruit").GetComponent<Text>().color 
					= Constant.ADV_RECRUIT_COLOR_CLR; break;
		
				}
		}

	}


	//アドベンチャープロセス処理
	public void SelectParty(int partyNo){

		//選択パーティを記録
		SaveAdvPartyData.PartyData elem  = partyData[partyNo] as SaveAdvPartyData.PartyData;
		//確認ウィンドウ表示
		GameObject window = Instantiate(partySelectWindow) as GameObject;
		window.transform.SetParent(GameObject.Find("ui_popup_place").transform);	
		
		//パーティ名表示
		window.transform.Find("textName").GetComponent<Text>().text = elem.partyDetail.name;		
		
		//パーティ目的表示
		window.transform.Find("textObjective").GetComponent<Text>().text = elem.GetObjectiveString ();
		
		//募集種別表示
		window.transform.Find("textRecruit").GetComponent<Text>().text = elem.GetRecruitString ();

		//募集種別カラー
				switch( elem.GetRecruit() ) {

				case (int)Constant.ADV_RECRUIT_TYPE.FIG	: window.transform.Find("textRecruit").GetComponent<Text>().color 
						= Constant.ADV_RECRUIT_COLOR_FIG; break;

				case (int)Constant.ADV_RECRUIT_TYPE.MAG	: window.transform.Find("textRecruit").GetComponent<Text>().color 
						= Constant.ADV_RECRUIT_COLOR_MAG; break;
						
				case (int)Constant.ADV_RECRUIT_TYPE.RNG	: window.transform.Find("textRecruit").GetComponent<Text>().color 
						= Constant.ADV_RECRUIT_COLOR_RNG; break;

				case (int)Constant.ADV_RECRUIT_TYPE.BRD	: window.transform.Find("textRecruit").GetComponent<Text>().color 
						= Constant.ADV_RECRUIT_COLOR_BRD; break;
						
				case (int)Constant.ADV_RECRUIT_TYPE.CLR	: window.transform.Find("textRecruit").GetComponent<Text>().color 
						= Constant.ADV_RECRUIT_COLOR_CLR; break;
		
				}

			// Recorded after the popup is filled, for CheckBagItemCount and the later adventure
			// steps to use.
			activeParty = elem;
		
	}

	//アイテムの最大所持数を超えていたら警告をだす
	public void CheckBagItemCount(){
		// The comparison is strict, so a bag holding exactly maxCarry items (for example 20 of 20)
		// still starts the adventure.
		if(gameData.itemList.Count > gameData.maxCarry){
			Instantiate(itemCheckAlert);
		}else{
			StartAdventure ();
		}
	}


	/// <summary>
	/// Logs the screen only when a GoogleAnalytics instance exists, then creates the adventure
	/// window; this list window is not destroyed here.
	/// </summary>
	public void StartAdventure(){
		//GA
		if( GoogleAnalytics.instance ){
			GoogleAnalytics.instance.LogScreen("AdventureProc");
		}
		//アドベンチャープロセスを起動
		Instantiate (adventureProcWindow);
	}

	//アドベンチャーリスト画面のアニメーションは画面外（左側）から画面中央位置へスライド移動する
	void FadeInWindow()
	{
		//ウインドウのアニメーション表示開始位置を設定
		Hashtable hash = new Hashtable();
		hash.Add("x",POSITION_PASSIVE_X_L); //横に移動させる場合
		hash.Add("time", WINDOW_MOVE_SPEED);	//再生速度
		hash.Add("easetype", iTween.EaseType.easeInOutExpo);//再生形
		hash.Add("islocal", true);				//ローカル座標指定
		iTween.MoveFrom(gameObject, hash);			//ウインドウのアニメーション表示
	}

	//アドベンチャーリスト画面のアニメーションは画面中央位置から画面外（右側）へスライド移動する
	void FadeOutWindow()
	{
		//ウインドウのアニメーション終了位置を設定
		Hashtable hash = new Hashtable();
		hash.Add("x",POSITION_PASSIVE_X_R); //横に移動させる場合
		hash.Add("time", WINDOW_MOVE_SPEED);	//再生速度
		hash.Add("easetype", iTween.EaseType.easeInOutExpo);//再生形
		hash.Add("oncompletetarget", gameObject);	//終了時に呼ばれる関数登録
		hash.Add("oncomplete", "DestroyWindow");	//終了時に呼ばれる関数登録
		hash.Add("islocal", true);				//ローカル座標指定
		iTween.MoveTo(gameObject, hash);			//ウインドウのアニメーション表示
	}

	//パーティ情報画面を閉じる
	void DestroyWindow(){
		Destroy(gameObject);
	}

}
