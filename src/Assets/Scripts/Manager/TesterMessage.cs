/*
 * Popup placed under ui_popup_place. On OK it calls EndGirlData(99) on the tagged GameData object
 * and returns to the NameMaking scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class TesterMessage : MonoBehaviour {

	// Use this for initialization
	void Awake () {
        transform.SetParent(GameObject.Find("ui_popup_place").transform);
        transform.localScale = new Vector2(1.0f, 1.0f);
        transform.localPosition = new Vector2(0.0f, 0.0f);
	}

    public void SelectOK()
    {
        GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>().EndGirlData(99);
        Application.LoadLevel("NameMaking");
    }
}
