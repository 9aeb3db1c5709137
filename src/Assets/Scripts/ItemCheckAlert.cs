/*
 * Warning popup for an over-full bag. Awake places it under ui_popup_place at scale 1 and the
 * world origin. Yes sends Click_Menu7 to Set_UI, while No clears the adventure window's
 * activeParty. Both play the button sound and close after Constant.SOUND_WAIT seconds.
 */
using UnityEngine;

public class ItemCheckAlert : MonoBehaviour {

	void Awake(){
		transform.SetParent(GameObject.Find("ui_popup_place").transform);
		//ウインドウの表示位置、サイズを設定
		this.transform.localScale = new Vector2 (1.0f, 1.0f);
		this.transform.position = new Vector2 (0,0);
	}
	
	//はい
	public void SelectYes(){
		GameObject.Find ("Set_UI").SendMessage("Click_Menu7");
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON,0.7f);

		//ウインドウを閉じる
		Invoke ("DestroyWindow", Constant.SOUND_WAIT);	
	}

	//いいえ
	public void SelectNo(){
		GameObject
			.Find (Constant.GO_MAIN_ADVENTURE_WINDOW)
				.GetComponent<AdventureManager> ()
				.activeParty = null;	//選択キャラクターをクリア
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON,0.7f);
		//ウインドウを閉じる
		Invoke ("DestroyWindow", Constant.SOUND_WAIT);	
	}

	//ウィンドウを閉じる
	void DestroyWindow(){
		//自身を破棄
		Destroy (gameObject);
	}

}
