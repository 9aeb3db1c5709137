/*
 * Serializable system settings kept behind getters and setters. Auto-save and sound start on, and
 * reviewFlg starts false by C# default. GameData.SaveSystem writes the object as a whole.
 */
using System;

/// <summary>ゲームの設定を保存しておくクラス（オートセーブ、サウンド等）</summary>
[Serializable]
public class SaveSystemData {
	private bool autoSave;		//オートセーブフラグ
	private bool sound;
	private bool reviewFlg;			//アンケートに答えたらtrue


	/// <summary>コンストラクタで呼ばれる</summary>
	public SaveSystemData(){
		autoSave = true;
		sound = true;
	}


	/// <summary>オートセーブ設定を取得する</summary>
	public bool GetAutoSave(){
		return autoSave;
	}

	/// <summary>サウンド設定を取得する</summary>
	public bool GetSoundFlg(){
		return sound;
	}

	/// <summary>オートセーブ設定を変更する</summary>
	public void SetAutoSave(bool flg){
		autoSave = flg;
	}

	/// <summary>サウンドを変更する</summary>
	public void SetSoundFlg(bool flg){
		sound = flg;
	}

	/// <summary>アンケートが終わったかを保存する</summary>
	public void SetReviewFlg(bool flg){
		reviewFlg = flg;
	}

	/// <summary>
	/// Returns the value SetReviewFlg last stored, or false if it was never called.
	/// </summary>
	public bool GetReviewFlg(){
		return reviewFlg;
	}

}
