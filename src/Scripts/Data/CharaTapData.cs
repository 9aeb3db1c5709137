using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 娘をタップしたときの反応のシートデータ（Excelインポート形式）
/// </summary>
public class CharaTapData : ScriptableObject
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
		public int place;				//0:頭 1:胸 2:その他
		public int face;				//表情番号
		public string message;			//メッセージ
		public int loveflg;				//1:好感度アップ 2:好感度ダウン それ以外:変化なし
	}
}
