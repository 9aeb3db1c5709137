/*
 * Item gallery popup: Awake renames it, centers it under ui_popup_place and finds ItemController,
 * SetItem fills the image, name and description from one item's data, and the close handler
 * destroys it.
 */
using UnityEngine;
using static SaveData;

/// <summary>
/// アイテム図鑑詳細
/// </summary>
public class AlbumItemDetail : MonoBehaviour {
	private ItemController itemController;
	public UnityEngine.UI.Image itemImg;
	public UnityEngine.UI.Text itemTxt;
	public UnityEngine.UI.Text nameTxt;

	private void Awake () {
		this.name = Constant.GO_ALBUM_DETAIL_WINDOW;
		transform.SetParent (GameObject.Find ("ui_popup_place").transform);
		transform.localScale = Vector2.one;
		transform.localPosition = Vector2.zero;
		// Found by object name, while the gallery pages look up the same GameData object by tag.
		itemController = GameObject.Find ("GameData").GetComponent<ItemController>();

		if (GoogleAnalytics.instance) {
			GoogleAnalytics.instance.LogScreen("AlbumItemDetail");
		}
	}

	/// <summary>
	/// アイテムから取得する
	/// </summary>
	public void SetItem (ItemData.Param itemDetail) {
		// The sprite is resolved from the item code rather than from an icon field.
		itemImg.sprite = itemController.GetItemSpriteFromCD(itemDetail.item_cd);
		nameTxt.text = itemDetail.item_name;
		itemTxt.text = itemDetail.description;
	}

	/// <summary>
	/// 図鑑を閉じる
	/// </summary>
	public void CloseItemDetail () {
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON, 0.7f);
		Destroy(gameObject);
	}
}
