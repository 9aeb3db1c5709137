/*
 * Shop window logic for buying items with crystals. A row tap is checked against the crystal
 * balance and bag space, then shows either a shortage popup or a confirmation popup, and the
 * confirmation's OK comes back into BuyKakinItem. Awake renames the object to the constant that
 * other scripts use to find it.
 */
using UnityEngine;

public class KakinShopManager : MonoBehaviour {

		public GameObject shortageAlert;
		public GameObject buyAlert;
		GameObject game;
		GameData gameData;

		public GameObject kakinAppCSet;
		public GameObject networkOutSet;
		LocalizeData localize;
		ItemController itemController;

		void Awake () {
				name = Constant.GO_MAIN_KAKINSHOP_WINDOW;
				game = GameObject.FindGameObjectWithTag ("GameData");
				localize = game.GetComponent<LocalizeData> ();
				gameData = game.GetComponent<GameData> ();
				itemController = game.GetComponent<ItemController> ();
		}

		void Start () {
				if (Application.internetReachability == NetworkReachability.NotReachable) {
						Instantiate (networkOutSet);
				}
		}

		void DestroyWindow(){
				Destroy (this.gameObject);
		}

		public void BuyKakinItemProcess(GameObject obj){
				SaveData.MyItemData item = obj.GetComponent<ShopItemData>().shopItem;

				//課金アイテムの種類によって手持ち確認
				if(gameData.crystal < item.itemDetail.crystal_price){
						GameObject alert = Instantiate(shortageAlert) as GameObject;
						alert.GetComponent<KakinShopAlert> ().text.text = "水晶原石不足";
						return;
				}

				//アイテムの所持数確認
				if (!itemController.IsItemMax ()) {
						GameObject alert = Instantiate(shortageAlert) as GameObject;
						alert.GetComponent<KakinShopAlert> ().text.text = "道具已满。";
						return;
				}

				GameObject buyAlertWindow = Instantiate(buyAlert) as GameObject;
				buyAlertWindow.GetComponent<KakinShopAlert> ().SetBuyItemMsg (item);
		}

		public void BuyKakinItem(SaveData.MyItemData itemData){
				//課金アイテムの種類によって手持ち確認
				gameData.crystal -= itemData.itemDetail.crystal_price;
				// A fresh item with only the detail copied is stored, so LootItemToBag gives it a
				// new unique number.
				itemController.LootItemToBag (new SaveData.MyItemData { itemDetail = itemData.itemDetail });
				GameObject.FindGameObjectWithTag ("APPC").SendMessage ("SetCrystalToAppc");
				GameObject.FindGameObjectWithTag ("UI").GetComponent<UIManager> ().crystal.text = gameData.crystal.ToString();
				gameData.Save ();
		}

		public void OpenKakinWindow(){
				Instantiate (kakinAppCSet);
		}
}
