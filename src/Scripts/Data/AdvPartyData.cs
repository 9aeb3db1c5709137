/*
 * Stores party settings as a Unity asset. It holds a list of sheets, and each sheet has a name and
 * a list of Param rows. Each row names a party and gives integer changes to the counts of several
 * card kinds.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// アドベンチャーパーティのシートデータ（Excelインポート形式）
/// </summary>
public class AdvPartyData : ScriptableObject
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
		public string name;				//パーティ名
		public int r1_enemy;			//1枚目：敵カードの増減
		public int r1_boss;				//1枚目：ボスカードの増減
		public int r1_treasure;			//1枚目：宝箱カードの増減
		public int r1_none;				//1枚目：何もなしカードの増減
		public int r2_1_victory;		//戦闘：勝利カードの増減
		public int r2_1_lose;			//戦闘：敗北カードの増減
		public int r2_2_item;			//宝箱：アイテムカードの増減
		public int r2_2_money;			//宝箱：お金カードの増減
		public int r2_2_trap;			//宝箱：トラップカードの増減
	}
}
