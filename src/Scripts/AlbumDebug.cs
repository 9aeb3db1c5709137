/*
 * Debug button handler. After Start looks up the tagged GameData and GameManager objects, it marks
 * every stage, item entry and ending as unlocked in GameData and plays the select sound.
 */
using UnityEngine;

public class AlbumDebug : MonoBehaviour
{
	private GameData gameData;	//GameDataクラスの取得
	private GameManager gameManager;

	private void Start ()
	{
		gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
		
	}
	
	public void PushDebug(){
		for(int i =0; i < Constant.STAGE_NUM; i++){
			for(int j = 0; j < Constant.STAGE_TYPE ; j++){
				gameData.unlockStageData[i,j] = true;
			}
		}
		
		for(int i =0; i < gameData.itemCompAry.Length; i++) {
			Debug.Log(i);
			gameData.itemCompAry[i] = true;
		}

		
		for(int i = 0; i < gameData.unlockEndingData.Length; i++) {
			gameData.unlockEndingData[i] = true;
		}

		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
	}
}
