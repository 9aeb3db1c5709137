using System;
using System.Collections;


/// <summary>実際に保存するセーブファイル</summary>
[Serializable]
public class SaveData {

	public ArrayList girlsArray;		//育てた娘のリスト

	public GirlsData girl;		//現在育成中の娘
	public int money;			//お金
	public int maxCarry;		//アイテム携帯数
	public int nowYear;			//現在の年
	public int nowMonth;		//現在の月
	public int nowWeek;			//現在の週
	public bool firstFlg;		//初回起動(娘育成開始)フラグ
	public bool tutoFlg_adv;	//アドベンチャーモードのチュートリアルを十分に見たかどうかのフラグ
	public bool tutoBattleFlg;	//バトルシーンチェンジの中にあるチュートリアル
	public ArrayList itemArray;	//持っているアイテムの配列
	public int unqItemNo;		//アイテムごとのユニークナンバー
	public bool[] itemCompAry;	//アイテム図鑑関数
	public string shopYearMonth;	//最後にアイテムを更新した年月
	public ArrayList shopItemArray;	//今月ショップで売っているアイテムの配列
	public bool[] serialGetAry;	//シリアルコードを取得したかどうかの配列
	public DateTime lastShareCrystalDay;	//最後に水晶を受け取った(日時)



	/// <summary>コンストラクタ</summary>
	public SaveData(){
		nowYear = 1300;
		nowMonth = 1;
		nowWeek = 1;
		money = 9999999;
		firstFlg = true;
		tutoFlg_adv = true;
		tutoBattleFlg = true;
		maxCarry = Constant.MAX_CARRY_ITEMS;
		// Catalogue indices must stay below ITEM_ALL_COUNT.
		itemCompAry = new bool[Constant.ITEM_ALL_COUNT];
		
		girlsArray = new ArrayList();
		
		// A new save already holds one girl born at the start date; she is both girl and the first
		// girlsArray entry, the same object.
		girl = new GirlsData();
		girl.birthYear = nowYear;
		girl.birthMonth = nowMonth;
		
		girlsArray.Add(girl);
		
		itemArray = new ArrayList();
		shopItemArray = new ArrayList();
		
		// Room for 100 serial-code flags; indices must stay below 100.
		serialGetAry = new bool[100];

		// Set one day before the current time when the save is created.
		lastShareCrystalDay = System.DateTime.Now.AddDays(-1d);
	}


	//娘ごとのステータスなど
	//娘プレイヤーの初期ステータス決める所はGameSettingへ移行
	[Serializable]
	public class GirlsData {
		public bool endFlg;		//終わっているかどうかのフラグ
		public string name;		//娘の名前
		public int age;			//年齢
		public int birthYear;	//生年月
		public int birthMonth;	//生年月
		public int renown;		//知名度
		public int strength;	//腕力
		public int intelligence;//知力
		public int dextality;	//器用さ
		public int appeal;		//魅力
		public int moral;		//道徳
		public float height;	//身長
		public float weight;	//体重
		public float bust;		//バスト
		public float waist;		//ウエスト
		public float hip;		//ヒップ
		public int hart;		//ここが0だったら娘との繋がりがかなり弱くなっている、1だったら繋がっているという判断
		public int fatigue;		//疲労度
		public int step;		//ステージ達成回数
		public int stage_1;		//ステージ1 達成数
		public int stage_2;		//ステージ2 達成数
		public int stage_3;		//ステージ3 達成数
		public int ending;		//エンディング
		public int specialEnding;	//特殊エンディング

		public int endYear;			//終了年月
		public int endMonth;		//終了年月
		public long equipItemNo;	//装備してるアイテムナンバー
		public string equipItemName;//装備してるアイテム名
		public int itemStr;			//アイテム補正
		public int itemInt;			//アイテム補正
		public int itemDex;			//アイテム補正
		public int itemApeal;		//アイテム補正
		public int itemMoral;		//アイテム補正
		public int itemJobSuccess;	//仕事成功率アップ
		public int itemLessonSuccess;//特別授業成功率アップ
		public int itemRestSuccess;	//休息回復率アップ


		//コンストラクタ
		public GirlsData(){
			name = string.Empty;
			// Base stats all start at 10 and renown at 0, below the 200 any non-villager ending
			// needs.
			age = 12;
			height = 140f;
			weight = 34f;
			bust = 50f;
			waist = 45f;
			hip  = 50f;
			renown =0;
			strength 	= 10;
			intelligence = 10;
			dextality 	= 10;
			appeal 		= 10;
			moral 		= 10;
			fatigue 	= 0;
			hart 		= 0;
			step		= 0;
		}

		/// <summary>娘がどのステージにいるかを返す</summary>
		public Constant.GROWTH_STAGE GetStage(){
			// Checks the latest stage first, so any nonzero stage_3 wins regardless of earlier
			// counts.
			if(stage_3 != 0){
				return Constant.GROWTH_STAGE.STAGE3;
			} else if(stage_2 != 0){
				return Constant.GROWTH_STAGE.STAGE2;
			} else if(stage_1 != 0){
				return Constant.GROWTH_STAGE.STAGE1;
			}
			return Constant.GROWTH_STAGE.STAGE0;
		}
	}


	//一つのアイテムのデータ
	[Serializable]
	public class MyItemData {
		/// <summary>
		/// Matched against GirlsData.equipItemNo, where 0 stands for nothing equipped.
		/// </summary>
		public long itemNo;
		public ItemData.Param itemDetail;
		public bool equiped;			//装備しているかどうか

	}

}
