/*
 * Row click handler: SelectItem sends this row to the item window's ItemProcess, which reads the
 * item number from the row's name.
 */
using UnityEngine;

public class ItemProcess : MonoBehaviour {

	//----------------------------------------------------------------------
	//Start関数
	//表示に使用
	//----------------------------------------------------------------------
	void Start () {
		transform.localScale = new Vector2(1,1);
	}

	public void SelectItem(){
		GameObject.Find(Constant.GO_MAIN_ITEM_WINDOW).SendMessage("ItemProcess",gameObject);
	}

}
