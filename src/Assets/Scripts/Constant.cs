using UnityEngine;

/// <summary>
/// 定数クラス
/// </summary>
public class Constant : MonoBehaviour {
	/// <summary>
	/// セーブデータのキー文字列
	/// </summary>
	public const string SOUND_FLG_NAME 		= "pokega_sound_flg";

	/// <summary>
	/// BGM名
	/// </summary>
	public const string BGM_INDOOR = "indoor";
	public const string BGM_TOWN = "town";
	public const string BGM_CHURCH = "church";
	public const string BGM_CASINO = "casino";
	public const string BGM_HOME = "home";
	public const string BGM_BATTLE = "battle";
	public const string BGM_DANCE = "dance";
	/// <summary>
	/// This is the same text as EVENT_TYPE_ENDING, but the two are separate constants, so changing
	/// one leaves the other.
	/// </summary>
	public const string BGM_PRE_ENDING = "ending";
	public const string BGM_CASTLE = "castle";
	public const string BGM_FOREST = "forest";
	public const string BGM_KNIGHT = "knight";
	public const string BGM_BAR = "bar";
	public const string BGM_SEA = "sea";
	/// <summary>
	/// シーン名
	/// </summary>
	public const string SCENE_TITLE = "Title";

	/// <summary>
	/// 指す情報の類型
	/// </summary>
	public enum TAP_PLACE {
		HEAD,
		BUST,
		OTHER
	}
	
	/// <summary>
	/// ステータス種別
	/// </summary>
	public enum STATUS_TYPE{
		/// <summary>
		/// Values start at 1, not 0, so using a member directly as a zero-based index skips the
		/// first slot and overruns the last.
		/// </summary>
		STR	= 1,
		INT = 2,
		DEX = 3,
		APL = 4,
		MRL = 5
	}

	/// <summary>
	/// ショップの売買種別
	/// </summary>
	public enum SHOP_TYPE{
		BUY 	= 0,
		SELL	= 1
	}

	/// <summary>
	/// 成功種別
	/// </summary>
	public enum SUCCESS_TYPE{
		GREAT	= 0,
		SUCCESS = 1,
		FAILED	= 2,
		/// <summary>
		/// COUNT equals the number of members before it, 3. New outcomes go above it so it keeps
		/// that meaning.
		/// </summary>
		COUNT	= 3,
	}


	/// <summary>
	/// 成長ステージ
	/// </summary>
	public enum GROWTH_STAGE{
		/// <summary>
		/// Implicit numbering runs 0 to 4, and inserting a member shifts the value of every later
		/// one.
		/// </summary>
		STAGE0 = 0,
		STAGE1,
		STAGE2,
		STAGE3,
		STAGE4
	}
	/// <summary>
	/// 成長段階・エンディングの節目の年齢
	/// </summary>
	public const int AGE_14 = 14;
	public const int AGE_17 = 17;
	public const int AGE_20 = 20;
	public const int AGE_21 = 21;
	public const int AGE_22 = 22;
	/// <summary>
	/// 成長段階を変えるコルーチン名
	/// </summary>
	public static string CHANGE_CHARA_STAGE = "ChangeCharaStage";

	/// <summary>
	/// スケジュールアイコン種別
	/// </summary>
	public enum SCHEDULE_ICON_TYPE{
		JOB = 0,
		LESSON,
		REST
	}


	/// <summary>
	/// ステータスの最大値
	/// </summary>
	public static int MAX_STATUS = 1000;
	/// <summary>
	/// ステータスの最小値
	/// </summary>
	public static int MIN_STATUS = -999;
	/// <summary>
	/// 疲労度危険域
	/// </summary>
	public static int DANGER_FATIGUE = 800;
	/// <summary>
	/// 音が鳴り終わるまで待つ時間
	/// </summary>
	public static float SOUND_WAIT = 0.4f;
	/// <summary>
	/// 成長段階の数
	/// </summary>
	public static int STAGE_NUM = 3;
	/// <summary>
	/// アルバムの斜線部分の種類
	/// </summary>
	public static int STAGE_TYPE = 5;
	/// <summary>
	/// エンディングの数
	/// </summary>
	public static int ENDING_NUM = 23;
	/// <summary>
	/// 特殊エンディングのイベント種別
	/// </summary>
	public static string EVENT_TYPE_ENDING = "ending";
	/// <summary>
	/// アイテムの全数
	/// </summary>
	public static int ITEM_ALL_COUNT = 99;
	/// <summary>
	/// 課金アイテム数
	/// </summary>
	public static int ITEM_KAKIN_COUNT = 5;

	/// <summary>
	/// ツイート用のアプリツイート文字列
	/// </summary>
	public static string TWTSTRING_MAIN1 = "育成中 ";
	/// <summary>
	/// Leading and trailing spaces are part of these values. MAIN3 and MAIN5 hold the same "% "
	/// text as separate constants.
	/// </summary>
	public static string TWTSTRING_MAIN2 = " | 结局达成率 ";
	public static string TWTSTRING_MAIN3 = "% ";
	public static string TWTSTRING_MAIN4	= " 道具收集率 ";
	public static string TWTSTRING_MAIN5 = "% ";
	/// <summary>
	/// ツイート用 娘は
	/// </summary>
	public static string TWTSTRING_MAIN = "女儿 ";
	public static string TWTSTRING_ALBUM1 = "培育了一个完美的女儿呢♪快向朋友们炫耀一下吧！  ";
	public static string TWTSTRING2 = " #炼金少女 ";
	/// <summary>
	/// Twitter URL
	/// </summary>
	public static string TWITTER_URL_ANDROID = "http://game-studio.example/pokega/";
	/// <summary>
	/// Android and iOS hold the same value here, and each can be changed without affecting the
	/// other.
	/// </summary>
	public static string TWITTER_URL_IOS = "http://game-studio.example/pokega/";
	/// <summary>
	/// レビュー用URL
	/// </summary>
	public static string REVIEW_URL_ANDROID = "https://play.google.com/store/apps/details?id=com.example.pocketgirl";
	public static string REVIEW_URL_IOS = "https://itunes.apple.com/us/app/example-app/id000000000?l=ja&ls=1&mt=8";	
	/// <summary>
	/// 学校テーブル形式の月の単語
	/// </summary>
	public static string[] WORD_MONTH = {  
		"白羊月(1月)" ,
		"金牛月(2月)" ,
		"双子月(3月)" , 
		"巨蟹月(4月)" , 
		"獅子月(5月)" , 
		"处女月(6月)" , 
		"天秤月(7月)", 
		"天蠍月(8月)", 
		"人马月(9月)" , 
		"魔蝎月(10月)" , 
		"宝瓶月(11月)" , 
		"双鱼月(12月)" 
	};


	#region CHARA_GRAPHIC
	/* チャラクター */
	/// <summary>
	/// 立ち絵格納フォルダ
	/// </summary>
	public static string CHARA_DIR = "Charactor/";
	/// <summary>
	/// 成長段階立ち絵ファイル名頭文字
	/// </summary>
	public static string CHARA_GRAPHIC_NAME = "chara_";
	/// <summary>
	/// 成長段階顔アイコンファイル名頭文字
	/// </summary>
	public static string CHARA_GRAPHIC_FACE = "Face/face_";
	#endregion CHARA_GRAPHIC


	#region ADV_CARD
	/// <summary>
	/// アドベンチャーカードフォルダ
	/// </summary>
	public static string ADV_CARDSPRITE_DIR = "AdventureCard/";
	/// <summary>
	/// カード裏
	/// </summary>
	public static string ADV_CARDSPRITE_BACK = "adventure_card_back";
	/// <summary>
	/// 敵
	/// </summary>
	public static string ADV_CARDSPRITE_ENEMY = "adventure_card_enemy";
	/// <summary>
	/// ボス
	/// </summary>
	public static string ADV_CARDSPRITE_BOSS= "adventure_card_strongEnemy";
	/// <summary>
	/// 宝箱
	/// </summary>
	public static string ADV_CARDSPRITE_TRESURE = "adventure_card_treasure";
	/// <summary>
	/// アイテム
	/// </summary>
	public static string ADV_CARDSPRITE_ITEM = "adventure_card_item";
	/// <summary>
	/// 敗北
	/// </summary>
	public static string ADV_CARDSPRITE_LOSE = "adventure_card_lose";
	/// <summary>
	/// 資金
	/// </summary>
	public static string ADV_CARDSPRITE_MONEY = "adventure_card_money";
	/// <summary>
	/// 素材
	/// </summary>
	public static string ADV_CARDSPRITE_SCRAP= "adventure_card_scrap";
	/// <summary>
	/// 罠
	/// </summary>
	public static string ADV_CARDSPRITE_TRAP =	 "adventure_card_trap";
	/// <summary>
	/// 勝利
	/// </summary>
	public static string ADV_CARDSPRITE_WIN = "adventure_card_win";
	/// <summary>
	/// 何もない
	/// </summary>
	public static string ADV_CARDSPRITE_NONE= "adventure_card_none";
	#endregion ADV_CARD

	#region ENDING_GRAPHIC
	/// <summary>
	/// プレハブ格納フォルダ（キャラ）
	/// </summary>
	public static string CHARA_PREFAB = "Prefabs/Chara/";

	/// <summary>
	/// エンディング画像格納フォルダ
	/// </summary>
	public static string ENDING_GRAPHIC_DIR = "Ending/";
	/// <summary>
	/// エンディング画像頭文字
	/// </summary>
	public static string ENDING_GRAPHIC_NAME = "ending_";
	/// <summary>
	/// アルバムステージファイル
	/// </summary>
	public static string ALBUM_STAGE_FILE  = "AlbumStage/album_stage_";
	/// <summary>
	/// アルバムエンディングファイル
	/// </summary>
	public static string ALBUM_ENDING_FILE = "AlbumEnding/album_photo_ed";
	/// <summary>
	/// アルバムファイルシルエット
	/// </summary>
	public static string ALBUM_FILE_SILHOUET = "_s";
	public static string ALBUM_FILE_ENDING	 = "Ending/ED_";

	#endregion ENDING_GRAPHIC

	#region ICON
	/// <summary>
	/// スケジュールボタンアイコンフォルダ
	/// </summary>
	public static string ICON_SCHEDULE_DIR = "ScheduleBtn/";
	/// <summary>
	/// アイテムアイコンフォルダ
	/// </summary>
	public static string ICON_ITEM_DIR = "ItemIcon/";
	#endregion ICON

	#region LOCALIZE
	/// <summary>
	/// 日本語言語
	/// </summary>
	public static int LOCALIZE_JA = 0;
	/// <summary>
	/// 英語言語
	/// </summary>
	public static int LOCALIZE_EN = 0;
	#endregion LOCALIZE

	#region WINDOW_NAME
	/// <summary>
	/// メインディスプレイ
	/// </summary>
	public static string GO_MAIN_SCHEDULE_WINDOW = "ScheduleWindow";
	/// <summary>
	/// ステータス画面
	/// </summary>
	public static string GO_MAIN_STATUS_WINDOW = "StatusWindow";
	/// <summary>
	/// アルバム画面
	/// </summary>
	public static string GO_MAIN_ALBUM_WINDOW = "AlbumWindow";
	/// <summary>
	/// オプション画面
	/// </summary>
	public static string GO_MAIN_OPTION_WINDOW	= "OptionWindow";
	/// <summary>
	/// 冒険画面
	/// </summary>
	public static string GO_MAIN_ADVENTURE_WINDOW = "AdventureWindow";
	/// <summary>
	/// アイテム画面
	/// </summary>
	public static string GO_MAIN_ITEM_WINDOW = "ItemWindow";
	/// <summary>
	/// ショップ画面
	/// </summary>
	public static string GO_MAIN_SHOP_WINDOW = "ShopWindow";
	/// <summary>
	/// 課金画面
	/// </summary>
	public static string GO_MAIN_KAKINSHOP_WINDOW = "KakinShopWindow";
	/// <summary>
	/// スケジュールの詳細ウィンドウ
	/// </summary>
	public static string GO_SCHEDULE_DETAIL_WINDOW = "ScheduleDetailWindow";
	public static string GO_SCHEDULE_ALART_WINDOW = "ScheduleSubmitAlert";
	public static string GO_ALBUM_DETAIL_WINDOW = "AlbumDetailWindow";
	public static string GO_ALBUM_ENDING_WINDOW = "AlbumEndingDetailWindow";
	public static string GO_ALBUM_ITEM_WINDOW = "AlbumItemDetailWindow";
	/// <summary>
	/// スケジュールの実行画面
	/// </summary>
	public static string GO_ADV_PROC_WINDOW = "AdventureProcWindow";
	/// <summary>
	/// シーン内のオブジェクト名・タグ
	/// </summary>
	public static string GO_GAME_DATA = "GameData";
	/// <summary>
	/// AppCManager looks this tag up with the literal "GameData" rather than GO_GAME_DATA, so
	/// renaming the tag needs both places changed.
	/// </summary>
	public static string GO_UI = "UI";
	public static string GO_APPC = "APPC";
	public static string GO_GAME_MANAGER = "GameManager";
	public static string GO_TUTORIAL = "Tutorial";
	/// <summary>
	/// ToastMessage finds this object by the literal "ui_popup_place", not through this constant.
	/// </summary>
	public static string GO_UI_POPUP_PLACE = "ui_popup_place";
	public static string GO_UI_FRONT_PLACE = "ui_front_place";
	public static string SET_UI = "Set_UI";
	public static string GO_TUTORIAL_SET = "TutorialSet";
	public static string GO_EVENTWINDOW = "EventWindow";
	/// <summary>
	/// イベントウィンドウのメッセージ（Typewriter）
	/// </summary>
	public static string GO_messageBox = "messageBox";
	#endregion WINDOW_NAME

	#region CHARA_TEXT
	public static string MSG_OVER_FATIGUE = "※疲劳度过高时、打工・技艺的成功率会大幅下降。确认继续吗？ ";
	#endregion CHARA_TEXT

	#region SCHEDULE_PROC
	/// <summary>
	/// スケジュール画面表示キャラ位置
	/// </summary>
	public enum PROC_SCHEDULE_PLACE{
		/// <summary>
		/// Numbered 0 to 13 from HOUSE. Each member has a PLACE_ vector with the matching name
		/// below.
		/// </summary>
		HOUSE = 0,	//自宅
		HUNTING,	//狩場
		SMITH,		//鍛冶屋
		PUB,		//酒場
		MAGIC,		//魔法協会
		CASINO,		//カジノ
		MAINSTREET,	//表通り
		BACKSTREET,	//裏通り
		CASTLE,		//お城
		TRANING,	//訓練場
		CHURCH,		//教会
		COMPOUND,	//大通り
		CINEMA,		//映画館
		SEA			//海
	}
	/// <summary>
	/// スケジュールキャラ呼び出しフォルダ
	/// </summary>
	public static string PROC_SCHEDULE_CHARA_DIR = "MiniChara/Schedule/";
	/// <summary>
	/// スケジュールキャラ呼び出しファイル頭文字
	/// </summary>
	public static string PROC_SCHEDULE_CHARA_FILE = "chara";

	/// <summary>
	/// 配置場所ごとのキャラ位置を定義。
	/// </summary>
	public static Vector2 PLACE_HOUSE = new Vector2( 153,  240);
	public static Vector2 PLACE_HUNTING = new Vector2( 66,  250);
	public static Vector2 PLACE_SMITH = new Vector2( 180,  -120);
	public static Vector2 PLACE_PUB = new Vector2( -60, -260);
	public static Vector2 PLACE_MAGIC = new Vector2( 170, -220);
	public static Vector2 PLACE_CASINO = new Vector2( -145,   -100);
	public static Vector2 PLACE_MAINSTREET = new Vector2( -30,  -150);
	public static Vector2 PLACE_BACKSTREET = new Vector2(-170,  -245);
	public static Vector2 PLACE_CASTLE = new Vector2(-27,  120);
	public static Vector2 PLACE_TRANING = new Vector2( 83,  160);
	public static Vector2 PLACE_CHURCH = new Vector2( 73,   35);
	public static Vector2 PLACE_COMPOUND = new Vector2( -160,  150);
	public static Vector2 PLACE_CINEMA = new Vector2( -105,   40);
	public static Vector2 PLACE_SEA = new Vector2( -50,  280);

	#endregion SCHEDULE_PROC

	#region TOAST_MESSAGE
	/// <summary>
	/// 腕力
	/// </summary>
	public static string UPDOWN_STR = "【腕力】";
	/// <summary>
	/// 知力
	/// </summary>
	public static string UPDOWN_INT = "【知力】";
	/// <summary>
	/// 敏捷力
	/// </summary>
	public static string UPDOWN_DEX = "【敏捷力】";
	/// <summary>
	/// 魅力
	/// </summary>
	public static string UPDOWN_APL = "【魅力】";
	/// <summary>
	/// 礼儀
	/// </summary>
	public static string UPDOWN_MOR = "【礼仪】";
	/// <summary>
	/// 疲労度
	/// </summary>
	public static string UPDOWN_FAT = "【疲労度】";
	/// <summary>
	/// 資金
	/// </summary>
	public static string UPDOWN_REW = "【資金】";
	/// <summary>
	/// 成功ランクの文言
	/// </summary>
	public static string RESULT_GREAT = "大成功！";
	/// <summary>
	/// Listed in SUCCESS_TYPE order: GREAT 0, SUCCESS 1, FAILED 2.
	/// </summary>
	public static string RESULT_SUCCESS = "成功！";
	public static string RESULT_FAILED = "失敗！";

	#endregion TOAST_MESSAGE

	#region DICE_PROCESS
	/// <summary>
	/// 1番目のダイスの値（5段階評価ダイス）
	/// </summary>
	public static int DICE_PERFECT = 5;
	/// <summary>
	/// 大成功時の資金の得る倍率
	/// </summary>
	public static float GREAT_JOB_MONEY = 2.0f;
	/// <summary>
	/// 失敗時の資金の得る倍率
	/// </summary>
	public static float FAILED_JOB_MONEY = 0.5f;
	/// <summary>
	/// 仕事上昇時のステータスの得る倍率
	/// </summary>
	public static float GREAT_JOB_STATUS = 1.5f;
	/// <summary>
	/// Used as factors, 1.5 turns a gain of 20 into 30 and 0.5 turns it into 10.
	/// </summary>
	public static float FAILED_JOB_STATUS = 0.5f;
	/// <summary>
	/// 稽古上昇時のステータスの得る倍率
	/// </summary>
	public static float GREAT_LESSON_STATUS = 1.5f;
	/// <summary>
	/// These have the same values as the job factors but are separate constants, so tuning one set
	/// leaves the other.
	/// </summary>
	public static float FAILED_LESSON_STATUS = 0.5f;
	#endregion DICE_PROCESS

	#region ADVENTURE
	/// <summary>
	/// 冒険再抽選の時間（秒）
	/// </summary>
	public static float ADV_CHARGE_TIME = 3600.0f;
	/// <summary>
	/// 冒険再抽選テストファイル
	/// </summary>
	public static string ADV_CHARGE_TIME_DATA = "http://game-studio.example/data_pokega/adv_time.txt";
	/// <summary>
	/// 冒険再抽選を行う時間
	/// </summary>
	public static int ADV_RESET_TIME = 1;
	/// <summary>
	/// 最大パーティ数
	/// </summary>
	public static int MAX_PARTY = 6;

	#region ADV_OBJECT
	/// <summary>
	/// 魔物を討伐する
	/// </summary>
	public static string ADV_OBJECTIVE_MONSTER = "讨伐魔物";
	/// <summary>
	/// 宝物を狩る
	/// </summary>
	public static string ADV_OBJECTIVE_TREASURE = "狩猎宝物";
	/// <summary>
	/// 目的種別
	/// </summary>
	public enum ADV_OBJECTIVE_TYPE{
		/// <summary>
		/// COUNT is 2, the number of objectives. The two ADV_OBJECTIVE_ strings above are in the
		/// same order.
		/// </summary>
		MONSTER = 0,
		TREASURE,
		COUNT,
	}
	#endregion ADV_OBJECT

	#region ADV_RECRUIT
	/// <summary>
	/// 腕っ節の勇者エリア色
	/// </summary>
	public static Color ADV_RECRUIT_COLOR_FIG = new Color(1,0,0,1);
	/// <summary>
	/// 頭脳明晰な賢者エリア色
	/// </summary>
	public static Color ADV_RECRUIT_COLOR_MAG = new Color(0,0.75f,1,1);
	/// <summary>
	/// 立ち居振る舞いの戦士エリア色
	/// </summary>
	public static Color ADV_RECRUIT_COLOR_RNG = new Color(0,1,0,1);
	/// <summary>
	/// 魅惑のダンサー
	/// </summary>
	public static Color ADV_RECRUIT_COLOR_BRD = new Color(0.93f,0.51f,0.93f,1);
	/// <summary>
	/// 優雅な貴族エリア
	/// </summary>
	public static Color ADV_RECRUIT_COLOR_CLR = new Color(1,1,0,1);
	/// <summary>
	/// 勧誘されやすいステータス
	/// </summary>
	public static string ADV_RECRUIT_FIG = "腕力";
	/// <summary>
	/// These names and the colors above follow ADV_RECRUIT_TYPE order: FIG, MAG, RNG, BRD, CLR.
	/// </summary>
	public static string ADV_RECRUIT_MAG = "知力";
	public static string ADV_RECRUIT_RNG = "敏捷力";
	public static string ADV_RECRUIT_BRD = "魅力";
	public static string ADV_RECRUIT_CLR = "礼仪";
	public enum ADV_RECRUIT_TYPE{
		/// <summary>
		/// COUNT is 5, one past CLR.
		/// </summary>
		FIG = 0,
		MAG,
		RNG,
		BRD,
		CLR,
		COUNT,
	}
	#endregion ADV_RECRUIT

	#region ADV_CARD
	/// <summary>
	/// 1枚目のカードセット敵ベース数
	/// </summary>
	public static int ADV_CARDSET_1_ENEMY_BASE = 5;
	/// <summary>
	/// 1枚目のカードセットボスベース数
	/// </summary>
	public static int ADV_CARDSET_1_BOSS_BASE = 1;
	/// <summary>
	/// 1枚目のカードセット宝箱ベース数
	/// </summary>
	public static int ADV_CARDSET_1_TREASURE_BASE = 5;
	/// <summary>
	/// 1枚目のカードセット何もないベース数
	/// </summary>
	public static int ADV_CARDSET_1_NONE_BASE = 1;

	public enum ADV_CARDSET_1_TYPE{
		/// <summary>
		/// Same order as the four _BASE values above. Those sum to 12 (5 + 1 + 5 + 1), equal to
		/// ADV_CARDSET_COUNT.
		/// </summary>
		ENEMY = 0,		//0
		BOSS,			//1
		TREASURE,		//2
		NONE,			//3
		COUNT			//4
	}

	/// <summary>
	/// 2枚目カード 勝利種別ベース
	/// </summary>
	public static int ADV_CARDSET_2_1_VICTORY_BASE = 8;
	/// <summary>
	/// 2枚目カード 負け種別ベース
	/// </summary>
	public static int ADV_CARDSET_2_1_LOSE_BASE = 4;

	/// <summary>
	/// 2枚目宝カード アイテムベース
	/// </summary>
	public static int ADV_CARDSET_2_2_ITEM_BASE = 5;
	/// <summary>
	/// 2枚目宝カード お金ベース
	/// </summary>
	public static int ADV_CARDSET_2_2_MONEY_BASE = 5;
	/// <summary>
	/// 2枚目宝カード 罠ベース
	/// </summary>
	public static int ADV_CARDSET_2_2_TRAP_BASE = 2;
	/// <summary>
	/// カードセットの枚数
	/// </summary>
	public static int ADV_CARDSET_COUNT = 12;

	/// <summary>
	/// 冒険画面でカードを表示する種別
	/// </summary>
	public enum ADV_CARD_TYPE{
		/// <summary>
		/// Same four members in the same order as ADV_STEP below, so their values 0 to 3 line up.
		/// </summary>
		FIRST = 0,			//出現時
		SECOND_BATTLE,		//戦闘時
		SECOND_BOSS,		//ボスマス
		SECOND_TREASURE,	//宝物
	}
	
	/// <summary>
	/// 2枚目の戦闘結果
	/// </summary>
	public enum ADV_CARDSET_2_1_TYPE{
		/// <summary>
		/// The VICTORY and LOSE bases, 8 + 4, also total 12.
		/// </summary>
		VICTORY = 0,
		LOSE,
		COUNT,
	}

	/// <summary>
	/// 2枚目の宝箱の中身
	/// </summary>
	public enum ADV_CARDSET_2_2_TYPE{
		/// <summary>
		/// Bases exist for ITEM, MONEY and TRAP, 5 + 5 + 2 = 12. COUNT is 4.
		/// </summary>
		ITEM = 0,
		MONEY,
		DUST,
		TRAP,
		COUNT,
	}
	#endregion ADV_CARD
	#region ADV_PROC
	/// <summary>
	/// 冒険開始時のメッセージ
	/// </summary>
	public static string ADV_ACT_START_MESSAGE_ENEMY 	= "敌人！";
	/// <summary>
	/// Messages follow ADV_CARDSET_1_TYPE order: ENEMY, BOSS, TREASURE, NONE.
	/// </summary>
	public static string ADV_ACT_START_MESSAGE_BOSS = "强敌！";
	public static string ADV_ACT_START_MESSAGE_TREASURE = "宝箱！";
	public static string ADV_ACT_START_MESSAGE_NONE = "什么都没有・・・";
	/// <summary>
	/// バトル矢印半径
	/// </summary>
	public static int[] ADV_ACT_BATTLEARROW_ENEMY = {4,7};
	/// <summary>
	/// These arrays are static and not readonly, so a write to one element is seen by every later
	/// reader.
	/// </summary>
	public static int[] ADV_ACT_BATTLEARROW_STRONG = {8,13};

	/// <summary>
	/// 冒険行動種別
	/// </summary>
	public enum ADV_STEP{
		FIRST = 0,			//初回・リロール
		SECOND_BATTLE,		//成功時の戦闘
		SECOND_BOSS,		//成功時のボス
		SECOND_TREASURE		//獲得時に宝
	}


	#endregion ADV_PROC
	#endregion ADVENTURE

	#region ALBUM
	public static string SHEET_STAGE = "stageSheet";
	public static string SHEET_ENDING = "endingSheet";

	public static int ALB_MAX_STAGE_PAGE = 3;
	public static int ALB_MAX_ENDING_PAGE = 6;

	/// <summary>
	/// There are four ranges, and the starts 14, 17 and 20 match AGE_14, AGE_17 and AGE_20.
	/// Changing those ages leaves these labels as they are.
	/// </summary>
	public static string[] ALB_AGE_STRINGS = {
		"12岁～13岁",
		"14岁～16岁",
		"17岁～19岁",
		"20岁～21岁",
	};
	
	/// <summary>
	/// There are 23 names, matching ENDING_NUM. Changing one without the other breaks that match.
	/// </summary>
	public static string[] ENDING_NAME = {
		"村人",
		"骑士",
		"魔法师",
		"吟游诗人",
		"祭祀",
		"侦探",
		"将军",
		"魔道士",
		"名媛",
		"司教",
		"护卫",
		"圣骑士",
		"宫廷魔术师",
		"舞姫",
		"大主教",
		"暗杀者",
		"公主",
		"女王",
		"屠龙者",
		"魔王",
		"勇者",
		"大盗贼",
		"冒险家"
	};
	#endregion ALBUM

	#region PARAMETER
	/// <summary>
	/// 身長の値
	/// </summary>
	public static int MIN_GIRL_HEIGHT = 100;
	public static int MAX_GIRL_HEIGHT = 250;
	/// <summary>
	/// 体重の値
	/// </summary>
	public static int MIN_GIRL_WEIGHT = 25;
	public static int MAX_GIRL_WEIGHT = 150;
	/// <summary>
	/// B/W/Hの値
	/// </summary>
	public static int MIN_GIRL_BUST  = 40;
	public static int MAX_GIRL_BUST  = 130;
	public static int MIN_GIRL_WAIST = 30;
	public static int MAX_GIRL_WAIST = 100;
	public static int MIN_GIRL_HIP   = 40;
	public static int MAX_GIRL_HIP   = 130;
	#endregion PARMETER

	#region ITEM_WINDOW
	/// <summary>
	/// アイテム所持数の制限
	/// </summary>
	public static int MAX_CARRY_ITEMS = 10;
	#endregion ITEM_WINDOW

	#region RACING_NAME
	/// <summary>
	/// 対戦者名
	/// </summary>
	public static string[] OPPONENT_NAME = {
		"兰迪克","艾尔","尼克拉","杰米","恩美特",
		"特沃夫","迪瓦克","瓦勒","尤偲丹","诺格"
	};
	#endregion RACING_NAME

	#region URL
	/// <summary>
	/// ヘルプページ
	/// </summary>
	public static string URL_HELP = "http://game-studio.example/PocketGirl/pocketgirl_help.html";
	#endregion URL
}
