/*
 * Popup shown when the shop opens without a network connection. Closing it removes the popup and
 * triggers the UI manager's Click_Menu8.
 */
using UnityEngine;

public class NetworkOutWindow : MonoBehaviour {

		// Use this for initialization
		void Awake () {
				transform.SetParent (GameObject.Find ("ui_popup_place").transform);
				transform.localPosition = Vector2.zero;
				transform.localScale = Vector2.one;
		}

		public void CloseKakin(){
				Destroy (this.gameObject);
				GameObject.FindGameObjectWithTag ("UI").GetComponent<UIManager> ().Click_Menu8();
		}
}
