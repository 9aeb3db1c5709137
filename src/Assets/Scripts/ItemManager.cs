/*
 * Builds and runs an item inventory window. Start instantiates four sheets (all, equip, use,
 * other) under scrollBase, fills each sheet's scroll content from gameData.itemList, and slides
 * the window and the all-items sheet into view with iTween. Each list row is named with its item's
 * unique number, so a click that reaches ItemProcess parses that name back, finds the saved item,
 * and opens a take-off, equip, use or refusal popup depending on type and state. Acquiring,
 * equipping and using items change gameData first and then rebuild the affected lists. The tab
 * methods swap sheets and tab sprites, tracking the visible sheet in activeSheet.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using static SaveData;

/// <summary>
/// アイテム一覧管理クラス
/// </summary>
public class ItemManager : MonoBehaviour {
	//------------------------------------------------------
	//定数
	//------------------------------------------------------
	/// <summary>
	/// シート表示アクティブ座標
	/// </summary>
	private const float POSITION_ACTIVE_X = 0.0f;
	/// <summary>
	/// シート表示待機座標　左
	/// </summary>
	private const float POSITION_PASSIVE_X_L = -500.0f;
	/// <summary>
	/// シート表示待機座標　右
	/// </summary>
	private const float POSITION_PASSIVE_X_R = 500.0f;
	/// <summary>
	/// シート表示待機座標　上
	/// </summary>
	private const float POSITION_PASSIVE_Y_UPPER = 900.0f;
	/// <summary>
	/// シート表示待機座標　下
	/// </summary>
	private const float POSITION_PASSIVE_Y_BOTTOM = -900.0f;
	/// <summary>
	/// ウィンドウの移動速度
	/// </summary>
	private const float WINDOW_MOVE_SPEED = 0.3f;
	/// <summary>
	/// アイテムリスト要素のサイズ　横幅
	/// </summary>
	private const float SIZE_ITEM_WIDTH = 420f;
	/// <summary>
	/// アイテムリスト要素のサイズ　縦幅
	/// </summary>
	private const float SIZE_ITEM_HEIGHT = 100f;
	/// <summary>
	/// タブ選択前
	/// </summary>
	private const int TAB_ON = 0;
	/// <summary>
	/// タブ選択後
	/// </summary>
	private const int TAB_OFF = 1;
	//------------------------------------------------------
    //パブリック変数
    //------------------------------------------------------
	public GameObject AllItemSet;
	public GameObject EquipItemSet;
	public GameObject UseItemSet;
	public GameObject OthreItemSet;
	public ItemData itemData;
  	/// <summary>
  	/// Row prefab used only for items whose item_type equals ItemType.equip; othreItemList is used
  	/// for every other type value.
  	/// </summary>
  	public GameObject equipItemList;
	public GameObject othreItemList;
	/// <summary>
	/// The four scroll bases are found by name in MakefourSheets and stay null until it runs, so
	/// every list rebuild must come after it.
	/// </summary>
	private GameObject allItemScrollBase;
	private GameObject equipItemScrollBase;
	private GameObject useItemScrollBase;
	private GameObject othreItemScrollBase;
	/// <summary>
	/// Popup prefabs instantiated by ItemProcess, one per click, depending on item type and
	/// equipped or usable state.
	/// </summary>
	public GameObject equipAlert;
	public GameObject useAlert;
	public GameObject takeOffAlert;
	public GameObject unUserAlert;
	public Image allItemButtonImage;
	public Image equipItemButtonImage;
	public Image useItemButtonImage;
	public Image otherItemButtonImage;
	/// <summary>
	/// Each tab sprite array is indexed with TAB_ON (0) and TAB_OFF (1), so each needs at least two
	/// entries.
	/// </summary>
	public Sprite[] allItemSprites;
	public Sprite[] equipItemSprites;
	public Sprite[] useItemSprites;
	public Sprite[] otherItemSprites;
    //------------------------------------------------------
    //プライベート変数
    //------------------------------------------------------
    private GameObject game;				//ゲームオブジェクト
    private ItemController itemController;	//アイテムコントローラ
    private GameData gameData;      		//ゲームデータ
	private GameManager gameManager;
	/// <summary>
	/// Parent for the four sheets; ViewItemList takes a parameter of the same name, which hides
	/// this field inside that method.
	/// </summary>
	public Transform scrollBase;
	private LocalizeData localize;
	private enum ACTIVE_SHEET{ALL,EQUIP,USE,OTHRE};  //現在アクティヴになっているシート
	private ACTIVE_SHEET activeSheet;  //現在アクティヴになっているシート
	private GameObject sheet_all;//全アイテムのシート
	private GameObject sheet_equip;//装備アイテムのシート
	private GameObject sheet_use;//使用アイテムのシート
	private GameObject sheet_othre;//その他アイテムのシート
	/// <summary>
	/// JudgeUseItem sets this to true and never back to false; ItemProcess reads it and resets it
	/// after showing the refusal popup.
	/// </summary>
	private bool unUseFlg;
	private string unUseMessage = string.Empty;
	//アイテムの種類
	private enum ItemType{
		/// <summary>
		/// The implicit values equip=0, useItem=1, othre=2 are compared with the integer item_type
		/// of each item, so reordering these members changes which items land in each list.
		/// </summary>
		equip,//装備品
		useItem,//使用
		othre//その他
	};

	//----------------------------------------------------------------------
	//Awake関数
	//Startより先に実行 初期化に使用
	//----------------------------------------------------------------------
	private void Awake () {
		// Other scripts (ItemProcess, TakeOffAlert) find this window with GameObject.Find on this
		// same constant, so the rename must happen before any row is clicked.
		name = Constant.GO_MAIN_ITEM_WINDOW;	//名前取得
        // GameData, LocalizeData and ItemController are all read from the one object tagged
        // GameData; Awake runs before Start, so they are ready when the lists are built.
        game = GameObject.FindGameObjectWithTag("GameData");
		localize = game.GetComponent<LocalizeData>();
        gameData = game.GetComponent<GameData>();
        itemController = game.GetComponent<ItemController>();
		// GameManager is the target of the ShowToast message sent after an item is used.
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
	}

	//----------------------------------------------------------------------
	//Start関数
	//表示に使用
	//----------------------------------------------------------------------
	private void Start () {
		activeSheet = ACTIVE_SHEET.ALL;		//表示するシートを全アイテムにして
		// Sheets must exist before the list views run, because the scroll bases the views fill are
		// looked up here.
		MakefourSheets();					//とりあえず🙌4シート作成
		FadeInSheet(sheet_all);				//全アイテムシートをＩＮ
		ViewAllItemList();					//全アイテムのリスト
		ViewItemList(equipItemScrollBase,ItemType.equip);	//装備品リスト
		ViewItemList(useItemScrollBase,ItemType.useItem);	//アイテムリスト
		ViewItemList(othreItemScrollBase,ItemType.othre);	//その他アイテムリスト
		FadeInWindow();			//ウィンドウをＩＮ
	}

	/// <summary>
    /// ※iTween用
    /// </summary>
    void DestroyWindow() {
        // Called by name through iTween's oncomplete in FadeOutWindow, so renaming it breaks
        // window removal.
        Destroy(gameObject);
	}

	/// <summary>
	/// アイテム一覧表示するために４つシートを作成する
	/// </summary>
	private void MakefourSheets() {
		sheet_all = Instantiate(AllItemSet) as GameObject;
		sheet_all.transform.SetParent(scrollBase);
		// GameObject.Find searches the whole scene by name, so each scroll base name must belong
		// to only one active object for the lookup to hit the sheet just created.
		allItemScrollBase = GameObject.Find("allItemScrollBase");
		sheet_equip = Instantiate(EquipItemSet) as GameObject;
		sheet_equip.transform.SetParent(scrollBase);
		equipItemScrollBase = GameObject.Find("equipItemScrollBase");
		sheet_use = Instantiate(UseItemSet) as GameObject;
		sheet_use.transform.SetParent(scrollBase);
		useItemScrollBase = GameObject.Find("useItemScrollBase");
		sheet_othre = Instantiate(OthreItemSet) as GameObject;
		sheet_othre.transform.SetParent(scrollBase);
		othreItemScrollBase = GameObject.Find("othreItemScrollBase");
	}

    //----------------------------------------------------------------------
    //アイテムを獲得
    //----------------------------------------------------------------------
    public void GetItem(){
    	// A new item is added only when itemController.IsItemMax() returns true; otherwise the
    	// call does nothing.
    	if(itemController.IsItemMax()){
			MyItemData _saveItemData = new MyItemData();
			// The counter is incremented before it is read, so each new item gets the next number;
			// e.g. with uniqueItemNo 41 the new entry gets itemNo 42, which later becomes its row
			// name.
			gameData.uniqueItemNo ++;//ユニークNoインクリメント
			//アイテムをセーブデータに追加
			_saveItemData.itemNo = gameData.uniqueItemNo;
			_saveItemData.equiped = false;
			// Random.Range with int arguments excludes the upper bound, so the index runs from 0
			// to Count-1 of the first sheet's list, and that list must hold at least one entry.
			_saveItemData.itemDetail = itemData.sheets[0].list[Random.Range(0,itemData.sheets[0].list.Count)];
			gameData.itemList.Add(_saveItemData);

			// The save is written before the views are rebuilt, so the lists always show data that
			// is already saved.
			gameData.Save();

			// All four lists are rebuilt because the random item can be of any type.
			ViewAllItemList();	//全アイテムのリスト
			ViewItemList(equipItemScrollBase,ItemType.equip);	//装備品リスト
			ViewItemList(useItemScrollBase,ItemType.useItem);	//アイテムリスト
			ViewItemList(othreItemScrollBase,ItemType.othre);	//その他アイテムリスト
    	}
	}

    //----------------------------------------------------------------------
    //アイテム一覧表示 全アイテム
    //----------------------------------------------------------------------
	private void ViewAllItemList(){
		//いったん掃除
		foreach(Transform n in allItemScrollBase.transform){
			// Unity defers Destroy to the end of the frame, so destroying children while iterating
			// is allowed, and the old rows still exist while the new ones are added. The content
			// height is then 100 per item, e.g. 7 items give 420 by 700.
			Destroy(n.gameObject);
		}
		//スクロールベースのサイズを調整
		allItemScrollBase.GetComponent<RectTransform>().sizeDelta = new Vector2(SIZE_ITEM_WIDTH,SIZE_ITEM_HEIGHT*gameData.itemList.Count);
		//リスト構築
		for(int i=0;i<gameData.itemList.Count;i++){
			CreateItemListObject(allItemScrollBase,gameData.itemList[i] as MyItemData);
		}
	}

    //----------------------------------------------------------------------
    //アイテム一覧表示
    //----------------------------------------------------------------------
	private void ViewItemList(GameObject scrollBase,ItemType itemType){
		//いったん掃除
		foreach(Transform n in scrollBase.transform){
			// Same cleanup as the all-items list, but the content height counts only matching
			// items, e.g. 3 equip items give a height of 300.
			Destroy(n.gameObject);
		}
		//スクロールベースのサイズを調整
		scrollBase.GetComponent<RectTransform>().sizeDelta = new Vector2(SIZE_ITEM_WIDTH,SIZE_ITEM_HEIGHT*GetItemCount(itemType));
		//リスト構築
		for(int i=0;i<gameData.itemList.Count;i++){
			//引数のアイテムタイプに当てはまったら表示するよー
			if((gameData.itemList[i] as MyItemData).itemDetail.item_type == (int)itemType){
				// Rows are added in save-list order, so each sheet keeps the order of
				// gameData.itemList.
				CreateItemListObject(scrollBase,gameData.itemList[i] as MyItemData);
			}
		}
	}

    //----------------------------------------------------------------------
    //アイテムリストオブジェクト作成
    //----------------------------------------------------------------------
	private void CreateItemListObject(GameObject scrollBase,MyItemData itemData){
		GameObject listObj;
		// Only the equip type gets the stat layout; use items, other items and any item_type
		// outside the enum all get the description layout.
		if(itemData.itemDetail.item_type == (int)ItemType.equip){
			//装備用リスト要素オブジェクト
			listObj = Instantiate(equipItemList) as GameObject;
			//リスト要素に表示するための処理
			ViewEquipItemData(listObj,itemData);
		}else{
			//その他これ以外
			listObj = Instantiate(othreItemList) as GameObject;
			//リスト要素に表示するための処理
			ViewOthreItemData(listObj,itemData);
		}
		// The row's name is the item's unique number as text; ItemProcess parses it back to find
		// the save entry, so anything that renames rows breaks selection.
		listObj.name = itemData.itemNo.ToString();
		listObj.transform.SetParent(scrollBase.transform);
	}
	//----------------------------------------------------------------------
	//装備品用リスト要素の加工
	//----------------------------------------------------------------------
	private void ViewEquipItemData(GameObject itemListObj,MyItemData itemData){
		//リスト要素にアイコンを貼る
		itemListObj.transform.Find("icon").GetComponent<Image>().sprite = Resources.Load<Sprite>(Constant.ICON_ITEM_DIR + itemData.itemDetail.icon);
		//リスト要素にアイテム名表示
		itemListObj.transform.Find("itemName").GetComponent<Text>().text = itemData.itemDetail.item_name;
		//リスト要素にステータス上昇値
		itemListObj.transform.Find("str_num").GetComponent<Text>().text = itemData.itemDetail.up_str.ToString();
		// Children are looked up by fixed names, so the row prefab must contain icon, itemName and
		// the five *_num texts, or Find returns null.
		itemListObj.transform.Find("int_num").GetComponent<Text>().text = itemData.itemDetail.up_int.ToString();
		itemListObj.transform.Find("dex_num").GetComponent<Text>().text = itemData.itemDetail.up_dex.ToString();
		itemListObj.transform.Find("apl_num").GetComponent<Text>().text = itemData.itemDetail.up_apl.ToString();
		itemListObj.transform.Find("mrl_num").GetComponent<Text>().text = itemData.itemDetail.up_mrl.ToString();
		//リスト要素に装備してますマーク
		if(itemData.equiped){
			// The mark is only ever switched on here. Rows are recreated on every rebuild, so
			// unequipped items keep the prefab's default state of the mark.
			itemListObj.transform.Find("equiped").GetComponent<Image>().enabled = true;
		}
	}
	//----------------------------------------------------------------------
	//その他リスト要素の加工
	//----------------------------------------------------------------------
	private void ViewOthreItemData(GameObject itemListObj,MyItemData itemData){
		//リスト要素にアイコンを貼る
		itemListObj.transform.Find("icon").GetComponent<Image>().sprite = Resources.Load<Sprite>(Constant.ICON_ITEM_DIR + itemData.itemDetail.icon);
		//リスト要素にアイテム名表示
		itemListObj.transform.Find("itemName").GetComponent<Text>().text = itemData.itemDetail.item_name;
		// The other-item row shows a description in place of the stat fields.
		itemListObj.transform.Find("description").GetComponent<Text>().text = itemData.itemDetail.description.ToString();

	}

    //----------------------------------------------------------------------
    //アイテムタイプ取得
    //----------------------------------------------------------------------
	public string GetItemType(int itemType){
		// Maps the integer type to a fixed English label; any value outside the three enum values
		// gives an empty string.
		switch(itemType){
			case (int)ItemType.equip:
				return "Equip";
			case (int)ItemType.useItem:
				return "UseItem";
			case (int)ItemType.othre:
				return "Other";
			default:
				return string.Empty;
		}
	}

    //----------------------------------------------------------------------
    //アイテム処理
    //----------------------------------------------------------------------
	public void ItemProcess(GameObject obj){
		//今押した、リスト要素のGameObjectの名前はアイテムNoになってるんだ・・・で取ってきた・・・はぁ・・・
		long itemNo = int.Parse(obj.name);

		//セーブデータからアイテムこれかなって項目を取ってくる
		MyItemData _myItemData = GetItemData(itemNo);

		// Equip items branch on their equipped flag, use items are checked by JudgeUseItem first,
		// and other items do nothing when clicked.
		switch(_myItemData.itemDetail.item_type){
			case (int)ItemType.equip:
				if(_myItemData.equiped){
					//アイテムを装備中のアンイクップウィンドウ
					GameObject _takeOffAlert = Instantiate(takeOffAlert) as GameObject;
					// The confirmation names gameData.activeGirl.equipItemName rather than the
					// clicked entry's name.
					_takeOffAlert.GetComponent<TakeOffAlert>().text.text = "【"+gameData.activeGirl.equipItemName+"】将要卸除。确认吗？";
				}else{
					//選択アイテムセットして、確認ウィンドウ出す
					GameObject _equipAlert = Instantiate(equipAlert) as GameObject;//アラートウィンドウインスタンス

					// The popup receives the save entry itself, not a copy made here.
					_equipAlert.GetComponent<ItemAlert>().SetSelectItme(_myItemData);
				}
				break;
			case (int)ItemType.useItem:
				// JudgeUseItem must run first; it sets unUseFlg and unUseMessage that the next
				// line reads.
				JudgeUseItem(_myItemData);
				if(unUseFlg){
					GameObject _unUseAlert = Instantiate(unUserAlert) as GameObject;//アラートウィンドウインスタンス
					_unUseAlert.GetComponent<UnUserAlert>().SetMessge(unUseMessage);
					// Without this reset the flag would stay true and every later use item would
					// be refused.
					unUseFlg = false;
				}else{
					//選択アイテムセットして、確認ウィンドウ出す
					GameObject _useAlert = Instantiate(useAlert) as GameObject;//アラートウィンドウインスタンス
					_useAlert.GetComponent<ItemAlert>().SetSelectItme(_myItemData);
				}
				break;
			case (int)ItemType.othre:
				break;
		}
	}

    //----------------------------------------------------------------------
    //アイテム取得
    //----------------------------------------------------------------------
	private MyItemData GetItemData(long itemNo){
		// Linear search returning the first entry with the number, or null when none matches.
		MyItemData _myItemData =  null;
		for(int i=0;i<gameData.itemList.Count;i++){
			if(itemNo == (gameData.itemList[i] as MyItemData).itemNo){
				_myItemData = gameData.itemList[i] as MyItemData;
				break;
			}
		}
		return _myItemData;
	}

    //----------------------------------------------------------------------
    //アイテムを使用する
    //----------------------------------------------------------------------
	private void UseItem(MyItemData useItem){
		// Each applied effect overwrites _message, so the toast shows only the last effect in this
		// order; e.g. an item with both height and weight reports only the weight change.
		string _message = string.Empty;
		//疲労度回復
		if(useItem.itemDetail.rst_fatigue != 0){
			// The delta is added and the result clamped at 0; e.g. fatigue 10 with rst_fatigue -30
			// gives -20, stored as 0, while the message shows Abs(-30) = 30.
			gameData.activeGirl.fatigue += useItem.itemDetail.rst_fatigue;
			if(gameData.activeGirl.fatigue < 0){
				gameData.activeGirl.fatigue = 0;
			}
			_message = "疲劳度"+Mathf.Abs(useItem.itemDetail.rst_fatigue).ToString()+"回复";
		}
		//身長
		if(useItem.itemDetail.height != 0){
			// Body values are not clamped here; JudgeUseItem checks the resulting range before the
			// use popup is offered.
			gameData.activeGirl.height += useItem.itemDetail.height;
			if(useItem.itemDetail.height > 0){
				// Positive deltas get an explicit plus sign; negative ones already carry a minus
				// from ToString.
				_message = "身高+"+useItem.itemDetail.height.ToString();
			}else{
				_message = "身高"+useItem.itemDetail.height.ToString();
			}
		}
		//体重
		if(useItem.itemDetail.weight != 0){
			gameData.activeGirl.weight += useItem.itemDetail.weight;
			if(useItem.itemDetail.weight > 0){
				_message = "体重+"+useItem.itemDetail.weight.ToString();
			}else{
				_message = "体重"+useItem.itemDetail.weight.ToString();
			}
		}
		//バスト
		if(useItem.itemDetail.bust != 0){
			gameData.activeGirl.bust += useItem.itemDetail.bust;
			if(useItem.itemDetail.bust > 0){
				_message = "胸围+"+useItem.itemDetail.bust.ToString();
			}else{
				_message = "胸围"+useItem.itemDetail.bust.ToString();
			}
		}
		//ウエスト
		if(useItem.itemDetail.waist != 0){
			gameData.activeGirl.waist += useItem.itemDetail.waist;
			if(useItem.itemDetail.waist > 0){
				_message = "腰围+"+useItem.itemDetail.waist.ToString();
			}else{
				_message = "腰围"+useItem.itemDetail.waist.ToString();
			}
		}
		//ヒップ
		if(useItem.itemDetail.hip != 0){
			gameData.activeGirl.hip += useItem.itemDetail.hip;
			if(useItem.itemDetail.hip > 0){
				_message = "臀围+"+useItem.itemDetail.hip.ToString();
			}else{
				_message = "臀围"+useItem.itemDetail.hip.ToString();
			}
		}
		//冒険クールタイムを無視
		if(useItem.itemDetail.rst_adventure_cd){
			// Sets the last adventure time back by Constant.ADV_RESET_TIME hours from now.
			gameData.advLastDate = System.DateTime.Now.AddHours(-1*Constant.ADV_RESET_TIME);
			_message = "已经可以去冒险了";
		}
		//バッグのサイズを増やす
		if(useItem.itemDetail.bug_size != 0){
			// The carry limit grows by bug_size and is not bounded here.
			gameData.maxCarry += useItem.itemDetail.bug_size;
			_message = "背包的最大所持数+"+useItem.itemDetail.bug_size.ToString()+"";
		}

		//アイテムを使っちゃうの刑で削除
		for(int i=0;i<gameData.itemList.Count;i++){
			// Only the first entry with the same unique number is removed, and the loop stops
			// right after RemoveAt, so the shifting indices are never used.
			if(useItem.itemNo == (gameData.itemList[i] as MyItemData).itemNo){
				gameData.itemList.RemoveAt(i);
				break;
			}
		}
		//リストビュー更新のいる
		ViewAllItemList();
		// Only the all-items and use lists are rebuilt, because a used item can only be of the use
		// type.
		ViewItemList(useItemScrollBase,ItemType.useItem);
		// The toast text is sent by message name to GameManager.ShowToast; an item with no
		// matching effect sends an empty string.
		gameManager.SendMessage("ShowToast",_message);//メッセージ表示
	}

    //----------------------------------------------------------------------
    //アイテムが使えるかどうか判定
    //----------------------------------------------------------------------
	private void JudgeUseItem(MyItemData useItem){
		// Each failing check overwrites unUseMessage, so when several checks fail the last one's
		// message is shown.
		if(useItem.itemDetail.rst_fatigue != 0 ){
			// Items that change fatigue are refused only when fatigue is exactly 0.
			if(gameData.activeGirl.fatigue == 0){
				unUseFlg = true;
				unUseMessage = "疲劳度为0时【"+useItem.itemDetail.item_name+"】无法使用。";
			}
		}
		if(useItem.itemDetail.height != 0){
			// The check uses the projected value, current plus delta, with strict comparisons;
			// e.g. height 150 plus 5 gives 155, which is allowed even if it equals MAX_GIRL_HEIGHT
			// exactly.
			float _height = gameData.activeGirl.height+useItem.itemDetail.height;
			if(_height < Constant.MIN_GIRL_HEIGHT){
				unUseFlg = true;
				unUseMessage = "身高为"+Constant.MIN_GIRL_HEIGHT+"cm以下的时候【"+useItem.itemDetail.item_name+"】无法使用。";
			}else if(_height > Constant.MAX_GIRL_HEIGHT){
				unUseFlg = true;
				unUseMessage = "身高为"+Constant.MAX_GIRL_HEIGHT+"cm以上的时候【"+useItem.itemDetail.item_name+"】无法使用。";
			}
		}
		if(useItem.itemDetail.weight != 0){
			float _weight = gameData.activeGirl.weight+useItem.itemDetail.weight;
			if(_weight < Constant.MIN_GIRL_WEIGHT){
				unUseFlg = true;
				unUseMessage = "体重为"+Constant.MIN_GIRL_WEIGHT+"kg以下的时候【"+useItem.itemDetail.item_name+"】无法使用。";
			}else if(_weight > Constant.MAX_GIRL_WEIGHT){
				unUseFlg = true;
				unUseMessage = "体重为"+Constant.MAX_GIRL_WEIGHT+"kg以上的时候【"+useItem.itemDetail.item_name+"】无法使用。";
			}
		}
		if(useItem.itemDetail.bust != 0){
			float _bust = gameData.activeGirl.bust+useItem.itemDetail.bust;
			if(_bust < Constant.MIN_GIRL_BUST){
				unUseFlg = true;
				unUseMessage = "胸围为"+Constant.MIN_GIRL_BUST+"cm以下的时候【"+useItem.itemDetail.item_name+"】无法使用。";
			}else if(_bust > Constant.MAX_GIRL_BUST){
				unUseFlg = true;
				unUseMessage = "胸围为"+Constant.MAX_GIRL_BUST+"cm以上的时候【"+useItem.itemDetail.item_name+"】无法使用。";
			}			
		}
		if(useItem.itemDetail.waist != 0){
			float _waist = gameData.activeGirl.waist+useItem.itemDetail.waist;
			if(_waist < Constant.MIN_GIRL_WAIST){
				unUseFlg = true;
				unUseMessage = "腰围为"+Constant.MIN_GIRL_WAIST+"cm以下的时候【"+useItem.itemDetail.item_name+"】无法使用。";
			}else if(_waist > Constant.MAX_GIRL_WAIST){
				unUseFlg = true;
				unUseMessage = "腰围为"+Constant.MAX_GIRL_WAIST+"cm以上的时候【"+useItem.itemDetail.item_name+"】无法使用。";
			}
		}
		if(useItem.itemDetail.hip != 0){
			float _hip = gameData.activeGirl.hip+useItem.itemDetail.hip;
			if(_hip < Constant.MIN_GIRL_HIP){
				unUseFlg = true;
				unUseMessage = "臀围为"+Constant.MIN_GIRL_HIP+"cm以下的时候【"+useItem.itemDetail.item_name+"】无法使用。";
			}else if(_hip > Constant.MAX_GIRL_HIP){
				unUseFlg = true;
				unUseMessage = "臀围为"+Constant.MAX_GIRL_HIP+"cm以上的时候【"+useItem.itemDetail.item_name+"】无法使用。";
			}
		}
		if(useItem.itemDetail.rst_adventure_cd){
			// Requires an object named Set_UI with a UIManager; the item is refused whenever its
			// btnAdvTime is disabled.
			if(!GameObject.Find("Set_UI").GetComponent<UIManager>().btnAdvTime.enabled){
				unUseFlg = true;
				unUseMessage = "无法冒险需要【"+useItem.itemDetail.item_name+"】无法使用。";
			}
		}
	}

    //----------------------------------------------------------------------
    //アイテムを装備する
    //----------------------------------------------------------------------
	private void EquipItem(MyItemData euipItem){
		//すでに装備してるのいる？
		if(gameData.activeGirl.equipItemNo != 0){//0とnullは装備してないのと同じ
			//いたら装備してないことにする
			for(int i=0;i<gameData.itemList.Count;i++){
				// Clears the flag on the previously equipped entry so that at most one entry is
				// marked, before the new one is set.
				if(gameData.activeGirl.equipItemNo == (gameData.itemList[i] as MyItemData).itemNo){
					(gameData.itemList[i] as MyItemData).equiped = false;
					break;
				}
			}
		}
		//セーブデータのユニークNoを頼りに装備アイテムをセーブデータに反映させる
		MyItemData _euipItem = GetItemData(euipItem.itemNo);
		// The flag is set on the entry in gameData.itemList with the same number, found through
		// GetItemData.
		_euipItem.equiped = true;	//装備している事にする
		//セーブデータに反映
		gameData.activeGirl.equipItemNo = _euipItem.itemNo;
		gameData.activeGirl.equipItemName = _euipItem.itemDetail.item_name;
		// The item's stat bonuses are copied onto activeGirl: up_apl goes to itemApeal, up_mrl to
		// itemMoral and up_dex to itemDex.
		gameData.activeGirl.itemStr = _euipItem.itemDetail.up_str;
		gameData.activeGirl.itemInt = _euipItem.itemDetail.up_int;
		gameData.activeGirl.itemApeal = _euipItem.itemDetail.up_apl;
		gameData.activeGirl.itemMoral = _euipItem.itemDetail.up_mrl;
		gameData.activeGirl.itemDex = _euipItem.itemDetail.up_dex;
		//リストビュー更新のいる
		ViewAllItemList();
		ViewItemList(equipItemScrollBase,ItemType.equip);
	}

    //----------------------------------------------------------------------
    //アンイクップした後に再描画するやつ
    //----------------------------------------------------------------------
	public void AfterTakeOffItemList(){
		//リストビュー更新のいる
		ViewAllItemList();
		// Called by TakeOffAlert after it clears the equipment; only the all-items and equip lists
		// show the equipped mark.
		ViewItemList(equipItemScrollBase,ItemType.equip);
	}

	/// <summary>
    /// 表示シートをインアウトさせたいときに使ってやるんやで
    /// </summary>
	private void FadeInSheet(GameObject obj){
		// The sheet snaps to x 0 and y 900 and then tweens to local y -12 over 0.3 seconds.
		obj.transform.localPosition = new Vector2(POSITION_ACTIVE_X,POSITION_PASSIVE_Y_UPPER);
		Hashtable args = new Hashtable();
		args.Add("y", -12f);
		args.Add("time", WINDOW_MOVE_SPEED);
		args.Add("easetype", iTween.EaseType.easeInOutExpo);
		args.Add("islocal", true);
		iTween.MoveTo(obj, args);
	}

	private void FadeOutSheet(GameObject obj){
		Hashtable args = new Hashtable();
		// Only y is tweened, from wherever the sheet is to -900, so x keeps its current value.
		args.Add("y", POSITION_PASSIVE_Y_BOTTOM);
		args.Add("time", WINDOW_MOVE_SPEED);
		args.Add("easetype", iTween.EaseType.easeInOutExpo);
		args.Add("islocal", true);
		iTween.MoveTo(obj, args);
	}

	private void FadeInWindow(){
		Hashtable args = new Hashtable();
		args.Add("y", POSITION_PASSIVE_Y_UPPER);
		args.Add("time", WINDOW_MOVE_SPEED);
		args.Add("easetype", iTween.EaseType.easeInOutExpo);
		args.Add("islocal", true);
		// MoveFrom starts the window at local y 900 and tweens it back to the position it already
		// had.
		iTween.MoveFrom(gameObject, args);
	}

	private void FadeOutWindow(){
		Hashtable args = new Hashtable();
		args.Add("y", POSITION_PASSIVE_Y_BOTTOM);
		args.Add("time", WINDOW_MOVE_SPEED);
		args.Add("easetype", iTween.EaseType.easeInOutExpo);
		// When the tween ends, iTween calls DestroyWindow on this object by name.
		args.Add("oncompletetarget", this.gameObject);
		args.Add("oncomplete", "DestroyWindow");
		args.Add("islocal", true);
		iTween.MoveTo(gameObject, args);
	}
	
	public void SelectWindowAll () {
		// Analytics and the sound run even when this tab is already active; the early return skips
		// only the sheet animation and sprite swap.
		if(GoogleAnalytics.instance){ GoogleAnalytics.instance.LogScreen("ItemAll"); }
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT,0.7f);
		if(activeSheet == ACTIVE_SHEET.ALL){
			return;
		}
		// All three other sheets are sent down, including ones already out of view, which simply
		// tween to -900 again.
		FadeOutSheet(sheet_equip);
		FadeOutSheet(sheet_use);
		FadeOutSheet(sheet_othre);
		FadeInSheet(sheet_all);
		activeSheet = ACTIVE_SHEET.ALL;
		//ボタンの×△がいいかな
		allItemButtonImage.sprite = allItemSprites[TAB_ON];
		equipItemButtonImage.sprite = equipItemSprites[TAB_OFF];
		useItemButtonImage.sprite = useItemSprites[TAB_OFF];
		otherItemButtonImage.sprite = otherItemSprites[TAB_OFF];
	}

	public void SelectWindowEquip () {
		if(GoogleAnalytics.instance){ GoogleAnalytics.instance.LogScreen("ItemEquip"); }
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT,0.7f);
		if(activeSheet == ACTIVE_SHEET.EQUIP){
			return;
		}
		// Same pattern as SelectWindowAll, with the equip sheet brought in.
		FadeOutSheet(sheet_all);
		FadeOutSheet(sheet_use);
		FadeOutSheet(sheet_othre);
		FadeInSheet(sheet_equip);
		activeSheet = ACTIVE_SHEET.EQUIP;
		//ボタンの×△がいいかな
		allItemButtonImage.sprite = allItemSprites[TAB_OFF];
		equipItemButtonImage.sprite = equipItemSprites[TAB_ON];
		useItemButtonImage.sprite = useItemSprites[TAB_OFF];
		otherItemButtonImage.sprite = otherItemSprites[TAB_OFF];
	}

	public void SelectWindowUse () {
		if(GoogleAnalytics.instance){ GoogleAnalytics.instance.LogScreen("ItemUse"); }
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT,0.7f);
		if(activeSheet == ACTIVE_SHEET.USE){
			return;
		}
		// Same pattern, with the use sheet brought in.
		FadeOutSheet(sheet_all);
		FadeOutSheet(sheet_equip);
		FadeOutSheet(sheet_othre);
		FadeInSheet(sheet_use);
		activeSheet = ACTIVE_SHEET.USE;
		//ボタンの×△がいいかな
		allItemButtonImage.sprite = allItemSprites[TAB_OFF];
		equipItemButtonImage.sprite = equipItemSprites[TAB_OFF];
		useItemButtonImage.sprite = useItemSprites[TAB_ON];
		otherItemButtonImage.sprite = otherItemSprites[TAB_OFF];
	}

	public void SelectWindowOthre () {
		if(GoogleAnalytics.instance){ GoogleAnalytics.instance.LogScreen("ItemOther"); }
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT,0.7f);
		if(activeSheet == ACTIVE_SHEET.OTHRE){
			return;
		}
		// Same pattern, with the other sheet brought in.
		FadeOutSheet(sheet_all);
		FadeOutSheet(sheet_equip);
		FadeOutSheet(sheet_use);
		FadeInSheet(sheet_othre);
		activeSheet = ACTIVE_SHEET.OTHRE;
		//ボタンの×△がいいかな
		allItemButtonImage.sprite = allItemSprites[TAB_OFF];
		equipItemButtonImage.sprite = equipItemSprites[TAB_OFF];
		useItemButtonImage.sprite = useItemSprites[TAB_OFF];
		otherItemButtonImage.sprite = otherItemSprites[TAB_ON];
	}

    //----------------------------------------------------------------------
    //アイテムタイプごとのカウントするメソッド
    //----------------------------------------------------------------------
    private int GetItemCount(ItemType itemType){
    	int _count = 0;
		for(int i=0;i<gameData.itemList.Count;i++){
			// Uses the same type comparison as ViewItemList, so the content height matches the
			// number of rows built.
			if((gameData.itemList[i] as MyItemData).itemDetail.item_type == (int)itemType){
				_count ++;
			}
		}
		return _count;
	}
}
