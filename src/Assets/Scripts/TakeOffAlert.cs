/*
 * Confirmation popup for taking off the active girl's equipment. Start parents it under
 * ui_popup_place, resets scale and position, and fetches GameData. OK clears the matching entry's
 * equipped flag and the girl's equipment fields, then asks the item window to rebuild its lists.
 * Both buttons play a sound and destroy the popup after Constant.SOUND_WAIT.
 */
using UnityEngine;
using UnityEngine.UI;
using static SaveData;

public class TakeOffAlert : MonoBehaviour {
	public Text text;
	private MyItemData selectItemData;
	private GameObject game;				//ゲームオブジェクト
	private GameData gameData;      		//ゲームデータ
	//----------------------------------------------------------------------
	//Awake関数
	//Startより先に実行 初期化に使用
	//----------------------------------------------------------------------
	private void Awake () {
	}
	//----------------------------------------------------------------------
	//Start関数
	//表示に使用
	//----------------------------------------------------------------------
	private void Start () {
		// Requires an object named ui_popup_place in the scene.
		transform.SetParent(GameObject.Find("ui_popup_place").transform);	//背景Panelに設定
		transform.localScale = new Vector2(1,1);	//大きさ
		transform.localPosition = new Vector2(0,0);	//位置調整
		game = GameObject.FindGameObjectWithTag("GameData");
		gameData = game.GetComponent<GameData>();
	}
    //----------------------------------------------------------------------
    //選択肢ボタンが押されたら呼ばれるメソッド
    //----------------------------------------------------------------------
    public void SelectOK() {
		//すでに装備してるのいる？
		if(gameData.activeGirl.equipItemNo != 0){//0とnullは装備してないのと同じ
			//いたら装備してないことにする
			for(int i=0;i<gameData.itemList.Count;i++){
				if(gameData.activeGirl.equipItemNo == (gameData.itemList[i] as MyItemData).itemNo){
					(gameData.itemList[i] as MyItemData).equiped = false;
					break;
				}
			}
		}
		// 0 means no equipment, the same rule EquipItem checks in ItemManager.
		gameData.activeGirl.equipItemNo = 0;
		gameData.activeGirl.equipItemName = string.Empty;
		gameData.activeGirl.itemStr = 0;
		gameData.activeGirl.itemInt = 0;
		gameData.activeGirl.itemApeal = 0;
		gameData.activeGirl.itemMoral = 0;
		gameData.activeGirl.itemDex = 0;
		// The lists are rebuilt so the equipped mark disappears from the rows.
		GameObject.Find(Constant.GO_MAIN_ITEM_WINDOW).GetComponent<ItemManager>().AfterTakeOffItemList();
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON,0.7f);
		// Destruction waits Constant.SOUND_WAIT seconds after the button sound starts.
		Invoke("DestroyWindow",Constant.SOUND_WAIT);
    }

    //----------------------------------------------------------------------
    //選択肢ボタンが押されたら呼ばれるメソッド
    //----------------------------------------------------------------------
    public void SelectNO() {
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON,0.7f);
		Invoke("DestroyWindow",Constant.SOUND_WAIT);
	}

    /// <summary>
    /// ※音再生用・・・ここであってるのか分からんけど上手くいったので触らない
    /// </summary>
    private void DestroyWindow() {
        Destroy(gameObject);
    }
}
