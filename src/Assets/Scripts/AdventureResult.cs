/*
 * Turns the totals collected in AdventureResultData into the end-of-adventure window and then
 * applies them to the game. Awake attaches the window under the adventure process window and
 * caches the data source. Start fills the labels and builds one item row per looted item.
 * CloseAdventure adds the stats, money and items to the active girl, resets the adventure party
 * state, switches to the tutorial or the SuruPass panel, saves, and finally destroys the whole
 * adventure window.
 */
using UnityEngine;
using System.Collections;
using static SaveData;

/// <summary>
/// 冒険結果
/// </summary>
public class AdventureResult : MonoBehaviour {
	/// <summary>
	/// Cached in Awake; ReflectStatus uses it to move each looted item into the bag.
	/// </summary>
	private ItemController itemController;
	public UnityEngine.UI.Text txtStr;
	public UnityEngine.UI.Text txtInt;
	public UnityEngine.UI.Text txtDex;
	public UnityEngine.UI.Text txtApl;
	public UnityEngine.UI.Text txtMrl;
	public UnityEngine.UI.Text txtFat;
	public UnityEngine.UI.Text txtBattleCount;
	public UnityEngine.UI.Text txtWin;
	public UnityEngine.UI.Text txtLose;
	public UnityEngine.UI.Text txtMoney;
	public UnityEngine.UI.Text txtChest;
	public GameObject itemSet;
	public GameObject tutorialSet;
	/// <summary>
	/// Read from the adventure process window, so that window's AdventureResultData must already be
	/// filled when Start runs.
	/// </summary>
	private AdventureResultData resultData;
	/// <summary>
	/// Row positions for looted items, 70 units apart; Start picks the row by the item's index in
	/// resultData.items.
	/// </summary>
	private Vector2[] itemSetPosition = new Vector2[] { new Vector2(0.0f, 0.0f), new Vector2(0.0f, -70.0f), new Vector2(0.0f, -140.0f) };

	private void Awake () {
		this.name = "AdventureResultWindow";
		// Parenting under the adventure process window means destroying that window in
		// CloseAdventure also removes this one.
		transform.SetParent (GameObject.Find (Constant.GO_ADV_PROC_WINDOW).transform);
		transform.localScale = new Vector2(1.0f, 1.0f);
		itemController = GameObject.FindGameObjectWithTag("GameData").GetComponent<ItemController>();
		resultData = GameObject.Find(Constant.GO_ADV_PROC_WINDOW).GetComponent<AdventureResultData>();
	}

	private void Start () {
		txtStr.text = resultData.changeStr.ToString();
		txtInt.text = resultData.changeInt.ToString();
		txtDex.text = resultData.changeDex.ToString();
		txtApl.text = resultData.changeApl.ToString();
		txtMrl.text = resultData.changeMrl.ToString();
		txtFat.text = resultData.changeFat.ToString();
		txtBattleCount.text = resultData.battleCount.ToString();
		txtWin.text = resultData.win.ToString();
		txtLose.text = resultData.lose.ToString();
		txtMoney.text = resultData.money.ToString();
		txtChest.text = resultData.chest.ToString();

		// One prefab row per looted item, e.g. two items fill the rows at y 0 and -70.
		for (int i = 0; i < resultData.items.Count; i++) {
			MyItemData itemData = resultData.items[i] as MyItemData;
			GameObject itemObj = Instantiate(itemSet) as GameObject;
			itemObj.transform.SetParent(GameObject.Find("ItemSetPlace").transform);
			itemObj.transform.localScale = new Vector2(1.0f, 1.0f);
			itemObj.transform.localPosition = itemSetPosition[i];
			// The icon path is the item icon folder constant joined with the item's icon name.
			itemObj.transform.Find("itemIcon").GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite>(Constant.ICON_ITEM_DIR + itemData.itemDetail.icon);
			itemObj.transform.Find("itemName").GetComponent<UnityEngine.UI.Text>().text = itemData.itemDetail.item_name;
		}
	}

	/// <summary>
	/// アイテム・ステータス・お金を反映する
	/// </summary>
	private void ReflectStatus () {

		// Applies the stored deltas to the active girl and the shared money total; called only
		// from CloseAdventure.
		GameData gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();
		// 現在の冒険者
		GirlsData lastGirl = gameData.activeGirl;

		// ステータス
		lastGirl.strength = lastGirl.strength + resultData.changeStr;
		// Each stat is clamped only from above: a sum over Constant.MAX_STATUS becomes MAX_STATUS,
		// and no lower bound is applied.
		if (lastGirl.strength > Constant.MAX_STATUS) lastGirl.strength = Constant.MAX_STATUS;
		lastGirl.intelligence = lastGirl.intelligence + resultData.changeInt;
		if (lastGirl.intelligence > Constant.MAX_STATUS) lastGirl.intelligence = Constant.MAX_STATUS;
		lastGirl.dextality = lastGirl.dextality + resultData.changeDex;
		if (lastGirl.dextality > Constant.MAX_STATUS) lastGirl.dextality = Constant.MAX_STATUS;
		lastGirl.appeal = lastGirl.appeal + resultData.changeApl;
		if (lastGirl.appeal > Constant.MAX_STATUS) lastGirl.appeal = Constant.MAX_STATUS;
		lastGirl.moral = lastGirl.moral + resultData.changeMrl;
		if (lastGirl.moral > Constant.MAX_STATUS) lastGirl.moral = Constant.MAX_STATUS;
		lastGirl.fatigue = lastGirl.fatigue + resultData.changeFat;
		// Fatigue is capped by the same MAX_STATUS; a lost battle or a trap adds 100 to it.
		if (lastGirl.fatigue > Constant.MAX_STATUS) lastGirl.fatigue = Constant.MAX_STATUS;

		// お金
		gameData.money = gameData.money + resultData.money;

		// アイテムを入手
		for (int i = 0; i < resultData.items.Count; i ++) {
			MyItemData item = resultData.items[i] as MyItemData;
			// Items go to the bag one by one, in the order they were found.
			itemController.LootItemToBag(item);
		}
	}

	/// <summary>
	/// こうりゅう会へ
	/// </summary>
	public void CloseAdventure () {
		if (GoogleAnalytics.instance) {
			GoogleAnalytics.instance.LogScreen("CloseAdventure");
		}
		// Stats must be applied before SaveAllData below so the save holds the new values.
		ReflectStatus();

		// セーブデータ更新
		GameData gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();
		// Only when tutoFlg_adv is false is the adventure locked and the current time stored.
		if (!gameData.saveData.tutoFlg_adv) {
			gameData.advAvailableFlg = false;
			gameData.advLastDate = System.DateTime.Now;
		}
		// Replacing the list drops every saved adventure party before a new one is built.
		gameData.saveAdvPartyData.partys = new ArrayList();

		// 冒険パーティ、送りボタンパーティの生成
		GameObject gameManager = GameObject.FindGameObjectWithTag("GameManager");
		gameManager.SendMessage("MakeAdventureParty");
		// This call finds the manager by object name, while the call above finds it by tag.
		GameObject.Find("GameManager").SendMessage("ChangeBtnAdvToCharge");

		// Whether a TutorialSet object exists chooses between restarting the tutorial and showing
		// SuruPass.
		if (GameObject.Find("TutorialSet") != null) {
			// チュートリアル表示した直後なら、こうりゅう会チュートリアルを表示する

			// チュートリアル停止
			Destroy(GameObject.Find("Set_UI").transform.Find("TutorialSet").gameObject);

			// 復帰位置（スル）
			GameObject tutorialSetNew = Instantiate(tutorialSet) as GameObject;
			tutorialSetNew.name = "TutorialSet";
			tutorialSetNew.transform.SetParent(GameObject.Find("Set_UI").transform);
			tutorialSetNew.transform.localScale = new Vector2(1.0f, 1.0f);
			tutorialSetNew.transform.localPosition = new Vector2(0.0f, 0.0f);
			// The new tutorial resumes at story count 28.
			tutorialSetNew.GetComponent<TutorialManager>().SetTutorialStoryCount(28);
		} else {
			GameObject.FindGameObjectWithTag("SuruPass").SendMessage("Show");
		}
		// Saved after the stats, flags and party reset so all of them are stored together.
		gameData.SaveAllData();
		SoundManager.Instance.PlayBGM(SoundManager.ENUM_BGM.MAIN,0.6f,true);
		// This must be the last step, because the destroyed window is this object's parent.
		Destroy(GameObject.Find(Constant.GO_ADV_PROC_WINDOW));
	}
}
