/*
 * Shows the "select a card" prompt: Awake places it 265 units above the center of the adventure
 * window, and Start loops its alpha from 0 to 1 and back.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 「カードを選択してください」
/// </summary>
public class SelectCardMsg : MonoBehaviour {
	private void Awake () {
		transform.SetParent(GameObject.Find(Constant.GO_ADV_PROC_WINDOW).transform);
		transform.localScale = new Vector2(1.0f, 1.0f);
		transform.localPosition = new Vector2(0.0f, 265.0f);
		this.name = "SelectCardMsg";
	}
	
	private void Start () {
		// ゆっくり点滅
		Hashtable hash = new Hashtable();
		hash.Add("from", 0.0f);
		hash.Add("to", 1.0f);
		hash.Add("time", 1.5f);
		hash.Add("easetype", iTween.EaseType.linear);
		// PingPong sends the value back and forth between 0 and 1, once each 1.5 s.
		hash.Add("looptype", iTween.LoopType.pingPong);
		hash.Add("onupdate", "ActionFade");
		iTween.ValueTo(gameObject, hash);
	}

	private void ActionFade (float value) {
		// Only alpha changes; the RGB stays white, so the image keeps its own colors.
		GetComponent<UnityEngine.UI.Image>().color = new Color(1.0f, 1.0f, 1.0f, value);
	}
}
