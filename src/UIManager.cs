/*
 * Runs the main screen's HUD and screen switching. Start caches GameData, ItemController and the
 * active girl, then binds the meter sliders, bars and labels. After that, Update redraws the upper
 * status panel and the money text every frame. Every menu button follows the same path: it logs a
 * screen name and closes the status panel. Then, unless movingView is set, it starts a coroutine
 * that animates the panels, drops a shutter, closes every main window, instantiates the chosen
 * window under windowPlaceTransform and raises the shutter. Other public methods animate the week
 * and month counters, apply affection changes, open the review window and switch the adventure
 * button between ready and charging.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UIManager: MonoBehaviour {

	/// <summary>
	/// Local y that ToggleStatus and CloseStatus send statusWindow to when hiding it; the shown
	/// position is local y 0.
	/// </summary>
	private const float STATUS_WINDOW_PASSIVE_Y = 287f;
	/// <summary>
	/// Pause in seconds between each step of a screen transition. A full switch waits this four
	/// times, so it takes about 0.8 s. The shutter tweens last 0.1 s, so each one finishes inside
	/// its wait.
	/// </summary>
	private const float SHUTTER_WAIT = 0.2f;
	/// <summary>
	/// Seconds that kakinTimer must reach in Update before the crystal text is read again from
	/// AppCManager.
	/// </summary>
	private const float kakinViewTiming = 60f;

	// アプリデータ いろんな所で使うので
	private GameData gamedata;
	// item
	private ItemController itemController;
	// 変数短縮
	private SaveData.GirlsData girl;

	// カレンダーセット
	public GameObject ScheduleSet;
	// アルバムセット
	public GameObject AlbumSet;
	// アドベンチャーセット
	public GameObject AdventureSet;
	// ステータスセット
	public GameObject StatusSet;
	// オプションセット
	public GameObject OptionSet;
	// アイテムセット
	public GameObject ItemSet;
	// ショップセット
	public GameObject ShopSet;
	// 課金ショップセット
	public GameObject KakinShopSet;

	// 強度などのシートのバーの増減を決める
	public Sprite bar_plus;
	/// <summary>
	/// Chosen per frame by the sign of the base stat: bar_plus for zero or positive, bar_minus for
	/// negative.
	/// </summary>
	public Sprite bar_minus;

	// ステータス画面遷移時のステータスウィンドウ
	public GameObject statusWindow;

	// 上画面のステータス
	// 各メーター
	public GameObject ren_meter;
	/// <summary>
	/// Each meter object must have a Slider, a "Fill Area/Fill" child with an Image and a "Text"
	/// child with a Text, because SetUpperStatus looks these up by path.
	/// </summary>
	public GameObject str_meter;
	public GameObject int_meter;
	public GameObject dex_meter;
	public GameObject apeal_meter;
	public GameObject moral_meter;
	public GameObject fatigue_meter;
	// 好感度メーター
	public GameObject hartMeter;

	// 各メーター終わり
	// 各スライダー
	private Slider sliderRen;
	/// <summary>
	/// Filled once in SetUpperStatus, so UpdateUpperStatus must not run before it.
	/// </summary>
	private Slider sliderStr;
	private Slider sliderInt;
	private Slider sliderDex;
	private Slider sliderApeal;
	private Slider sliderMoral;
	private Slider sliderFatigue;

	// 各スライダーのバー
	// 増減しない
	private Image sliderBarRen;
	// 増減使用
	private Image sliderBarStr;
	private Image sliderBarInt;
	private Image sliderBarDex;
	private Image sliderBarApeal;
	private Image sliderBarMoral;
	// 増減しない
	private Image sliderBarFatigue;

	// スライダーに書いてある数字
	private Text txtSliderRen;
	/// <summary>
	/// Labels over each meter, found under each meter's "Text" child in SetUpperStatus.
	/// </summary>
	private Text txtSliderStr;
	private Text txtSliderInt;
	private Text txtSliderDex;
	private Text txtSliderApl;
	private Text txtSliderMrl;
	private Text txtSliderFat;
	// 誕生から年数
	public Text birthYear;
	// 誕生月
	public Text birthMonth;
	// 年齢
	public Text age;
	// 身長
	public Text height;
	// 体重
	public Text weight;
	// 胸囲
	public Text bust;
	// 腰囲
	public Text waist;
	// 腿囲
	public Text hip;
	// 女の子の名前
	public Text girlsName;
	// 各メーター終わり
	// 時間系
	public Text year;
	/// <summary>
	/// The year and month labels fade together in UpdateMonthAlpha; the week label fades on its own
	/// in UpdateWeekAlpha.
	/// </summary>
	public Text month;
	public Text week;

	// お金
	public Text money;

	// 上画面のステータス終わり
	// シャッター画像
	public GameObject shutter;

	// 多重起動を防ぐやつ
	private bool movingView = false;
	// ステータス用
	private bool statusView = false;


	// 各シーン移動ボタンアニメーション
	public GameObject underPanel;
	//===========上画面アニメーション=============
	// 上画面右部
	public GameObject upperRight;
	// 上画面右部つなぎ
	public GameObject upperPipe;
	// 上画面左部
	public GameObject upperLeft;
	// 上画面左下
	public GameObject centerLeft;

	//===========START!========================

	// アイテム
	// アイテムのアイコン
	public Image itemIcon;
	// アイテムの名前
	public Text itemName;
	// アイテムの所持数
	public Text itemCount;
	// アイテムの所持数上限
	public Text carryMaxCount;

	// 課金要素
	// 課金更新のタイマー
	float kakinTimer;
	// クリスタル
	public Text crystal;

	// トップへ戻るボタン
	public GameObject btnTop;
	// ADVボタン
	public GameObject btnAdventure;
	// ADVボタン画像
	public Sprite btnAdvNormal;
	// ADVボタンチャージ画像
	public Sprite btnAdvCharge;
	// ボタンについている時間
	public Text btnAdvTime;

	// インタビューボタンセット
	public GameObject reviewBtnSet;
	// レビューのウインドウのプレファブ
	public GameObject reviewWindowPref;

	// 好感度変動エフェクト
	public GameObject[] hartEffect;

	// 前面に出すウィンドウ置くとこ
	public Transform windowPlaceTransform;

	//*******************************************************************************
	//******スタート*****************************************************************
	//*******************************************************************************
	void Start() {
		// ゲームデータ参照
		gamedata = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();
		// Both components are read from the same object with the GameData tag, so that object must
		// carry both.
		itemController = GameObject.FindGameObjectWithTag("GameData").GetComponent<ItemController>();
		// 変数短縮
		girl = gamedata.activeGirl;
		// 女の子の名前表示
		girlsName.text = gamedata.activeGirl.name;
		// 生年月日設定
		birthYear.text = gamedata.activeGirl.birthYear.ToString();
		// Name and birth date are written only here; UpdateUpperStatus refreshes the other figures
		// every frame.
		birthMonth.text = gamedata.activeGirl.birthMonth.ToString();

		// 上部ステータスセット
		SetUpperStatus();
		// ステータス更新
		UpdateUpperStatus();
		// 好感度更新
		SetHartStatus();
		// 課金情報の更新
		crystal.text = GameObject.FindGameObjectWithTag("APPC").GetComponent<AppCManager>().GetCrystalCount();
		// トップボタン非表示
		btnTop.SetActive(false);

		// レビューボタンチェック
		CheckReViewSet();
	}

	//*******************************************************************************
	//******アップデート*************************************************************
	//*******************************************************************************	
	void Update() {
		// "n0" prints a whole number with the culture's group separators, e.g. 1234567 becomes
		// "1,234,567" in an English culture.
		money.text = gamedata.money.ToString("n0");

		// ステータス更新
		UpdateUpperStatus();

		// 課金情報更新
		kakinTimer += Time.deltaTime;
		// Example: at 60 frames per second about 3600 frames add up to 60 s, then the text is read
		// again and the timer resets to 0.
		if (kakinTimer >= kakinViewTiming) {
			crystal.text = GameObject.FindGameObjectWithTag("APPC").GetComponent<AppCManager>().GetCrystalCount();
			kakinTimer = 0;
		}
	}

	//*******************************************************************************
	//******タッチされたときの処理 系***********************************************
	//*******************************************************************************		
	// 背景タッチ
	public void Click_Background() {
		// Closes only the eight main windows listed in CloseAllWindow. It plays no shutter and
		// does not touch btnTop.
		CloseAllWindow();
	}
	// メニュー１（スケジュール）
	public void Click_Menu1() {
		// Every menu handler logs first and closes the status panel before checking movingView, so
		// both happen even while a transition is running.
		if (GoogleAnalytics.instance) {
			GoogleAnalytics.instance.LogScreen("BtnSchedule");
		}
		CloseStatus();
		if (!movingView) {
			// ボタン音
			SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON, 0.7f);
			// The coroutine is started by its name as a string, so renaming ShowSchedule without
			// changing this string stops the menu from working.
			StartCoroutine("ShowSchedule");
		}
	}
	/// <summary>
	/// Same sequence as the other Show coroutines: lock, panel animation, shutter down, close all
	/// windows, create the window if none with its name is found, shutter up, unlock. Only the
	/// prefab, the name constant and the placement lines differ.
	/// </summary>
	IEnumerator ShowSchedule() {
		movingView = true;

		// 下パネル演出
		AnimationUnderPanel();
		// Lets the panel animation start before the shutter covers the screen.
		yield return new WaitForSeconds(SHUTTER_WAIT);
		// シャッター演出上
		CloseShutter();
		// The old windows are closed only after this wait, when the shutter has finished sliding
		// down over them.
		yield return new WaitForSeconds(SHUTTER_WAIT);
		// 全部消す
		CloseAllWindow();
		// トップボタン表示
		if (!GameObject.Find(Constant.GO_MAIN_SCHEDULE_WINDOW)) {
			// メインスケジュール出す
			GameObject schedule = Instantiate(ScheduleSet) as GameObject;
			// セットつける
			schedule.transform.SetParent(this.windowPlaceTransform);
			// サイズ指定
			schedule.transform.localScale = Vector2.one;
			// 座標指定
			schedule.transform.localPosition = Vector2.zero;
			// トップボタンアクティブ
			btnTop.SetActive(true);
		} else {
			// Reached when an object with the schedule window's name is still found after the
			// close request. No new copy is made and the top button is hidden.
			btnTop.SetActive(false);
		}

		yield return new WaitForSeconds(SHUTTER_WAIT);
		// シャッター演出下
		OpenShutter();
		// movingView stays true until the shutter has gone back up, so a second tap during the
		// raise is ignored.
		yield return new WaitForSeconds(SHUTTER_WAIT);

		// ロック解除
		movingView = false;
	}

	// メニュー２（アドベンチャー）
	public void Click_Menu2() {
		if (GoogleAnalytics.instance) {
			GoogleAnalytics.instance.LogScreen("BtnAdventure");
		}
		CloseStatus();
		if (!movingView) {
			// ボタン音
			SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON, 0.7f);
			StartCoroutine("ShowAdventure");
		}
	}
	IEnumerator ShowAdventure() {
		// Sets the lock that Click_Menu1 to Click_Menu8 and Click_Top check, so only one
		// transition runs at a time.
		movingView = true;

		// 下パネル演出
		AnimationUnderPanel();
		yield return new WaitForSeconds(SHUTTER_WAIT);
		// シャッター演出上
		CloseShutter();
		yield return new WaitForSeconds(SHUTTER_WAIT);
		CloseAllWindow();
		// トップボタン表示
		if (!GameObject.Find(Constant.GO_MAIN_ADVENTURE_WINDOW)) {
			// Unlike the schedule and option windows, this one sets no localPosition, so it keeps
			// the position it gets when it is parented under windowPlaceTransform.
			GameObject adventure = Instantiate(AdventureSet) as GameObject;
			// セットつける
			adventure.transform.SetParent(this.windowPlaceTransform);
			// サイズ指定
			adventure.transform.localScale = new Vector2(1, 1);
			// トップボタンアクティブ
			btnTop.SetActive(true);
		} else {
			btnTop.SetActive(false);
		}

		yield return new WaitForSeconds(SHUTTER_WAIT);
		// シャッター演出下
		OpenShutter();
		yield return new WaitForSeconds(SHUTTER_WAIT);

		// ロック解除
		movingView = false;
	}

	// メニュー３（ステータス）
	public void Click_Menu3() {
		if (GoogleAnalytics.instance) {
			GoogleAnalytics.instance.LogScreen("BtnStatus");
		}
		CloseStatus();
		if (!movingView) {
			// ボタン音
			SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON, 0.7f);
			StartCoroutine("ShowStatus");
		}
	}
	IEnumerator ShowStatus() {
		// Status screen transition; the shared sequence is described at ShowSchedule. It is
		// separate from the slide-in statusWindow that ToggleStatus moves.
		movingView = true;

		// 下パネル演出
		AnimationUnderPanel();
		yield return new WaitForSeconds(SHUTTER_WAIT);
		// シャッター演出上
		CloseShutter();
		yield return new WaitForSeconds(SHUTTER_WAIT);
		// 全部消す
		CloseAllWindow();
		// トップボタン表示
		if (!GameObject.Find(Constant.GO_MAIN_STATUS_WINDOW)) {
			// ステータス出す
			GameObject status = Instantiate(StatusSet) as GameObject;
			// セットつける
			status.transform.SetParent(this.windowPlaceTransform);
			// サイズ指定
			status.transform.localScale = new Vector2(1, 1);
			// トップボタンアクティブ
			btnTop.SetActive(true);
		} else {
			btnTop.SetActive(false);
		}

		yield return new WaitForSeconds(SHUTTER_WAIT);
		// シャッター演出下
		OpenShutter();
		yield return new WaitForSeconds(SHUTTER_WAIT);

		// ロック解除
		movingView = false;
	}

	// メニュー４（アルバム）
	public void Click_Menu4() {
		if (GoogleAnalytics.instance) {
			GoogleAnalytics.instance.LogScreen("BtnAlbum");
		}
		CloseStatus();
		if (!movingView) {
			// ボタン音
			SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON, 0.7f);
			StartCoroutine("ShowAlbum");
		}
	}
	IEnumerator ShowAlbum() {
		// Album transition, following the ShowSchedule sequence.
		movingView = true;

		// 下パネル演出
		AnimationUnderPanel();
		yield return new WaitForSeconds(SHUTTER_WAIT);
		// シャッター演出上
		CloseShutter();
		yield return new WaitForSeconds(SHUTTER_WAIT);
		// 全部消す
		CloseAllWindow();
		// トップボタン表示
		if (!GameObject.Find(Constant.GO_MAIN_ALBUM_WINDOW)) {
			// アルバム出す
			GameObject album = Instantiate(AlbumSet) as GameObject;
			// セットつける
			album.transform.SetParent(this.windowPlaceTransform);
			// サイズ指定
			album.transform.localScale = new Vector2(1, 1);
			// トップボタンアクティブ
			btnTop.SetActive(true);
		} else {
			btnTop.SetActive(false);
		}

		yield return new WaitForSeconds(SHUTTER_WAIT);
		// シャッター演出下
		OpenShutter();
		yield return new WaitForSeconds(SHUTTER_WAIT);

		// ロック解除
		movingView = false;
	}

	// メニュー５（オプション）
	public void Click_Menu5() {
		if (GoogleAnalytics.instance) {
			GoogleAnalytics.instance.LogScreen("BtnOption");
		}
		CloseStatus();
		if (!movingView) {
			// ボタン音
			SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON, 0.7f);
			StartCoroutine("ShowOption");
		}
	}
	IEnumerator ShowOption() {
		// Option transition, following the ShowSchedule sequence, and like the schedule it also
		// resets localPosition to zero.
		movingView = true;

		// 下パネル演出
		AnimationUnderPanel();
		yield return new WaitForSeconds(SHUTTER_WAIT);
		// シャッター演出上
		CloseShutter();
		yield return new WaitForSeconds(SHUTTER_WAIT);
		// 全部消す
		CloseAllWindow();
		// トップボタン表示
		if (!GameObject.Find(Constant.GO_MAIN_OPTION_WINDOW)) {
			// オプション出す
			GameObject option = Instantiate(OptionSet) as GameObject;
			// セットつける
			option.transform.SetParent(this.windowPlaceTransform);
			// サイズ指定
			option.transform.localScale = Vector2.one;
			// 座標指定
			option.transform.localPosition = Vector2.zero;
			// トップボタンアクティブ
			btnTop.SetActive(true);
		} else {
			btnTop.SetActive(false);
		}

		yield return new WaitForSeconds(SHUTTER_WAIT);
		// シャッター演出下
		OpenShutter();
		yield return new WaitForSeconds(SHUTTER_WAIT);

		// ロック解除
		movingView = false;
	}

	// メニュー６（アイテム）
	public void Click_Menu6() {
		if (GoogleAnalytics.instance) {
			GoogleAnalytics.instance.LogScreen("BtnItem");
		}
		CloseStatus();
		if (!movingView) {
			// ボタン音
			SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON, 0.7f);
			StartCoroutine("ShowItem");
		}
	}
	IEnumerator ShowItem() {
		// Item transition, following the ShowSchedule sequence.
		movingView = true;

		// 下パネル演出
		AnimationUnderPanel();
		yield return new WaitForSeconds(SHUTTER_WAIT);
		// シャッター演出上
		CloseShutter();
		yield return new WaitForSeconds(SHUTTER_WAIT);
		// 全部消す
		CloseAllWindow();
		// トップボタン表示
		if (!GameObject.Find(Constant.GO_MAIN_ITEM_WINDOW)) {
			// アイテム出す
			GameObject item = Instantiate(ItemSet) as GameObject;
			// セットつける
			item.transform.SetParent(this.windowPlaceTransform);
			// サイズ指定
			item.transform.localScale = new Vector2(1, 1);
			// トップボタンアクティブ
			btnTop.SetActive(true);
		} else {
			btnTop.SetActive(false);
		}

		yield return new WaitForSeconds(SHUTTER_WAIT);
		// シャッター演出下
		OpenShutter();
		yield return new WaitForSeconds(SHUTTER_WAIT);

		// ロック解除
		movingView = false;
	}

	// メニュー7（ショップ）
	public void Click_Menu7() {
		if (GoogleAnalytics.instance) {
			GoogleAnalytics.instance.LogScreen("BtnShop");
		}
		CloseStatus();
		if (!movingView) {
			// ボタン音
			SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON, 0.7f);
			StartCoroutine("ShowShop");
		}
	}
	IEnumerator ShowShop() {
		// Shop transition, following the ShowSchedule sequence.
		movingView = true;

		// 下パネル演出
		AnimationUnderPanel();
		yield return new WaitForSeconds(SHUTTER_WAIT);
		// シャッター演出上
		CloseShutter();
		yield return new WaitForSeconds(SHUTTER_WAIT);
		// 全部消す
		CloseAllWindow();
		// トップボタン表示
		if (!GameObject.Find(Constant.GO_MAIN_SHOP_WINDOW)) {
			// ショップ出す
			GameObject shop = Instantiate(ShopSet) as GameObject;
			// セットつける
			shop.transform.SetParent(this.windowPlaceTransform);
			// サイズ指定
			shop.transform.localScale = new Vector2(1, 1);
			// トップボタンアクティブ
			btnTop.SetActive(true);
		} else {
			btnTop.SetActive(false);
		}

		yield return new WaitForSeconds(SHUTTER_WAIT);
		// シャッター演出下
		OpenShutter();
		yield return new WaitForSeconds(SHUTTER_WAIT);

		// ロック解除
		movingView = false;
	}

	// メニュー8（課金ショップ）
	public void Click_Menu8() {
		if (GoogleAnalytics.instance) {
			GoogleAnalytics.instance.LogScreen("BtnKakinShop");
		}
		CloseStatus();
		if (!movingView) {
			// ボタン音
			SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON, 0.7f);
			StartCoroutine("ShowKakinShop");
		}
	}
	IEnumerator ShowKakinShop() {
		// Paid shop transition, following the ShowSchedule sequence.
		movingView = true;

		// 下パネル演出
		AnimationUnderPanel();
		yield return new WaitForSeconds(SHUTTER_WAIT);
		// シャッター演出上
		CloseShutter();
		yield return new WaitForSeconds(SHUTTER_WAIT);
		// 全部消す
		CloseAllWindow();
		// トップボタン表示
		if (!GameObject.Find(Constant.GO_MAIN_KAKINSHOP_WINDOW)) {
			// 課金ショップ出す
			GameObject kakinShop = Instantiate(KakinShopSet) as GameObject;
			// セットつける
			kakinShop.transform.SetParent(this.windowPlaceTransform);
			// サイズ指定
			kakinShop.transform.localScale = new Vector2(1, 1);
			// トップボタンアクティブ
			btnTop.SetActive(true);
		} else {
			btnTop.SetActive(false);
		}

		yield return new WaitForSeconds(SHUTTER_WAIT);
		// シャッター演出下
		OpenShutter();
		yield return new WaitForSeconds(SHUTTER_WAIT);

		// ロック解除
		movingView = false;
	}

	// トップへ戻る処理
	public void Click_Top() {
		if (GoogleAnalytics.instance) {
			GoogleAnalytics.instance.LogScreen("BtnTop");
		}
		CloseStatus();
		if (!movingView) {
			// ボタン音
			SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON, 0.7f);
			StartCoroutine("MoveToTop");
		}
	}
	/// <summary>
	/// Same shutter sequence as the Show coroutines, but no window is created, so the screen is
	/// left with only the base view and the top button is hidden.
	/// </summary>
	IEnumerator MoveToTop() {
		movingView = true;
		// 下パネル演出
		AnimationUnderPanel();
		yield return new WaitForSeconds(SHUTTER_WAIT);
		// シャッター演出上
		CloseShutter();
		yield return new WaitForSeconds(SHUTTER_WAIT);
		// 全部消す
		CloseAllWindow();
		btnTop.SetActive(false);
		yield return new WaitForSeconds(SHUTTER_WAIT);
		// シャッター演出下
		OpenShutter();
		yield return new WaitForSeconds(SHUTTER_WAIT);

		// ロック解除
		movingView = false;
	}

	//下パネル演出系
	void AnimationUnderPanel() {
		// Each Animator must define the named trigger, "underPanelAnimation" on the lower panel
		// and "AnimationTrigger" on the four upper parts.
		underPanel.GetComponent<Animator>().SetTrigger("underPanelAnimation");
		upperRight.GetComponent<Animator>().SetTrigger("AnimationTrigger");
		upperPipe.GetComponent<Animator>().SetTrigger("AnimationTrigger");
		upperLeft.GetComponent<Animator>().SetTrigger("AnimationTrigger");
		centerLeft.GetComponent<Animator>().SetTrigger("AnimationTrigger");
	}

	//シャッター演出系
	void CloseShutter() {
		// シャッター出す
		GameObject obj = Instantiate(shutter) as GameObject;
		// The name "Shutter" is how OpenShutter and DestroyShutter find this object later, so it
		// must not change.
		obj.name = "Shutter";
		// The parent is found by the name "shutter_place" on every call, so an object with that
		// name must exist in the scene.
		obj.transform.SetParent(GameObject.Find("shutter_place").transform);
		obj.transform.localScale = new Vector2(1, 1);
		// The shutter starts at local y 854 and slides linearly to 0 in 0.1 s; OpenShutter moves
		// it back to 854.
		obj.transform.localPosition = new Vector2(0, 854);
		Hashtable hash = new Hashtable();
		hash.Add("y", 0f);
		hash.Add("time", 0.1f);
		hash.Add("easetype", iTween.EaseType.linear);
		hash.Add("islocal", true);
		iTween.MoveTo(obj, hash);
	}
	/// <summary>
	/// Must follow CloseShutter, because it finds the shutter only by name.
	/// </summary>
	void OpenShutter() {
		// シャッターを上げる
		GameObject shutterObj = GameObject.Find("Shutter");
		Hashtable hash = new Hashtable();
		hash.Add("y", 854f);
		hash.Add("time", 0.1f);
		hash.Add("easetype", iTween.EaseType.linear);
		hash.Add("islocal", true);
		// When the tween ends, iTween calls DestroyShutter on this object by name, which removes
		// the shutter.
		hash.Add("oncompletetarget", gameObject);
		hash.Add("oncomplete", "DestroyShutter");
		iTween.MoveTo(shutterObj, hash);
	}

	// ステータス系
	public void ToggleStatus() {
		// The panel tweens between local y 0 (shown) and STATUS_WINDOW_PASSIVE_Y (hidden) over 0.6
		// s. Only y is given, so x and z stay where they are.
		if (statusView) {
			if (GoogleAnalytics.instance) {
				GoogleAnalytics.instance.LogScreen("StatusClose");
			}
			Hashtable hash = new Hashtable();
			hash.Add("y", STATUS_WINDOW_PASSIVE_Y);
			hash.Add("time", 0.3f * 2);
			hash.Add("islocal", true);
			hash.Add("easetype", iTween.EaseType.easeInOutQuint);
			iTween.MoveTo(statusWindow, hash);
		}
		else {
			if (GoogleAnalytics.instance) {
				GoogleAnalytics.instance.LogScreen("StatusShow");
			}
			Hashtable hash = new Hashtable();
			hash.Add("y", 0f);
			hash.Add("time", 0.3f * 2);
			hash.Add("islocal", true);
			hash.Add("easetype", iTween.EaseType.easeInOutQuint);
			iTween.MoveTo(statusWindow, hash);
		}
		// The flag flips as soon as the tween starts, so a second tap during the motion starts a
		// tween back in the other direction.
		statusView = !statusView;
	}

	// ステータスウィンドウを閉じる
	public void CloseStatus() {
		// Does nothing when the panel is already hidden, which lets every menu handler call it
		// without checking first.
		if (statusView) {
			Hashtable hash = new Hashtable();
			hash.Add("y", STATUS_WINDOW_PASSIVE_Y);
			hash.Add("time", 0.3f * 2);
			hash.Add("islocal", true);
			hash.Add("easetype", iTween.EaseType.easeInOutQuint);
			iTween.MoveTo(statusWindow, hash);
			statusView = false;
		}
	}
	// シャッターを消す
	void DestroyShutter() {
		// Runs as the iTween oncomplete callback started in OpenShutter.
		Destroy(GameObject.Find("Shutter"));
	}

	// 全てのウィンドウを消す
	void CloseAllWindow() {
		// スケジュールを消す
		if (GameObject.Find(Constant.GO_MAIN_SCHEDULE_WINDOW)) {
			// Each open window is asked to close itself through its DestroyWindow message instead
			// of being destroyed here. SendMessage needs a receiver, so any window with one of
			// these names must define DestroyWindow.
			GameObject.Find(Constant.GO_MAIN_SCHEDULE_WINDOW).SendMessage("DestroyWindow");
		}
		// ステータス消す
		if (GameObject.Find(Constant.GO_MAIN_STATUS_WINDOW)) {
			GameObject.Find(Constant.GO_MAIN_STATUS_WINDOW).SendMessage("DestroyWindow");
		}
		// アドベンチャー画面消す
		if (GameObject.Find(Constant.GO_MAIN_ADVENTURE_WINDOW)) {
			GameObject.Find(Constant.GO_MAIN_ADVENTURE_WINDOW).SendMessage("DestroyWindow");
		}
		// アルバム画面消す
		if (GameObject.Find(Constant.GO_MAIN_ALBUM_WINDOW)) {
			GameObject.Find(Constant.GO_MAIN_ALBUM_WINDOW).SendMessage("DestroyWindow");
		}
		// オプション画面消す
		if (GameObject.Find(Constant.GO_MAIN_OPTION_WINDOW)) {
			GameObject.Find(Constant.GO_MAIN_OPTION_WINDOW).SendMessage("DestroyWindow");
		}
		// アイテム画面消す
		if (GameObject.Find(Constant.GO_MAIN_ITEM_WINDOW)) {
			GameObject.Find(Constant.GO_MAIN_ITEM_WINDOW).SendMessage("DestroyWindow");
		}
		// ショップ画面消す
		if (GameObject.Find(Constant.GO_MAIN_SHOP_WINDOW)) {
			GameObject.Find(Constant.GO_MAIN_SHOP_WINDOW).SendMessage("DestroyWindow");
		}
		// 課金ショップ画面消す
		if (GameObject.Find(Constant.GO_MAIN_KAKINSHOP_WINDOW)) {
			GameObject.Find(Constant.GO_MAIN_KAKINSHOP_WINDOW).SendMessage("DestroyWindow");
		}
	}

	//*******************************************************************************
	//******右上の週月をあげるもの***************************************************
	//*******************************************************************************		
	public void AddWeek() {
		// Adds one week; the counter change and the fade are done in AnimationAddWeek.
		StartCoroutine("AnimationAddWeek");
	}
	// 月をあげる
	public void AddMonth() {
		// The week is set to 0 before AddWeek adds one, so a new month shows week 1. The week and
		// month coroutines then run side by side.
		gamedata.week = 0;
		AddWeek();
		StartCoroutine("AnimationAddMonth");
	}
	// 週増やす演出
	IEnumerator AnimationAddWeek() {
		// 週加算
		gamedata.week += 1;
		// ちょっと週がみえる
		Hashtable hash = new Hashtable();
		// The week label fades from alpha 1 to 0 over 0.5 s, and its text changes while it is
		// invisible.
		hash.Add("from", 1f);
		hash.Add("to", 0f);
		hash.Add("time", 0.5f);
		hash.Add("onupdate", "UpdateWeekAlpha");
		iTween.ValueTo(gameObject, hash);
		yield return new WaitForSeconds(0.5f);
		// 週加算
		if (gamedata.week > 4) {
			// The week is capped at 4. Example: adding to week 4 makes 5, which is written back as
			// 4, so the label still reads "4".
			gamedata.week = 4;
		}
		week.GetComponent<Text>().text = gamedata.week.ToString();
		// ちょっと週がみえる
		hash = new Hashtable();
		hash.Add("from", 0f);
		hash.Add("to", 1f);
		hash.Add("time", 0.5f);
		hash.Add("onupdate", "UpdateWeekAlpha");
		iTween.ValueTo(gameObject, hash);
		yield return new WaitForSeconds(0.5f);
	}

	void UpdateWeekAlpha(float value) {
		// The label color is set to black with the tweened alpha, so any other color set on it is
		// replaced.
		week.GetComponent<Text>().color = new Color(0, 0, 0, value);
	}

	// 月増やす演出
	IEnumerator AnimationAddMonth() {
		// 月加算
		gamedata.TowardMonth();
		// ちょっと年月週がみえる
		Hashtable hash = new Hashtable();
		hash.Add("from", 1f);
		hash.Add("to", 0f);
		hash.Add("time", 0.5f);
		hash.Add("onupdate", "UpdateMonthAlpha");
		iTween.ValueTo(gameObject, hash);
		yield return new WaitForSeconds(0.5f);
		// 月数字を更新
		year.text = gamedata.year.ToString("0 0 0 0");
		// Month must be 1 to 12 for this index; month 1 reads WORD_MONTH[0].
		month.text = Constant.WORD_MONTH[gamedata.month - 1];
		// ちょっと年月週がみえる
		hash = new Hashtable();
		hash.Add("from", 0f);
		hash.Add("to", 1f);
		hash.Add("time", 0.5f);
		hash.Add("onupdate", "UpdateMonthAlpha");
		iTween.ValueTo(gameObject, hash);
		yield return new WaitForSeconds(0.5f);
	}

	void UpdateMonthAlpha(float value) {
		// Year and month share the same black fade.
		year.color = new Color(0, 0, 0, value);
		month.color = new Color(0, 0, 0, value);
	}

	//*******************************************************************************
	//******上の数字のステータス系**************************************************
	//*******************************************************************************		
	void SetUpperStatus() {
		// 年月表記
		year.text = gamedata.year.ToString("0 0 0 0");
		// "0 0 0 0" is a custom format in which each 0 is a digit and the spaces are literal text,
		// so 2015 prints as "2 0 1 5" and 123 as "0 1 2 3".
		month.text = Constant.WORD_MONTH[gamedata.month - 1];
		week.text = gamedata.week.ToString();

		// 各パラメータスライダー取得
		sliderRen = ren_meter.GetComponent<Slider>();
		sliderStr = str_meter.GetComponent<Slider>();
		sliderInt = int_meter.GetComponent<Slider>();
		sliderDex = dex_meter.GetComponent<Slider>();
		sliderApeal = apeal_meter.GetComponent<Slider>();
		sliderMoral = moral_meter.GetComponent<Slider>();
		sliderFatigue = fatigue_meter.GetComponent<Slider>();
		// 各パラメータスライダーのバー取得
		sliderBarRen = ren_meter.transform.FindChild("Fill Area/Fill").GetComponent<Image>();
		sliderBarStr = str_meter.transform.FindChild("Fill Area/Fill").GetComponent<Image>();
		sliderBarInt = int_meter.transform.FindChild("Fill Area/Fill").GetComponent<Image>();
		sliderBarDex = dex_meter.transform.FindChild("Fill Area/Fill").GetComponent<Image>();
		sliderBarApeal = apeal_meter.transform.FindChild("Fill Area/Fill").GetComponent<Image>();
		sliderBarMoral = moral_meter.transform.FindChild("Fill Area/Fill").GetComponent<Image>();
		sliderBarFatigue = fatigue_meter.transform.FindChild("Fill Area/Fill").GetComponent<Image>();
		// スライダーに書いてある数字取得
		txtSliderRen = ren_meter.transform.Find("Text").GetComponent<Text>();
		txtSliderStr = str_meter.transform.Find("Text").GetComponent<Text>();
		txtSliderInt = int_meter.transform.Find("Text").GetComponent<Text>();
		txtSliderDex = dex_meter.transform.Find("Text").GetComponent<Text>();
		txtSliderApl = apeal_meter.transform.Find("Text").GetComponent<Text>();
		txtSliderMrl = moral_meter.transform.Find("Text").GetComponent<Text>();
		txtSliderFat = fatigue_meter.transform.Find("Text").GetComponent<Text>();
	}

	// ステータスの更新
	void UpdateUpperStatus() {
		// 名声
		sliderRen.value = Mathf.Abs(girl.renown);
		// Renown and fatigue show the absolute value on the slider with no item bonus and no
		// sprite change, while the label keeps the sign.
		txtSliderRen.text = girl.renown.ToString("n0");
		//強度
		sliderStr.value = Mathf.Abs(girl.strength) + girl.itemStr;
		// The sprite follows the sign of the base stat only; the item bonus does not change it.
		if (girl.strength >= 0) {
			sliderBarStr.sprite = bar_plus;
		} else {
			sliderBarStr.sprite = bar_minus;
		}
		if (girl.itemStr > 0) {
			// With a bonus, the label joins the base and the bonus without number formatting.
			// Example: strength -30 and itemStr 5 give a slider value of 35, the minus bar and the
			// text "-30+5".
			txtSliderStr.text = girl.strength + "+" + girl.itemStr;
		} else {
			txtSliderStr.text = girl.strength.ToString("n0");
		}
		//知性
		sliderInt.value = Mathf.Abs(girl.intelligence) + girl.itemInt;
		if (girl.intelligence >= 0) {
			sliderBarInt.sprite = bar_plus;
		} else {
			sliderBarInt.sprite = bar_minus;
		}
		if (girl.itemInt > 0) {
			txtSliderInt.text = girl.intelligence + "+" + girl.itemInt;
		} else {
			txtSliderInt.text = girl.intelligence.ToString("n0");
		}
		//敏捷
		sliderDex.value = Mathf.Abs(girl.dextality) + girl.itemDex;
		if (girl.dextality >= 0) {
			sliderBarDex.sprite = bar_plus;
		} else {
			sliderBarDex.sprite = bar_minus;
		}
		if (girl.itemDex > 0) {
			txtSliderDex.text = girl.dextality + "+" + girl.itemDex;
		} else {
			txtSliderDex.text = girl.dextality.ToString("n0");
		}
		//魅力
		sliderApeal.value = Mathf.Abs(girl.appeal) + girl.itemApeal;
		if (girl.appeal >= 0) {
			sliderBarApeal.sprite = bar_plus;
		} else {
			sliderBarApeal.sprite = bar_minus;
		}
		if (girl.itemApeal > 0) {
			txtSliderApl.text = girl.appeal + "+" + girl.itemApeal;
		} else {
			txtSliderApl.text = girl.appeal.ToString("n0");
		}
		//道徳
		sliderMoral.value = Mathf.Abs(girl.moral) + girl.itemMoral;
		if (girl.moral >= 0) {
			sliderBarMoral.sprite = bar_plus;
		} else {
			sliderBarMoral.sprite = bar_minus;
		}
		if (girl.itemMoral > 0) {
			txtSliderMrl.text = girl.moral + "+" + girl.itemMoral;
		} else {
			txtSliderMrl.text = girl.moral.ToString("n0");
		}
		//疲労度
		sliderFatigue.value = Mathf.Abs(girl.fatigue);
		txtSliderFat.text = girl.fatigue.ToString("n0");
		// 以下単体のステータス
		// 年齢
		age.text = girl.age.ToString();
		// 身長
		height.text = MathFloorDai1i(girl.height);
		// 体重
		weight.text = MathFloorDai1i(girl.weight);
		// 胸囲
		bust.text = girl.bust.ToString("n0");
		// 腰囲
		waist.text = girl.waist.ToString("n0");
		// 腿囲
		hip.text = girl.hip.ToString("n0");

		// アイテム
		// アイコン
		if (girl.equipItemNo != 0) {
			// An equipped item number of 0 hides the icon; any other number loads its sprite from
			// ItemController.
			itemIcon.enabled = true;
			itemIcon.sprite = itemController.GetItemSprite(girl.equipItemNo);
		} else {
			itemIcon.enabled = false;
		}
		// 名称
		itemName.text = girl.equipItemName;
		// 所持数
		itemCount.text = itemController.GetItemCountInBag().ToString();
		// 上限
		carryMaxCount.text = gamedata.maxCarry.ToString();
		// 上限越えていたら赤字
		if (itemController.GetItemCountInBag() > gamedata.maxCarry) {
			// The bag count turns red when it is above maxCarry; equal to the limit stays black.
			itemCount.color = new Color(1, 0, 0, 1);
		} else {
			itemCount.color = new Color(0, 0, 0, 1);
		}

		// 課金通貨
		crystal.text = gamedata.crystal.ToString();
	}

	//*******************************************************************************
	//******好感度系****************************************************************
	//*******************************************************************************		
	private void SetHartStatus() {
		// 好感度
		hartMeter.GetComponent<Slider>().value = girl.hart;
		// The meter is refreshed only here, which runs from Start and at the end of AddHartProc,
		// so the shown value can lag behind girl.hart.
		hartMeter.transform.Find("hartText").GetComponent<Text>().text = girl.hart.ToString();
	}

	// 好感度直接増減させる
	void AddHart(int num) {
		// The result is clamped to the range 0 to 100. Example: hart 95 plus 10 becomes 100, and
		// hart 3 minus 5 becomes 0.
		girl.hart = girl.hart + num;
		if (girl.hart < 0) {
			girl.hart = 0;
		}
		if (girl.hart > 100) {
			girl.hart = 100;
		}
	}

	// 好感度増減演出
	public void ActionAddHart(int num) {
		// The string overload of StartCoroutine passes num as the coroutine's single argument.
		StartCoroutine("AddHartProc", num);
	}

	IEnumerator AddHartProc(int num) {
		GameObject hartEft = null;
		if (num < 0) {
			// hartEffect[0] is used for a negative change and hartEffect[1] for zero or a positive
			// one, so the array needs at least two entries.
			hartEft = Instantiate(hartEffect[0]) as GameObject;
		} else {
			hartEft = Instantiate(hartEffect[1]) as GameObject;
		}
		// The new value is applied and saved right away. The meter shows it only after the 4 s
		// effect, when the effect object is destroyed.
		AddHart(num);
		gamedata.SaveAllData();
		yield return new WaitForSeconds(4f);

		// 好感度メータに反映
		SetHartStatus();
		Destroy(hartEft);
	}

	//*******************************************************************************
	//******レビュー系**************************************************************
	//*******************************************************************************		
	// レビュー用の誕生月を確認
	public void CheckReViewSet() {
		// Runs only while the system data's review flag returns false.
		if (!gamedata.systemData.GetReviewFlg()) {
			int month;
			// Works out the month after the birth month and wraps 12 to 1. Example: born in month
			// 12 gives month 1, born in month 5 gives month 6.
			if (girl.birthMonth + 1 == 13) {
				month = 1;
			}else {
				month = girl.birthMonth + 1;
			}
			// １４歳を上回っており、誕生月前の月であれば、
			if (girl.age >= Constant.AGE_14 && month == gamedata.month) {
				//レビューウインドウを出す
				Instantiate(reviewWindowPref);
			}

			// レビューボタンは１４歳から見えるようにする
			if (girl.age >= Constant.AGE_14) {
				// The review button is switched on here and never switched off.
				reviewBtnSet.SetActive(true);
			}
		}
	}

	// 手動でレビューを出す
	public void SelectReviewBtn() {
		// Opens the review window on demand, without checking the review flag or the age.
		Instantiate(reviewWindowPref);
	}

	//*******************************************************************************
	//******ADVボタン系*************************************************************
	//*******************************************************************************		
	// ADVボタンのボタンが動いたときに動かす処理
	public void SetAdvEnable() {
		// Ready state: "Normal" animator trigger, countdown text hidden and the button clickable.
		btnAdventure.GetComponent<Animator>().SetTrigger("Normal");
		btnAdvTime.enabled = false;
		btnAdventure.GetComponent<Button>().enabled = true;

	}
	/// <summary>
	/// Charging state: "Charge" trigger, countdown shown and the Button component turned off so
	/// taps do nothing.
	/// </summary>
	public void SetAdvDiable() {
		btnAdventure.GetComponent<Animator>().SetTrigger("Charge");
		btnAdvTime.enabled = true;
		btnAdventure.GetComponent<Button>().enabled = false;

	}

	public void SetAdvTimer(float advTime) {
		System.DateTime nowTime = System.DateTime.Now;
		// Seconds left until advLastDate plus advTime; the value is negative once that moment has
		// passed.
		double sa = gamedata.advLastDate.AddSeconds(advTime).Subtract(nowTime).TotalSeconds;
		int hour = Mathf.FloorToInt((float)sa / 3600);
		int munite = Mathf.FloorToInt(((float)sa - (hour * 3600)) / 60);
		// Example: 3725 s left gives hour 1, 125 s remaining, minute 2, second 5, and the label "0
		// 2   0 5". Only minutes and seconds are shown.
		int second = Mathf.FloorToInt(((float)sa - (hour * 3600)) % 60);
		btnAdvTime.text = string.Format("{0:0 0}   {1:0 0}", munite, second);
	}
	//*******************************************************************************
	//******その他******************************************************************
	//*******************************************************************************		
	// 数値の切捨て計算系
	string MathFloorDai1i(float num) {
		// Cuts the value down to one decimal place instead of rounding it. Example: 152.37 becomes
		// 1523.7, then 1523, then 152.3. Floor moves negative values downward, so -1.25 becomes
		// -1.3.
		num *= 10;
		num = Mathf.Floor(num);
		num /= 10;
		return num.ToString("n1");
	}

	//*******************************************************************************
	//******上下ナビゲート戻るボタン************************************************
	//*******************************************************************************
	// 画面を戻した時にトップボタンは隠す処理
	public void FadeTopButton() {
		// Hides the top button without closing any window or playing the shutter.
		btnTop.SetActive(false);
	}

}
