/*
 * A Unity asset that holds named sheets whose rows each carry only a message string. Splitting
 * that string is left to the code that reads it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// チュートリアルメッセージのシートデータ（Excelインポート形式）
/// </summary>
public class TutorialMessageData : ScriptableObject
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
		public string message;			//メッセージ（","区切り）
	}
}
