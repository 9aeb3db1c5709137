/*
 * Confirmation popup for a chosen party. Yes plays the button sound, advances the tutorial when a
 * TutorialSet exists, and after 0.3 s asks the adventure window to check bag capacity, then
 * closes. No clears that window's activeParty and closes after the same delay.
 */
using UnityEngine;



public class AdventurePartySelectWindow : MonoBehaviour {
    public int selectPartyNo;


	void Start () {
		//ウインドウの表示位置、サイズを設定
		transform.localScale = new Vector2 (1.0f, 1.0f);
	}

	//はい
	public void SelectYes(){
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON,0.7f);
		//クエストスタートシーンへ遷移
		//初回チュートリアル
		if(GameObject.Find("TutorialSet")){
			GameObject.Find("TutorialSet").GetComponent<TutorialManager>().AdvStart();
		}

		Invoke ("TransitionAdvProc", 0.3f);
		Invoke ("DestroyWindow", 0.3f);
		
		
	}
	
	//いいえ
	public void SelectNo(){
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON,0.7f);
		GameObject
			.Find (Constant.GO_MAIN_ADVENTURE_WINDOW)
				.GetComponent<AdventureManager> ()
				.activeParty = null;	//選択キャラクターをクリア

		//ウインドウを閉じる
		Invoke ("DestroyWindow", 0.3f);	
	}

	//アドベンチャープロセスに移動する
	void TransitionAdvProc(){

		GameObject
			.Find (Constant.GO_MAIN_ADVENTURE_WINDOW)
				.GetComponent<AdventureManager> ()
				.CheckBagItemCount ();

	}

	//ウィンドウを閉じる
	void DestroyWindow(){
		//自身を破棄
		Destroy (gameObject);
	}

}
