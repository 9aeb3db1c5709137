/*
 * Confirmation popup for a birthday present, placed under the event window. SetPresentItemMsg or
 * SetPresentGoldMsg must be called first, since it sets itemFlg and the stored item or gold. On
 * OK, the object named "BirthEvent" receives RemovePresentItem or ExpendGold. Both buttons play a
 * click sound and destroy the popup after Constant.SOUND_WAIT.
 */
using UnityEngine;
using UnityEngine.UI;

public class PresentAlert : MonoBehaviour {
    public Text text;
    private SaveData.MyItemData selectItemData;
    private int selectGold;
    private bool itemFlg;

    // Use this for initialization
	void Start () {
        this.transform.SetParent(GameObject.Find(Constant.GO_EVENTWINDOW).transform);
        this.transform.localScale = Vector2.one;
        this.transform.localPosition = Vector2.zero;
    }

    public void SetPresentItemMsg(SaveData.MyItemData itemData)
    {
        itemFlg = true;
        selectItemData = itemData;
        // The prompt is written to the child named "Text", not to the public text field.
        this.transform.Find("Text").GetComponent<Text>().text = "【" + itemData.itemDetail.item_name + "】作为礼物送出。确认吗？";
    }

    public void SetPresentGoldMsg(int gold)
    {
        itemFlg = false;
        selectGold = gold;
        // Zero gold means giving nothing, and confirming still sends ExpendGold with 0.
        if (selectGold != 0)
        {
            this.transform.Find("Text").GetComponent<Text>().text = "【" + gold.ToString() + "G】作为礼物送出。确认吗？";
        }
        else
        {
            this.transform.Find("Text").GetComponent<Text>().text = "什么礼物都不送确认吗？";
        }
    }

    public void SelectItemOK()
    {
        if(itemFlg)
        {
            GameObject.Find("BirthEvent").SendMessage("RemovePresentItem", selectItemData);
            SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON, 0.7f);
            Invoke("DestroyWindow", Constant.SOUND_WAIT);
        }
        else
        {
            GameObject.Find("BirthEvent").SendMessage("ExpendGold", selectGold);
            SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON, 0.7f);
            Invoke("DestroyWindow", Constant.SOUND_WAIT);
        }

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
