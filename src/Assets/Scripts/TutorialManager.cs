/*
 * Runs a step-by-step in-game tutorial in which one counter, tutorialStoryCount, picks both the UI
 * changes to make and the next message to load from the tutorial sheet. SetTutorialMessage reads
 * the sheet entry at the counter, splits it on commas, hands the pieces to the Typewriter on the
 * message box and only then increments. Because of that, NextTutorial always switches on a value
 * one past the entry last shown, and it ends by loading the next entry. While the counter sits at
 * 6, 10 or 20, NextStep drives sub-sequences that keep their own counters, and public click
 * handlers and timed coroutines move the flow on. When the counter reaches 29, the end-of-tutorial
 * object is spawned and this object destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class TutorialManager : MonoBehaviour {
    /// <summary>
    /// Local y that the status window tweens to when ToggleStatus retracts it; the opened position
    /// is y 0.
    /// </summary>
    private const float STATUS_WINDOW_PASSIVE_Y = 287.0f;   // ステータスウィンドウを上にスッ込んだときのy座標

    public Image filter = null;                         // メッセージボックス中だけ操作可能にするためのイメージ
    /// <summary>
    /// Holds the Typewriter that plays each message. Its own child named filter is switched
    /// separately from this object's filter child.
    /// </summary>
    public GameObject messageBox = null;                // 会話フィルター
    /// <summary>
    /// Only sheets[0] is read, indexed by the counter; step 28 reads entry 28, so the list needs at
    /// least 29 entries.
    /// </summary>
    public TutorialMessageData tutorialMessageData = null;

    /// <summary>
    /// Prefab instantiated once the counter reaches 29.
    /// </summary>
    public GameObject tutorialEndSet = null;

    /// <summary>
    /// Comma-separated pieces of the current entry; an entry with no comma gives a single element.
    /// </summary>
    private string[] eventMessage = null;               // メッセージデータ
    /// <summary>
    /// Other objects can change this field directly: Next() increments it on the TutorialSet
    /// instance and SetTutorialStoryCount overwrites it, and either one changes which NextTutorial
    /// case runs next.
    /// </summary>
    public int tutorialStoryCount = 0;                      // tuto10の各ステップの管理
    /// <summary>
    /// DescriptButtonUI acts on values 0 to 6 and keeps incrementing afterwards, where no case
    /// matches.
    /// </summary>
    private int buttonUICount = 0;                      // tuto13UI解説個数管理
    /// <summary>
    /// MoveScheduleTab acts only on 1 and 2, so its first call just moves this from 0 to 1.
    /// </summary>
    private int tabCount = 0;                           // スケジュールタブ確認用
	/// <summary>
	/// BattleDiscript acts on 3 to 7; the first three calls only count.
	/// </summary>
	private int battleCount = 0;						//バトル用カウント

    /// <summary>
    /// Shown one at a time during the button tour (NextStep at counter 6) and at steps 6 and 13.
    /// </summary>
    public GameObject AdventureButton;
    public GameObject ScheduleButton;
    public GameObject ItemButton;
    public GameObject ShopButton;
    public GameObject AlbumButton;
    public GameObject OptionButton;
    public GameObject KakinShopButton;
    public GameObject itemDescription;  // アイテム説明ウィンドウ

    /// <summary>
    /// Starts false, so the first ToggleStatus call opens the status window and the second closes
    /// it.
    /// </summary>
    private bool statusView;                            // ステータス表示状態
    private bool movingView = false;                    // ステータスウィンドウ移動中か否か

    /// <summary>
    /// Latch for AdvStep; it is set once and never cleared in this class, so AdvStep runs
    /// NextTutorial at most once per instance.
    /// </summary>
    private bool advStep = false;                       // advStepが発動中か否か

    private GameData gameData = null;                   // ゲームデータ

    /// <summary>
    /// Chosen by the sign of the base stat alone; the item bonus does not affect the choice.
    /// </summary>
    public Sprite bar_plus;                             // プラス値バー
    public Sprite bar_minus;                            // マイナス値バー
    
    // スライダー管理用
    public GameObject ren_meter;
    public GameObject str_meter;
    public GameObject int_meter;
    public GameObject dex_meter;
    public GameObject apeal_meter;
    public GameObject moral_meter;
    public GameObject fatigue_meter;

    // ステータス表示管理用
    private Slider sliderRen;
    private Slider sliderStr;
    private Slider sliderInt;
    private Slider sliderDex;
    private Slider sliderApeal;
    private Slider sliderMoral;
    private Slider sliderFatigue;

    private Image sliderBarRen = null;
    private Image sliderBarStr = null;
    private Image sliderBarInt = null;
    private Image sliderBarDex = null;
    private Image sliderBarApeal = null;
    private Image sliderBarMoral = null;
    private Image sliderBarFatigue = null;

    private Text txtSliderRen = null;
    private Text txtSliderStr = null;
    private Text txtSliderInt = null;
    private Text txtSliderDex = null;
    private Text txtSliderApl = null;
    private Text txtSliderMrl = null;
    private Text txtSliderFat = null;


    // 下スライド用
    public Text birthYear;
    public Text birthMonth;
    public Text age;
    public Text height;
    public Text weight;
    public Text bust;
    public Text waist;
    public Text hip;

    public Image itemIcon;                      // 現在使っているアイテム画像
    public Text itemName;                       // 現在使っているアイテムテキスト
    public Text itemCount;                      // 現在使っているアイテムが所持されている個数
 
	/// <summary>
	/// Set in Start when an active object named TutorialSet exists, and cleared at step 21.
	/// </summary>
	public bool firstBattleFlg = false;			// tutorialの場合、trueに設定される。

	/// <summary>
	/// Loading entry 0 here leaves the counter at 1, so the first NextTutorial call runs case 1.
	/// GameObject.Find returns only active objects, so firstBattleFlg stays false if TutorialSet is
	/// inactive at this point.
	/// </summary>
	void Start () {
        gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();

        SetTutorialMessage();
		
		if (GameObject.Find ("TutorialSet")) {
			firstBattleFlg = true;
		}
        
    }

    // チュートリアルメッセージ読み込み
    public void SetTutorialMessage() {
        // The check comes before indexing, so the value 29 is never used as a sheet index; the
        // object is destroyed and no message is loaded in this call.
        if (tutorialStoryCount == 29) {
            Instantiate(tutorialEndSet);                 // チュートリアル終了呼び出し

            Destroy(this.gameObject);
            return;
        } else {
            // Example: an entry "A,B" becomes {"A", "B"}.
            eventMessage = tutorialMessageData.sheets[0].list[tutorialStoryCount].message.Split(',');
        }
        // Incremented after reading, so the counter is always one past the entry on screen: while
        // entry 5 is displayed it holds 6.
        tutorialStoryCount++;

        messageBox.GetComponent<Typewriter>().initMessage(eventMessage);
        messageBox.GetComponent<Typewriter>().StartMessage();
    }

    // 次のチュートリアル画面生成
    public void NextTutorial() {
        // Each case prepares the screen for the entry that SetTutorialMessage at the bottom then
        // loads. Cases 18, 20, 22 and 24 instead bump the counter and return, so that call loads
        // no message. Example: at 18 the counter becomes 19 and the method returns; the next call
        // runs case 19 and loads entry 19, so this path never reads entry 18.
        switch (tutorialStoryCount) {
            case 1:
                transform.Find("Tutorial_TopUI").gameObject.SetActive(true);
                transform.Find("Feeling").gameObject.SetActive(true);
                transform.Find("Tutorial_TopUI").transform.Find("money").GetComponent<Text>().text = gameData.money.ToString();
                transform.Find("Tutorial_TopUI").transform.Find("girlsName").GetComponent<Text>().text = gameData.activeGirl.name;
                // Custom format with a space between digit placeholders, so the year 2017 shows as
                // "2 0 1 7".
                transform.Find("Tutorial_TopUI").transform.Find("year").GetComponent<Text>().text = gameData.year.ToString("0 0 0 0");
                // month is 1-based here: month 1 reads WORD_MONTH[0], and 0 would index out of
                // range.
                transform.Find("Tutorial_TopUI").transform.Find("month").GetComponent<Text>().text = Constant.WORD_MONTH[gameData.month - 1];
                transform.Find("Tutorial_TopUI").transform.Find("week").GetComponent<Text>().text = gameData.week.ToString();
                transform.Find("Tutorial_TopUI").transform.Find("crystal").GetComponent<Text>().text = gameData.crystal.ToString();
                // Each InitTutoFlag call in this switch runs before the new entry is loaded by
                // SetTutorialMessage.
                messageBox.GetComponent<Typewriter>().InitTutoFlag();
                break;
            case 2:
                transform.Find("Tutorial_StatusUI").gameObject.SetActive(true);
                messageBox.transform.Find("filter").gameObject.SetActive(false);
                // Caches the slider references and fills their values now that Tutorial_StatusUI
                // has been activated.
                SetUpperStatus();
                break;
            case 3:
                messageBox.transform.Find("filter").gameObject.SetActive(true);
                break;
            case 4:
                // Shows the button whose click reaches ToggleStatus-style handling of the status
                // window; the message box filter is hidden in the same step.
                transform.Find("Tutorial_StatusUI").gameObject.transform.Find("toggleButton").gameObject.SetActive(true);
                messageBox.transform.Find("filter").gameObject.SetActive(false);
                break;
            case 5:
                transform.Find("Tutorial_TopUI").gameObject.SetActive(false);
                transform.Find("Feeling").gameObject.SetActive(false);
                transform.Find("Tutorial_StatusUI").gameObject.SetActive(false);
                // The child name must match the scene object exactly; Click_Schedule and
                // Click_Adventure look it up under the same name.
                transform.Find("Tutorila_ButtonUI").gameObject.SetActive(true);
                messageBox.transform.Find("filter").gameObject.SetActive(true);
                break;
            case 6:
                OptionButton.SetActive(false);
                ScheduleButton.SetActive(true);
                messageBox.transform.Find("filter").gameObject.SetActive(false);
                // Animator and Button are enabled together, so the schedule button both animates
                // and becomes clickable.
                ScheduleButton.GetComponent<Animator>().enabled = true;
                ScheduleButton.GetComponent<Button>().enabled = true;
                break;
            case 7:
                messageBox.GetComponent<Typewriter>().InitTutoFlag();
                messageBox.transform.Find("filter").gameObject.SetActive(true);
                // GameObject.Find returns only active objects, so TopButton must be active when
                // this step runs.
                GameObject.Find("TopButton").GetComponent<Button>().enabled = false;
                break;
            case 8:
                // This is this object's own filter child, which is different from the message box
                // filter on the next line.
                transform.Find("filter").gameObject.SetActive(false);
                messageBox.transform.Find("filter").gameObject.SetActive(false);
                GameObject.Find("buttons").transform.Find("btn_baito").gameObject.SetActive(false);
                GameObject.Find("buttons").transform.Find("btn_naraigoto").gameObject.SetActive(false);
                GameObject.Find("buttons").transform.Find("btn_kyuuka").gameObject.SetActive(false);
                transform.Find("Tutorial_Schedule").gameObject.SetActive(true);
                // Found through GameObject.Find, so buttonList_baito must already be active in the
                // scene at this step.
                GameObject.Find("buttonList_baito").transform.Find("filter").gameObject.SetActive(true);
                break;
            case 9:
                messageBox.transform.Find("filter").gameObject.SetActive(true);
                break;
            case 10:
                // Selects schedule type 0 before its list is shown; MoveScheduleTab uses 1 and 2
                // for the other two lists.
                GameObject.Find("ScheduleWindow").GetComponent<ScheduleManager>().SelectScheduleType(0);
                GameObject.Find("Tutorial_Schedule").transform.Find("buttonList_baito").gameObject.SetActive(true);
                GameObject.Find("Tutorial_Schedule").transform.Find("buttonList_rest").gameObject.SetActive(false);
                messageBox.transform.Find("filter").gameObject.SetActive(true);
                messageBox.GetComponent<Typewriter>().InitTutoFlag();
                break;
            case 11:
                // The message box, filter and frame are hidden, yet SetTutorialMessage below still
                // loads the next entry into the hidden box.
                transform.Find("messageBox").gameObject.SetActive(false);
                transform.Find("filter").gameObject.SetActive(false);
                transform.Find("FRAME").gameObject.SetActive(false);
                GameObject.Find("Tutorial_Schedule").transform.Find("buttonList_baito").gameObject.SetActive(false);
                GameObject.Find("buttons").transform.Find("btn_baito").gameObject.SetActive(true);
                GameObject.Find("buttons").transform.Find("btn_naraigoto").gameObject.SetActive(true);
                GameObject.Find("buttons").transform.Find("btn_kyuuka").gameObject.SetActive(true);
                break;
            case 12:
                transform.Find("messageBox").gameObject.SetActive(false);
                transform.Find("filter").gameObject.SetActive(false);
                break;
            case 13:
                transform.Find("Tutorila_ButtonUI").gameObject.SetActive(true);
                ScheduleButton.SetActive(false);
                AdventureButton.SetActive(true);
                messageBox.transform.Find("filter").gameObject.SetActive(false);
                AdventureButton.GetComponent<Animator>().enabled = true;
                AdventureButton.GetComponent<Button>().enabled = true;
                break;
            case 14:
                transform.Find("filter").gameObject.SetActive(true);
                messageBox.transform.Find("filter").gameObject.SetActive(true);
                messageBox.GetComponent<Typewriter>().InitTutoFlag();
                break;
            case 15:
                transform.Find("Tutorial_AdvPt").gameObject.SetActive(true);
                transform.Find("messageBox").gameObject.SetActive(false);
                transform.Find("filter").gameObject.SetActive(false);
				transform.Find("FRAME").gameObject.SetActive(false);
                break;
            case 16:
                transform.Find("Tutorial_adv").gameObject.SetActive(true);
                transform.Find("messageBox").gameObject.SetActive(true);
                // Puts the message box at y -10 for the adventure steps; Click_Schedule and
                // Click_Adventure move it to y -270.
                transform.Find("messageBox").localPosition = new Vector2(0, -10);
				transform.Find("FRAME").gameObject.SetActive(true);
                messageBox.GetComponent<Typewriter>().InitTutoFlag();
                break;
            case 17:
                messageBox.GetComponent<Typewriter>().InitTutoFlag();
                break;
            case 18:
                transform.Find("messageBox").gameObject.SetActive(false);
                // Renames the Card_00 under Tutorial_adv so it can be found as tuto_card. The
                // Card_00 under CardSet is a different object, and that one is the object removed
                // below.
                GameObject.Find("Tutorial_adv").transform.Find("Card_00").gameObject.name = "tuto_card";
                GameObject.Find("Tutorial_adv").transform.Find("tuto_card").GetComponent<TutoAdvCard>().SetFirstCard(Constant.ADV_CARDSET_1_TYPE.ENEMY);
                // Both coroutines wait 0.2 s: one shows the tutorial card, and the other drops the
                // CardSet card from AdventureProc's list and destroys it. The by-name
                // StartCoroutine form passes the single object argument.
                StartCoroutine("ShowCard", GameObject.Find("Tutorial_adv").transform.Find("tuto_card").gameObject);
                StartCoroutine("DestoryCard", GameObject.Find("CardSet").transform.Find("Card_00").gameObject);
                tutorialStoryCount++;
                return;
            case 19:
                transform.Find("messageBox").gameObject.SetActive(true);
                messageBox.GetComponent<Typewriter>().InitTutoFlag();
                GameObject.Find("Tutorial_adv").transform.Find("filter").gameObject.SetActive(false);
                // Swaps the real battle pad for the tutorial pad; StartBattle swaps them back.
                GameObject.Find("AdventureProcWindow").transform.Find("battlePad").gameObject.SetActive(false);
				GameObject.Find ("Tutorial_adv").transform.Find ("tutoBattlePad").gameObject.SetActive (true);
				GameObject.Find("Tutorial_adv").transform.Find("adv_filter").gameObject.SetActive(true);

                break;
            case 20:
                transform.Find("messageBox").gameObject.SetActive(false);
                tutorialStoryCount++;
                return;
            case 21:
				// transform.Find reaches inactive children, so Tutorial_adv is activated here
				// first; the GameObject.Find calls after it only succeed once it is active.
				transform.Find("Tutorial_adv").gameObject.SetActive(true);
				GameObject.Find("Tutorial_adv").transform.Find("tutoBattlePad").gameObject.SetActive(false);
				GameObject.Find("Tutorial_adv").transform.Find("adv_filter").gameObject.SetActive(false);
				GameObject.Find("Tutorial_adv").transform.Find("filter").gameObject.SetActive(true);
				firstBattleFlg = false;
				transform.Find("messageBox").gameObject.SetActive(true);
                messageBox.GetComponent<Typewriter>().InitTutoFlag();
                break;
            case 22:
                transform.Find("messageBox").gameObject.SetActive(false);
                // Same renaming pattern as step 18, this time for a treasure card; step 24 repeats
                // it with a money card.
                GameObject.Find("Tutorial_adv").transform.Find("Card_07").gameObject.name = "tuto_card";
                GameObject.Find("Tutorial_adv").transform.Find("tuto_card").GetComponent<TutoAdvCard>().SetFirstCard(Constant.ADV_CARDSET_1_TYPE.TREASURE);
                StartCoroutine("ShowCard", GameObject.Find("Tutorial_adv").transform.Find("tuto_card").gameObject);
                StartCoroutine("DestoryCard", GameObject.Find("CardSet").transform.Find("Card_07").gameObject);
                tutorialStoryCount++;
                return;
            case 23:
                transform.Find("messageBox").gameObject.SetActive(true);
                messageBox.GetComponent<Typewriter>().InitTutoFlag();
                break;
            case 24:
                transform.Find("messageBox").gameObject.SetActive(false);
                GameObject.Find("Tutorial_adv").transform.Find("Card_08").gameObject.name = "tuto_card";
                GameObject.Find("Tutorial_adv").transform.Find("tuto_card").GetComponent<TutoAdvCard>().SetTresureCard(Constant.ADV_CARDSET_2_2_TYPE.MONEY);
                StartCoroutine("ShowCard", GameObject.Find("Tutorial_adv").transform.Find("tuto_card").gameObject);
                StartCoroutine("DestoryCard", GameObject.Find("CardSet").transform.Find("Card_08").gameObject);
                tutorialStoryCount++;
                return;
            case 25:
                transform.Find("messageBox").gameObject.SetActive(true);
                messageBox.GetComponent<Typewriter>().InitTutoFlag();
                break;
            case 26:
                // Cases 26 and 27 hide the same four objects.
                transform.Find("Tutorial_adv").gameObject.SetActive(false);
                transform.Find("messageBox").gameObject.SetActive(false);
                transform.Find("filter").gameObject.SetActive(false);
				transform.Find("FRAME").gameObject.SetActive(false);
                break;
            case 27:
                transform.Find("Tutorial_adv").gameObject.SetActive(false);
                transform.Find("messageBox").gameObject.SetActive(false);
                transform.Find("filter").gameObject.SetActive(false);
				transform.Find("FRAME").gameObject.SetActive(false);
                break;
            case 28:
                // Restores the message box, filter and frame for entry 28. Loading it leaves the
                // counter at 29, so the next SetTutorialMessage call ends the tutorial.
                transform.Find("messageBox").gameObject.SetActive(true);
                transform.Find("filter").gameObject.SetActive(true);
				transform.Find("FRAME").gameObject.SetActive(true);
                messageBox.GetComponent<Typewriter>().InitTutoFlag();
                break;
        }
        // Reached by every case that breaks. With the counter already at 29 no case matches, so
        // this call ends the tutorial.
        SetTutorialMessage();
    }

    // ステップ進行
    public void NextStep() {
        // Keyed to the counter, which is one past the entry on screen: case 6 runs while entry 5
        // is displayed. Any other value does nothing.
        switch (tutorialStoryCount) {
            // UIボタン説明
            case 6:
                DescriptButtonUI();
                break;
            // スケジュールのタブ情報
            case 10:
               MoveScheduleTab();
               break;
			//バトル
			case 20:
				BattleDiscript();
				break;
        }
    }

    // 画面下のボタンの説明
    private void DescriptButtonUI() {
        // Each call shows one button and hides the rest: 0 adventure, 1 shop, 2 shop plus the item
        // description, 3 item, 4 album, 5 KakinShopButton, 6 option.
        switch (buttonUICount) {
            case 0:
                AdventureButton.SetActive(true);
                ScheduleButton.SetActive(false);
                ItemButton.SetActive(false);
                ShopButton.SetActive(false);
                AlbumButton.SetActive(false);
                OptionButton.SetActive(false);
                KakinShopButton.SetActive(false);
                break;
            case 1:
                AdventureButton.SetActive(false);
                ScheduleButton.SetActive(false);
                ItemButton.SetActive(false);
                ShopButton.SetActive(true);
                AlbumButton.SetActive(false);
                OptionButton.SetActive(false);
                KakinShopButton.SetActive(false);
                break;
            case 2:
                AdventureButton.SetActive(false);
                ScheduleButton.SetActive(false);
                ItemButton.SetActive(false);
                ShopButton.SetActive(true);
                AlbumButton.SetActive(false);
                OptionButton.SetActive(false);
                KakinShopButton.SetActive(false);
                // The item description stays visible only for value 2 and is hidden again at 3.
                itemDescription.SetActive(true);
                break;
            case 3:
                AdventureButton.SetActive(false);
                ScheduleButton.SetActive(false);
                ItemButton.SetActive(true);
                ShopButton.SetActive(false);
                AlbumButton.SetActive(false);
                OptionButton.SetActive(false);
                KakinShopButton.SetActive(false);
                itemDescription.SetActive(false);
                break;
            case 4:
                AdventureButton.SetActive(false);
                ScheduleButton.SetActive(false);
                ItemButton.SetActive(false);
                ShopButton.SetActive(false);
                AlbumButton.SetActive(true);
                OptionButton.SetActive(false);
                KakinShopButton.SetActive(false);
                break;
            case 5:
                AdventureButton.SetActive(false);
                ScheduleButton.SetActive(false);
                ItemButton.SetActive(false);
                ShopButton.SetActive(false);
                AlbumButton.SetActive(false);
                OptionButton.SetActive(false);
                KakinShopButton.SetActive(true);
                break;
            case 6:
                AdventureButton.SetActive(false);
                ScheduleButton.SetActive(false);
                ItemButton.SetActive(false);
                ShopButton.SetActive(false);
                AlbumButton.SetActive(false);
                OptionButton.SetActive(true);
                KakinShopButton.SetActive(false);
                // Only the last button of the tour calls InitTutoFlag.
                messageBox.GetComponent<Typewriter>().InitTutoFlag();
                break;
        }
        buttonUICount++;
    }

    // スケジュールのバイトやる事、休暇ボタン説明
    private void MoveScheduleTab() {
        // Tab numbers match SelectScheduleType: 1 shows the lesson list and 2 shows the rest list,
        // each hiding the other two lists.
        switch (tabCount) {
            case 1:
               GameObject.Find("ScheduleWindow").GetComponent<ScheduleManager>().SelectScheduleType(1);
               GameObject.Find("Tutorial_Schedule").transform.Find("buttonList_baito").gameObject.SetActive(false);
               GameObject.Find("Tutorial_Schedule").transform.Find("buttonList_lesson").gameObject.SetActive(true);
               GameObject.Find("Tutorial_Schedule").transform.Find("buttonList_rest").gameObject.SetActive(false);
               break;
            case 2:
               GameObject.Find("ScheduleWindow").GetComponent<ScheduleManager>().SelectScheduleType(2);
               GameObject.Find("Tutorial_Schedule").transform.Find("buttonList_baito").gameObject.SetActive(false);
               GameObject.Find("Tutorial_Schedule").transform.Find("buttonList_lesson").gameObject.SetActive(false);
               GameObject.Find("Tutorial_Schedule").transform.Find("buttonList_rest").gameObject.SetActive(true);
               // Only the last tab calls InitTutoFlag.
               messageBox.GetComponent<Typewriter>().InitTutoFlag();
               break;
        }

        tabCount++;
    }

	//バトルの説明
	private void BattleDiscript(){
		// Shows the adv_filter children in sequence: player, then enemy, then arrowSpace with
		// Slider, then tutoBattlePad; each step hides the previous one.
		switch(battleCount){
			case 3:
				GameObject.Find("Tutorial_adv").transform.Find("adv_filter").transform.Find("player").gameObject.SetActive(true);
				break;
			case 4:
				GameObject.Find("Tutorial_adv").transform.Find("adv_filter").transform.Find("player").gameObject.SetActive(false);
				GameObject.Find("Tutorial_adv").transform.Find("adv_filter").transform.Find("enemy").gameObject.SetActive(true);
				break;
			case 5:
				GameObject.Find("Tutorial_adv").transform.Find("adv_filter").transform.Find("enemy").gameObject.SetActive(false);
				GameObject.Find("Tutorial_adv").transform.Find("adv_filter").transform.Find("arrowSpace").gameObject.SetActive(true);
				GameObject.Find("Tutorial_adv").transform.Find("adv_filter").transform.Find("Slider").gameObject.SetActive(true);
				break;
			case 6:
				GameObject.Find("Tutorial_adv").transform.Find("adv_filter").transform.Find("arrowSpace").gameObject.SetActive(false);
				GameObject.Find("Tutorial_adv").transform.Find("adv_filter").transform.Find("Slider").gameObject.SetActive(false);
				GameObject.Find("Tutorial_adv").transform.Find("adv_filter").transform.Find("tutoBattlePad").gameObject.SetActive(true);
				break;
			case 7:
				messageBox.GetComponent<Typewriter>().InitTutoFlag();
				// InitTutoFlag runs first, and StartBattle is invoked by name 0.2 seconds later.
				Invoke ("StartBattle",0.2f);
				break;


		}
		battleCount++;
	}

	/// <summary>
	/// GameObject.Find needs Tutorial_adv to still be active when the Invoke fires; otherwise it
	/// returns null and the SetActive call throws.
	/// </summary>
	private void StartBattle(){
		GameObject.Find ("Tutorial_adv").SetActive (false);

		GameObject.Find ("AdventureProcWindow").transform.Find ("battlePad").gameObject.SetActive (true);
	}

#region 案内移動
    // ステータス開閉ボタン
    public void ToggleStatus() {
        // The closing path hides the toggle button, tweens the window to the passive y and then
        // continues the flow through GoButtonUI.
        if (statusView) {
            transform.Find("Tutorial_StatusUI").gameObject.transform.Find("toggleButton").gameObject.SetActive(false);
            Hashtable table = new Hashtable();
            table.Add("y", STATUS_WINDOW_PASSIVE_Y);
            table.Add("time", 0.6f);
            table.Add("islocal", true);
            table.Add("easetype", iTween.EaseType.easeInOutQuint);
            iTween.MoveTo(GameObject.Find("Tutorial_StatusUI"), table);
            // Waits the same 0.6 s as the tween, so NextTutorial runs after the window has
            // finished moving.
            StartCoroutine("GoButtonUI",0.6f);
        } else {
            Hashtable table = new Hashtable();
            table.Add("y", 0f);
            table.Add("time", 0.6f);
            table.Add("islocal", true);
            table.Add("easetype", iTween.EaseType.easeInOutQuint);
            // The opening path tweens to y 0, stops the background Animator, tints the image
            // mid-grey (0.5 per channel) and hides the toggle and the arrow.
            iTween.MoveTo(GameObject.Find("Tutorial_StatusUI"), table);
            GameObject.Find("Tutorial_StatusUI").transform.Find("statusbg").GetComponent<Animator>().enabled = false;
            GameObject.Find("Tutorial_StatusUI").transform.Find("statusbg").GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f);
            transform.Find("Tutorial_StatusUI").gameObject.transform.Find("toggleButton").gameObject.SetActive(false);

            messageBox.GetComponent<Typewriter>().InitTutoFlag();
            GameObject.Find("Tutorial_StatusUI").transform.Find("yajirusi").gameObject.SetActive(false);
            // Loads the next entry directly, without NextTutorial, so no case runs; the counter
            // still advances by one.
            SetTutorialMessage();
        }

        // フラグを反転させる
        statusView = !statusView;
    }

    /// <summary>
    /// NextTutorial runs first and the message box is activated afterwards, so the box ends up
    /// active even if the case just run deactivated it.
    /// </summary>
    private IEnumerator GoButtonUI(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        NextTutorial();
        transform.Find("messageBox").gameObject.SetActive(true);
    }

    /// <summary>
    /// Delays showing the card by 0.2 seconds, the same delay DestoryCard uses.
    /// </summary>
    private IEnumerator ShowCard(GameObject obj)
    {
        yield return new WaitForSeconds(0.2f);
        obj.SetActive(true);
    }

    private IEnumerator DestoryCard(GameObject obj)
    {
        yield return new WaitForSeconds(0.2f);
        // The card is removed from AdventureProc's list before Destroy, so the list does not keep
        // a destroyed object.
        GameObject.Find("AdventureProcWindow").GetComponent<AdventureProc>().cards.Remove(obj);
        Destroy(obj);
    }

    /// <summary>
    /// Replaces the schedule overlay with the action overlay; ScheduleResult later closes it.
    /// </summary>
    public void ScheduleAction() {
        transform.Find("Tutorial_Schedule").gameObject.SetActive(false);
        transform.Find("Tutorial_ScheduleAction").gameObject.SetActive(true);
    }

    /// <summary>
    /// Closes the action overlay and brings back the message box and filter for the next message.
    /// </summary>
    public void ScheduleResult() {
        transform.Find("Tutorial_ScheduleAction").gameObject.SetActive(false);
		transform.Find("messageBox").gameObject.SetActive(true);
		transform.Find("filter").gameObject.SetActive(true);
        messageBox.GetComponent<Typewriter>().InitTutoFlag();
    }

    public void Click_Schedule() {
        // Moves the box to y -270 before hiding it, so it reappears low; step 16 later moves it to
        // y -10.
        transform.Find("messageBox").localPosition = new Vector2(0, -270);
        transform.Find("messageBox").gameObject.SetActive(false);
        // Disabling the Button component stops repeated clicks from firing during the 1-second
        // wait.
        GameObject.Find("Tutorila_ButtonUI").transform.Find("ScheduleButton").GetComponent<Button>().enabled = false;

        GameObject.Find("Set_UI").GetComponent<UIManager>().Click_Menu1();
        // Both coroutines wait 1 second: one hides the button overlay and the other runs
        // NextTutorial.
        StartCoroutine("DisableUI", transform.Find("Tutorila_ButtonUI").gameObject);
        StartCoroutine("GoButtonUI", 1f);
    }

    public void Click_Adventure() {
        transform.Find("messageBox").localPosition = new Vector2(0, -270);
        transform.Find("messageBox").gameObject.SetActive(false);
        GameObject.Find("Tutorila_ButtonUI").transform.Find("AdventureButton").GetComponent<Button>().enabled = false;

        // Same sequence as Click_Schedule, using the second menu and the adventure button.
        GameObject.Find("Set_UI").GetComponent<UIManager>().Click_Menu2();
        StartCoroutine("DisableUI", transform.Find("Tutorila_ButtonUI").gameObject);
        StartCoroutine("GoButtonUI", 1f);
    }
    
    /// <summary>
    /// Hides the given object after a fixed 1-second delay.
    /// </summary>
    private IEnumerator DisableUI(GameObject obj) {
        yield return new WaitForSeconds(1f);
        obj.SetActive(false);
    }
    

    /// <summary>
    /// Overwrites the counter, so the next NextTutorial runs the case for this value.
    /// </summary>
    public void SetTutorialStoryCount(int count) {
        tutorialStoryCount = count;
    }

    public void AdvStart() {
        transform.Find("Tutorial_AdvPt").gameObject.SetActive(false);
    }

    /// <summary>
    /// Acts on the TutorialManager of the active object named TutorialSet, which need not be this
    /// instance. It increments and then calls NextTutorial; for example, 20 becomes 21 and case 21
    /// runs.
    /// </summary>
    public void Next() {
        GameObject.Find("TutorialSet").transform.Find("messageBox").gameObject.SetActive(true);
        GameObject.Find("TutorialSet").GetComponent<TutorialManager>().tutorialStoryCount++;

        GameObject.Find("TutorialSet").GetComponent<TutorialManager>().NextTutorial();
    }
#endregion

    // アドベンチャーの結果読込開始
    private IEnumerator AdvNextProcess() {
        yield return new WaitForSeconds(0.4f);
    }

    // アドベンチャーの結果読込終了(会話ウィンドウも展開)
    private IEnumerator AdvSecondWait() {
        // Shows the message box after 2.5 seconds.
        yield return new WaitForSeconds(2.5f);
        transform.Find("messageBox").gameObject.SetActive(true);
    }
    
    /// <summary>
    /// Reopens the message box and filter and resets the Typewriter flag before the next message.
    /// </summary>
    public void AdvResult() {
        transform.Find("messageBox").gameObject.SetActive(true);
        transform.Find("filter").gameObject.SetActive(true);
        messageBox.GetComponent<Typewriter>().InitTutoFlag();
    }
    
    
#region UI制御
    // 上部(ステータス)毎UI制御

   // 上部ステータスのセット
    private void SetUpperStatus() {
        // スライダー作成
        sliderRen = ren_meter.GetComponent<Slider>();
        // Every meter must carry a Slider and have children at Fill Area/Fill (Image) and Text
        // (Text); a missing child makes GetComponent run on null and throw.
        sliderStr = str_meter.GetComponent<Slider>();
        sliderInt = int_meter.GetComponent<Slider>();
        sliderDex = dex_meter.GetComponent<Slider>();
        sliderApeal = apeal_meter.GetComponent<Slider>();
        sliderMoral = moral_meter.GetComponent<Slider>();
        sliderFatigue = fatigue_meter.GetComponent<Slider>();

        // 色管理変数のセット
        sliderBarRen = ren_meter.transform.FindChild("Fill Area/Fill").GetComponent<Image>();
        sliderBarStr = str_meter.transform.FindChild("Fill Area/Fill").GetComponent<Image>();
        sliderBarInt = int_meter.transform.FindChild("Fill Area/Fill").GetComponent<Image>();
        sliderBarDex = dex_meter.transform.FindChild("Fill Area/Fill").GetComponent<Image>();
        sliderBarApeal = apeal_meter.transform.FindChild("Fill Area/Fill").GetComponent<Image>();
        sliderBarMoral = moral_meter.transform.FindChild("Fill Area/Fill").GetComponent<Image>();
        sliderBarFatigue = fatigue_meter.transform.FindChild("Fill Area/Fill").GetComponent<Image>();

        // 数値テキスト登録
        txtSliderRen = ren_meter.transform.Find("Text").GetComponent<Text>();
        txtSliderStr = str_meter.transform.Find("Text").GetComponent<Text>();
        txtSliderInt = int_meter.transform.Find("Text").GetComponent<Text>();
        txtSliderDex = dex_meter.transform.Find("Text").GetComponent<Text>();
        txtSliderApl = apeal_meter.transform.Find("Text").GetComponent<Text>();
        txtSliderMrl = moral_meter.transform.Find("Text").GetComponent<Text>();
        txtSliderFat = fatigue_meter.transform.Find("Text").GetComponent<Text>();
        
        // UI更新
        UpdateUpperStatus();
    }

    // 上部ステータス表示ウィンドウ毎UI表示
    private void UpdateUpperStatus() {
        // Renown and fatigue get no item bonus and no sprite change. The slider shows the
        // magnitude, while the text keeps the sign.
        sliderRen.value = Mathf.Abs(gameData.activeGirl.renown);
        txtSliderRen.text = gameData.activeGirl.renown.ToString("n0");

        // Example: strength -5 with itemStr 2 gives a slider value of 7, the text "-3" and
        // bar_minus.
        sliderStr.value = Mathf.Abs(gameData.activeGirl.strength) + gameData.activeGirl.itemStr;
        // マイナス値なら赤い表記に
        if (gameData.activeGirl.strength >= 0) { sliderBarStr.sprite = bar_plus; }
        else { sliderBarStr.sprite = bar_minus; }
        // Plain ToString, whereas the other stats use "n0", which adds group separators; 1234
        // shows as "1234" here and as "1,234" elsewhere under an en-US culture.
        txtSliderStr.text = (gameData.activeGirl.strength + gameData.activeGirl.itemStr).ToString();

        sliderInt.value = Mathf.Abs(gameData.activeGirl.intelligence) + gameData.activeGirl.itemInt;
        // マイナス値なら赤い表記に
        if (gameData.activeGirl.intelligence >= 0) { sliderBarInt.sprite = bar_plus; }
        else { sliderBarInt.sprite = bar_minus; }
        txtSliderInt.text = (gameData.activeGirl.intelligence + gameData.activeGirl.itemInt).ToString("n0");
        sliderDex.value = Mathf.Abs(gameData.activeGirl.dextality) + gameData.activeGirl.itemDex;
        // マイナス値なら赤い表記に
        if (gameData.activeGirl.dextality >= 0) { sliderBarDex.sprite = bar_plus; }
        else { sliderBarDex.sprite = bar_minus; }
        txtSliderDex.text = (gameData.activeGirl.dextality + gameData.activeGirl.itemDex).ToString("n0");

        sliderApeal.value = Mathf.Abs(gameData.activeGirl.appeal) + gameData.activeGirl.itemApeal;
        // マイナス値なら赤い表記に
        if (gameData.activeGirl.appeal >= 0) { sliderBarApeal.sprite = bar_plus; }
        else { sliderBarApeal.sprite = bar_minus; }
        txtSliderApl.text = (gameData.activeGirl.appeal + gameData.activeGirl.itemApeal).ToString("n0");

        sliderMoral.value = Mathf.Abs(gameData.activeGirl.moral) + gameData.activeGirl.itemMoral;
        // マイナス値なら赤い表記に
        if (gameData.activeGirl.moral >= 0) { sliderBarMoral.sprite = bar_plus; }
        else { sliderBarMoral.sprite = bar_minus; }
        txtSliderMrl.text = (gameData.activeGirl.moral + gameData.activeGirl.itemMoral).ToString("n0");

        sliderFatigue.value = Mathf.Abs(gameData.activeGirl.fatigue);
        txtSliderFat.text = gameData.activeGirl.fatigue.ToString("n0");

        // スライド式の方
        age.text = gameData.activeGirl.age.ToString();
        height.text = gameData.activeGirl.height.ToString();
        weight.text = gameData.activeGirl.weight.ToString();
        bust.text = gameData.activeGirl.bust.ToString();
        waist.text = gameData.activeGirl.waist.ToString();
        hip.text = gameData.activeGirl.hip.ToString();
        
        itemName.text = gameData.activeGirl.equipItemName;
        // The item count is fetched from the ItemController on the GameData-tagged object on every
        // refresh.
        itemCount.text = GameObject.FindGameObjectWithTag("GameData").GetComponent<ItemController>().GetItemCountInBag().ToString();

    }
 	#endregion

    // アドベンチャー移行
    public void AdvStep() {
        // Only the first call gets through; later calls do nothing.
        if (!advStep) {
            advStep = true;
            NextTutorial();
        }
    }
}
