/*
 * Serializable record of adventure-mode state: the saved parties, a first-party flag, the
 * availability flag and the last launch time. Each PartyData pairs a party's detail row with an
 * objective and a recruit type stored as ints. It turns those ints into display text taken from
 * Constant.
 */
using System;
using System.Collections;

/// <summary>アドベンチャーのパーティ情報を保存しておくセーブクラス</summary>
[Serializable]
public class SaveAdvPartyData {
	public bool fistPartyFlg;//初回かどうか
	/// <summary>
	/// The constructor starts this list empty rather than null.
	/// </summary>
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
					case (int)Constant.ADV_OBJECTIVE_TYPE.MONSTER:
						target = Constant.ADV_OBJECTIVE_MONSTER;
						break;
					case (int)Constant.ADV_OBJECTIVE_TYPE.TREASURE:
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
				case (int)Constant.ADV_RECRUIT_TYPE.FIG:
					target = Constant.ADV_RECRUIT_FIG;
					break;
				case (int)Constant.ADV_RECRUIT_TYPE.MAG:
					target = Constant.ADV_RECRUIT_MAG;
					break;
				case (int)Constant.ADV_RECRUIT_TYPE.RNG:
					target = Constant.ADV_RECRUIT_RNG;
					break;
				case (int)Constant.ADV_RECRUIT_TYPE.BRD:
					target = Constant.ADV_RECRUIT_BRD;
					break;
				case (int)Constant.ADV_RECRUIT_TYPE.CLR:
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
