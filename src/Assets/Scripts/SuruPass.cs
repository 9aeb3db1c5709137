using UnityEngine;

/// <summary>
/// 復帰位置（スル）
/// </summary>
public class SuruPass : MonoBehaviour {

	/// <summary>
	/// 冒険から戻ったら、置いてあるものを再表示する
	/// </summary>
	public void Show () {
		// Only direct children are reactivated; deeper objects keep their own active state.
		foreach (Transform child in transform) {
			child.gameObject.SetActive(true);
		}
	}
}
