/*
 * Reads the stage number from the button name, e.g. btnStage_3 gives 3, and sends it to its
 * grandparent's SelectStageButton.
 */
using UnityEngine;

/// <summary>
/// ステージボタン
/// </summary>
public class AlbumButtonStage : MonoBehaviour {
	/// <summary>
	/// ボタンを押したらクリックされたボタンのボタンNoを伝える
	/// </summary>
	public void SelectThisButton () {
		int stageNo = int.Parse(name.Replace("btnStage_", string.Empty));
		gameObject.transform.parent.parent.SendMessage("SelectStageButton", stageNo);
	}
}
