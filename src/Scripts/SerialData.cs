/*
 * Table of serial codes filled in the constructor. Each SerialDataBase entry holds a key, a reward
 * type stored as an int from REWARD_TYPE, two reward numbers and a message.
 */
using UnityEngine;
using System.Collections;

public class SerialData{
	
	public ArrayList serialCode;
	
	/// <summary>シリアルコードで使われる（デバッグ用）</summary>
	public enum REWARD_TYPE{
		Crystal = 0,
		Money = 1,
		Item = 2,
	}
	
	public const string BADCODE_MESSAGE = "\r\nそのシリアルコードは存在しません。";
	public const string GOTCODE_MESSAGE = "\r\nそのシリアルコードは使用済です。";
	
	public SerialData()
	{
		serialCode=new ArrayList();
		
		//デバッグ
		SerialDataBase data1 = new SerialDataBase();
		
		data1.key="开始育成吧";
		// The reward type is stored as the enum's int value. rewardItemNo is never set for this
		// entry, so it stays at its default of 0.
		data1.rewardType = (int)REWARD_TYPE.Crystal;
		data1.rewardItems=10;
		data1.rewardMessage="提前预约的奖励！ 水晶原石10个入手了！ ";
		
		serialCode.Add(data1);
		
		
	}

	public class SerialDataBase
{
	public string key;
	public int rewardType;
	public int rewardItemNo;
	public int rewardItems;
	public string rewardMessage;
		
	
}
}
