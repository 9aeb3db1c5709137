using UnityEngine;

/// <summary>
/// ステージ図鑑拡大
/// </summary>
public class AlbumDetail : MonoBehaviour {
	public Transform charaBaseTransform;
	private GameObject chara;
	public UnityEngine.UI.Button[] buttons;
	public GameObject btnClose;
	public GameObject btnShare;
	public GameObject[] btnFaces;

	private void Awake () {
		this.name = Constant.GO_ALBUM_DETAIL_WINDOW;		// ゲームオブジェクト名
		transform.SetParent (GameObject.Find ("ui_popup_place").transform);
		transform.localScale = Vector2.one;
		transform.localPosition = Vector2.zero;

		if (GoogleAnalytics.instance) {
			GoogleAnalytics.instance.LogScreen("AlbumStageDetail");
		}
	}

	private void Start () {

	}

	/// <summary>
	/// キャラをセットする
	/// </summary>
	public void SetChara (int no) {
		Object charaObj = Resources.Load (Constant.CHARA_PREFAB + "chara" + no);
		chara = Instantiate (charaObj) as GameObject;
		chara.transform.SetParent(charaBaseTransform);
		chara.transform.localScale = new Vector2(1.0f, 1.0f);
		chara.transform.localPosition =  new Vector2(0.0f, 0.0f);
		chara.SendMessage("SetCharaNo", no);
	}

	/// <summary>
	/// 図鑑を閉じる
	/// </summary>
	public void CloseAlbumDetail () {
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON, 0.7f);
		Destroy(gameObject);
	}

	/// <summary>
	/// 表情変更：普通
	/// </summary>
	public void ChangeFace_1 () {
		chara.SendMessage("AlbumChangeFace", 1);

		// ボタンの３秒間無効化
		DisableAllButton();
	}

	/// <summary>
	/// 表情変更：怒り
	/// </summary>
	public void ChangeFace_2 () {
		chara.SendMessage("AlbumChangeFace", 2);
		
		// ボタンの３秒間無効化
		DisableAllButton();
	}

	/// <summary>
	/// 表情変更：3
	/// </summary>
	public void ChangeFace_3 () {
		chara.SendMessage("AlbumChangeFace", 3);
		
		// ボタンの３秒間無効化
		DisableAllButton();
	}

	/// <summary>
	/// 表情変更：笑顔
	/// </summary>
	public void ChangeFace_4 () {
		chara.SendMessage("AlbumChangeFace", 4);
		
		// ボタンの３秒間無効化
		DisableAllButton();
	}

	/// <summary>
	/// ボタンの３秒間無効化
	/// </summary>
	private void DisableAllButton () {
		foreach (UnityEngine.UI.Button btn in this.buttons) {
			btn.enabled = false;
		}
		Invoke ("EnableAllButton", 3.0f);
	}

	/// <summary>
	/// ボタンを有効化
	/// </summary>
	private void EnableAllButton () {
		foreach (UnityEngine.UI.Button btn in this.buttons) {
			btn.enabled = true;
		}
	}

	/// <summary>
	/// ツイート
	/// </summary>
	public void ShareProc () {
		btnClose.SetActive(false);
		btnShare.SetActive(false);
		for (int i = 0; i < btnFaces.Length; i++) {
			btnFaces[i].SetActive(false);
		}
		Invoke ("Share", 0.2f);
	}
	private void Share () {
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON, 0.7f);
		
		if (GoogleAnalytics.instance) {
			GoogleAnalytics.instance.LogScreen("ClickAlbumDetailTwitter");
		}
		
		string message = string.Empty;
		string img = string.Empty;
		string url = string.Empty;
		
		//ソーシャルパスを取得
		#if UNITY_EDITOR
		img = "";
		#else
		//壁紙保存
		Application.CaptureScreenshot ("image.png");	// スクリーンショット取得
		img = Application.persistentDataPath + "/image.png";
		#endif
		
		message = Constant.TWTSTRING_ALBUM1 + Constant.TWTSTRING2;
		url = Constant.TWITTER_URL_ANDROID;
		
		SocialConnector.Share(message, url, img);
		Invoke ("ShareEnd", 0.2f);
	}
	private void ShareEnd () {
		btnClose.SetActive(true);
		btnShare.SetActive(true);
		for (int i = 0; i < btnFaces.Length; i++) {
			btnFaces[i].SetActive(true);
		}
	}

	private void Update () {

	}
}
