/*
 * Title screen. Unless testFlg is set, a logo and notice splash plays first; ViewTitle then
 * enables input handling, music and a blinking start image. Start loads save data and opens
 * Opening on a first run or GameMain otherwise. The reset path clears all PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TitleManager : MonoBehaviour {

    public GameObject logoSet, logoBg, logo, attentionSet;
    public GameObject resetWindowPref;
    public GameObject resetEndMsgPref;
    public Image startImg;

    bool startFlg; //startが押されたかのフラグ
    public bool testFlg;


    void Awake()
    {
        // With vSyncCount at 0, Unity applies targetFrameRate, capping the game at 60 fps.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 60;
    }

    // Use this for initialization
    void Start()
    {
        startFlg = false;       

        // testFlg hides the logo and notice at once and shows the title without the 9.5 s splash.
        if (!testFlg)
        {
            StartCoroutine("ViewLogoSplash");
        }
        else 
        {
            logoSet.SetActive(false);
            attentionSet.SetActive(false);
            ViewTitle();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Back and menu keys are ignored until ViewTitle has run.
        if (startFlg == false)
        {
            return;
        }

        //Andoroidの戻ってきたら(Escapeキー)
        if (Input.GetKey(KeyCode.Escape) || 
            Input.GetKey(KeyCode.Menu))
        {
            // GetKey is true on every frame the key is held, so this call repeats for as long as
            // the key is pressed.
            GameObject.FindGameObjectWithTag("APPC").GetComponent<AppCManager>().ShowAppExitWindow();
        }
    }

    IEnumerator ViewLogoSplash(){
        Hashtable hash = new Hashtable();

        hash.Add("from", 0.0f);
        hash.Add("to", 1.0f);
        hash.Add("time", 2.0f);
        hash.Add("onupdate", "SplashLogo");
        hash.Add("easetype", iTween.EaseType.linear);

        iTween.ValueTo(this.gameObject, hash);

        // The logo fades in over 2 s and holds for 0.5 s. Then the logo fades out, followed by the
        // logo background, each over 1 s.
        yield return new WaitForSeconds(2.5f);

        hash = new Hashtable();

        hash.Add("from", 1.0f);
        hash.Add("to", 0.0f);
        hash.Add("time", 1.0f);
        hash.Add("onupdate", "SplashLogo");
        hash.Add("easetype", iTween.EaseType.linear);

        iTween.ValueTo(this.gameObject, hash);

        yield return new WaitForSeconds(1.0f);


        hash = new Hashtable();

        hash.Add("from", 1.0f);
        hash.Add("to", 0.0f);
        hash.Add("time", 1.0f);
        hash.Add("onupdate", "SplashLogoBg");
        hash.Add("easetype", iTween.EaseType.linear);

        iTween.ValueTo(this.gameObject, hash);

        yield return new WaitForSeconds(1.0f);

        // Hiding logoSet exposes the notice. The notice stays fully visible for 3 s, then fades
        // over 2 s, so the title appears after 2.5 + 1 + 1 + 3 + 2 = 9.5 s.
        logoSet.SetActive(false);

        yield return new WaitForSeconds(3.0f);


        hash = new Hashtable();

        hash.Add("from", 1.0f);
        hash.Add("to", 0.0f);
        hash.Add("time", 2.0f);
        hash.Add("onupdate", "SplashAttention");
        hash.Add("easetype", iTween.EaseType.linear);

        iTween.ValueTo(this.gameObject, hash);

        yield return new WaitForSeconds(2.0f);

        attentionSet.SetActive(false);

        ViewTitle();
    }

    private void ViewTitle()
    {
        //AnalyticsのTitleにログをトラックする
        if (GoogleAnalytics.instance)
        {
            GoogleAnalytics.instance.LogScreen("Title");
        }

        startFlg = true;
        SoundManager.Instance.PlayBGM(SoundManager.ENUM_BGM.TITLE, 0.6f, true);

        Hashtable hash = new Hashtable();

        hash.Add("from", 1.0f);
        hash.Add("to", 0.0f);
        hash.Add("time", 1.0f);
        // pingPong makes the start image pulse from 1 to 0 and back, one second each way, until
        // the scene changes.
        hash.Add("looptype", iTween.LoopType.pingPong);
        hash.Add("onupdate", "BlinkStartImg");
        hash.Add("easetype", iTween.EaseType.linear);

        iTween.ValueTo(this.gameObject, hash);
    }

    private void SplashLogo(float value)
    {
        logo.GetComponent<Image>().color = new Color(1f, 1f, 1f, value);
    }

    private void SplashLogoBg(float value)
    {
        logoBg.GetComponent<Image>().color = new Color(1f, 1f, 1f, value);
    }

    private void SplashAttention(float value)
    {
        // Children are looked up by name on every tween update.
        GameObject bg = attentionSet.transform.Find("bg").gameObject;
        GameObject text = attentionSet.transform.Find("Text").gameObject;

        bg.GetComponent<Image>().color = new Color(1f, 1f, 1f, value);
        // The notice text fades as black and its background as white.
        text.GetComponent<Text>().color = new Color(0f, 0f, 0f,value);
    }

    private void BlinkStartImg(float value)
    {
        startImg.color = new Color(1.0f, 1.0f, 1.0f, value);
    }

    public void PushStart()
    {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON, 0.7f);

        // Load runs before firstFlg is read, so the flag comes from the stored save data. GameData
        // is found here by object name rather than by tag.
        GameObject.Find("GameData").GetComponent<GameData>().Load();       
        if (GameObject.Find("GameData").GetComponent<GameData>().saveData.firstFlg)
        {
            //オープニング
            Application.LoadLevel("Opening");
        } else {
            Application.LoadLevel("GameMain");
        }
    }

    public void PushReset()
    {
        // Only shows the reset window; ProcReset does the deletion.
        Instantiate(resetWindowPref);
    }

    public void ProcReset()
    {
        // Deletes every PlayerPrefs key stored for the app.
        PlayerPrefs.DeleteAll();
        Instantiate(resetEndMsgPref);
    }

    public void PushDebug()
    {
        Application.LoadLevel("DebugScene");
    }
}
