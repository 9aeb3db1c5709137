/*
 * Popup for one ending: Awake renames it and centers it under ui_popup_place, SetEnding fills in
 * its picture and title, and the close handler plays a sound and destroys it.
 */
using UnityEngine;

/// <summary>
/// エンディング図鑑拡大
/// </summary>
public class AlbumEndingDetail : MonoBehaviour {
	public UnityEngine.UI.Image spriteEnding;
	public UnityEngine.UI.Text title;

	private void Awake () {
		this.name = Constant.GO_ALBUM_ENDING_WINDOW;		// ゲームオブジェクト名
		transform.SetParent (GameObject.Find ("ui_popup_place").transform);
		transform.localScale = Vector2.one;
		transform.localPosition = Vector2.zero;

		if (GoogleAnalytics.instance) {
			GoogleAnalytics.instance.LogScreen("AlbumEndingDetail");
		}
	}

	public void SetEnding (int no) {
		// The number is padded to two digits, e.g. 7 loads ALBUM_FILE_ENDING plus "07", and the
		// same number indexes ENDING_NAME.
		Sprite endingSp = Resources.Load<Sprite>(Constant.ALBUM_FILE_ENDING + no.ToString("00"));
		spriteEnding.sprite = endingSp;
		title.text = Constant.ENDING_NAME[no];
		Resources.UnloadAsset(endingSp);
	}

	/// <summary>
	/// 図鑑を閉じる
	/// </summary>
	public void CloseAlbumDetail () {
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON, 0.7f);
		Destroy(gameObject);
	}
}
