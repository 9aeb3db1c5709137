/*
 * Plays out the four chosen weeks day by day and rolls the outcome of each day. Start takes the
 * selected entries from ScheduleManager, destroys that window, fills twenty ProcResult slots, five
 * per week, with MakeProcResult, and starts the AnimationSchedule coroutine. MakeProcResult rolls
 * a die against item bonuses, the entry's success_rate and a fatigue penalty, then scales the pay
 * and positive stat gains by the outcome. The coroutine walks the character to each week's place,
 * shows each day's icon and reaction, advances the UI week, and at the end asks ScheduleManager to
 * show the results, which SkipProc can also do early.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ScheduleProcManager : MonoBehaviour {
  /// <summary>
  /// The active girl; her fatigue and item success bonuses are used in every roll.
  /// </summary>
  private SaveData.GirlsData girl;

  // キャラクター
  public GameObject chara;

  // 実行中アイコン
  public GameObject doingIcon;

  // アクション文字列
  public Text doingText;
  public Text doingTextOutline;

  // スケジュール
  private ScheduleManager schedule;
  /// <summary>
  /// This is the same array object as ScheduleManager.selectedSchedule, so it can still be used
  /// after that window is destroyed. It holds four entries, one per week.
  /// </summary>
  private ScheduleDatas.Param[] scheduleDatas;
  /// <summary>
  /// Twenty slots, where index i * 5 + j is day j of week i.
  /// </summary>
  public ProcResult[] procResults;

  // スキップ可能か否か
  private bool skipReadyFlg = false;

  // ビハインドUIを格納している親
  private UIManager ui;

  /// <summary>
  /// Runs when the object is created: it fades the top buttons and parents the object under
  /// ui_front_place at the origin, before Start reads the schedule.
  /// </summary>
  void Awake() {
    // UIManagerの取得
    this.ui = GameObject.FindGameObjectWithTag( "UI" ).GetComponent<UIManager>();

    // 上部のボタンをフェードさせる
    this.ui.FadeTopButton();
    
    // このオブジェクトの名前をセット
    this.name = "ScheduleProc";
    
    // 親子関係を構築
    this.transform.SetParent( GameObject.Find( "ui_front_place" ).transform );
    this.transform.localPosition = new Vector2( 0.0f, 0.0f );
    this.transform.localScale    = new Vector2( 1.0f, 1.0f );
  }

  // Use this for initialization
  void Start () {
    // BGM
    SoundManager.Instance.PlayBGM( SoundManager.ENUM_BGM.SCHEDULEPROC, 0.6f, true );

    // ステータスの終了
    this.ui.CloseStatus();

    // アイコンを非表示
    this.doingIcon.SetActive( false );

    // スケジュールマネージャーのインスタンスを探す
    this.schedule = GameObject.Find( "ScheduleWindow" ).GetComponent<ScheduleManager>();

    // 選択していたスケジュールを複製
    scheduleDatas = this.schedule.selectedSchedule;
    
    // 女の子データ
    girl = GameObject.FindGameObjectWithTag( "GameData" ).GetComponent<GameData>().activeGirl;
    
    // スケジュールマネージャを破棄
    Destroy( GameObject.Find( "ScheduleWindow" ) );

    // プロセス結果を格納する場
    this.procResults = new ProcResult[ 20 ];

    #region プロセス結果を生成

    // スケジュールを生成
    for ( int i = 0; i < scheduleDatas.Length; i++ ) {
      for( int j = 0; j < 5; j++ ) {
        // Each day is rolled separately from the same week entry, so one week can mix outcomes;
        // day 2 of week 1 lands at index 7.
        procResults[ i * 5 + j ] = MakeProcResult( scheduleDatas[ i ] );
      }
    }

    #endregion

    // スキップ可能に
    this.skipReadyFlg = true;

    // アニメーション
    StartCoroutine( "AnimationSchedule", procResults );
  }

  /// <summary>
  /// Copies the entry into a new ProcResult, so the rolled changes are made on the copy and the
  /// Param itself stays unchanged.
  /// </summary>
  private ProcResult MakeProcResult( ScheduleDatas.Param param ) {
    // 新規でインスタンス生成
    ProcResult result = new ProcResult();
    
    // リ，定数を代入
    result.name                = param.name;
    result.type                = param.type;
    result.status_str          = param.status_str;
    result.status_int          = param.status_int;
    result.status_dex          = param.status_dex;
    result.status_apeal        = param.status_apeal;
    result.status_moral        = param.status_moral;
    result.status_fatigue      = param.status_fatigue;
    result.place               = param.actionPlace;
    result.typeName            = param.actionText;
    result.reward              = param.reward;
    result.icon                = param.icon;
    result.height              = param.height;
    result.weight              = param.weight;
    result.bust                = param.bust;
    result.waist               = param.waist;
    result.hip                 = param.hip;

    #region 結果の判定
    
    // サイコロ判定
    int rand = Random.Range( 0, 101 );

    // 凡成功
    int successRate = 0;
    
    // 疲労度がたまっている場合成功率ダウン
    int fatigueCut = 0;

    // 成功率ペナルティを設定
    if( girl.fatigue >= Constant.DANGER_FATIGUE ) {
      // At or above DANGER_FATIGUE, the range for an ordinary success shrinks by 80; the bound for
      // a great success does not change.
      fatigueCut = 80;
    }

    // タイプ別で処理を選択
    switch ( param.type ) {
      case ( int )Constant.SCHEDULE_ICON_TYPE.JOB:
        // The item bonus for the entry's type raises both success bounds.
        successRate = girl.itemJobSuccess;
        break;
      case ( int )Constant.SCHEDULE_ICON_TYPE.LESSON:
        successRate = girl.itemLessonSuccess;
        break;
      case ( int )Constant.SCHEDULE_ICON_TYPE.REST:
        successRate = girl.itemRestSuccess;
        break;
    }

    // 自由時間なら成功固定
    if ( param.type == ( int )Constant.SCHEDULE_ICON_TYPE.REST ) {
      // 成功
      result.result = 1;

      // それ以外
    } else {
      // 大成功
      if ( rand <= Constant.DICE_PERFECT + successRate ) {
        // The bounds add up. With bonus 5 and success_rate 60, a rand up to DICE_PERFECT + 5 gives
        // 0 and a rand up to DICE_PERFECT + 65 gives 1. A fatigued roll moves the second bound to
        // DICE_PERFECT - 15, below the first, so no ordinary success remains. REST entries skip
        // the roll and always get 1.
        result.result = 0;

        // 普通成功
      } else if ( rand <= Constant.DICE_PERFECT + successRate + param.success_rate - fatigueCut ) {
        result.result = 1;

        // 失敗
      } else {
        result.result = 2;
      }
    }

    // 失敗した場合、ステ上昇率低下
    // 成功した場合、ステ上昇率上昇
    switch ( param.type ) {
      #region 仕事
      case ( int )Constant.SCHEDULE_ICON_TYPE.JOB:
        // 10%以内で報酬を増減させる
        int getMoneyRate = Mathf.CeilToInt( Random.Range( -param.reward * 0.1f, param.reward * 0.1f ) );          
        int getMoney = result.reward + getMoneyRate;

        // Only positive stat gains are scaled, and drops stay as copied. Great outcomes round up,
        // so 4.2 becomes 5, and failures round down, so a small gain can fall to 0. An ordinary
        // success keeps getMoney as it is.
        switch ( result.result ) {
            // 成功
          case ( int )Constant.SUCCESS_TYPE.GREAT:
            // 報酬
            result.reward = Mathf.FloorToInt( getMoney * Constant.GREAT_JOB_MONEY );

            // 能力上昇
            if ( result.status_str > 0 )    result.status_str = Mathf.CeilToInt( result.status_str * Constant.GREAT_JOB_STATUS );
            if ( result.status_int > 0 )    result.status_int = Mathf.CeilToInt( result.status_int * Constant.GREAT_JOB_STATUS );
            if ( result.status_dex > 0 )    result.status_dex = Mathf.CeilToInt( result.status_dex * Constant.GREAT_JOB_STATUS );
            if ( result.status_apeal > 0 )  result.status_apeal = Mathf.CeilToInt( result.status_apeal * Constant.GREAT_JOB_STATUS );
            if ( result.status_moral > 0 )  result.status_moral = Mathf.CeilToInt( result.status_moral * Constant.GREAT_JOB_STATUS );
            break;

            // まあまあな出来
          case ( int )Constant.SUCCESS_TYPE.SUCCESS:
            // 報酬
            result.reward = Mathf.FloorToInt( getMoney );
            break;

            // あまりよくないうまくいなさなかった
          case ( int )Constant.SUCCESS_TYPE.FAILED:
            // A failed job scales the varied pay by FAILED_JOB_MONEY and floors the result.
            result.reward = Mathf.FloorToInt( getMoney * Constant.FAILED_JOB_MONEY );
            
            // 能力上昇
            if ( result.status_str > 0 )    result.status_str = Mathf.FloorToInt( result.status_str * Constant.FAILED_JOB_STATUS );
            if ( result.status_int > 0 )    result.status_int = Mathf.FloorToInt( result.status_int * Constant.FAILED_JOB_STATUS );
            if ( result.status_dex > 0 )    result.status_dex = Mathf.FloorToInt( result.status_dex * Constant.FAILED_JOB_STATUS );
            if ( result.status_apeal > 0 )  result.status_apeal = Mathf.FloorToInt( result.status_apeal * Constant.FAILED_JOB_STATUS );
            if ( result.status_moral > 0 )  result.status_moral = Mathf.FloorToInt( result.status_moral * Constant.FAILED_JOB_STATUS );
            break;
        }
        break;
      #endregion
      #region レッスン
      case ( int )Constant.SCHEDULE_ICON_TYPE.LESSON:
        // Lessons change only stats: the reward is copied unchanged, and an ordinary result keeps
        // the listed gains.
        switch ( result.result ) {
            // 成功
          case ( int )Constant.SUCCESS_TYPE.GREAT:
            // 能力上昇
            if ( result.status_str > 0 )    result.status_str = Mathf.CeilToInt( result.status_str * Constant.GREAT_LESSON_STATUS );
            if ( result.status_int > 0 )    result.status_int = Mathf.CeilToInt( result.status_int * Constant.GREAT_LESSON_STATUS );
            if ( result.status_dex > 0 )    result.status_dex = Mathf.CeilToInt( result.status_dex * Constant.GREAT_LESSON_STATUS );
            if ( result.status_apeal > 0 )  result.status_apeal = Mathf.CeilToInt( result.status_apeal * Constant.GREAT_LESSON_STATUS );
            if ( result.status_moral > 0 )  result.status_moral = Mathf.CeilToInt( result.status_moral * Constant.GREAT_LESSON_STATUS );
            break;

            // まあまあな出来
          case ( int )Constant.SUCCESS_TYPE.SUCCESS:
            break;

            // あまりよくないうまくいなさなかった
          case ( int )Constant.SUCCESS_TYPE.FAILED:
            // 能力上昇
            if ( result.status_str > 0 )    result.status_str = Mathf.FloorToInt( result.status_str * Constant.FAILED_LESSON_STATUS );
            if ( result.status_int > 0 )    result.status_int = Mathf.FloorToInt( result.status_int * Constant.FAILED_LESSON_STATUS );
            if ( result.status_dex > 0 )    result.status_dex = Mathf.FloorToInt( result.status_dex * Constant.FAILED_LESSON_STATUS );
            if ( result.status_apeal > 0 )  result.status_apeal = Mathf.FloorToInt( result.status_apeal * Constant.FAILED_LESSON_STATUS );
            if ( result.status_moral > 0 )  result.status_moral = Mathf.FloorToInt( result.status_moral * Constant.FAILED_LESSON_STATUS );
            break;
        }
        break;
      #endregion
      // REST entries keep every copied value unchanged.
      default:
        // 何もしない
        break;
    }
    #endregion

    return result;
  }

  /// <summary>
  /// アニメーション
  /// </summary>
  /// <returns>The schedule.</returns>
  IEnumerator AnimationSchedule ( ProcResult[] datas ) {

    // 座標を用意
    Vector2 nextPlace = new Vector2( 0.0f, 0.0f );

    // 位置経過処理
    int scheduleBuff = 0;

    // One iteration per day. Week-level work happens only when i is a multiple of 5, and
    // scheduleBuff carries the previous week's place; it starts at 0, so a first week whose place
    // value is 0 also skips the walk.
    for ( int i = 0; i < datas.Length; i++ ) {

      // 歩きアニメフラグ
      bool walkFlg = true;

      // 何かしらの動作をしている
      doingIcon.SetActive( false );

      // 女の子を見せる
      chara.SendMessage( "CharaMsg_Fade" );

      // インスタンス化
      ProcResult data = datas[ i ];

      // 1週間に1回移動
      if ( i % 5 == 0 ) {
        // The UI week counter advances at the start of weeks 2 to 4; the first week is the current
        // one.
        if ( i != 0 ) {
          // 週を更新
          ui.AddWeek();
        }

        // もし、前週と残結果同じであれば、歩行処理を行わない
        if ( scheduleBuff == data.place ) walkFlg = false;

        // 今週のスケジュールやいかに
        scheduleBuff = data.place;

        // 行く場所
        switch ( data.place ) {
          // A place value outside these cases leaves nextPlace at the previous week's target.
          case ( int )Constant.PROC_SCHEDULE_PLACE.HOUSE:
            nextPlace = Constant.PLACE_HOUSE;
            break;
          case ( int )Constant.PROC_SCHEDULE_PLACE.HUNTING:
            nextPlace = Constant.PLACE_HUNTING;
            break;
          case ( int )Constant.PROC_SCHEDULE_PLACE.SMITH:
            nextPlace = Constant.PLACE_SMITH;
            break;
          case ( int )Constant.PROC_SCHEDULE_PLACE.PUB:
            nextPlace = Constant.PLACE_PUB;
            break;
          case ( int )Constant.PROC_SCHEDULE_PLACE.MAGIC:
            nextPlace = Constant.PLACE_MAGIC;
            break;
          case ( int )Constant.PROC_SCHEDULE_PLACE.CASINO:
            nextPlace = Constant.PLACE_CASINO;
            break;
          case ( int )Constant.PROC_SCHEDULE_PLACE.MAINSTREET:
            nextPlace = Constant.PLACE_MAINSTREET;
            break;
          case ( int )Constant.PROC_SCHEDULE_PLACE.BACKSTREET:
            nextPlace = Constant.PLACE_BACKSTREET;
            break;
          case ( int )Constant.PROC_SCHEDULE_PLACE.CASTLE:
            nextPlace = Constant.PLACE_CASTLE;
            break;
          case ( int )Constant.PROC_SCHEDULE_PLACE.TRANING:
            nextPlace = Constant.PLACE_TRANING;
            break;
          case ( int )Constant.PROC_SCHEDULE_PLACE.CHURCH:
            nextPlace = Constant.PLACE_CHURCH;
            break;
          case ( int )Constant.PROC_SCHEDULE_PLACE.COMPOUND:
            nextPlace = Constant.PLACE_COMPOUND;
            break;
          case ( int )Constant.PROC_SCHEDULE_PLACE.CINEMA:
            nextPlace = Constant.PLACE_CINEMA;
            break;
          case ( int )Constant.PROC_SCHEDULE_PLACE.SEA:
            nextPlace = Constant.PLACE_SEA;
            break;
        }

        // 歩きアニメーション開始
        if ( walkFlg ) {
          // ステータスを変更
          chara.SendMessage( "ChangeStatus", ScheduleChara.CHARA_ACTION.WALK );

          // 移動前に方向を決める
          if ( chara.transform.localPosition.x > nextPlace.x ) {
            // Scale x is 1 when the target lies to the left and -1 otherwise, which mirrors the
            // sprite by walking direction.
            chara.transform.localScale = new Vector2( 1.0f, 1.0f );
          } else {
            chara.transform.localScale = new Vector2( -1.0f, 1.0f );
          }

          // 移動アニメーション
          Hashtable hash = new Hashtable();
          hash.Add( "x", nextPlace.x );
          hash.Add( "y", nextPlace.y );
          // The 2.8-second tween matches the wait below, so STOP is sent when the walk has
          // finished.
          hash.Add( "time", 2.8f );
          hash.Add( "islocal", true );
          hash.Add( "easetype", iTween.EaseType.linear ); 
          iTween.MoveTo( chara, hash );

          // 次の処理まで待機
          yield return new WaitForSeconds( 2.8f );

          // ステータスを変更
          chara.SendMessage( "ChangeStatus", ScheduleChara.CHARA_ACTION.STOP );
        }
      }

      // アイコンを表示して、女の子の行動を描画
      doingIcon.SetActive( true );
      // The icon comes from the same ScheduleBtn folder as the planner buttons, keyed by the
      // entry's icon name.
      doingIcon.GetComponent<Image> ().sprite = Resources.Load<Sprite>("ScheduleBtn/" + data.icon );

      // Each day shows its reaction for 0.6 seconds plus a 0.5-second gap, about 5.5 seconds for a
      // week without a walk. REST always shows the sleep pose, whatever its result.
      switch ( data.type ) {
        case ( int )Constant.SCHEDULE_ICON_TYPE.JOB:
          ActionCharaAnimation( data.result );
          yield return new WaitForSeconds( 0.6f );
          break;
        case ( int )Constant.SCHEDULE_ICON_TYPE.LESSON:
          ActionCharaAnimation( data.result );
          yield return new WaitForSeconds( 0.6f );
          break;
        case ( int )Constant.SCHEDULE_ICON_TYPE.REST:
          ActionCharaAnimationSleep();
          yield return new WaitForSeconds( 0.6f );
          break;
      }
      
      // 次の処理へいくまでのインスパイア
      yield return new WaitForSeconds( 0.5f );
    }
    
    // 結果発表へ
    schedule.ResultScheduleRunning();
  }

  /// <summary>
  /// 女の子のアクションを描画(寝る)
  /// </summary>
  private void ActionCharaAnimationSleep() {
    // The scale is reset to 1, which undoes any mirroring left from the walk.
    chara.SendMessage( "ChangeStatus", ScheduleChara.CHARA_ACTION.SLEEP );
    chara.transform.localScale = new Vector2( 1.0f, 1.0f );
  }
  
  /// <summary>
  /// 女の子のアクションを描画
  /// </summary>
  /// <param name="successCode">Success code.</param>
  private void ActionCharaAnimation( int successCode ) {
    // 成功度合いを判定
    switch ( successCode ) {
      case ( int )Constant.SUCCESS_TYPE.GREAT:
        chara.SendMessage( "ChangeStatus", ScheduleChara.CHARA_ACTION.GREAT );
        chara.transform.localScale = new Vector2( 1.0f, 1.0f );
        break;
      case ( int )Constant.SUCCESS_TYPE.SUCCESS:
        chara.SendMessage( "ChangeStatus", ScheduleChara.CHARA_ACTION.SUCCESS );
        chara.transform.localScale = new Vector2( 1.0f, 1.0f );
        break;
      case ( int )Constant.SUCCESS_TYPE.FAILED:
        chara.SendMessage( "ChangeStatus", ScheduleChara.CHARA_ACTION.FAILED );
        chara.transform.localScale = new Vector2( 1.0f, 1.0f );
        break;
    }
  }

  /// <summary>
  /// スキップ
  /// </summary>
  public void SkipProc() {
    // The flag is set only after all twenty results exist, so an early press does nothing.
    // ScheduleManager is reached through the reference saved in Start.
    if( this.skipReadyFlg ) {
      this.schedule.ResultScheduleRunning();
    }
  }

  /// <summary>
  /// プロセスを格納するクラス
  /// </summary>
  /// <remarks>
  /// 1週間ごとに以下を行う。
  ///   ・場所移動
  ///   ・プロセス
  /// </remarks>    
  public class ProcResult {
    /// <summary>
    /// One day's rolled outcome: the entry's fields are copied, reward and positive stats are
    /// scaled by result, place comes from actionPlace and typeName from actionText.
    /// </summary>
    public string name;
    public int type;
    public int status_str;
    public int status_int;
    public int status_dex;
    public int status_apeal;
    public int status_moral;
    public int status_fatigue;
    public int reward;
    public int result;
    public int place;
    public string typeName;
    public string icon;
    /// <summary>
    /// Body measurements are copied unchanged; MakeProcResult does not roll them.
    /// </summary>
    public float height;
    public float weight;
    public float bust;
    public float waist;
    public float hip;
  }
}
