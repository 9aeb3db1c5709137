/*
 * Name-entry screen. Start fades a white cover image out over one second. PushNext trims the typed
 * name, checks it, stores it on the tagged GameData object and changes to GameMain after a short
 * delay.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class NameMakingManager : MonoBehaviour {
    public InputField nameIf;
    private string girlName;
    public GameObject nameErrorWindowPref;

    public Image filter;

	void Start () {
        Hashtable hash = new Hashtable();

        hash.Add("from", 1.0f);
        hash.Add("to", 0.0f);
        hash.Add("time", 1.0f);
        hash.Add("onupdate", "Filter");
        hash.Add("oncompletetarget", this.gameObject);
        hash.Add("oncomplete", "DeleteFilter");
        hash.Add("easetype", iTween.EaseType.linear);

        // Filter receives the tweened alpha each frame. DeleteFilter runs once the alpha reaches 0
        // and deactivates the image.
        iTween.ValueTo(this.gameObject, hash);
    }

    private void DeleteFilter()
    {
        this.filter.gameObject.SetActive(false);
    }

    private void Filter(float value)
    {
        this.filter.color = new Color(1f, 1f, 1f, value);
    }

	
	// Update is called once per frame
	void Update () {      
	}

    public void PushNext()
    {
        //決定音
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON, 0.7f);

        //名前を取得
        girlName = nameIf.text.Trim();
        
        //名前のチェック
        if (!isCheckName(girlName)) 
        {
            return;
        }

        //ゲームデータに登録
        GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>().activeGirl.name = girlName;        
        // MoveNext runs 0.3 s after the button sound starts. girlName is kept in the field so that
        // MoveNext can log it.
        Invoke("MoveNext", 0.3f);
    }

    private bool isCheckName(string name )
    {     
        //前後の半角スペースを除去
        name = name.Trim();

        //文字にチェック
        if (name.Length > 1 && name.Length <= 10)
        {
            return true;
        } 
        else 
        {
            Instantiate(nameErrorWindowPref);
            return false;
        }       
    }

    private void MoveNext()
    {
        //AnalyticsのScreenMakingにログをトラックする
        if (GoogleAnalytics.instance)
        {
            GoogleAnalytics.instance.LogScreen("NameMaking - " + this.girlName);
        }

        Application.LoadLevel("GameMain");
    }
}
