/*
 * Confirmation popup for an inventory item. SetSelectItme stores the item and words the prompt by
 * item type: type 0 asks to equip, type 1 asks to use. The OK handlers pass the stored item to the
 * main item window by SendMessage. Every button plays a click sound and destroys the popup after
 * Constant.SOUND_WAIT.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemAlert : MonoBehaviour
{
    public Text text;
    private SaveData.MyItemData selectItemData;

    // Use this for initialization
    void Start()
    {
        // On Start the popup moves itself under the popup place and resets its scale and position.
        this.transform.SetParent(GameObject.Find(Constant.GO_UI_POPUP_PLACE).transform);
        this.transform.localScale = new Vector2(1f, 1f);
        this.transform.localPosition = new Vector2(0, 0);
    }

    public void SetSelectItme(SaveData.MyItemData itemData)
    {
        selectItemData = itemData;
        // Item types other than 0 and 1 leave the text as it was.
        switch (selectItemData.itemDetail.item_type)
        {
            case 0:
                text.text = "【" + selectItemData.itemDetail.item_name + "】将要装备。确认吗？";
                break;
            case 1:
                text.text = "【" + selectItemData.itemDetail.item_name + "】将要使用。确认吗？";
                break;
        }
    }


    public void UseItemOK()
    {
        GameObject.Find(Constant.GO_MAIN_ITEM_WINDOW).SendMessage("UseItem", selectItemData);
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON, 0.7f);
        // Invoke delays removal of the popup by SOUND_WAIT seconds after the click sound starts.
        Invoke("DestroyWindow", Constant.SOUND_WAIT);
    }

    public void EquipItemOK()
    {
        GameObject.Find(Constant.GO_MAIN_ITEM_WINDOW).SendMessage("EquipItem", selectItemData);
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON, 0.7f);
        Invoke("DestroyWindow", Constant.SOUND_WAIT);
    }

    public void SelectNO()
    {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON, 0.7f);
        Invoke("DestroyWindow", Constant.SOUND_WAIT);
    }

    private void DestroyWindow()
    {
        Destroy(this.gameObject);
    }
}
