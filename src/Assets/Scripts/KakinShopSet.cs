/*
 * Builds the crystal shop list. Start picks every row of the item table's first sheet with
 * shop_type 2 and wraps each in a MyItemData. ViewShopItem then creates one list entry per item
 * under scrollBase. Equipment rows (item_type 0) show stat bonuses and price, and all other rows
 * show a description and price. Each row carries its item in ShopItemData so a tap can pass it on
 * for purchase.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class KakinShopSet : MonoBehaviour {

		public ItemData itemData;
		public GameObject equipItemList;
		public GameObject othreItemList;

		public GameObject scrollBase;
		GameObject game;
		GameData gameData;
		LocalizeData localize;

		ArrayList shopItemTmp = new ArrayList ();
		ArrayList shopItem = new ArrayList();

		// Use this for initialization
		void Awake () {
				game = GameObject.FindGameObjectWithTag ("GameData");
				localize = game.GetComponent<LocalizeData> ();
				gameData = game.GetComponent<GameData> ();
		}

		void Start () {
				transform.localScale = Vector2.one;
				transform.localPosition = Vector2.zero;

				for (int i = 0; i < itemData.sheets [0].list.Count; i++) {
						if(itemData.sheets [0].list[i].shop_type == 2){
								shopItemTmp.Add (itemData.sheets [0].list[i]);
						}
				}

				for (int i = 0; i < shopItemTmp.Count; i++) {
						SaveData.MyItemData myitem = new SaveData.MyItemData ();
						// Every entry shares the current uniqueItemNo without incrementing it. A
						// purchase copies only itemDetail, so this number never reaches the bag.
						myitem.itemNo = gameData.uniqueItemNo;
						myitem.itemDetail = shopItemTmp [i] as ItemData.Param;
						shopItem.Add (myitem);
				}

				ViewShopItem ();
		}

		void ViewShopItem(){
				// Content height grows by 100 per item at a fixed width of 420, so 6 items give a
				// 420 by 600 scroll area.
				scrollBase.GetComponent<RectTransform> ().sizeDelta = new Vector2 (420, 100 * shopItem.Count);

				for (int i = 0; i < shopItem.Count; i++) {
						GameObject itemListObj;
						if((shopItem[i] as SaveData.MyItemData).itemDetail.item_type == 0){
								itemListObj = Instantiate (equipItemList) as GameObject;
								ViewEquipItemData (itemListObj, shopItem [i] as SaveData.MyItemData);
						}else{
								itemListObj = Instantiate (othreItemList) as GameObject;
								ViewOthreItemData (itemListObj, shopItem [i] as SaveData.MyItemData);
						}

						// KakinShopManager reads ShopItemData.shopItem when this row is tapped.
						itemListObj.GetComponent<ShopItemData> ().shopItem = shopItem [i] as SaveData.MyItemData;
						itemListObj.name = "KakinItem_" + i.ToString();
						itemListObj.transform.SetParent (scrollBase.transform);
				}
		}

		/// <summary>
		/// Fills the equipment row's child objects, found by name, with the icon, the name, the
		/// five stat increases and the crystal price; each of those named children must exist in
		/// the prefab.
		/// </summary>
		void ViewEquipItemData(GameObject itemListObj, SaveData.MyItemData itemData){
				itemListObj.transform.Find ("icon").GetComponent<Image> ().sprite = Resources.Load<Sprite>(Constant.ICON_ITEM_DIR + itemData.itemDetail.icon);
				itemListObj.transform.Find ("itemName").GetComponent<Text> ().text = itemData.itemDetail.item_name;
				itemListObj.transform.Find ("str_num").GetComponent<Text> ().text = itemData.itemDetail.up_str.ToString();
				itemListObj.transform.Find ("int_num").GetComponent<Text> ().text = itemData.itemDetail.up_int.ToString();
				itemListObj.transform.Find ("dex_num").GetComponent<Text> ().text = itemData.itemDetail.up_dex.ToString();
				itemListObj.transform.Find ("apl_num").GetComponent<Text> ().text = itemData.itemDetail.up_apl.ToString();
				itemListObj.transform.Find ("mrl_num").GetComponent<Text> ().text = itemData.itemDetail.up_mrl.ToString();
				itemListObj.transform.Find ("price").GetComponent<Text> ().text = itemData.itemDetail.crystal_price.ToString();
		}

		/// <summary>
		/// Same as the equipment view, but with a description in place of the stats.
		/// </summary>
		void ViewOthreItemData(GameObject itemListObj, SaveData.MyItemData itemData){
				itemListObj.transform.Find ("icon").GetComponent<Image> ().sprite = Resources.Load<Sprite>(Constant.ICON_ITEM_DIR + itemData.itemDetail.icon);
				itemListObj.transform.Find ("itemName").GetComponent<Text> ().text = itemData.itemDetail.item_name;
				itemListObj.transform.Find ("description").GetComponent<Text> ().text = itemData.itemDetail.description.ToString();
				itemListObj.transform.Find ("price").GetComponent<Text> ().text = itemData.itemDetail.crystal_price.ToString();
		}
}
