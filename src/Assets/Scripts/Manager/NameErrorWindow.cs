/*
 * Popup that moves itself under the Canvas at the centre with unit scale, and closes by destroying
 * itself once the button sound has started.
 */
using UnityEngine;
using UnityEngine.UI;

public class NameErrorWindow : MonoBehaviour {

	// Use this for initialization
	void Start () {
        gameObject.name = "NameErrorWindow";
        gameObject.transform.parent = GameObject.Find("Canvas").transform;
        gameObject.transform.localScale = new Vector2(1.0f, 1.0f);
        gameObject.transform.localPosition = new Vector2(0.0f, 0.0f);
    }

    public void SelectYes()
    {
        //決定音
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON, 0.7f);

        Destroy(this.gameObject);
    }
}
