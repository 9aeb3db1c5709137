/*
 * Forwards a shop row's buy or sell button press, with the row itself, to the window named
 * Constant.GO_MAIN_SHOP_WINDOW.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopProcess : MonoBehaviour
{
		void Start ()
		{
				transform.localScale = new Vector2 (1, 1);
		}

		public void BuyItem ()
		{
				GameObject.Find (Constant.GO_MAIN_SHOP_WINDOW).SendMessage ("BuyItemProcess", gameObject);

		}

		public void SellItem ()
		{
				GameObject.Find (Constant.GO_MAIN_SHOP_WINDOW).SendMessage ("SellItemProcess", gameObject);
		}
		
}
