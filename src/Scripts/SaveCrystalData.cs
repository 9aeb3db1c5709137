/*
 * Serializable holder for the crystal count. It starts at zero, is read and written through
 * GetCrystal and SetCrystal, and GameData.Load reads it.
 */
using System;

/// <summary>水晶関係の情報を保存しておくセーブクラス</summary>
[Serializable]
public class SaveCrystalData {

	public int crystal;			//水晶の数

	/// <summary>コンストラクタ</summary>
	public SaveCrystalData(){
		this.crystal = 0;
	}

	/// <summary>水晶を設定する</summary>
	public void SetCrystal(int num)
	{
		crystal = num;
	}

	/// <summary>水晶を取得する</summary>
	public int GetCrystal()
	{
		return crystal;
	}
}
