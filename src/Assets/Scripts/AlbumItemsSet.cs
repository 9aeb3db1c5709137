/*
 * Item gallery that pages through the first item sheet, 15 cards per page. Awake caches GameData
 * and ItemController; Start builds page 0 and shows the percentage of items collected. The prev
 * and next handlers rebuild the page. A click on an unlocked card returns an item code, which is
 * looked up in the sheet and sent to a new detail popup.
 */
using UnityEngine;
using static SaveData;

/// <summary>
/// アイテム図鑑
/// </summary>
public class AlbumItemsSet : MonoBehaviour {
	public ItemData itemData;
	public GameObject albItemButon;
	public GameObject btnPrev;
	public GameObject btnNext;
	public Sprite cardBackSprite;	// アイテム未獲得カード
	public GameObject itemDetailWindow;
	public UnityEngine.UI.Text lblComp;	// 獲得率
	private GameObject game;
	private GameData gameData;
	private ItemController itemController;
	private int maxPage;
	private int page;
	/// <summary>
	/// Cards per page; it also sets the last page index.
	/// </summary>
	private const int ITEMS_IN_PAGE = 15;

	private void Awake () {
		game = GameObject.FindGameObjectWithTag("GameData");
		gameData = game.GetComponent<GameData>();
		itemController = game.GetComponent<ItemController>();
		transform.SetParent (GameObject.Find ("SetBase").transform);
		transform.localScale = Vector2.one;
		lblComp.text = "0";
		page = 0;
	}

	private void Start () {
		MakeItemPage();

		// 獲得率表示
		float cnt = 0.0f;
		for (int i = 0; i < gameData.itemCompAry.Length; i ++) {
			if (gameData.itemCompAry[i]) {
				cnt ++;
			}
		}
		// The percentage is rounded down, e.g. 29 of 30 gives 96.6 and shows 96, so 100 appears
		// only when every item is collected.
		lblComp.text = Mathf.FloorToInt(cnt / gameData.itemCompAry.Length * 100.0f).ToString();
	}

	/// <summary>
	/// 戻るボタンを押したときのイベント
	/// </summary>
	public void SelectPrevButton () {
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
		page = page - 1;
		MakeItemPage();
	}

	/// <summary>
	/// 進むボタンを押したときのイベント
	/// </summary>
	public void SelectNextButton () {
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
		page = page + 1;
		MakeItemPage();
	}
	
	/// <summary>
	/// ページのアイテムボタンを生成する
	/// </summary>
	private void MakeItemPage () {
		// ボタン初期化
		foreach (Transform child in GameObject.Find ("itemBtnBase").transform) {
			Destroy(child.gameObject);
		}
		
		// 戻るボタン
		if (page == 0) {
			btnPrev.SetActive(false);
		} else {
			btnPrev.SetActive(true);
		}
		
		// 進むボタン
		maxPage = Mathf.FloorToInt((itemData.sheets[0].list.Count - 1) / ITEMS_IN_PAGE);

		// maxPage is (count - 1) / 15 in integer math, e.g. 30 items give pages 0 and 1, and 31
		// items give a third page.
		if (page == maxPage) {
			btnNext.SetActive(false);
		} else {
			btnNext.SetActive(true);
		}

		// Walks the 15 indexes of this page; on the last page, indexes past the list length are
		// skipped.
		for (int i = page * ITEMS_IN_PAGE; i < page * ITEMS_IN_PAGE + ITEMS_IN_PAGE; i ++) {
			if (i < itemData.sheets[0].list.Count) {
				GameObject btnObj = Instantiate(albItemButon) as GameObject;
				btnObj.transform.SetParent(GameObject.Find ("itemBtnBase").transform);
				btnObj.transform.localScale = Vector2.one;

				// Index plus one is used as the item code for the name, the sprite lookup and the
				// item_cd match in SelectItemButton.
				btnObj.name = "btnItem_" + (i + 1);
				if (gameData.itemCompAry[i]) {
					btnObj.GetComponent<UnityEngine.UI.Image>().sprite = itemController.GetItemSpriteFromCD(i + 1);
					btnObj.GetComponent<UnityEngine.UI.Button>().enabled = true;
				} else {
					btnObj.GetComponent<UnityEngine.UI.Image>().sprite = cardBackSprite;
					btnObj.GetComponent<UnityEngine.UI.Button>().enabled = false;
				}
			}
		}
	}

	/// <summary>
	/// アイテムボタンを押したときのイベント
	/// </summary>
	public void SelectItemButton (int itemCd) {
		GameObject detailObj = Instantiate(itemDetailWindow) as GameObject;
		// If no sheet entry has the clicked item_cd, param stays null and is sent as it is.
		ItemData.Param param = null;
		for (int i = 0; i < itemData.sheets[0].list.Count; i ++) {
			if (itemData.sheets[0].list[i].item_cd == itemCd) {
				param = itemData.sheets[0].list[i];
				break;
			}
		}
		detailObj.SendMessage("SetItem", param);
	}
}
