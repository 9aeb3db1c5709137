using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// イベントのシートデータ（Excelインポート形式）
/// </summary>
public class EventData : ScriptableObject
{
	public List<Sheet> sheets = new List<Sheet> ();

	[System.SerializableAttribute]
	public class Sheet
	{
		public string name = string.Empty;
		public List<Param> list = new List<Param>();
	}

	[System.SerializableAttribute]
	public class Param
	{
		public int EventNo;				//イベント番号
		public string event_type;		//イベントタイプ（base, 場所名, ending など）
		public string event_name;		//イベント名
		public int event_str;			//発生条件：腕力
		public int event_int;			//発生条件：知力
		public int event_dex;			//発生条件：器用さ
		public int event_apl;			//発生条件：魅力
		public int event_mrl;			//発生条件：道徳（マイナスは以下）
		public int event_renown;		//発生条件：知名度
		public string event_background;	//背景（"-"でなし）
		public string event_bgm;		//BGM
		public string prefab;			//プレハブ（"-"でなし、"del"で削除）
		public string message;			//メッセージ（","区切り）
		public string choices;			//選択肢（"/"区切り、"-"でなし）
		public string face_no;			//選択肢ごとの表情（"/"区切り）
		public string NextLine;			//選択肢ごとの次の行（"/"区切り、"-"で終了）
		public string Result_Message;	//選択肢ごとの結果メッセージ（"/"区切り）
		public string result_str;		//選択肢ごとの腕力変化（"/"区切り）
		public string result_int;		//選択肢ごとの知力変化（"/"区切り）
		public string result_dex;		//選択肢ごとの器用さ変化（"/"区切り）
		public string result_apl;		//選択肢ごとの魅力変化（"/"区切り）
		public string result_mrl;		//選択肢ごとの道徳変化（"/"区切り）
		public string result_Likability;//選択肢ごとの好感度変化（"/"区切り）
		public string result_renown;	//選択肢ごとの知名度変化（"/"区切り）
		public string result_money;		//選択肢ごとのお金変化（"/"区切り）
		public string result_item;		//選択肢ごとの取得アイテムコード（"/"区切り、"-"でなし）
		public string ending_flg;		//選択肢ごとの特殊エンディング（"/"区切り、"-"でなし）
		public string toast_message;	//選択肢ごとのトースト（"/"区切り、"-"でなし）
	}
}
