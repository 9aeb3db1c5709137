/*
 * Stores, as a Unity asset, named sheets of rows that each pair a step value with a face number
 * and a message. The sheet list and each row list start empty rather than null.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 娘の表情が自動で変わるときのシートデータ（Excelインポート形式）
/// </summary>
public class CharaFaceData : ScriptableObject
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
		public int step;				//娘のステップ（0～15）
		public int face;				//表情番号
		public string message;			//メッセージ
	}
}
