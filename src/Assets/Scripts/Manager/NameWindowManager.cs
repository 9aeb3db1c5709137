/*
 * Window that shows the current input field text. Submitting stores that text as the active girl's
 * name and loads GameMain; cancelling only removes the window.
 */
using UnityEngine;
using UnityEngine.UI;

public class NameWindowManager : MonoBehaviour {
    NameMakingManager nameMaking;
    public Text nametxt;
    string girlName = string.Empty;

	// Use this for initialization
	void Start () {
        gameObject.name = "NameWindow";
        gameObject.transform.parent = GameObject.Find("Canvas").transform;
        gameObject.transform.localScale = new Vector2(1.0f, 1.0f);
        gameObject.transform.localPosition = new Vector2(0.0f, 0.0f);
        nameMaking = GameObject.Find("Canvas").GetComponent<NameMakingManager>();

        // The name is read once here, so edits made to the input field after the window opens are
        // not used on submit.
        girlName = GameObject.Find("nameInputField").GetComponent<InputField>().text;
        nametxt.text = girlName;
    }

    public void PushNameWindowSubmit()
    {
        GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>().activeGirl.name = girlName;
        Application.LoadLevel("GameMain");
    }

    public void PushNameWindowCancel()
    {
        Destroy(this.gameObject);
    }
}
