/*
 * Ending gallery that shows endings page by page, as cards. Awake attaches it under SetBase; Start
 * builds the first page and shows the percentage of endings unlocked. The prev and next handlers
 * move the page and rebuild it, and each page clears the old cards before making new ones. A click
 * on an unlocked card comes back through SelectEndingButton, which opens the detail popup.
 */
using UnityEngine;
using static SaveData;

/// <summary>
/// エンディング図鑑
/// </summary>
public class AlbumEndingSet : MonoBehaviour {
	public GameObject albEndingButon;
	public GameObject btnPrev;
	public GameObject btnNext;
	public GameObject endingDetailWindow;
	/// <summary>
	/// Slot for pages that hold a single card; the array below holds the five slots of the other
	/// pages.
	/// </summary>
	private Vector2 POSITION_BUTTON_ONE = new Vector2(0.0f, 50.0f);
	private Vector2[] POSITION_BUTTON_FIVE = { new Vector2(0.0f, 50.0f), new Vector2(-145.0f, 125.0f), new Vector2(-145.0f, -40.0f), new Vector2(145.0f, 125.0f), new Vector2(145.0f, -40.0f) };
	private Vector2 SCALE_BASE = new Vector2(1.0f, 1.0f);
	public Sprite cardBackSprite;	// エンディング未獲得カード
	public UnityEngine.UI.Text lblComp;	// 獲得率
	private GameObject game;
	private GameData gameData;
	/// <summary>
	/// Current page, from 0 to Constant.ALB_MAX_ENDING_PAGE; changed only by the prev and next
	/// handlers.
	/// </summary>
	private int page;

	private void Awake () {
		game = GameObject.FindGameObjectWithTag("GameData");
		gameData = game.GetComponent<GameData>();
		transform.SetParent (GameObject.Find ("SetBase").transform);
		transform.localScale = SCALE_BASE;
		lblComp.text = "0";
		page = 0;
	}

	private void Start () {
		MakeEndingPage();

		// 獲得率表示
		int cnt = 0;
		for (int i = 0; i < gameData.unlockEndingData.Length; i ++) {
			if (gameData.unlockEndingData[i]) {
				cnt ++;
			}
		}
		// The percentage is rounded up, e.g. 1 of 22 unlocked is 4.5 and shows 5.
		lblComp.text = Mathf.CeilToInt((float)cnt / (float)gameData.unlockEndingData.Length * 100.0f).ToString();
	}

	/// <summary>
	/// 戻るボタンを押したときのイベント
	/// </summary>
	public void SelectPrevButton () {
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
		// The page is not range-checked here; only hiding btnPrev on page 0 stops it going below
		// 0.
		page = page - 1;
		MakeEndingPage();
	}

	/// <summary>
	/// 進むボタンを押したときのイベント
	/// </summary>
	public void SelectNextButton () {
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
		page = page + 1;
		MakeEndingPage();
	}

	/// <summary>
	/// ページのエンディングボタンを生成する
	/// </summary>
	private void MakeEndingPage () {
		// ボタン初期化
		foreach (Transform child in GameObject.Find ("endingBtnBase").transform) {
			// Destroy runs at the end of the frame, so the old cards are still children while the
			// new ones are added.
			Destroy(child.gameObject);
		}

		// 戻るボタン
		if (page == 0) {
			btnPrev.SetActive(false);
		} else {
			btnPrev.SetActive(true);
		}

		// 進むボタン
		if (page == Constant.ALB_MAX_ENDING_PAGE) {		// ページ数は決まっている
			btnNext.SetActive(false);
		} else {
			btnNext.SetActive(true);
		}

		// ボタン生成
		if (page == 0 || page == 4 || page == 5) {
			// Pages 0, 4 and 5 each show one card, ending 0, 16 or 17, in the center slot.
			GameObject btnObj = Instantiate(albEndingButon) as GameObject;
			btnObj.transform.SetParent(GameObject.Find ("endingBtnBase").transform);
			btnObj.transform.localPosition = POSITION_BUTTON_ONE;
			btnObj.transform.localScale = SCALE_BASE;

			int no = 0;
			switch (page) {
			case 0: no = 0; break;
			case 4: no = 16; break;
			case 5: no = 17; break;
			}

			// The name carries the ending number that AlbumButtonEnding parses on click.
			btnObj.name = "btnEnding_" + no;
			// Unlocked endings show their art with the button enabled; locked ones show the card
			// back with the button disabled, so they send no click.
			if (gameData.unlockEndingData[no]) {
				btnObj.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite>(Constant.ALBUM_ENDING_FILE + no.ToString("00"));
				btnObj.GetComponent<UnityEngine.UI.Button>().enabled = true;
			} else {
				btnObj.GetComponent<UnityEngine.UI.Image>().sprite = cardBackSprite;				
				btnObj.GetComponent<UnityEngine.UI.Button>().enabled = false;
			}

		} else {
			// The other pages each show five cards in the five-slot layout.
			for (int i = 0; i < 5; i ++) {
				GameObject btnObj = Instantiate(albEndingButon) as GameObject;
				btnObj.transform.SetParent(GameObject.Find ("endingBtnBase").transform);
				btnObj.transform.localPosition = POSITION_BUTTON_FIVE[i];
				btnObj.transform.localScale = SCALE_BASE;

				int no = 0;
				// Page 6 holds endings 18 to 22.
				if (page == 6) {
					no = 18 + i;
				} else {		// page 1:[1-5] 2:[6-10] 3:[11-15] 4:[16] 5:[17]
					// Example: page 2 gives i 0 to 4 the endings 6 to 10.
					no = (page - 1) * 5 + (i + 1);
				}

				btnObj.name = "btnEnding_" + no;
				if (gameData.unlockEndingData[no]) {
					btnObj.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite>(Constant.ALBUM_ENDING_FILE + no.ToString("00"));
					btnObj.GetComponent<UnityEngine.UI.Button>().enabled = true;
				} else {
					btnObj.GetComponent<UnityEngine.UI.Image>().sprite = cardBackSprite;				
					btnObj.GetComponent<UnityEngine.UI.Button>().enabled = false;
				}
			}
		}
	}

	/// <summary>
	/// エンディングボタンを押したときのイベント
	/// </summary>
	public void SelectEndingButton (int endingNo) {
		// The popup places itself in its own Awake; SetEnding is then sent with the clicked
		// number.
		GameObject detailObj = Instantiate(endingDetailWindow) as GameObject;
		detailObj.SendMessage("SetEnding", endingNo);
	}
}
