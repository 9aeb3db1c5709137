/*
 * Runs the weekly planner, where each of four weeks gets one schedule entry. Start lists the JOB
 * entries; a tab press goes through SelectScheduleType, PlaceScheduleIcon and MakeIcon, which
 * filters the current language sheet by type and growth stage, and MakeButton lays out the
 * buttons. A button press runs the LineupCalendar coroutine, which records the entry for the
 * active week, fills that week's calendar row, moves to the next week, refreshes cost and fatigue,
 * and opens the submit window once all four weeks are set. selectedSchedule and selectFlgs,
 * indexed by week, are the state that ShowCost, ShowFeatureFatigueBar and ScheduleProcManager
 * read.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Schedule manager.
/// </summary>
public class ScheduleManager : MonoBehaviour {
  private GameObject game;
  private GameData gameData;
  public ScheduleDatas scheDatas;
  public GameObject scheduleButton;
  /// <summary>
  /// Holds Param entries, not GameObjects, that passed the MakeIcon filter; MakeButton places entry
  /// i in slot i of SELECT_ICON_POSI_ARY.
  /// </summary>
  private ArrayList buttons;
  public GameObject tabSelector;
  private SaveData.GirlsData girl;
  public GameObject featureFatigue;
  public Image fatigueBar;
  public Sprite[] fatigueBarsSprite;
  public Text txtCost;

  /// <summary>
  /// Prefab for the small icons that LineupCalendar places, five per week, in a calendar row.
  /// </summary>
  public GameObject scheduleImage;
  
  // Selectonしている日をあらわす親
  public GameObject[] selectParentObj;

  // 自分が選択したスケジュール
  public ScheduleDatas.Param[] selectedSchedule;

  // 現在アクティブな曜日を表す
  public int activeObjNo;

  // 選択したかどうかのフラグ
  private bool[] selectFlgs;

  /// <summary>
  /// 合計コスト
  /// </summary>
  private int total_cost = 0;

  /// <summary>
  /// 現在選択しているスケジュールのタブ
  /// </summary>
  private Constant.SCHEDULE_ICON_TYPE activeTabNo;

  /// <summary>
  /// 比較用成長段階
  /// </summary>
  private Constant.GROWTH_STAGE stage;

  /// <summary>
  /// Prefabs instantiated from this window: the submit confirmation, jikkouWindow for
  /// ProcScheduleRunning, kekkaWindow for ResultScheduleRunning, and the ScheduleDetail popup.
  /// </summary>
  public GameObject scheduleSubmitWindow;
  public GameObject jikkouWindow;
  public GameObject kekkaWindow;
  public GameObject scheduleDetailWindow;

  /// <summary>
  /// 連ちゃんフラグ
  /// </summary>
  private bool rendaFlg = false;

  // ローカライズ用
  private LocalizeData localize;

  // Selectの座標設定
  private readonly float[,] SELECT_ICON_POSI_ARY = {
    { -90, 18 }, { -25, 18 }, { 40, 18 }, { 105, 18 }, { 170, 18 },
    { -90, -44.5f }, { -25, -44.5f }, { 40, -44.5f }, { 105, -44.5f }, { 170, -44.5f },
    { -90, -107f }, { -25, -107f }, { 40, -107f }, { 105, -107f }, { 170, -107f }
  };

  // Calendarの座標
  private readonly float[] CALENDAR_POSI = { -136, -68, 0, 68, 136 };

  // Tabの座標
  private readonly float[] TAB_SELECTOR_POSI_Y = { -126, -185, -245 };
  
  void Awake() {
    // オブジェクトの生成
    this.selectedSchedule = new ScheduleDatas.Param[4];
    // One slot per week: selectFlgs[i] tells whether selectedSchedule[i] holds a choice. The cost
    // and fatigue sums check the flag before reading an entry, and the fatigue check over all
    // weeks runs only once all four flags are true.
    this.selectFlgs       = new bool[ 4 ];

    // このオブジェクトの名前をセットします.
    this.name = Constant.GO_MAIN_SCHEDULE_WINDOW;

    // ゲームデータ取得
    this.game       = GameObject.FindGameObjectWithTag( "GameData" ); // オブジェクト
    this.localize   = this.game.GetComponent<LocalizeData>();         // ローカライズ
    this.gameData   = this.game.GetComponent<GameData>();             // データ

    // 現時点で有効な女の子
    this.girl = this.gameData.activeGirl;

    // The growth stage is read once, when the window is created, and MakeIcon filters every later
    // list against this cached value.
    this.stage = this.girl.GetStage();
  }
  
  // Use this for initialization
  void Start () {    
    // ボタンのリスト
    buttons = new ArrayList();

    // スケジュールを作る
    MakeScheduleButton( Constant.SCHEDULE_ICON_TYPE.JOB );

    // 全体の疲労度
    ShowFeatureFatigueBar();

    // 1週目をハイライト
    HighlightWeek( 0 );
  }

  /// <summary>
  /// 引数のタイプのスケジュールリストを取得
  /// </summary>
  /// <param name="type">スケジュールタイプ</param>
  private void MakeScheduleButton( Constant.SCHEDULE_ICON_TYPE type ) {
    PlaceScheduleIcon( type );
  }

  /// <summary>
  /// スケジュールのタブが選択された
  /// </summary>
  public void SelectScheduleType( int type ) {
    // SE
    SoundManager.Instance.PlaySE( SoundManager.ENUM_SE.SELECT, 0.7f );

    // スケジュールのボタンをすべて破棄
    GameObject[] buttons = GameObject.FindGameObjectsWithTag( "ScheduleButton" );
    foreach ( GameObject d in buttons ) {
      Destroy( d );
    }

    // The tab index comes from the UI as 0 for Job, 1 for Lesson and 2 for Rest. Any other value
    // leaves the list empty, because the buttons above are already destroyed.
    switch ( type ) {
      case 0: // Job
        PlaceScheduleIcon( Constant.SCHEDULE_ICON_TYPE.JOB );
        break;
      case 1: // Lesson
        PlaceScheduleIcon( Constant.SCHEDULE_ICON_TYPE.LESSON );
        break;
      case 2: // Rest
        PlaceScheduleIcon( Constant.SCHEDULE_ICON_TYPE.REST );
        break;
    }
  }

  /// <summary>
  /// 指定のタイプでスケジュールを作る
  /// </summary>
  /// <param name="scheType">スケジュールタイプ</param>
  private void PlaceScheduleIcon( Constant.SCHEDULE_ICON_TYPE scheType ) {
    // ジョブ
    if ( scheType == Constant.SCHEDULE_ICON_TYPE.JOB ) {
      activeTabNo = Constant.SCHEDULE_ICON_TYPE.JOB;
      // Each tab stores itself in activeTabNo so that LineupCalendar can rebuild the same list
      // after a selection, and it slides the selector to its row in TAB_SELECTOR_POSI_Y.
      MoveSelector( TAB_SELECTOR_POSI_Y[ 0 ] );
      this.MakeIcon( Constant.SCHEDULE_ICON_TYPE.JOB );

    // レッスン
    } else if ( scheType == Constant.SCHEDULE_ICON_TYPE.LESSON ) {
      activeTabNo = Constant.SCHEDULE_ICON_TYPE.LESSON;
      MoveSelector( TAB_SELECTOR_POSI_Y[ 1 ] );
      this.MakeIcon( Constant.SCHEDULE_ICON_TYPE.LESSON );

    // 休暇
    } else if ( scheType == Constant.SCHEDULE_ICON_TYPE.REST ) {
      activeTabNo = Constant.SCHEDULE_ICON_TYPE.REST;
      MoveSelector( TAB_SELECTOR_POSI_Y[ 2 ] );
      this.MakeIcon( Constant.SCHEDULE_ICON_TYPE.REST );
    }
  }

  /// <summary>
  /// Selectorの移動
  /// </summary>
  /// <param name="y">Y軸位置</param>
  private void MoveSelector( float y ) {
    // 移動アニメーション
    Hashtable argments = new Hashtable();
    // iTween moves only the local y of tabSelector over 0.2 seconds and leaves x as it is.
    argments.Add( "y", y );
    argments.Add( "time", 0.2f );
    argments.Add( "islocal", true );
    iTween.MoveTo( this.tabSelector, argments );
  }

  /// <summary>
  /// 要求のあったアイコンを取得する
  /// </summary>
  /// <param name="type">アイコンタイプ</param>
  private void MakeIcon( Constant.SCHEDULE_ICON_TYPE type ) {
    // The list is rebuilt from scratch after every tab change and after every selection, so
    // entries from the previous tab never stay in it.
    this.buttons.Clear();
    // アイコンを選択する
    for ( int i = 0; i < scheDatas.sheets[localize.localType].list.Count; i++ ) {
      // 表示するかどうかのフラグ
      bool showFlg = false;

      // パラメータを取得
      ScheduleDatas.Param param = scheDatas.sheets[localize.localType].list[i];
      // Entries of another type are skipped before the stage check. An entry is then shown only if
      // its stage_flg for the cached stage is true, and a stage outside the four cases shows
      // nothing.
      if( param.type != ( int )type ) continue;

      // 派生状況に応じて表示するか判定
      switch ( this.stage ) {
        // 子供
        case Constant.GROWTH_STAGE.STAGE0:
          if ( param.stage_flg_0 ) showFlg = true;
          break;
          // 大人
        case Constant.GROWTH_STAGE.STAGE1:
          if ( param.stage_flg_1 ) showFlg = true;
          break;
          // 熟女二人隊
        case Constant.GROWTH_STAGE.STAGE2:
          if ( param.stage_flg_2 ) showFlg = true;
          break;
          // 熟女単体
        case Constant.GROWTH_STAGE.STAGE3:
          if ( param.stage_flg_3 ) showFlg = true;
          break;
      }

      // 表示する場合、リストに追加
      if ( showFlg ) this.buttons.Add( param );
    }

    // ボタン設置
    MakeButton();
  }

  /// <summary>
  /// パラメータに設定されているスケジュールのボタンを作成します.
  /// </summary>
  private void MakeButton() {
    // ボタンを削除
    GameObject[] objects = GameObject.FindGameObjectsWithTag( "ScheduleButton" );
    for ( int i = 0; i < objects.Length; i++ ) {
      Destroy( objects[ i ] );
    }

    // ボタンを設置します.
    for ( var i = 0; i < buttons.Count; i++ ) {
      ScheduleDatas.Param param = buttons[ i ] as ScheduleDatas.Param;

      // 親子関係を構築
      GameObject obj = Instantiate( scheduleButton ) as GameObject;

      // 素材生成
      Sprite sprite = Resources.Load<Sprite>( "ScheduleBtn/" + param.icon );

      // スプライトをセット
      obj.GetComponent<Image>().sprite = sprite;
      obj.name = param.icon;

      // 親の設定
      obj.transform.SetParent( GameObject.Find( "buttonList" ).transform );
      obj.transform.localScale    = new Vector2( 1.0f, 1.0f );
      // Slot i reads the 15-entry table as rows of five columns: the fifth button sits at (170,
      // 18) and the sixth starts the next row at (-90, -44.5).
      obj.transform.localPosition = new Vector2( SELECT_ICON_POSI_ARY[ i, 0 ], SELECT_ICON_POSI_ARY[ i, 1 ] );

      // Only cost entries can be disabled. A week of such an entry costs five times the absolute
      // reward, checked against the money left after the costs already chosen. For example, money
      // 1000, total_cost 600 and reward -100 give 400 < 500, so the button receives DisableButton.
      if ( param.reward < 0 ) {
        if ( this.gameData.money - this.total_cost < Mathf.Abs( param.reward ) * 5 ) {
          obj.SendMessage( "DisableButton" );
        }
      }
    }
  }

  /// <summary>
  /// スケジュールを選択
  /// </summary>
  public void SelectSchedule( GameObject obj ) {
    // 連ちゃん対策
    if( this.rendaFlg == false ) {
      // 連ちゃんフラグをONにして連ちゃんできないようにする
      this.rendaFlg = true;

      // 選択処理
      StartCoroutine( "LineupCalendar", obj );
    }
  }

  /// <summary>
  /// カレンダーを追加する
  /// </summary>
  IEnumerator LineupCalendar( GameObject obj ) {
    // もしすでに生成されていた場合
    Transform targetWeekObj = GameObject.Find( "calendar_0" + ( this.activeObjNo + 1 ) ).transform;
    // The row is looked up before activeObjNo moves on, so the icons go into the week that was
    // active when the button was pressed; week 0 maps to calendar_01. Old icons are removed first,
    // so picking a week again replaces its row.
    foreach( Transform child in targetWeekObj ) {
      Destroy( child.gameObject );
    }

    // 選択されたスケジュールを記録
    for ( int i = 0; i < scheDatas.sheets[localize.localType].list.Count; i++ ) {
      ScheduleDatas.Param datas = scheDatas.sheets[localize.localType].list[i];
      // Buttons are named after their entry's icon, so the match is made by icon. If several
      // entries share an icon, this loop keeps the last one, while ViewDetail keeps the first.
      if ( datas.icon == obj.name ) {
        this.selectedSchedule[ this.activeObjNo ] = datas;
        this.selectFlgs[ this.activeObjNo ] = true;
      }
    }

    // 次の週へ
    this.activeObjNo++;
    // Moving on from week 3 makes activeObjNo 4, which highlights no week, and the next call wraps
    // back to week 0.
    SelectWeek( this.activeObjNo );
    if ( this.activeObjNo == 4 ) {
      SelectWeek( 0 );
    }

    // カレンダーにアイコンを並べる
    for ( int i = 0; i < 5; i++ ) {
      // Five icons, one per day, are added with a 0.03-second pause after each, so the coroutine
      // runs over several frames. rendaFlg stays true until the end, so button presses during that
      // time are ignored.
      GameObject imgSchedule = Instantiate( scheduleImage ) as GameObject;
      imgSchedule.name = "scheIcon";
      imgSchedule.transform.SetParent( targetWeekObj );

      // スプライトをセット
      Sprite imgSprite = Resources.Load<Sprite>( Constant.ICON_SCHEDULE_DIR + obj.name );
      imgSchedule.GetComponent<Image>().sprite = imgSprite;
      imgSchedule.transform.localScale    = new Vector2( 1.0f, 1.0f );
      imgSchedule.transform.localPosition = new Vector2( CALENDAR_POSI[ i ], 0f );

      yield return new WaitForSeconds( 0.03f );
    }

    // 費用と疲労度の表示
    ShowCost();
    ShowFeatureFatigueBar();

    // 全週選択済みの場合
    if ( this.selectFlgs[ 0 ] && this.selectFlgs[ 1 ] && this.selectFlgs[ 2 ] && this.selectFlgs[ 3 ] ) {
      // 合計疲労度
      int total_fatigue = 0;
      // Each week adds five days of its status_fatigue, so weeks of 4, 2, 2 and -2 add 30 to the
      // girl's current fatigue before the check against DANGER_FATIGUE.
      for ( int i = 0; i < 4; i++ ) {
        total_fatigue += this.selectedSchedule[ i ].status_fatigue * 5;
      }

      // 回復のみかどうか
      bool restoreOnlyFlg = true;
      for ( int j = 0; j < this.selectedSchedule.Length; j++ ) {
        // restoreOnlyFlg stays true only when no week raises fatigue, and then the warning is
        // skipped even above the danger threshold.
        if ( this.selectedSchedule[ j ].status_fatigue > 0 ) {
          restoreOnlyFlg = false;
          break;
        }
      }

      // 疲労度が危険域の場合は警告付きで確認
      if ( total_fatigue + this.girl.fatigue >= Constant.DANGER_FATIGUE && !restoreOnlyFlg ) {
        // In both cases the submit window opens only while no object with the alert-window name is
        // found; the warning path also calls ViewAddInfo.
        if ( !GameObject.Find( Constant.GO_SCHEDULE_ALART_WINDOW ) ) {
          GameObject submitWindow = Instantiate( scheduleSubmitWindow ) as GameObject;
          submitWindow.GetComponent<ScheduleSubmitAlert>().SettingScheduleSubmitWindow( this.selectedSchedule );
          submitWindow.GetComponent<ScheduleSubmitAlert>().ViewAddInfo();
        }
      } else if ( !GameObject.Find( Constant.GO_SCHEDULE_ALART_WINDOW ) ) {
        GameObject submitWindow = Instantiate( scheduleSubmitWindow ) as GameObject;
        submitWindow.GetComponent<ScheduleSubmitAlert>().SettingScheduleSubmitWindow( this.selectedSchedule );

        // チュートリアルの制御
        if ( GameObject.Find( "TutorialSet" ) ) {
          // During the tutorial, the tutorial's filter overlay is turned off once all four weeks
          // are set.
          GameObject.Find( "Tutorial_Schedule" ).transform.Find( "filter" ).gameObject.SetActive( false );
        }
      }
    }

    // 合計コストを再計算
    this.total_cost = 0;
    // This is the same sum that ShowCost shows. It is kept in total_cost so that MakeButton can
    // disable buttons the remaining money cannot pay for, which is why it is updated before
    // MakeIcon rebuilds the list.
    for ( int i = 0; i < this.selectFlgs.Length; i++ ) {
      if ( this.selectFlgs[ i ] && this.selectedSchedule[ i ].reward < 0 ) {
        this.total_cost = this.total_cost + Mathf.Abs( this.selectedSchedule[ i ].reward ) * 5;
      }
    }
    MakeIcon( this.activeTabNo );

    // 連ちゃんフラグを解除
    this.rendaFlg = false;
  }

  /// <summary>
  /// アイコンの詳細を表示する
  /// </summary>
  public void ViewDetail( GameObject obj ) {
    ScheduleDatas.Param param = null;
    for ( int i = 0; i < scheDatas.sheets[localize.localType].list.Count; i++ ) {
      // パラメータを取得
      ScheduleDatas.Param target = scheDatas.sheets[localize.localType].list[i];

      // 選択されたものを探す
      if ( target.icon == obj.name ) {
        param = target;
        break;
      }
    }
    
    // ウィンドウを生成
    GameObject scheduleDetail = Instantiate( scheduleDetailWindow ) as GameObject;
    // SendMessage calls InitDetail on the new popup's ScheduleDetail component; that component's
    // Awake has already parented and named it.
    scheduleDetail.SendMessage( "InitDetail", param );
  }

  /// <summary>
  /// ウィンドウを閉じる
  /// </summary>
  public void CloseScheduleDetail() {
    // The popup is found by the name that ScheduleDetail gives itself. Nothing happens when no
    // popup is open.
    if ( GameObject.Find( Constant.GO_SCHEDULE_DETAIL_WINDOW ) ) {
      Destroy( GameObject.Find( Constant.GO_SCHEDULE_DETAIL_WINDOW ) );
    }
  }

  /// <summary>
  /// アクティブな週を変更します.
  /// </summary>
  public void SelectWeek( int weekNo ) {
    // アクティブな週を指定します.
    this.activeObjNo = weekNo;

    // 週のハイライト
    HighlightWeek( this.activeObjNo );
  }

  /// <summary>
  /// 週のハイライト
  /// </summary>
  /// <param name="targetWeek">Target week.</param>
  public void HighlightWeek( int targetWeek ) {
    // ハイライト
    for ( int i = 0; i < this.selectParentObj.Length; i++ ) {
      // 選択週
      if ( i == targetWeek ) {
        // Only the target week's image is enabled. A target outside 0 to Length - 1 turns every
        // highlight off.
        this.selectParentObj[ i ].GetComponent<Image>().enabled = true;

        // それ以外
      } else {
        this.selectParentObj[ i ].GetComponent<Image>().enabled = false;
      }
    }
  }

  /// <summary>
  /// スケジュールを実行
  /// </summary>
  public void ProcScheduleRunning() {
    // ログの設定
    if ( GoogleAnalytics.instance ) {
      GoogleAnalytics.instance.LogScreen( "ScheduleProc" );
    }
    // ウィンドウを生成
    Instantiate( jikkouWindow );
  }

  /// <summary>
  /// スケジュールの結果発表
  /// </summary>
  public void ResultScheduleRunning () {
    // ログの設定
    if ( GoogleAnalytics.instance ) {
      GoogleAnalytics.instance.LogScreen( "ScheduleResult" );
    }
    // ウィンドウを生成
    Instantiate( kekkaWindow );

    // チュートリアルの制御
    if ( GameObject.Find( "TutorialSet" ) ) {
      // The tutorial is advanced only when a TutorialSet object exists in the scene.
      GameObject.Find( "TutorialSet" ).GetComponent<TutorialManager>().ScheduleResult();
    }
  }

  /// <summary>
  /// 費用表示
  /// </summary>
  private void ShowCost() {
    int cost = 0;
    for(int i = 0; i < this.selectFlgs.Length; i++) {
      // 選択されている場合
      if ( this.selectFlgs[ i ] ) {
        // コストである場合
        if ( this.selectedSchedule[ i ].reward < 0 ) {
          // Only weeks with a negative reward count as cost, at five days each. Two chosen weeks
          // with rewards -40 and 25 give 200, shown with group separators and no decimals.
          cost += Mathf.Abs( this.selectedSchedule[ i ].reward ) * 5;
        }
      }
    }

    // 表示
    this.txtCost.text = cost.ToString( "n0" ) + " G";
  }

  /// <summary>
  /// 選択しているスケジュールの全体疲労度を表示する
  /// </summary>
  private void ShowFeatureFatigueBar() {
    // 1週間当たりの疲労度
    int fatigue = 0;
    for ( int i = 0; i < this.selectFlgs.Length; i++ ) {
      // 選択されている場合
      if( this.selectFlgs[ i ] ) {
        // Only chosen weeks add to the sum, each at five days of its status_fatigue, so an empty
        // plan previews the girl's current fatigue.
        fatigue += this.selectedSchedule[ i ].status_fatigue * 5;
      }
    }

    // 現在の疲労度
    int currentFatigue = this.girl.fatigue + fatigue;
    // The preview is clamped to the range 0 to MAX_STATUS before it goes to the slider; fatigue 30
    // with chosen weeks of 4 and -2 gives 30 + 20 - 10 = 40.
    if ( currentFatigue > Constant.MAX_STATUS ) currentFatigue = Constant.MAX_STATUS;
    if ( currentFatigue < 0 ) currentFatigue = 0;

    // 疲労度適用
    this.featureFatigue.GetComponent<Slider>().value = ( float )currentFatigue;

    // 危険ゲージ表示
    if ( currentFatigue >= Constant.DANGER_FATIGUE ) {
      // The second sprite marks the danger range, using the same DANGER_FATIGUE threshold as the
      // warning in LineupCalendar.
      this.fatigueBar.sprite = this.fatigueBarsSprite[ 1 ];
    } else {
      this.fatigueBar.sprite = this.fatigueBarsSprite[ 0 ];
    }
  }

  /// <summary>
  /// スケジュールウィンドウを破棄
  /// </summary>
  private void DestroyWindow() {
    // CloseSchedule calls this; it destroys the whole window object, not just this component.
    Destroy( base.gameObject );
  }
  
  /// <summary>
  /// スケジュールを終了する
  /// </summary>
  public void CloseSchedule() {
    // 判定
    DestroyWindow();
  }
}
