/*
 * Runs a one-shot fade sequence for a message window and then destroys it. The black background
 * fades in, the white text fades in, both hold, and then both fade out. Each step is an iTween
 * ValueTo on this GameObject whose oncomplete names the next method, so Start, ShowMessageProc,
 * HideWindow and DestroyWindow run in that order. ShowBg and ShowMessage receive the tweened
 * alpha.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BeforeEndingManager : MonoBehaviour {

	public Image img;
	public Text text;

	void Start () {
		// Centres the window on its parent at unit scale before any fading starts.
		transform.localPosition = Vector2.zero;
		transform.localScale = Vector2.one;

		img.color = new Color(0,0,0,0);
		text.color = new Color(1,1,1,0);

		Hashtable hash = new Hashtable();
		hash.Add("from", 0f);
		hash.Add("to", 1f);
		hash.Add("time", 1f);

		hash.Add("onupdate", "ShowBg");

		hash.Add("oncompletetarget", gameObject);
		hash.Add("oncomplete", "ShowMessageProc");
		hash.Add("easetype", iTween.EaseType.linear);
		iTween.ValueTo(gameObject, hash);
	}

	/// <summary>メッセージを出すための呪文</summary>
	private void ShowMessageProc(){
		Hashtable hash = new Hashtable();
		hash.Add("from", 0f);
		hash.Add("to", 1f);
		hash.Add("time", 3f);
		
		hash.Add("onupdate", "ShowMessage");
		
		hash.Add("oncompletetarget", gameObject);
		hash.Add("oncomplete", "HideWindow");
		hash.Add("easetype", iTween.EaseType.linear);
		iTween.ValueTo(gameObject, hash);
	}

	private void ShowBg(float value){
		img.color = new Color(0,0,0,value);
	}

	private void ShowMessage(float value){
		text.color = new Color(1,1,1,value);
	}

	/// <summary>ウィンドウを削除する呪文</summary>
	private IEnumerator HideWindow(){
		// Holds the fully shown message for two seconds before both fade-outs begin.
		yield return new WaitForSeconds(2f);
		Hashtable hash = new Hashtable();
		hash.Add("from", 1f);
		hash.Add("to", 0f);
		// The background fade takes 1.1 seconds, longer than the 1-second text fade, and it
		// carries the oncomplete, so the window is destroyed only after the text is already
		// invisible.
		hash.Add("time", 1.1f);
		
		hash.Add("onupdate", "ShowBg");
		
		hash.Add("oncompletetarget", gameObject);
		hash.Add("oncomplete", "DestroyWindow");
		hash.Add("easetype", iTween.EaseType.linear);
		iTween.ValueTo(gameObject, hash);

		Hashtable messageHash = new Hashtable();
		messageHash.Add("from", 1f);
		messageHash.Add("to", 0f);
		messageHash.Add("time", 1f);
		
		messageHash.Add("onupdate", "ShowMessage");
		
		messageHash.Add("easetype", iTween.EaseType.linear);
		iTween.ValueTo(gameObject, messageHash);
	}

	private void DestroyWindow(){
		Destroy(gameObject);
	}
}
