/*
 * Debug start screen that builds a fresh game state from typed values and then loads the GameMain
 * scene. Awake makes sure a GameData object exists. StartGame resets it with New and then
 * overwrites the date, the girl's profile and stats, money and the tutorial flags, so nothing from
 * an earlier save carries over.
 */
using UnityEngine;
using UnityEngine.UI;


public class DebugManager : MonoBehaviour {

	//GameDataのプレハブ
	public GameObject gameData;
	
	//フィールド
	//ゲーム
	public InputField ifYear;
	public InputField ifMonth;
	public InputField ifWeek;
	
	//娘
	public InputField ifBirthYear;
	public InputField ifBirthMonth;
	public InputField ifName;
	public InputField ifAge;
	public InputField ifHeight;
	public InputField ifWeight;
	public InputField ifBust;
	public InputField ifWaist;
	public InputField ifHip;
	public InputField ifRenown;
	public InputField ifStr;
	public InputField ifInt;
	public InputField ifDex;
	public InputField ifApeal;
	public InputField ifMoral;
	public InputField ifFatigue;
	
	//その他
	public InputField ifMoney;
	//娘に関する諸々の判定
	public InputField ifStage;
	public InputField ifStep;
	public InputField ifCrystal;
	public InputField ifSpeEnd;
	
	
	public void Awake () {
		
		GameObject data = GameObject.FindGameObjectWithTag("GameData");
		if(data == null){
			// The prefab is created only when no object tagged GameData exists, so coming back to
			// this scene does not make a second persistent GameData.
			Instantiate(gameData);
		}
	}
	
	/// <summary>各種フィールドの値に合わせてゲームを開始する</summary>
	public void StartGame(){
		
		GameData tempData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();
		// New must run first because it replaces activeGirl and every other field; anything
		// written before it would be lost.
		tempData.New();
		// int.Parse and float.Parse throw on an empty or non-numeric field, so every field except
		// the name must hold a number.
		tempData.year = int.Parse(ifYear.text);
		tempData.month = int.Parse(ifMonth.text);
		tempData.week = int.Parse(ifWeek.text);
		tempData.activeGirl.birthYear = int.Parse(ifBirthYear.text);
		tempData.activeGirl.birthMonth = int.Parse(ifBirthMonth.text);
		tempData.activeGirl.name = ifName.text;
		tempData.activeGirl.age = int.Parse(ifAge.text);
		tempData.activeGirl.height = float.Parse(ifHeight.text);
		tempData.activeGirl.weight = float.Parse(ifWeight.text);
		tempData.activeGirl.bust = float.Parse(ifBust.text);
		tempData.activeGirl.waist = float.Parse(ifWaist.text);
		tempData.activeGirl.hip = float.Parse(ifHip.text);
		tempData.activeGirl.renown = int.Parse(ifRenown.text);
		tempData.activeGirl.strength = int.Parse(ifStr.text);
		tempData.activeGirl.intelligence = int.Parse(ifInt.text);
		tempData.activeGirl.dextality = int.Parse(ifDex.text);
		tempData.activeGirl.appeal = int.Parse(ifApeal.text);
		tempData.activeGirl.moral = int.Parse(ifMoral.text);
		tempData.activeGirl.fatigue = int.Parse(ifFatigue.text);
		tempData.money = int.Parse(ifMoney.text);
		tempData.saveData.tutoFlg_adv = false;
		tempData.saveData.tutoBattleFlg = false;
		tempData.saveData.firstFlg = false;
		//特殊エンディングを受け取る条件フィールド
		int stage = int.Parse(ifStage.text);
		int step = int.Parse(ifStep.text);
		int sumStep = 0;
		
		// Step offsets are 0, 5 and 10 for stages 1, 2 and 3. For example, stage 2 with step 3
		// sets stage_2 to 3, sets step to 8 and unlocks unlockStageData[1,2]. Step must be at
		// least 1 and within the unlock array's second dimension. A stage outside 1 to 3 still
		// sets step to 0.
		if(step != 0 && stage != 0){
			switch(stage){
				case 1:
					tempData.activeGirl.stage_1 = step;
					sumStep = step;
					tempData.unlockStageData[0,step-1] = true;
					break;
				case 2:
					tempData.activeGirl.stage_2 = step;
					sumStep = 5 + step;
					tempData.unlockStageData[1,step-1] = true;
					break;
				case 3:
					tempData.activeGirl.stage_3 = step;
					sumStep = 10 + step;
					tempData.unlockStageData[2,step-1] = true;
					break;
				default:
					break;
			}
			tempData.activeGirl.step = sumStep;
		}

		tempData.activeGirl.specialEnding = int.Parse(ifSpeEnd.text);
		
		
		Application.LoadLevel("GameMain");
	}
}
