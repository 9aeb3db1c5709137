/*
 * Keeps one AppCCloud client alive across scene loads and links it to the game's crystal count.
 * Awake builds the client with the item-count features and finds the GameData-tagged object. The
 * other methods then use that object's GameData and FileController components, so Awake must run
 * before any of them is called.
 */
using UnityEngine;

public class AppCManager : MonoBehaviour
{
	private const string APPC_IOS_MEDIAKEY = "";
	private AppCCloud appCCloud;
	private GameObject game;
	private GameData gameData;		//データを保存

	void Awake()
	{
		DontDestroyOnLoad(this.gameObject);
		// 所持通貨表示・アイテム燃焼用
		appCCloud = new AppCCloud()
			.SetMK_iOS( APPC_IOS_MEDIAKEY )
			.On( AppCCloud.API.PURCHASE_ITEM_COUNT )			// アイテムカウントの制御
			.On( AppCCloud.API.PURCHASE_ITEM_COUNT_CALLBACK )	// 	↑の折り返し
			.Start();											// 1つ以上の機能を Startで開始
		// ゲームデータ
		game = GameObject.FindGameObjectWithTag("GameData");		//タグNameで取得
		gameData = game.gameObject.GetComponent<GameData>(); 		//GameDataScript.csの情報を取得
	}

	/*
	 * 課金(購入)画面を表示させる
	 */
	public void OpenAppCPurchase(){
		appCCloud.Purchase.OpenPurchaseView();
	}

	/*
	 * 所持クリスタルを参照する
	 */
	public string GetCrystalCount() {
		// ネットワークが通じていない場合は「-」を返す
		if(Application.internetReachability == NetworkReachability.NotReachable){
			// When offline, a dash is shown instead of the locally held count.
			return "-";
		}
		return gameData.crystal.ToString();
	}

	/*
	 * 所持クリスタルを保存する
	 */
	public void SetCrystalToAppc() {
		SaveCrystalData crystalData = new SaveCrystalData();
		crystalData.SetCrystal(gameData.crystal);
		game.GetComponent<FileController>().saveCrystal(crystalData);
	}

	/*
	 * アプリ終了時にクロスプロモーション広告を表示
	 */
	public void ShowAppExitWindow() {
		appCCloud.Ad.ShowCutinViewFinish_Android();
	}
}
