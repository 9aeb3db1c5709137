// Stand-in for the AppC Cloud SDK (AppCCloud: ads and in-app billing): shows nothing, sells nothing, logs its calls.
using UnityEngine;

public class AppCCloud {
	public enum API { PURCHASE_ITEM_COUNT, PURCHASE_ITEM_COUNT_CALLBACK }

	public readonly PurchaseApi Purchase = new PurchaseApi();
	public readonly AdApi Ad = new AdApi();

	public AppCCloud SetMK_iOS(string mediaKey) {
		return this;
	}

	public AppCCloud On(API api) {
		return this;
	}

	public AppCCloud Start() {
		Debug.Log("AppCCloud: started");
		return this;
	}

	public class PurchaseApi {
		public void OpenPurchaseView() {
			Debug.Log("AppCCloud: purchase view opened (no purchase is made)");
		}
	}

	public class AdApi {
		public void ShowCutinViewFinish_Android() {
			Debug.Log("AppCCloud: exit cut-in shown");
		}
	}
}
