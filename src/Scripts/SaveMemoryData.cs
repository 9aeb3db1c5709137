/*
 * Serializable unlock record: stage flags sized STAGE_NUM by STAGE_TYPE and ending flags sized
 * ENDING_NUM, all false when new.
 */
using System;

[Serializable]
public class SaveMemoryData
{
	//セーブ識別番号とアンロック中か記録するフラグ
	public bool[,] unlockStage;
	public bool[] unlockEnding;

	public SaveMemoryData(){
		unlockStage = new bool[Constant.STAGE_NUM,Constant.STAGE_TYPE];
		unlockEnding = new bool[Constant.ENDING_NUM];
	}
}
