/*
 * Message popup placed in the popup area on creation; InitMessage sets the text and TapClose
 * removes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardWindow : MonoBehaviour {
		public Text message;

		void Awake () {
				transform.SetParent (GameObject.Find ("ui_popup_place").transform);
				transform.localPosition = Vector2.zero;
				transform.localScale = Vector2.one;
		}

		public void InitMessage(string msg){
				message.text = msg;
		}

		public void TapClose(){
				Destroy (this.gameObject);
		}

		void Update () {
	
		}
}
