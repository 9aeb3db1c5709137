using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// スケジュールのシートデータ（Excelインポート形式）
/// </summary>
public class ScheduleDatas : ScriptableObject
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
		public string name;				//スケジュール名
		public int type;				//0:仕事 1:レッスン 2:休暇
		public string icon;				//アイコン名
		public bool stage_flg_0;		//ステージ0で表示
		public bool stage_flg_1;		//ステージ1で表示
		public bool stage_flg_2;		//ステージ2で表示
		public bool stage_flg_3;		//ステージ3で表示
		public int status_str;			//腕力変化
		public int status_int;			//知力変化
		public int status_dex;			//器用さ変化
		public int status_apeal;		//魅力変化
		public int status_moral;		//道徳変化
		public int status_fatigue;		//疲労度変化
		public int actionPlace;			//行動場所
		public string actionText;		//行動名
		public int reward;				//報酬（マイナスは費用）
		public int success_rate;		//成功率
		public float height;			//身長変化
		public float weight;			//体重変化
		public float bust;				//バスト変化
		public float waist;				//ウエスト変化
		public float hip;				//ヒップ変化
	}
}
