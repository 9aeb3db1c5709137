/*
 * Shows a fading toast. On Start it moves under ui_popup_place and fades its background in over
 * one second with iTween, naming HideToastBg as the completion callback. HideToastBg waits half a
 * second, fades the background out over 1.5 seconds, then destroys the object. ShowToastBg is the
 * update callback for both fades, and SetMessage only sets the text.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// トーストメッセージを管理するコンポーネント
/// </summary>
public class ToastMessage : MonoBehaviour {
	/// <summary>
	/// トーストの背景
	/// </summary>
	public Image toastBg;
	/// <summary>
	/// トーストメッセージ
	/// </summary>
	public Text toastMessage;

	/// <summary>
	/// スタートメソッド
	/// </summary>
	void Start () {
		//背景パネルのアルファ値0にしておく
		toastBg.color = new Color(1,1,1,0);
		//表示位置、サイズ設定
		//親オブジェクトから表示領域データを持ってくるだけ
		transform.SetParent(GameObject.Find("ui_popup_place").transform);
		// These are set after reparenting, so the offset and scale are relative to the popup
		// container.
		transform.localPosition = new Vector2(0 , 80);
		transform.localScale = Vector2.one;
		//背景をフェードインさせる
		Hashtable hash = new Hashtable();
		hash.Add("from",0.0f);
		hash.Add("to"	,1.0f);
		hash.Add("time"	,1.0f);
		hash.Add("onupdate","ShowToastBg");
		hash.Add("oncompletetarget",this.gameObject);
		hash.Add("oncomplete","HideToastBg");
		hash.Add("easetype",iTween.EaseType.linear);
		iTween.ValueTo(this.gameObject,hash);
	}
	
	/// <summary>
	/// トーストメッセージに言葉をセットする
	/// </summary>
	/// <param name="message">メッセージ</param>
	public void SetMessage(string message){
		toastMessage.text = message;
	}
	
	/// <summary>
	/// 背景の透明度を指定した値に設定する
	/// </summary>
	/// <param name="value">透明度</param>
	private void ShowToastBg(float value){
		toastBg.color = new Color(1,1,1,value);
	}
	
	/// <summary>
	/// 背景をフェードアウトさせてから終了させる
	/// </summary>
	IEnumerator HideToastBg(){
		// Keeps the fully opaque background visible for half a second before fading out.
		yield return new WaitForSeconds(0.5f);
		Hashtable hash = new Hashtable();
		hash.Add("from",1.0f);
		hash.Add("to"	,0.0f);
		hash.Add("time"	,1.5f);
		hash.Add("onupdate","ShowToastBg");
		hash.Add("oncompletetarget",this.gameObject);
		hash.Add("oncomplete","DestoryToast");
		hash.Add("easetype",iTween.EaseType.linear);
		iTween.ValueTo(this.gameObject,hash);
	}
	
	/// <summary>
	/// トーストを削除する
	/// </summary>
	private void DestoryToast(){
		Destroy(this.gameObject);
	}
}
