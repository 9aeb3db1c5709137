/*
 * List row that, when tapped, plays the select sound and sends the index parsed from its
 * partyItem_N name to SelectParty on the adventure window; int.Parse throws if the name has
 * another form.
 */
using UnityEngine;

public class PartyListItem : MonoBehaviour {

	void Start () {
		//ウインドウの表示位置、サイズを設定
		transform.localScale = new Vector2 (1.0f, 1.0f);
	}

	//タッチされたら
	public void SelectParty(){
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT,0.7f);
		//名前からパーティ番号を割り出す
		int partyNo = int.Parse (this.name.Replace("partyItem_",""));

		//AdventureManagerに処理を渡す
		GameObject.Find (Constant.GO_MAIN_ADVENTURE_WINDOW).SendMessage ("SelectParty", partyNo);
	}



}
