/*
 * Runs the album window's three tabs (stage, ending, items). It creates one prefab set per tab,
 * tracks which one is shown, and swaps them by sliding them sideways with iTween. Each Select
 * method does nothing when its tab is already active. Otherwise it logs the screen if
 * GoogleAnalytics exists, plays the select sound, slides the old set out to the left and the new
 * one in from the right. It then gives the chosen tab sprite index 0 and the other tabs index 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AlbumManager : MonoBehaviour {

	private GameObject game;
	private GameData gameData;

	public GameObject tabStage;
	public GameObject tabEnding;
	public GameObject tabItems;

	public Sprite[] stageTabSprite;
	public Sprite[] endingTabSprite;
	public Sprite[] itemTabSprite;

	enum ACTIVE_SHEET {
		STAGE,
		ENDING,
		ITEMS
	}

	/// <summary>
	/// Which set is on screen. The Select methods use it to pick the set to slide out, so it must
	/// always match the set resting at x 0.
	/// </summary>
	ACTIVE_SHEET activeSheet;

	public GameObject stageSetPref;
	public GameObject endingSetPref;
	public GameObject itemsSetPref;

	GameObject stageSet;
	GameObject endingSet;
	GameObject itemsSet;

	private LocalizeData localize;

	// スライドするウィンドウのアニメーションタイム
	const float WINDOW_MOVE_SPEED = 0.3f;

	/// <summary>
	/// Local x positions: a set enters from 480 on the right, rests at 0 and leaves to -480 on the
	/// left.
	/// </summary>
	const float POSITION_X_READY = 480.0f;
	const float POSITION_X_ENABLE = 0.0f;
	const float POSITION_X_DISABLE = -480.0f;

	void Awake(){
		// ゲームオブジェクトの名称を設定（タブなどにコールするため）
		name = Constant.GO_MAIN_ALBUM_WINDOW;

		// ゲームデータ
		this.game = GameObject.FindGameObjectWithTag ("GameData");
		this.localize = this.game.GetComponent<LocalizeData>();
		this.gameData = this.game.GetComponent<GameData> ();
	}

	void Start () {
		activeSheet = ACTIVE_SHEET.STAGE;

		MakeAlbumSets ();

		// Only the ending and item sets are moved off-screen. The stage set keeps its prefab
		// position, which matches activeSheet starting as STAGE.
		endingSet.transform.localPosition = new Vector2(POSITION_X_DISABLE,0);
		itemsSet.transform.localPosition = new Vector2(POSITION_X_DISABLE,0);
	}

	void MakeAlbumSets(){
		this.stageSet = Instantiate(stageSetPref) as GameObject;
		this.endingSet = Instantiate(endingSetPref) as GameObject;
		this.itemsSet = Instantiate(itemsSetPref) as GameObject;
	}

	public void SelectWindowStage(){
		if (activeSheet == ACTIVE_SHEET.STAGE) {
			return;
		}

		// GoogleAnalytics
		if (GoogleAnalytics.instance) {
			GoogleAnalytics.instance.LogScreen("AlbumStage");
		}

		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT,0.7f);

		// Every path out of a tab slides away whichever set was active. If the active tab is not
		// ending, it must be items here, because stage returned early.
		if(activeSheet == ACTIVE_SHEET.ENDING){
			FadeOutSheet (endingSet);
		}else{
			FadeOutSheet (itemsSet);
		}

		activeSheet = ACTIVE_SHEET.STAGE;
		FadeInSheet (stageSet);

		tabStage.GetComponent<Image>().sprite = stageTabSprite [0];
		tabEnding.GetComponent<Image>().sprite = endingTabSprite [1];
		tabItems.GetComponent<Image>().sprite = itemTabSprite [1];
	}

	public void SelectWindowEnding(){
		if (activeSheet == ACTIVE_SHEET.ENDING) {
			return;
		}

		// GoogleAnalytics
		if (GoogleAnalytics.instance) {
			GoogleAnalytics.instance.LogScreen("AlbumEnding");
		}

		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT,0.7f);

		if(activeSheet == ACTIVE_SHEET.STAGE){
			FadeOutSheet (stageSet);
		}else{
			FadeOutSheet (itemsSet);
		}

		activeSheet = ACTIVE_SHEET.ENDING;
		FadeInSheet (endingSet);

		tabStage.GetComponent<Image>().sprite = stageTabSprite [1];
		tabEnding.GetComponent<Image>().sprite = endingTabSprite [0];
		tabItems.GetComponent<Image>().sprite = itemTabSprite [1];
	}

	public void SelectWindowItems(){
		if (activeSheet == ACTIVE_SHEET.ITEMS) {
			return;
		}

		// GoogleAnalytics
		if (GoogleAnalytics.instance) {
			GoogleAnalytics.instance.LogScreen("AlubmItems");
		}

		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT,0.7f);

		if(activeSheet == ACTIVE_SHEET.STAGE){
			FadeOutSheet (stageSet);
		}else{
			FadeOutSheet (endingSet);
		}

		activeSheet = ACTIVE_SHEET.ITEMS;
		FadeInSheet (itemsSet);

		tabStage.GetComponent<Image>().sprite = stageTabSprite [1];
		tabEnding.GetComponent<Image>().sprite = endingTabSprite [1];
		tabItems.GetComponent<Image>().sprite = itemTabSprite [0];
	}

	void FadeInSheet(GameObject obj){
		obj.SetActive(true);
		// Snapping to the right before the tween makes the set always slide in from the same side,
		// even though it last left to the left.
		obj.transform.localPosition = new Vector2(POSITION_X_READY,0);

		Hashtable hash = new Hashtable();
		hash.Add("x", POSITION_X_ENABLE);
		hash.Add("time",WINDOW_MOVE_SPEED);
		hash.Add("easetype", iTween.EaseType.easeInOutExpo);
		hash.Add("islocal", true);
		iTween.MoveTo(obj,hash);
	}

	void FadeOutSheet(GameObject obj){
		Hashtable hash = new Hashtable();
		hash.Add("x",POSITION_X_DISABLE);
		hash.Add("time",WINDOW_MOVE_SPEED);
		hash.Add("easetype", iTween.EaseType.easeInOutExpo);
		// When the slide ends, iTween calls HideSheet on this manager and passes the moved set.
		// HideSheet deactivates that set so it no longer shows while off-screen.
		hash.Add("oncompletetarget",gameObject);
		hash.Add("oncomplete", "HideSheet");
		hash.Add("oncompleteparams", obj);
		hash.Add("islocal", true);
		iTween.MoveTo(obj,hash);
	}

	void HideSheet(GameObject obj){
		obj.SetActive(false);
	}

	void DestroyWindow(){
		Destroy(gameObject);
	}

}
