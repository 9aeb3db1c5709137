/*
 * Keeps named sheets of ending rows as a Unity asset. Each row holds a background name, an ending
 * name and one message string, which stays unsplit here.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// エンディングのシートデータ（Excelインポート形式）
/// </summary>
public class EndingData : ScriptableObject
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
		public string ending_background;	//背景名（Ending/）
		public string end_message;		//エンディング名
		public string message;			//メッセージ（","区切り）
	}
}
