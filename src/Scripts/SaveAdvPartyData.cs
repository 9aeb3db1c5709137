using System;
using System.Collections;

/// <summary>アドベンチャーのパーティ情報を保存しておくセーブクラス</summary>
[Serializable]
public class SaveAdvPartyData {
	public bool fistPartyFlg;//初回かどうか
	public ArrayList partys;//保存しておくアドベンチャーパーティ
	public bool advAvailableFlg;//アドベンチャー起動許可フラグ   false:不許可(24時間経過で許可) true:許可(時間制限外ならアドベンチャー起動可能)
	public DateTime lastAdvTime;//アドベンチャーが最後に起動された日時


/// <summary>コンストラクタで呼ばれる</summary>
	public SaveAdvPartyData(){
		partys = new ArrayList();
		fistPartyFlg = false;				//falseはスタート時からアドベンチャーをプレイできる
	}

	/// <summary>保存しておくパーティクラス</summary>
	[Serializable]
	public class PartyData{
		public AdvPartyData.Param partyDetail;
		public int objective;
		public int recruit;

		/// <summary>パーティの目的を文字列で取得する</summary>
		public string GetObjectiveString(){
			string target = string.Empty;

			switch(objective){
					case 0:
						target = Constant.ADV_OBJECTIVE_MONSTER;
						break;
					case 1:
						target = Constant.ADV_OBJECTIVE_TREASURE;
						break;
					default:
						break;
			}
			return target;
		}

		/// <summary>パーティの募集対象を文字列で取得する</summary>
		public string GetRecruitString(){
			string target = string.Empty;
			
			switch(recruit){
				case 0:
					target = Constant.ADV_RECRUIT_FIG;
					break;
				case 1:
					target = Constant.ADV_RECRUIT_MAG;
					break;
				case 2:
					target = Constant.ADV_RECRUIT_RNG;
					break;
				case 3:
					target = Constant.ADV_RECRUIT_BRD;
					break;
				case 4:
					target = Constant.ADV_RECRUIT_CLR;
					break;
				default:
					break;
			}
			return target;
		}

		/// <summary>パーティの募集対象をIntで取得する</summary>
		public int GetRecruit(){
			return recruit;
		}


	}
}
