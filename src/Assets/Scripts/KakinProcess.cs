/*
 * Shop row button that hands its own GameObject to the shop window, which reads the row's
 * ShopItemData to start a purchase.
 */
using UnityEngine;

public class KakinProcess : MonoBehaviour {

		void Start () {
				transform.localScale = new Vector2 (1f, 1f);
		}
	
		public void BuyItem() {
				GameObject.Find (Constant.GO_MAIN_KAKINSHOP_WINDOW).SendMessage ("BuyKakinItemProcess", this.gameObject);
		}
}
