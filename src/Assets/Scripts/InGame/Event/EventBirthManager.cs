/*
 * Builds the birthday-present picker: a scroll list with a no-present row, each owned item of type
 * 2, and a gold row for each of 500, 1000 and 10000 the player can afford. Each row's object name
 * carries the value chosen: "0" for none, the item number for items, the amount for gold.
 * PresentItem and PresentGold only open a confirmation alert. RemovePresentItem and ExpendGold
 * apply the gift, notify the EventWindow object and destroy this window.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class EventBirthManager : MonoBehaviour {
    private const float SIZE_ITEM_WIDTH = 343f;
    private const float SIZE_ITEM_HEIGHT = 78f;
    
    private GameObject game;
	private GameData gameData;
	private LocalizeData localize;
	public GameObject scrollBase;
	public GameObject presentItemList;

	public GameObject presentAlert;
    public GameObject presentGoldList;
	private int[] presentGold = new int[]{ 500, 1000, 10000 };

	void Awake(){
		game = GameObject.FindGameObjectWithTag ("GameData");
		localize = game.GetComponent <LocalizeData> ();
		gameData = game.GetComponent<GameData> ();
	}

	void Start(){
		name = "BirthEvent";
		this.transform.localPosition = Vector2.zero;
		this.transform.localScale = Vector2.one;
		ViewItemList ();
	}

    /// <summary>
    /// アイテムリストに持っているアイテムを表示する（お金も含む）
    /// </summary>
	private void ViewItemList(){
		// Clears old rows; Destroy is deferred to the end of the frame, so the removed children
		// are still present for the rest of this call.
		foreach (Transform val in scrollBase.transform) {
			Destroy (val.gameObject);
		}
		GameObject goldList = Instantiate (presentGoldList) as GameObject;
		// RequireReceiver logs an error if no component on the row handles SetGold.
		goldList.SendMessage ("SetGold", 0, SendMessageOptions.RequireReceiver);
		goldList.transform.Find ("icon").gameObject.SetActive (false);
		goldList.transform.Find ("itemName").GetComponent<Text> ().text = "没有礼物";
		goldList.name = "0";
		goldList.transform.SetParent (scrollBase.transform);

		for (int i = 0; i < gameData.itemList.Count; i++) {
			// Only item_type 2 entries are offered as presents.
			if ((gameData.itemList [i] as SaveData.MyItemData).itemDetail.item_type == 2) {
				var itemListObj = Instantiate (presentItemList) as GameObject;
				ViewOthreItemData (scrollBase, itemListObj, gameData.itemList [i] as SaveData.MyItemData);
			}
		}
		int cnt = 0;
		for (int j = 0; j < presentGold.Length; j++) {
			// A tier is listed only if money covers it; e.g. with 1500 money the 500 and 1000 rows
			// appear and cnt ends at 2.
			if (gameData.money >= presentGold [j]) {
				cnt++;
				GameObject objList = Instantiate (presentGoldList) as GameObject;
				objList.SendMessage ("SetGold", presentGold [j]);
				objList.transform.Find ("icon").GetComponent<Image> ().sprite = Resources.Load (Constant.ICON_ITEM_DIR + "item_coin",typeof(Sprite)) as Sprite;
				objList.transform.Find ("itemName").GetComponent<Text> ().text = presentGold [j].ToString () + "G";
				objList.name = presentGold [j].ToString ();
				objList.transform.SetParent (scrollBase.transform);
			}
		}
		// Height is 78 × (type-2 items + affordable tiers + 1 for the no-present row); with 2
		// items and 1500 money that is 78 × 5 = 390.
		scrollBase.GetComponent<RectTransform> ().sizeDelta = new Vector2 (SIZE_ITEM_WIDTH, SIZE_ITEM_HEIGHT * (GetItemCount (2) + cnt + 1));

		bool exist = false;
		foreach (Transform val in scrollBase.transform) {
			exist = true;
		}
		if (!exist) {
			// When the list has no rows at all, the event window is told zero gold was given and
			// the picker removes itself.
			GameObject.Find ("EventWindow").SendMessage ("BirthDayEndProcessGold", 0, SendMessageOptions.RequireReceiver);
			Destroy (gameObject);
		}

	}


    /// <summary>
    /// 指定したアイテムを持っているかを返す
    /// </summary>
    /// <param name="itemType">The item type.</param>
    /// <returns>所持数</returns>
	private int GetItemCount(int itemType){
		int cnt = 0;
		for (int i = 0; i < gameData.itemList.Count; i++) {
			if ((gameData.itemList [i] as SaveData.MyItemData).itemDetail.item_type == itemType) {
				cnt++;
			}
		}
		return cnt;
	}

    /// <summary>
    /// スクロールリストにアイテムを追加する処理
    /// </summary>
    /// <param name="scrollBase">スクロールリストのベース</param>
    /// <param name="itemListObj">生成するアイテムリストのオブジェクト</param>
    /// <param name="itemData">使用データ</param>
	private void ViewOthreItemData(GameObject scrollBase,GameObject itemListObj,SaveData.MyItemData itemData){
		itemListObj.transform.Find ("icon").GetComponent<Image> ().sprite = Resources.Load (Constant.ICON_ITEM_DIR + itemData.itemDetail.icon, typeof(Sprite)) as Sprite;
		itemListObj.transform.Find ("itemName").GetComponent<Text> ().text = itemData.itemDetail.item_name;
		itemListObj.name = itemData.itemNo.ToString ();
		itemListObj.transform.SetParent (scrollBase.transform);
	}

    /// <summary>
    /// ミニーにアイテムをプレゼントする　確認後処理（EventWindow側の処理へ）
    /// </summary>
    /// <param name="obj">確定したアイテム</param>
	public void PresentItem (GameObject obj){
		// Expects an item row, whose name is its itemNo; GetItemData returns null when no item has
		// that number.
		int itemNo = int.Parse (obj.name);
		SaveData.MyItemData itemData = GetItemData(itemNo,gameData.itemList);
		var alertObj = Instantiate (presentAlert) as GameObject;
		alertObj.SendMessage ("SetPresentItemMsg", itemData);
	}


    /// <summary>
    ///    ミニーにお金をプレゼントする　確認後処理(EventWindow側の処理へ)
    /// </summary>
    /// <param name="gold">プレゼントする金額</param>
	public void PresentGold(int gold){
		var obj = Instantiate (presentAlert) as GameObject;
		// The alert gets only the amount; money is taken later, in ExpendGold.
		obj.SendMessage ("SetPresentGoldMsg", gold);
	}

    /// <summary>
    /// 指定アイテムNoをキーにアイテムを取得する処理
    /// </summary>
    /// <param name="itemNo">Item no.</param>
    /// <param name="procItemList">Proc item list.</param>
    /// <returns>指定したアイテム</returns>
	private SaveData.MyItemData GetItemData(int itemNo,ArrayList procItemList){
		for (int i = 0; i < procItemList.Count; i++) {
			if (itemNo == (procItemList [i] as SaveData.MyItemData).itemNo) {
				return procItemList [i] as SaveData.MyItemData;
			}
		}
		return null;
	}

    /// <summary>
    /// アイテムをプレゼントしたあとに、アイテム消去処理
    /// </summary>
    /// <param name="itemData">Item data.</param>
	public void RemovePresentItem(SaveData.MyItemData itemData){
		for (int i = 0; i < gameData.itemList.Count; i++) {
			// Only the first entry with a matching itemNo is removed; any other entries with the
			// same number stay.
			if (itemData.itemNo == (gameData.itemList [i] as SaveData.MyItemData).itemNo) {
				gameData.itemList.RemoveAt (i);
				break;
			}
		}

		GameObject.Find ("EventWindow").SendMessage ("BirthDayEndProcess",itemData);
		Destroy (gameObject);
	}

	public void ExpendGold(int gold){
		// Subtracts the amount directly; the tiers offered were those not above the money held
		// when the list was built.
		gameData.money = gameData.money - gold;
		GameObject.Find ("EventWindow").SendMessage ("BirthDayEndProcessGold", gold, SendMessageOptions.RequireReceiver);
		Destroy (gameObject);
	}
}
