/*
 * Popup that opens the AppCManager purchase screen once shown. On close, it copies the AppC
 * crystal count into the UI and then removes itself.
 */
using UnityEngine;

public class KakinAppCWindow : MonoBehaviour {

		AppCManager appcManager;

		void Awake () {
				appcManager = GameObject.FindGameObjectWithTag ("APPC").GetComponent<AppCManager>();
				transform.SetParent (GameObject.Find ("ui_popup_place").transform);
				transform.localPosition = Vector2.zero;
				transform.localScale = Vector2.one;
		}

		void Start () {
				// Start runs after Awake, so appcManager is already set here.
				appcManager.OpenAppCPurchase ();
		}

		public void CloseAppCWindow(){
				GameObject.FindGameObjectWithTag ("UI").GetComponent<UIManager> ().crystal.text = appcManager.GetCrystalCount ();
				Destroy (this.gameObject);
		}

		// Update is called once per frame
		void Update () {

		}
}
