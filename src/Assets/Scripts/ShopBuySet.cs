/*
 * Builds the buy sheet of the shop. It picks the shop's stock for the current in-game month, sorts
 * it, and fills a scrolling list with one row per item. Start first gathers every catalogue entry
 * whose shop_type is 1. It draws new stock into gameData.shopItemList only when the stored
 * year-month key differs, then sorts that shared list in place by item_cd and hands it to
 * ViewShopItem. Because the stock lives on GameData, rebuilding this sheet within the same month
 * shows the same items, minus any removed elsewhere.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System;
using UnityEngine.UI;

public class ShopBuySet : MonoBehaviour
{
		// 任意設定
		private const float SIZE_ITEM_WIDTH = 420;
		private const float SIZE_ITEM_HEIGHT = 100;
		/// <summary>
		/// Number of items drawn for each month's stock. Each draw removes its pick from the
		/// candidate list, so no catalogue entry is drawn twice in one month.
		/// </summary>
		private const int BUY_ITEM_NUM = 6;

		//Editer
		public ItemData itemData;
		public GameObject itemList;
		public GameObject itemOtherList;
		public GameObject scrollBase;
		//Instance
		private GameObject game;
		private GameData gameData;
		private LocalizeData localize;
		/// <summary>
		/// Candidate catalogue entries for the monthly draw. Refilled by each Start and consumed by
		/// the draw.
		/// </summary>
		System.Collections.ArrayList shopItem = new System.Collections.ArrayList();

		void Awake ()
		{
				game = GameObject.FindGameObjectWithTag ("GameData");
				localize = game.GetComponent<LocalizeData> ();
				gameData = game.GetComponent<GameData> ();
		}

		void Start ()
		{
				transform.localScale = new Vector2 (1, 1);
				// Parks the sheet at the same upper offset that ShopManager.FadeInSheet starts its
				// slide from.
				transform.localPosition = new Vector2 (0, 1708);
			
				// positioning a shop items
			for (int i = 0; i < itemData.sheets[0].list.Count; i++) {
				if (itemData.sheets [0].list [i].shop_type == 1) {
					shopItem.Add (itemData.sheets [0].list [i]);
				}
			}

			// The key is year and month joined as text, e.g. year 3 and month 12 give "312". Any
			// difference from the saved key discards the old stock and draws a new one.
			string ymKey = gameData.year + "" + gameData.month;
			if (ymKey != gameData.shopYearMonth) {
				gameData.shopItemList = new System.Collections.ArrayList ();
				gameData.shopYearMonth = gameData.year + "" + gameData.month;
				for (int i = 0; i < BUY_ITEM_NUM; i++) {
					SaveData.MyItemData shopItemData = new SaveData.MyItemData ();
					// Random.Range with int bounds excludes the upper bound, so rand indexes what
					// remains, e.g. 10 candidates give 0 to 9.
					var rand = UnityEngine.Random.Range (0, shopItem.Count);
					shopItemData.itemDetail = shopItem [rand] as ItemData.Param;
					shopItem.RemoveAt (rand);
					gameData.shopItemList.Add (shopItemData);
				}
			}

			// Sorts the GameData list itself, so the stored stock keeps this order too.
			SortArray (gameData.shopItemList);
			ViewShopItem ();

			scrollBase.transform.localPosition = new Vector2 (-12, 196);

		}

		/// <summary>
		/// Views the item list.
		/// </summary>
		void ViewShopItem ()
		{
				// sizeconfig
				scrollBase.GetComponent<RectTransform> ().sizeDelta = new Vector2 (SIZE_ITEM_WIDTH, SIZE_ITEM_HEIGHT * gameData.shopItemList.Count);
				
				// Content height is one 100-unit row per item, e.g. 6 items give 600. Equipment
				// (item_type 0) uses the itemList prefab with five stat bonuses; every other type
				// uses itemOtherList with a description. Both attach the entry to ShopItemData so
				// the clicked row carries its item.
				for (int i = 0; i < gameData.shopItemList.Count; i++) {
					SaveData.MyItemData item = gameData.shopItemList [i] as SaveData.MyItemData;
					GameObject itemListObj = null;
					if (item.itemDetail.item_type == 0) {
						itemListObj = Instantiate (itemList) as GameObject;
						itemListObj.GetComponent<ShopItemData>().shopItem = item;
						itemListObj.name = "shopitem_" + i;
						// load item_detail icon
						itemListObj.transform.Find ("icon").GetComponent<Image> ().sprite = Resources.Load <Sprite> (Constant.ICON_ITEM_DIR + item.itemDetail.icon);
						// load item_detail name
						itemListObj.transform.Find ("itemName").GetComponent<Text> ().text = item.itemDetail.item_name;
						// load item_detail item_status_up
						itemListObj.transform.Find ("str_num").GetComponent<Text> ().text = item.itemDetail.up_str.ToString ();
						itemListObj.transform.Find ("int_num").GetComponent<Text> ().text = item.itemDetail.up_int.ToString ();
						itemListObj.transform.Find ("dex_num").GetComponent<Text> ().text = item.itemDetail.up_dex.ToString ();
						itemListObj.transform.Find ("apl_num").GetComponent<Text> ().text = item.itemDetail.up_apl.ToString ();
						itemListObj.transform.Find ("mrl_num").GetComponent<Text> ().text = item.itemDetail.up_mrl.ToString ();
						// The n0 format shows no decimals and uses the culture's group separator,
						// e.g. 1200 shows as 1,200 in an English culture.
						itemListObj.transform.Find ("price").GetComponent<Text> ().text = item.itemDetail.buying_price.ToString ("n0");
				
					} else {
						itemListObj = Instantiate (itemOtherList) as GameObject;
						itemListObj.GetComponent<ShopItemData>().shopItem = item;
						itemListObj.name = "shopitem_" + i;
						// load item_detail icon
						itemListObj.transform.Find ("icon").GetComponent<Image> ().sprite = Resources.Load <Sprite> (Constant.ICON_ITEM_DIR + item.itemDetail.icon);
						// load item_detail name
						itemListObj.transform.Find ("itemName").GetComponent<Text> ().text = item.itemDetail.item_name;
						// load item_detail description
						itemListObj.transform.Find ("description").GetComponent<Text> ().text = item.itemDetail.description;
						// load item_detail price
						itemListObj.transform.Find ("price").GetComponent<Text> ().text = item.itemDetail.buying_price.ToString ("n0");
					}
					itemListObj.transform.SetParent (scrollBase.transform);
				}
		}

		/// <summary>
		/// Bubble sort into ascending item_cd. Each pass walks from the end and swaps a smaller
		/// code forward, so pass i settles the i-th smallest. Equal codes are never swapped,
		/// keeping their order. Example [5,2,9]: j=2 leaves 9, then j=1 swaps to give [2,5,9].
		/// </summary>
		private void SortArray (System.Collections.ArrayList ary)
		{
				for (int i = 0; i < ary.Count - 1; i++) {
						for (int j = ary.Count - 1; j > i; j--) {
								SaveData.MyItemData itemX = (SaveData.MyItemData)ary [j];
								SaveData.MyItemData itemY = (SaveData.MyItemData)ary [j - 1];
								if (itemX.itemDetail.item_cd < itemY.itemDetail.item_cd) {
										Swap (ary, j, j - 1);
								}
						}
				}
		}
		private void Swap (System.Collections.ArrayList ary, int a, int b)
		{
				SaveData.MyItemData work = (SaveData.MyItemData)ary [a];
				ary [a] = ary [b];
				ary [b] = work;
		}
}

/// <summary>
/// Holds the shop entry on each buy row so ShopManager.BuyItemProcess can read which item was
/// clicked.
/// </summary>
public class ShopItemData : MonoBehaviour {
	public SaveData.MyItemData shopItem;
}
