/*
 * Runs the tutorial end panel. Awake places it under Set_UI at the origin with unit scale and
 * caches GameData. Close re-enables the top button, clears the adventure tutorial flag, saves and
 * destroys the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialEndManager : MonoBehaviour {
	
	//ゲームデータ
	private GameData gameData;
	
	
	
	// Use this for initialization
	void Awake () 
	{
		//背景の親を移動
		transform.SetParent(GameObject.Find("Set_UI").transform);
		transform.localPosition = Vector2.zero;
		transform.localScale = Vector2.one;
		
		//ゲームデータの読み込み
		gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();
		
		
	}
	
	//閉じた時の処理
	public void Close()
	{
		//トップボタンを有効化
		GameObject.Find("BOTTOMUI").transform.Find("TopButton").gameObject.GetComponent<Button>().enabled = true;
		
		//チュートリアルフラグをfalseにして保存
		gameData.saveData.tutoFlg_adv = false;
		// Saving right after clearing the flag makes the change persist.
		gameData.Save();
		
		//自分を削除
		Destroy(gameObject);
	}
	

	
}
