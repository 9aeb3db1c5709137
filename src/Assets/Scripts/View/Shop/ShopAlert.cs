/*
 * Buy/sell confirmation popup for the shop. A caller sets the item with one of the Set methods,
 * and the buy and sell ones also write the confirmation text. The OK handlers send the item to the
 * shop window by SendMessage. Every button closes the popup after Constant.SOUND_WAIT.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopAlert : MonoBehaviour {

	public Text text;
	
	private SaveData.MyItemData selectItemData;

	private bool okflg = false;	//連打対策
	
	void Start () {
		this.transform.SetParent(GameObject.Find ("ui_popup_place").transform);
		this.transform.localScale = new Vector2 (1f,1f);
		this.transform.localPosition = new Vector2 (0f,0f);
	}
	
	
	/// <summary>
	/// Stores the item without changing the message text.
	/// </summary>
	public void SetSelectItme( SaveData.MyItemData itemData){
		selectItemData = itemData;
	}
	
	/// <summary>
	/// Puts the item name in brackets before the fixed confirmation text.
	/// </summary>
	public void SetBuyItemMsg( SaveData.MyItemData itemData){
		selectItemData = itemData;
		this.transform.Find("Text").GetComponent<Text>().text = "【"+itemData.itemDetail.item_name + "】将要买入。确认吗？";
	}
	
	public void SetSellItemMsg( SaveData.MyItemData itemData){
		selectItemData = itemData;
		this.transform.Find("Text").GetComponent<Text>().text = "【"+itemData.itemDetail.item_name + "】将要卖出。确认吗？";
	}
	
	//売却アイテムOK
	public void SellItemOK()
	{
		// okflg makes the shop window receive the item at most once per popup.
		if (okflg) return;
		okflg = true;

		//ショップ画面オブジェクトを探し、Send
		GameObject.Find (Constant.GO_MAIN_SHOP_WINDOW).SendMessage ("SellItem", selectItemData);
		
		//SE
		SoundManager.Instance.PlaySE (SoundManager.ENUM_SE.BUTTON, 0.7f);

		
		//少し後、ウィンドウを消す
		Invoke ("DestroyWindow", Constant.SOUND_WAIT);
	}
	
	//購入アイテムOK
	public void BuyItemOK()
	{
		// Same guard as SellItemOK; both OK handlers share one flag.
		if (okflg) return;
		okflg = true;

		//ショップ画面オブジェクトを探し、Send
		GameObject.Find (Constant.GO_MAIN_SHOP_WINDOW).SendMessage ("BuyItem", selectItemData);
		
		//SE
		SoundManager.Instance.PlaySE (SoundManager.ENUM_SE.BUTTON, 0.7f);
		
		//少し後、ウィンドウを消す
		Invoke ("DestroyWindow", Constant.SOUND_WAIT);
	}
	
	//NO
	public void SelectNO()
	{
		//SE
		SoundManager.Instance.PlaySE (SoundManager.ENUM_SE.BUTTON, 0.7f);
		
		//少し後、ウィンドウを消す
		Invoke ("DestroyWindow", Constant.SOUND_WAIT);
	}
	
	//自作破棄
	private void DestroyWindow()
	{
		Destroy (gameObject);
	}
	
}
