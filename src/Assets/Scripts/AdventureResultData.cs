/*
 * Collects one adventure's totals while it runs. SetupAdvResultData resets the counters and stores
 * the stage, objective and recruit type. The battle and treasure handlers then add to them:
 * objectiveType chooses between two reward tables, and recruitType chooses which stat gets the
 * gain. AdventureResult later reads these fields to show and apply them.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 冒険結果
/// </summary>
public class AdventureResultData : MonoBehaviour {
	/// <summary>
	/// The change fields hold deltas that ReflectStatus adds to the active girl; they are not
	/// absolute stats.
	/// </summary>
	public int changeStr;
	public int changeInt;
	public int changeDex;
	public int changeApl;
	public int changeMrl;
	public int changeFat;
	public int battleCount;
	public int win;
	public int lose;
	public int money;
	public int chest;
	/// <summary>
	/// Holds MyItemData entries; it is created only by SetupAdvResultData, so that method must run
	/// before TreasureItem.
	/// </summary>
	public ArrayList items;
	public int girlStage;
	/// <summary>
	/// 0 selects the MHUNT rewards, any other value the THUNT rewards.
	/// </summary>
	public int objectiveType;
	/// <summary>
	/// Values 0 to 4 pick strength, intelligence, dexterity, appeal or moral; other values gain no
	/// stat.
	/// </summary>
	public int recruitType;
	private const int ENEMY_WIN_MHUNT_STATUS = 20;		// MHunt:ステータス中
	private const int ENEMY_WIN_MHUNT_GOLD = 20;
	private const int ENEMY_WIN_THUNT_STATUS = 5;		// THunt:ステータス小
	private const int ENEMY_WIN_THUNT_GOLD = 100;
	private const int BOSS_WIN_MHUNT_STATUS = 40;
	private const int BOSS_WIN_MHUNT_GOLD = 100;
	private const int BOSS_WIN_THUNT_STATUS = 10;
	private const int BOSS_WIN_THUNT_GOLD = 300;
	private const int TREASURE_MHUNT_STATUS = 10;
	private const int TREASURE_THUNT_STATUS = 3;
	private const int TREASURE_MHUNT_GOLD = 80;
	private const int TREASURE_THUNT_GOLD = 600;
	/// <summary>
	/// Losses and traps add these amounts straight to fatigue, whatever the recruit type.
	/// </summary>
	private const int LOSE_STATUS = 100;
	private const int TRAP_STATUS = 100;

	/// <summary>
	/// リザルト初期化
	/// </summary>
	public void SetupAdvResultData (int stage, int objective, int recruite) {
		// Every counter starts again from zero, so a previous adventure's totals are discarded.
		changeStr = 0;
		changeInt = 0;
		changeDex = 0;
		changeApl = 0;
		changeMrl = 0;
		changeFat = 0;
		battleCount = 0;
		win = 0;
		lose = 0;
		money = 0;
		chest = 0;
		items = new ArrayList();

		girlStage = stage;
		objectiveType = objective;
		recruitType = recruite;
	}

	/// <summary>
	/// 戦闘勝利
	/// </summary>
	public void BattleWin () {
		int addStatus = 0;
		int addGold = 0;
		// Example: a win with objective 0 adds 20 stat and 20 gold; any other objective adds 5
		// stat and 100 gold.
		if (objectiveType == 0) {
			addStatus = ENEMY_WIN_MHUNT_STATUS;
			addGold = ENEMY_WIN_MHUNT_GOLD;
		} else {
			addStatus = ENEMY_WIN_THUNT_STATUS;
			addGold = ENEMY_WIN_THUNT_GOLD;
		}

		battleCount ++;
		win ++;
		AddChangeStatus(addStatus);
		money = money + addGold;
	}

	/// <summary>
	/// ボス戦勝利
	/// </summary>
	public void BattleBossWin () {
		int addStatus = 0;
		int addGold = 0;
		// A boss win gives 40 stat and 100 gold for objective 0, otherwise 10 stat and 300 gold.
		if (objectiveType == 0) {
			addStatus = BOSS_WIN_MHUNT_STATUS;
			addGold = BOSS_WIN_MHUNT_GOLD;
		} else {
			addStatus = BOSS_WIN_THUNT_STATUS;
			addGold = BOSS_WIN_THUNT_GOLD;
		}
		
		battleCount ++;
		win ++;
		AddChangeStatus(addStatus);
		money = money + addGold;
	}

	/// <summary>
	/// 戦闘敗北
	/// </summary>
	public void BattleLose () {
		// A loss counts as a battle but gives no stat or gold, only 100 fatigue.
		battleCount ++;
		lose ++;
		changeFat = changeFat + LOSE_STATUS;
	}

	/// <summary>
	/// 宝箱の中身：お金
	/// </summary>
	public void TreasureMoney () {
		int addStatus = 0;
		int addMoney = 0;
		// A money chest gives 10 stat and 80 gold for objective 0, otherwise 3 stat and 600 gold.
		if (objectiveType == 0) {
			addStatus = TREASURE_MHUNT_STATUS;
			addMoney = TREASURE_MHUNT_GOLD;
		} else {
			addStatus = TREASURE_THUNT_STATUS;
			addMoney = TREASURE_THUNT_GOLD;
		}
		chest ++;
		AddChangeStatus(addStatus);
		money = money + addMoney;
	}
	
	/// <summary>
	/// 宝箱の中身：アイテム
	/// </summary>
	public void TreasureItem () {
		int addStatus = 0;
		if (objectiveType == 0) {
			addStatus = TREASURE_MHUNT_STATUS;
		} else {
			addStatus = TREASURE_THUNT_STATUS;
		}

		chest ++;
		AddChangeStatus(addStatus);

		ItemController itemController = GameObject.FindGameObjectWithTag("GameData").GetComponent<ItemController>();
		// The item is drawn by ItemController from the stage and objective given at setup.
		SaveData.MyItemData myItem = itemController.GetItemForAdventure(girlStage, objectiveType);	// 取得アイテム
		items.Add(myItem);	// アイテム格納
	}
	
	/// <summary>
	/// 宝箱の中身：トラップ
	/// </summary>
	public void TreasureTrap () {
		// A trap counts as a chest and adds fatigue but gives no stat.
		chest ++;
		changeFat = changeFat + TRAP_STATUS;
	}

	/// <summary>
	/// 育成タイプによって冒険リザルトの項目を引き上げ
	/// </summary>
	private void AddChangeStatus (int status) {
		// Only one stat grows per event; fatigue is never raised through this switch.
		switch (recruitType) {
		case 0:
			changeStr = changeStr + status;
			break;
		case 1:
			changeInt = changeInt + status;
			break;
		case 2:
			changeDex = changeDex + status;
			break;
		case 3:
			changeApl = changeApl + status;
			break;
		case 4:
			changeMrl = changeMrl + status;
			break;
		default:
			break;
		}
	}

}
