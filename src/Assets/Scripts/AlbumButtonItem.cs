/*
 * Reads the item code from the button name, e.g. btnItem_12 gives 12, and sends it to its
 * grandparent's SelectItemButton.
 */
using UnityEngine;

/// <summary>
/// アイテムボタン
/// </summary>
public class AlbumButtonItem : MonoBehaviour {
	/// <summary>
	/// ボタンを押したらクリックされたボタンのボタンNoを伝える
	/// </summary>
	public void SelectThisButton () {
		int itemCd = int.Parse(name.Replace("btnItem_", string.Empty));
		gameObject.transform.parent.parent.SendMessage("SelectItemButton", itemCd);
	}
}
