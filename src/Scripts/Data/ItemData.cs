using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// アイテムのシートデータ（Excelインポート形式）
/// </summary>
public class ItemData : ScriptableObject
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
		public int item_cd;				//アイテムコード（1から連番）
		public string item_name;		//アイテム名
		public int item_type;			//0:装備品 1:使用アイテム 2:その他
		public string icon;				//アイコン名（ItemIcon/）
		public string description;		//説明
		public int up_str;				//腕力補正
		public int up_int;				//知力補正
		public int up_dex;				//器用さ補正
		public int up_apl;				//魅力補正
		public int up_mrl;				//道徳補正
		public int rst_fatigue;			//疲労度（マイナスで回復）
		public float height;			//身長
		public float weight;			//体重
		public float bust;				//バスト
		public float waist;				//ウエスト
		public float hip;				//ヒップ
		public bool rst_adventure_cd;	//冒険クールタイムのリセット
		public int bug_size;			//バッグの最大所持数アップ
		public int favor;				//好感度（プレゼント）
		public int shop_type;			//1:ショップ 2:水晶ショップ それ以外:非売品
		public int buying_price;		//購入価格
		public int selling_price;		//売却価格（0より大きければ売却可）
		public int crystal_price;		//水晶価格
		public int drop_stage;			//冒険でドロップするステージ（3より大きければドロップしない）
	}
}
