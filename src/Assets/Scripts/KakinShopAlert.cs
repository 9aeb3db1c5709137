/*
 * Popup used both for plain shortage messages, whose text the shop manager writes, and for
 * purchase confirmation. In the confirmation case it remembers the chosen item and sends it back
 * to the shop window on OK.
 */
using UnityEngine;
using UnityEngine.UI;

public class KakinShopAlert : MonoBehaviour {

		public Text text;
		SaveData.MyItemData selectItemData;

		void Start () {
				transform.SetParent (GameObject.Find ("ui_popup_place").transform);
				transform.localScale = Vector2.one;
				transform.localPosition = Vector2.zero;
		}

		public void SetBuyItemMsg(SaveData.MyItemData itemData){
				selectItemData = itemData;
				transform.Find ("Text").GetComponent<Text> ().text = "【" + itemData.itemDetail.item_name + "】确认用水晶原石交换吗。确认吗？ ";
		}

		public void BuyKakinItemOK(){
				GameObject.Find (Constant.GO_MAIN_KAKINSHOP_WINDOW).SendMessage ("BuyKakinItem", selectItemData);
				SoundManager.Instance.PlaySE (SoundManager.ENUM_SE.BUTTON, 0.7f);
				// The destroy is delayed by SOUND_WAIT so the button sound can finish first.
				Invoke ("DestroyWindow", Constant.SOUND_WAIT);
		}

		public void SelectNO(){
				SoundManager.Instance.PlaySE (SoundManager.ENUM_SE.BUTTON, 0.7f);
				Invoke ("DestroyWindow", Constant.SOUND_WAIT);
		}

		void DestroyWindow(){
				Destroy (this.gameObject);
		}
}
