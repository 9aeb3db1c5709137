/*
 * Builds the sell sheet. It lists every item in gameData.itemList that has a positive selling
 * price, one row per item, and sizes the scrolling area to fit. Equipment rows show stat bonuses
 * and an equipped marker; other items show a description. Each row is named with the item's
 * itemNo, which ShopManager.SellItemProcess parses to find the entry again.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopSellSet : MonoBehaviour
{
		// 任意設定
		private const float SIZE_ITEM_WIDTH = 420;
		private const float SIZE_ITEM_HEIGHT = 100;
		
		//Editer
		public ItemData itemData;
		public GameObject equipItemList;
		public GameObject othreItemList;
		public GameObject scrollBase;
		//Instance
		private GameObject game;
		private GameData gameData;
		private LocalizeData localize;
		
		void Awake ()
		{
				game = GameObject.FindGameObjectWithTag ("GameData");
				localize = game.GetComponent<LocalizeData> ();
				gameData = game.GetComponent<GameData> ();
		}
		
		void Start ()
		{
				transform.localScale = new Vector2 (1, 1);
				// Same upper offset that ShopManager.FadeInSheet starts from.
				transform.localPosition = new Vector2 (0, 1708);
				
				ViewItemList ();
		}
		
		/// <summary>
		/// Views the item list.
		/// </summary>
		public void ViewItemList ()
		{
				//スクロールできる長さを取得
				int salesNum = 0;
				// salesNum counts only listed rows, so the height is 100 per listed row, e.g. 5
				// bag items with 3 sellable give 300.
				for (int i = 0; i < gameData.itemList.Count; i++) {
						// Items with a selling_price of zero or less are skipped and not counted,
						// so they never appear for sale.
						if ((gameData.itemList [i] as SaveData.MyItemData).itemDetail.selling_price > 0) {
								salesNum++;

								GameObject itemListObj;
								if ((gameData.itemList [i] as SaveData.MyItemData).itemDetail.item_type == 0) {
										itemListObj = Instantiate (equipItemList) as GameObject;
										ViewEquipItemData (itemListObj, gameData.itemList [i] as SaveData.MyItemData);
								} else {
										itemListObj = Instantiate (othreItemList) as GameObject;
										ViewOthreItemData (itemListObj, gameData.itemList [i] as SaveData.MyItemData);
								}
								// This name is the only link from the row back to its bag entry.
								itemListObj.name = (gameData.itemList [i] as SaveData.MyItemData).itemNo.ToString ();
								itemListObj.transform.SetParent (scrollBase.transform);

						}
				}
				//sizeconfig
				scrollBase.GetComponent<RectTransform> ().sizeDelta = new Vector2 (SIZE_ITEM_WIDTH, SIZE_ITEM_HEIGHT * salesNum);
				
		}
		/// <summary>
		/// Views the equip item data.
		/// </summary>
		/// <param name="itemListObj">Item list object.</param>
		/// <param name="itemData">Item data.</param>
		private void ViewEquipItemData (GameObject itemListObj, SaveData.MyItemData itemData)
		{
				// load item_detail icon
				itemListObj.transform.Find ("icon").GetComponent<Image> ().sprite = Resources.Load <Sprite> (Constant.ICON_ITEM_DIR + itemData.itemDetail.icon);
				// load item_detail name
				itemListObj.transform.Find ("itemName").GetComponent<Text> ().text = itemData.itemDetail.item_name;
				// load item_detail item_status_up
				itemListObj.transform.Find ("str_num").GetComponent<Text> ().text = itemData.itemDetail.up_str.ToString ();
				itemListObj.transform.Find ("int_num").GetComponent<Text> ().text = itemData.itemDetail.up_int.ToString ();
				itemListObj.transform.Find ("dex_num").GetComponent<Text> ().text = itemData.itemDetail.up_dex.ToString ();
				itemListObj.transform.Find ("apl_num").GetComponent<Text> ().text = itemData.itemDetail.up_apl.ToString ();
				itemListObj.transform.Find ("mrl_num").GetComponent<Text> ().text = itemData.itemDetail.up_mrl.ToString ();
				// Shows the selling price, not the buying price used on the buy sheet.
				itemListObj.transform.Find ("price").GetComponent<Text> ().text = itemData.itemDetail.selling_price.ToString ("n0");
				// show equiped mark
				if (itemData.equiped) {
						// Equipped items are still listed. The marker only shows their state, and
						// SellItemProcess refuses to sell them.
						itemListObj.transform.Find ("equiped").GetComponent<Image> ().enabled = true;
				}


		}
		/// <summary>
		/// Views the othre item data.
		/// </summary>
		/// <param name="itemListObj">Item list object.</param>
		/// <param name="itemData">Item data.</param>
		private void ViewOthreItemData (GameObject itemListObj, SaveData.MyItemData itemData)
		{
				// load item_detail icon
				itemListObj.transform.Find ("icon").GetComponent<Image> ().sprite = Resources.Load <Sprite> (Constant.ICON_ITEM_DIR + itemData.itemDetail.icon);
				// load item_detail name
				itemListObj.transform.Find ("itemName").GetComponent<Text> ().text = itemData.itemDetail.item_name;
				// load item_detail description
				itemListObj.transform.Find ("description").GetComponent<Text> ().text = itemData.itemDetail.description.ToString ();
				itemListObj.transform.Find ("price").GetComponent<Text> ().text = itemData.itemDetail.selling_price.ToString ("n0");
		}
		
}
