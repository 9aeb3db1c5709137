/*
 * Runs the shop window. It builds a buy sheet and a sell sheet from prefabs, slides them in and
 * out on tab presses, and applies purchases and sales to GameData. Row buttons reach
 * BuyItemProcess or SellItemProcess, which check money, bag space or equipped state, then either
 * show an alert or open a confirmation prefab by message. BuyItem and SellItem change money and
 * item lists, save, and rebuild the affected sheets. activeSheet, sheet_buy and sheet_sell are
 * shared by the tab handlers and the rebuild steps, which need Awake to have cached GameData
 * first.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

public class ShopManager : MonoBehaviour
{
		public GameObject buySet;
		public GameObject sellSet;
		public GameObject shortageAlert;
		public GameObject buyAlert;
		public GameObject sellAlert;
	
		public Image tabBuyImage;
		public Image tabSellImage;
		public Sprite[] tabBuySprites;
		public Sprite[] tabSellSprites;
		private GameObject game;
		private GameData gameData;
		public Transform baseTrans;
		private LocalizeData localize;
		// アイテム売買用
		private ItemController itemController;
		/// <summary>
		/// Tab currently shown. The select handlers compare against it to ignore presses on the tab
		/// that is already open.
		/// </summary>
		private ACTIVE_SHEET activeSheet;
		private GameObject sheet_buy;
		private GameObject sheet_sell;
		// 任意設定
		private const float POSITION_ACTIVE_X = 0;
		private const float POSITION_PASSIVE_X_L = -500;
		private const float POSITION_PASSIVE_X_R = 500;
		/// <summary>
		/// Off-screen offsets: sheets and the window enter from y = 1708 and leave toward y =
		/// -1708. The start value matches the position ShopBuySet and ShopSellSet set in Start.
		/// </summary>
		private const float POSITION_PASSIVE_Y_UPPER = 1708;
		private const float POSITION_PASSIVE_Y_BOTTOM = -1708;
		private const float WINDOW_MOVE_SPEED = 0.3f;
	
		/// <summary>
		/// Indices into tabBuySprites and tabSellSprites, so each array needs at least two sprites.
		/// </summary>
		private const int TAB_ON = 0;
		private const int TAB_OFF = 1;
		private enum ACTIVE_SHEET
		{
				BUY = 0,
				SELL = 1,
		}

		/// <summary>
		/// Renames the window to Constant.GO_MAIN_SHOP_WINDOW, the name ShopProcess looks it up by,
		/// and caches the components of the object tagged GameData.
		/// </summary>
		void Awake ()
		{
				// GameObject名を設定
				this.name = Constant.GO_MAIN_SHOP_WINDOW;
				game = GameObject.FindGameObjectWithTag ("GameData");
				localize = game.GetComponent<LocalizeData> ();
				gameData = game.GetComponent<GameData> ();
				itemController = game.GetComponent<ItemController> ();
		}

		void Start ()
		{
				activeSheet = ACTIVE_SHEET.BUY;
				// Both sheets are created inactive. Only the buy sheet is activated and slid in,
				// matching activeSheet = BUY.
				MakeTwoSheets ();
				FadeInSheet (sheet_buy);
				FadeInWindow ();
		}

		public void SelectWindowBuy ()
		{
				// The sound plays before the early return, so pressing the open tab still gives
				// feedback without re-running the slide.
				SoundManager.Instance.PlaySE (SoundManager.ENUM_SE.SELECT, 0.7f);
				if (activeSheet == ACTIVE_SHEET.BUY)
						return;

				// Google Analytics 
				if (GoogleAnalytics.instance) {
						GoogleAnalytics.instance.LogScreen ("ShopBuy");
				}

				// The outgoing sheet only slides off toward y = -1708 and stays active, so both
				// sheets remain in the scene between switches.
				FadeOutSheet (sheet_sell);
				FadeInSheet (sheet_buy);
				activeSheet = ACTIVE_SHEET.BUY;

				tabBuyImage.sprite = tabBuySprites [TAB_ON];
				tabSellImage.sprite = tabSellSprites [TAB_OFF];
		}
		public void SelectWindowSell ()
		{
				SoundManager.Instance.PlaySE (SoundManager.ENUM_SE.SELECT, 0.7f);
				if (activeSheet == ACTIVE_SHEET.SELL)
						return;

				// Google Analytics 
				if (GoogleAnalytics.instance) {
						GoogleAnalytics.instance.LogScreen ("ShopSell");
				}

				FadeOutSheet (sheet_buy);
				FadeInSheet (sheet_sell);
				activeSheet = ACTIVE_SHEET.SELL;

				tabBuyImage.sprite = tabBuySprites [TAB_OFF];
				tabSellImage.sprite = tabSellSprites [TAB_ON];
		}
		/// <summary>
		/// Makes the shop sheet.
		/// </summary>
		private void MakeTwoSheets ()
		{
				MakeBuySheet ();
				MakeSellSheet ();
		}

		/// <summary>
		/// Created inactive, so its Start, which builds the list, waits until FadeInSheet activates
		/// it.
		/// </summary>
		private void MakeBuySheet(){
				sheet_buy = Instantiate (buySet) as GameObject;
				sheet_buy.transform.SetParent (baseTrans);
				sheet_buy.SetActive (false);
		}

		private void MakeSellSheet(){
				sheet_sell = Instantiate (sellSet) as GameObject;
				sheet_sell.transform.SetParent (baseTrans);
				sheet_sell.SetActive (false);
		}

		/// <summary>
		/// Fades the in sheet.
		/// </summary>
		/// <param name="obj">Object.</param>
		private void FadeInSheet (GameObject obj)
		{
				// Activation runs the sheet's Awake and, before its first update, its Start. The
				// sheet is then placed at the upper offset and tweened to y = 0 over 0.3 seconds.
				obj.SetActive (true);
				obj.transform.localPosition = new Vector2 (POSITION_ACTIVE_X, POSITION_PASSIVE_Y_UPPER);
				Hashtable args = new Hashtable ();
				args.Add ("y", 0f);
				args.Add ("time", WINDOW_MOVE_SPEED);
				args.Add ("easetype", iTween.EaseType.easeInOutExpo);
				args.Add ("islocal", true);
				iTween.MoveTo (obj, args);
		}

		/// <summary>
		/// Fades the out sheet.
		/// </summary>
		/// <param name="obj">Object.</param>
		private void FadeOutSheet (GameObject obj)
		{
				Hashtable args = new Hashtable ();
				// Moves down to y = -1708 without deactivating. A later FadeInSheet resets it to
				// the top before sliding it in.
				args.Add ("y", POSITION_PASSIVE_Y_BOTTOM);
				args.Add ("time", WINDOW_MOVE_SPEED);
				args.Add ("easetype", iTween.EaseType.easeInOutExpo);
				args.Add ("islocal", true);
				iTween.MoveTo (obj, args);
		}

		private void HideSheet (GameObject obj)
		{
		}

		/// <summary>
		/// Fades the in window.
		/// </summary>
		private void FadeInWindow ()
		{
				Hashtable args = new Hashtable ();
				// MoveFrom animates from y = 1708 back to the window's current local position, so
				// the window drops into place.
				args.Add ("y", POSITION_PASSIVE_Y_UPPER);
				args.Add ("time", WINDOW_MOVE_SPEED);
				args.Add ("easetype", iTween.EaseType.easeInOutExpo);
				args.Add ("islocal", true);
				iTween.MoveFrom (gameObject, args);
		}
	
		/// <summary>
		/// Fades the out window.
		/// </summary>
		private void FadeOutWindow ()
		{
				Hashtable args = new Hashtable ();
				args.Add ("y", POSITION_PASSIVE_Y_BOTTOM);
				args.Add ("time", WINDOW_MOVE_SPEED);
				args.Add ("easetype", iTween.EaseType.easeInOutExpo);
				// When the slide ends, iTween calls DestroyWindow by name on this object.
				args.Add ("oncompletetarget", gameObject);
				args.Add ("oncomplete", "DestroyWindow");
				args.Add ("islocal", true);
				iTween.MoveTo (gameObject, args);
		}
		/// <summary>
		/// Destroies the window.
		/// </summary>
		private void DestroyWindow ()
		{
				Destroy (gameObject);
		}

		/// <summary>
		/// Buies the item process.
		/// </summary>
		/// <param name="obj">Object.</param>
		public void BuyItemProcess (GameObject obj)
		{

				SaveData.MyItemData buyItem = obj.GetComponent<ShopItemData>().shopItem;
				// Strict comparison, so money exactly equal to the price passes.
				if (gameData.money < buyItem.itemDetail.buying_price) {
						GameObject shortageAlertObj = Instantiate (shortageAlert) as GameObject;
						// Alerts are parented to the window and their scale reset to 1, since
						// SetParent keeps world scale by default.
						shortageAlertObj.transform.SetParent (gameObject.transform);
						shortageAlertObj.transform.localScale = new Vector2 (1, 1);
						shortageAlertObj.GetComponent<ShopAlert> ().text.text = "所持金不足。";
						return;
				}

				if (!itemController.IsItemMax ()) {
						GameObject itemMaxAlertObj = Instantiate (shortageAlert) as GameObject;
						itemMaxAlertObj.transform.SetParent (gameObject.transform);
						itemMaxAlertObj.transform.localScale = new Vector2 (1, 1);
						itemMaxAlertObj.GetComponent<ShopAlert> ().text.text = "背包已满。";
						return;
				}

				//購入確認ダイアログ
				GameObject buyAlertObj = Instantiate (buyAlert) as GameObject;
				// SetBuyItemMsg goes by SendMessage to components on the confirmation object.
				// Nothing further happens here.
				buyAlertObj.SendMessage ("SetBuyItemMsg", buyItem);
		}

		/// <summary>
		/// Sells the item process.
		/// </summary>
		/// <param name="obj">Object.</param>
		public void SellItemProcess (GameObject obj)
		{
				// Sell rows are named with their itemNo by ShopSellSet.ViewItemList. A name that
				// is not an integer makes int.Parse throw.
				int itemNo = int.Parse (obj.name);
				//売却品のDETAILDATATABLEポインターを取得する
				SaveData.MyItemData sellItem = GetItemData (itemNo, gameData.itemList);

				//アイテムが装備済み
				if (sellItem.equiped) {
						GameObject shortageAlertObj = Instantiate (shortageAlert) as GameObject;
						shortageAlertObj.transform.SetParent (gameObject.transform);
						shortageAlertObj.transform.localScale = new Vector2 (1, 1);
						shortageAlertObj.GetComponent<ShopAlert> ().text.text = "装备中的道具。卸除装备后才可出售。";
						return;
				}
				
				//売却確認ダイアログ
				GameObject sellAlertObj = Instantiate (sellAlert) as GameObject;
				sellAlertObj.SendMessage ("SetSellItemMsg", sellItem);
		}
		/**アイテムデータの抽出.**/
		private SaveData.MyItemData GetItemData (int itemNo, ArrayList procItemList)
		{
				for (int i = 0; i < procItemList.Count; i++) {
						if (itemNo == (procItemList [i] as SaveData.MyItemData).itemNo) {
								return procItemList [i] as SaveData.MyItemData;
						}
				}
				return null;
		}
		
		/// <summary>
		/// Buies the item.
		/// </summary>
		/// <param name="itemData">Buy item.</param>
		public void BuyItem (SaveData.MyItemData itemData)
		{
				// The money check happens only in BuyItemProcess; here the price is deducted
				// unconditionally and the item handed to ItemController.
				gameData.money = gameData.money - itemData.itemDetail.buying_price;
				itemController.LootItemToBag (itemData);
				// Removes only the first shop entry whose itemNo matches, then stops.
				for (int i = 0; i < gameData.shopItemList.Count; i++) {
						if(itemData.itemNo == (gameData.shopItemList [i] as SaveData.MyItemData).itemNo) {
							gameData.shopItemList.RemoveAt(i);
							break;
						}
				}
				gameData.SaveAllData ();
				// Both sheets are rebuilt: the buy list loses the bought entry and the sell list
				// gains the new bag item. The new sheets start inactive, so only the buy sheet is
				// slid in; the rebuilt sell sheet appears when its tab is chosen.
				RemakeBuySheet ();
				RemakeSellSheet ();
				FadeInSheet (sheet_buy);
				
		}

		public void SellItem (SaveData.MyItemData itemData)
		{
				// Adds selling_price and removes the first matching bag entry. The buy sheet is
				// not rebuilt because shop stock is unchanged.
				gameData.money = gameData.money + itemData.itemDetail.selling_price;
				for (int i = 0; i < gameData.itemList.Count; i++) {
						if(itemData.itemNo == (gameData.itemList [i] as SaveData.MyItemData).itemNo) {
							gameData.itemList.RemoveAt(i);
							break;
						}
				}
				gameData.SaveAllData ();
				RemakeSellSheet ();
				FadeInSheet (sheet_sell);
		}

		private void RemakeBuySheet(){
				DestroyBuySheet ();
				MakeBuySheet ();
		}

		private void RemakeSellSheet(){
				DestroySellSheet ();
				MakeSellSheet ();
		}

		private void DestroyBuySheet(){
				Destroy (sheet_buy);
		}

		private void DestroySellSheet(){
				Destroy (sheet_sell);
		}

}
