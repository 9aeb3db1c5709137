/*
 * Refusal popup: Start moves it under ui_popup_place at zero position and unit scale, SetMessge
 * shows the text given by the item window, and SelectOK destroys it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnUserAlert : MonoBehaviour {
	/// <summary>
	/// メッセージ
	/// </summary>
	public Text message;

	//----------------------------------------------------------------------
	//Start関数
	//表示に使用
	//----------------------------------------------------------------------
	private void Start () {
      name = "UnUserAlert";	//名前取得
		transform.SetParent(GameObject.Find("ui_popup_place").transform);		//ui_popup_placeのChildにしよう
		transform.localPosition = Vector2.zero;
		transform.localScale = Vector2.one;

	}
	/// <summary>
	/// メッセージ
	/// </summary>
	public void SetMessge(string text){
		message.text = text;
	}
	public void SelectOK(){
		Destroy(gameObject);
	}
}
