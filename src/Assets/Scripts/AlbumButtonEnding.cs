/*
 * Reads the number from the button's own name, e.g. btnEnding_7 gives 7, and passes it to its
 * grandparent's SelectEndingButton.
 */
using UnityEngine;

/// <summary>
/// エンディングボタン
/// </summary>
public class AlbumButtonEnding : MonoBehaviour {
	/// <summary>
	/// ボタンを押したらクリックされたボタンのボタンNoを伝える
	/// </summary>
	public void SelectThisButton () {
		int endingNo = int.Parse(name.Replace("btnEnding_", string.Empty));
		gameObject.transform.parent.parent.SendMessage("SelectEndingButton", endingNo);
	}
}
