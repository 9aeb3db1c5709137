/*
 * Holds the whole game state in one object that survives scene loads, and moves it between working
 * fields and the serializable save classes. New fills the fields from newly built save objects.
 * Load fills them from FileController, using a default object for any save that comes back null.
 * The Save methods copy the fields back before writing. Other scripts find this object through the
 * GameData tag and read or change its public fields directly.
 */
using UnityEngine;
using System;
using System.Collections;


/// <summary>Assets/DontDestroyOnLoadでシーンチェンジしても削除されないオブジェクトを作る</summary>
[Serializable]
public class GameData : MonoBehaviour {

	/// <summary>
	/// Set in Awake from a component on the same object, and every save and load goes through it,
	/// so it must be there before any of them runs.
	/// </summary>
	FileController file;			//ファンクションクラスの呼び出し

	public SaveData saveData;		//セーブの大本になるシリアライズクラス
	public SaveMemoryData saveMemoryData;			//思い出セーブの大本になるクラス
	public SaveAdvPartyData saveAdvPartyData;		//アドベンチャーのパーティを保存しておくクラス
	public SaveData.GirlsData activeGirl;			//現在育成中の女の子

	public SaveSystemData systemData;				//システムデータを取得するクラス

	/// <summary>
	/// After New or Load this refers to the same ArrayList as saveData.girlsArray.
	/// </summary>
	public ArrayList girlAryData;	//既に育成した娘達を保存しておく(次回の娘にステータスを引き継ぐため)
	public ArrayList itemList = new ArrayList();	//所持しているアイテムのリスト
	public ArrayList shopItemList = new ArrayList();//ショップにあるアイテムのリスト

	public int crystal;
	public int money;
	public int year;				//現在の年
	public int month;				//現在の月
	public int week;				//現在の週
	public int maxCarry;			//アイテムの最大携帯数
	public bool[] itemCompAry;		//アイテム図鑑関数
	/// <summary>
	/// The first index is the stage and the second is the step within that stage, as DebugManager
	/// fills it.
	/// </summary>
	public bool[,] unlockStageData;	//アンロックするステージのリスト
	public bool[] unlockEndingData;	//アンロックするエンディングのリスト
	public int uniqueItemNo;		//アイテムごとのユニークナンバー
	public string shopYearMonth;	//最後にアイテムを更新した年月
	public bool advAvailableFlg;	//アドベンチャー起動許可フラグ   false:不許可(24時間経過で許可) true:許可(時間制限外ならアドベンチャー起動可能)
	public DateTime advLastDate;	//アドベンチャーが最後に起動された日時
	public bool[] serialGetAry;		//シリアルコードを取得したかどうかの配列
	public DateTime lastShareCrystalDay;	//最後に水晶を受け取った(日時)

	/// <summary>スタートしたときに一番最初に一回だけ呼ばれる</summary>
	void Awake () {
		gameObject.name = "GameData";
		file = gameObject.GetComponent<FileController>();
		// Keeps this object alive across scene changes.
		DontDestroyOnLoad(gameObject);
	}
	void Start () {}

	/// <summary>外部に公開されているセーブ関数</summary>
	public void SaveAllData(){
		// Writes the main save, then the unlock data, then the adventure timing, then the system
		// settings, each through FileController.
		Save();
		SaveMemory();
		SaveAdvParty();
		SaveSystem();

	}

	/// <summary>セーブファイルに情報を保存するための関数</summary>
	public void Save(){
		// Lists and arrays are assigned by reference, so saveData and the working fields share the
		// same objects afterwards.
		saveData.girlsArray = girlAryData;
		saveData.girl = activeGirl;
		saveData.money	= money;
		saveData.nowYear = year;
		saveData.nowMonth = month;
		saveData.nowWeek = week;
		saveData.itemArray = itemList;
		saveData.unqItemNo = uniqueItemNo;
		saveData.shopItemArray = shopItemList;
		saveData.shopYearMonth = shopYearMonth;
		saveData.maxCarry = maxCarry;
		saveData.itemCompAry = itemCompAry;
		saveData.serialGetAry = serialGetAry;
		saveData.lastShareCrystalDay = lastShareCrystalDay;

		file.save(saveData);
	}

	/// <summary>思い出データを保存する</summary>
	public void SaveMemory(){
		saveMemoryData.unlockStage = unlockStageData;
		saveMemoryData.unlockEnding = unlockEndingData;
		file.saveMemory(saveMemoryData);
	}

	/// <summary>アドベンチャーのパーティデータを保存する</summary>
	public void SaveAdvParty(){
		saveAdvPartyData.lastAdvTime = advLastDate;
		saveAdvPartyData.advAvailableFlg = advAvailableFlg;
		file.saveAdvParty(saveAdvPartyData);
	}

	/// <summary>システムデータを保存する</summary>
	public void SaveSystem(){
		file.saveSystem(systemData);
	}


	/// <summary>新規ゲーム</summary>
	public void New(){
		// Every save object is replaced with a default, which resets the date, money, items and
		// unlocks; crystal, advLastDate and advAvailableFlg are left as they were.
		systemData = new SaveSystemData();

		saveData = new SaveData();				//セーブファイルの設定
		saveMemoryData = new SaveMemoryData();	//思い出データの設定
		saveAdvPartyData = new SaveAdvPartyData();	//アドベンチャーパーティの設定

		girlAryData		= saveData.girlsArray;
		activeGirl		= saveData.girl;
		money 			= saveData.money;
		year			= saveData.nowYear;
		month			= saveData.nowMonth;
		week			= saveData.nowWeek;
		unlockStageData = saveMemoryData.unlockStage;
		unlockEndingData = saveMemoryData.unlockEnding;
		itemList		= saveData.itemArray;
		uniqueItemNo	= saveData.unqItemNo;
		shopItemList 	= saveData.shopItemArray;
		shopYearMonth 	= saveData.shopYearMonth;
		maxCarry		= saveData.maxCarry;
		itemCompAry		= saveData.itemCompAry;
		serialGetAry	= saveData.serialGetAry;
		lastShareCrystalDay = saveData.lastShareCrystalDay;

	}

	/// <summary>ロード</summary>
	public void Load(){
		// Any load that returns null is replaced with a default object, so a first run with no
		// files still ends with every field set.
		systemData = file.loadSystem();
		if(systemData == null){
			systemData		= new SaveSystemData();		//システム起動直後のセーブファイルが無いので必ずここを通る
		} 

		saveData	 	= file.load();				//保存されているセーブファイルがnullだったら
		if(saveData == null){
			saveData 	= new SaveData();			//新規でセーブファイルを作成
		}
		
		saveMemoryData= file.loadMemory();				//思い出メモリーを読み込む
		if(saveMemoryData == null){
			saveMemoryData = new SaveMemoryData();	//存在しなければ作る
		}
		
		saveAdvPartyData = file.loadAdvParty();			//アドベンチャーパーティを読み込む
		if(saveAdvPartyData == null){
			saveAdvPartyData = new SaveAdvPartyData();	//存在しなければ作る
		}
		// Crystals come from their own save, and only the count is kept; Save does not write
		// crystal back.
		SaveCrystalData crystalData = file.loadCrystal();	//水晶の数を読み込む
		if(crystalData == null){
			crystalData = new SaveCrystalData();	//存在しなければ作る
		}
		crystal = crystalData.GetCrystal();
		girlAryData		= saveData.girlsArray;
		activeGirl		= saveData.girl;
		money 			= saveData.money;
		year			= saveData.nowYear;
		month			= saveData.nowMonth;
		week			= saveData.nowWeek;
		unlockStageData = saveMemoryData.unlockStage;
		unlockEndingData = saveMemoryData.unlockEnding;
		itemList		= saveData.itemArray;
		uniqueItemNo	= saveData.unqItemNo;
		shopItemList 	= saveData.shopItemArray;
		shopYearMonth 	= saveData.shopYearMonth;
		advLastDate		= saveAdvPartyData.lastAdvTime;
		advAvailableFlg = saveAdvPartyData.advAvailableFlg;
		maxCarry		= saveData.maxCarry;
		itemCompAry		= saveData.itemCompAry;
		serialGetAry	= saveData.serialGetAry;
		lastShareCrystalDay = saveData.lastShareCrystalDay;
	}


	/// <summary>その娘の終了処理</summary>
	public void EndGirlData(int endingNo){
		// Records the ending on the current girl, along with the year and month she finished.
		activeGirl.ending = endingNo;	//育成終了処理
		activeGirl.endFlg = true;
		activeGirl.endYear = year;
		activeGirl.endMonth = month;
		
		//装備している装備を外す
		if(activeGirl.equipItemNo != 0){
			// Un-equips the first item in itemList whose itemNo matches. Each element is cast to
			// MyItemData, so a different element type would throw.
			foreach(SaveData.MyItemData i in itemList){
				if(i.itemNo == activeGirl.equipItemNo){
					i.equiped = false;
					break;
				}
			}
			activeGirl.equipItemNo = 0;
		}

		//次に育成する娘を作り
		SaveData.GirlsData nextGirl = new SaveData.GirlsData();
		// The next girl is born in the current year and month. She is appended to girlAryData,
		// where the finished girl stays as an earlier entry.
		nextGirl.birthYear = year;
		nextGirl.birthMonth = month;
		
		activeGirl=nextGirl;
		//次に育成する娘をリストに追加する
		girlAryData.Add(nextGirl);
	}

	/// <summary>月を進める</summary>
	public void TowardMonth(){
		//月が12になったら翌年の1月に巻き戻す
		month ++;
		// Only month 13 rolls over, so month 12 of 1300 becomes month 1 of 1301; week is left
		// unchanged.
		if(month == 13){
			month = 1;
			year ++;
		}
	}
}
