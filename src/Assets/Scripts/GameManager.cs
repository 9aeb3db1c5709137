/*
 * Runs the main game screen. Awake sets the frame rate, finds the persistent game-data object,
 * loads the title scene if that object is missing, and starts fetching the adventure recharge time
 * from the network. Start spawns the character prefab for the current step and, on first play or
 * during the adventure tutorial, the tutorial set. PassTime advances one month in a fixed order:
 * UI month, adventure party rebuild, pre-ending notice, growth, face reset, then save. On
 * birthdays at 14, 17 and 20, growth runs ChangeCharaStage, which picks the highest stat, records
 * the unlock and swaps the character prefab.
 */
using UnityEngine;
using System;
using System.Collections;


public class GameManager : MonoBehaviour
{
    // 何秒後にスケジュールの変更を行うか
    private const float TIME_SECOND = 60;
    /// <summary>
    /// Seconds accumulated by Update between adventure-timer checks.
    /// </summary>
    private float timer;

    public bool test;

    public GameObject gameObj;
    public GameObject tutorialSet;
    public GameObject endingSet;
    public GameObject testFilterPref; //テストのために追加

    public GameObject endingBeforeMonth;

    private GameData gameData;
    private UIManager ui;
    private EventController eventController;

    public GameObject toast;

    public bool TestFlg;

    /// <summary>
    /// The cooldown in seconds. It keeps the constant default unless GetNetworkAdvTime reads a
    /// non-empty response.
    /// </summary>
    private float adventureTime = Constant.ADV_CHARGE_TIME;


    /*-----------------------
    Main Function
    -----------------------*/
    private void Awake()
    {
        QualitySettings.vSyncCount = 0;
        // vSync is turned off here because Unity ignores targetFrameRate while vSyncCount is
        // nonzero.
        Application.targetFrameRate = 25;

        if (GoogleAnalytics.instance)
        {
            GoogleAnalytics.instance.LogScreen("GameMain");
        }

        if (GameObject.FindGameObjectWithTag(Constant.GO_GAME_DATA))
        {
            gameObj = GameObject.FindGameObjectWithTag(Constant.GO_GAME_DATA);
        }
        else
        {
            Application.LoadLevel(Constant.SCENE_TITLE);
        }

        ui = GameObject.FindGameObjectWithTag(Constant.GO_UI).GetComponent<UIManager>();

        // EventController is taken from the game-data object, not from this object.
        eventController = gameObj.GetComponent<EventController>();

        StartCoroutine("GetNetworkAdvTime");
    }

    void Start()
    {
        gameData = gameObj.GetComponent<GameData>();

        SoundManager.Instance.PlayBGM(SoundManager.ENUM_BGM.MAIN,0.6f,true);

        // The prefab path is CHARA_PREFAB + "chara" + step, so step 9 loads "chara9".
        // ChangeCharaStage uses the same naming.
        Instantiate(Resources.Load(Constant.CHARA_PREFAB + "chara" + gameData.activeGirl.step));

        //タイマー

        DateTime nowDate = DateTime.Now;

        // If fewer than ADV_CHARGE_TIME seconds have passed since the last adventure, the
        // adventure button starts disabled.
        double sec = (nowDate - gameData.advLastDate).TotalSeconds;
        
        //時間が足りていなければ直接呼ぶ
        if (sec < Constant.ADV_CHARGE_TIME)
        {
            ChangeBtnAdvToCharge();
        }
        gameData.SaveAllData();
        // A first play starts the tutorial from the beginning. Otherwise, a pending adventure
        // tutorial resumes at story count 12.
        if (gameData.saveData.firstFlg)
        {
            GameObject tutoObj = Instantiate(tutorialSet) as GameObject;
            tutoObj.name = Constant.GO_TUTORIAL_SET;
            tutoObj.transform.SetParent(GameObject.Find(Constant.SET_UI).transform);
            tutoObj.transform.localScale = new Vector2(1f, 1f);
            tutoObj.transform.localPosition = new Vector2(0, 0);
        }
        else if (!gameData.saveData.firstFlg && gameData.saveData.tutoFlg_adv)
        {
            GameObject tutoObj = Instantiate(tutorialSet) as GameObject;
            tutoObj.name = Constant.GO_TUTORIAL_SET;
            tutoObj.transform.SetParent(GameObject.Find(Constant.SET_UI).transform);
            tutoObj.transform.localScale = new Vector2(1f, 1f);
            tutoObj.transform.localPosition = new Vector2(0, 0);
            tutoObj.GetComponent<TutorialManager>().SetTutorialStoryCount(12);
        }
    }

    private IEnumerator GetNetworkAdvTime()
    {
        WWW data = new WWW(Constant.ADV_CHARGE_TIME_DATA);
        
        // This waits until the request has finished.
        yield return data;

        //エラーチェック
        if (!string.IsNullOrEmpty(data.error))
        {
            // On a request error, the default cooldown stays in effect.
            adventureTime = Constant.ADV_CHARGE_TIME;
            yield break;
        }


        if (data.text == null || data.text.Trim() == String.Empty)
        {
            
            adventureTime = Constant.ADV_CHARGE_TIME;
        }
        else
        {
            // The response body is read as a number of seconds.
            adventureTime = float.Parse(data.text);
        }
    }

    void Update()
    {
        timer = timer + Time.deltaTime;
        if (TIME_SECOND >= timer)
        {
            //経過時間を初期化
            timer = 0f;
            
            //アドベンチャーのタイマー
            CheckAdventureTimer();
        }

        
        // In Unity, KeyCode.Escape is also the Android back button.
        if (Input.GetKey(KeyCode.Escape)
        || Input.GetKey(KeyCode.Menu))
        {
            GameObject.FindGameObjectWithTag(Constant.GO_APPC).GetComponent<AppCManager>().ShowAppExitWindow();
        }
    }

    public void ChangeBtnAdvToCharge()
    {
        //アドベンチャーをタイマーに変更
        ui.SetAdvDiable();
    }

    private void CheckAdventureTimer()
    {
        DateTime date = DateTime.Now;

        // The adventure becomes available once the elapsed seconds reach adventureTime. Before
        // that, the button stays disabled and the timer is given the full adventureTime.
        double sec = (date - gameData.advLastDate).TotalSeconds;

        if (sec >= adventureTime)
        {
            //ADV可能
            gameData.advAvailableFlg = true;
            
            //ADV可能なら
            ui.SetAdvEnable();
            
        }
        else
        {

            ui.SetAdvDiable();
            ui.SetAdvTimer(adventureTime);
        }
    }

    public void PassTime()
    {
        // firstFlg is cleared and saved on the first month that passes, so Start no longer opens
        // the tutorial from the beginning.
        if (gameData.saveData.firstFlg)
        {
            gameData.saveData.firstFlg = false;
            gameData.Save();
        }

        // A tutorial set that is still open is replaced by a new one resumed at story count 12.
        if (gameData.saveData.tutoFlg_adv && GameObject.Find(Constant.SET_UI).transform.Find(Constant.GO_TUTORIAL_SET))
        {
            Destroy(GameObject.Find(Constant.SET_UI).transform.Find(Constant.GO_TUTORIAL_SET).gameObject);
            GameObject tutoObj = Instantiate(tutorialSet) as GameObject;
            tutoObj.name = Constant.GO_TUTORIAL_SET;
            tutoObj.transform.SetParent(GameObject.Find(Constant.SET_UI).transform);
            tutoObj.transform.localScale = new Vector2(1f, 1f);
            tutoObj.transform.localPosition = new Vector2(0, 0);
            tutoObj.GetComponent<TutorialManager>().SetTutorialStoryCount(12);
        }

        SoundManager.Instance.PlayBGM(SoundManager.ENUM_BGM.MAIN,0.6f, true);
        ui.AddMonth();
        // The party is reset before it is rebuilt, and both messages go to components on this
        // object.
        gameObject.SendMessage("ResetAdventureParty");
        gameObject.SendMessage("MakeAdventureParty");
        // The notice check runs before GrowupProc, so it sees the age from before any birthday
        // increment.
        JudgeEndingBeforeMonth();
        GrowupProc();

        GameObject.Find("chara").SendMessage("ChangeBaseFace");
        
        // Saving comes after growth, so the new age and step are stored.
        gameObj.SendMessage("SaveAllData");
        // The review check only starts from age 14.
        if (gameData.activeGirl.age >= Constant.AGE_14)
        {
            ui.CheckReViewSet();
        }
    }

    /*-----------------------
    Grow Childs Proccess
    -----------------------*/
    private void GrowupProc()
    {
        // In the birth month the age goes up by one. Reaching 14, 17 or 20 starts ChangeCharaStage
        // with stage 0, 1 or 2, and reaching 22 spawns the ending. Other ages only go up by one.
        SaveData.GirlsData girl = gameData.activeGirl;

        //22歳を迎えるならエンディング再生
        if (girl.age >= Constant.AGE_22)
        {
            Instantiate(endingSet);
        }

        //誕生日判定
        if (girl.birthMonth == gameData.month)
        {
            //年齢をインクリメント
            girl.age += 1;

            //成長判定
            switch (girl.age)
            {
                //21で何もしない
                case Constant.AGE_21:

                    break;
                    //14になったら成長プロセスへ
                case Constant.AGE_14:
                    //グラフィック処理
                    StartCoroutine(Constant.CHANGE_CHARA_STAGE, 0);
                    break;
                    //17になったら成長プロセスへ
                case Constant.AGE_17:
                    //グラフィック処理
                    StartCoroutine(Constant.CHANGE_CHARA_STAGE, 1);
                    break;
                    //20になったら成長プロセスへ
                case Constant.AGE_20:
                    //グラフィック処理
                    StartCoroutine(Constant.CHANGE_CHARA_STAGE, 2);
                    break;
                    //22になるならエンディング再生
                case Constant.AGE_22:
                    Instantiate(endingSet);
                    break;

            }
        }
    }


    //エンディングシナリオ前の1ヶ月前ならエンディング解放
    private void JudgeEndingBeforeMonth()
    {
        SaveData.GirlsData girl = gameData.activeGirl;

        // The same wrap as in EventController: birth month 1 gives month 12. The notice appears in
        // the last month before the 22nd birthday.
        int lastMonth = girl.birthMonth - 1;

        if(lastMonth==0)
        {
            lastMonth = 12;
        }
        if(girl.age==Constant.AGE_21&&lastMonth==gameData.month)
        {
            GameObject obj = Instantiate(endingBeforeMonth) as GameObject;
            obj.transform.SetParent(GameObject.Find(Constant.GO_UI_POPUP_PLACE).transform);
            
        }
    }

    /*-----------------------
    Chage Scene Functions
    -----------------------*/
    //指定した成長ステージへプロセス
    private IEnumerator ChangeCharaStage(int stageNo)
    {
        SaveData.GirlsData girl = gameData.activeGirl;

        int nowStep = girl.step;

        //一番能力値の高い種類だけ解放する
        int maxNum = girl.strength;
        // Only base stats count, not item bonuses. Ties go to the earlier stat because each test
        // uses a strict greater-than, in the order strength 1, intelligence 2, dextality 3, appeal
        // 4, moral 5. For example, str 50, int 50 and dex 40 give index 1.
        int index = 1;
        if (girl.intelligence > maxNum)
        {
            maxNum = girl.intelligence;
            index = 2;
        }
        if (girl.dextality > maxNum)
        {
            maxNum = girl.dextality;
            index = 3;
        }
        if (girl.appeal > maxNum)
        {
            maxNum = girl.appeal;
            index = 4;
        }
        if (girl.moral > maxNum)
        {
            maxNum = girl.moral;
            index = 5;
        }


        //ステージ進化前のキャラクターへフォーカスを当てる
        int girlStep = 0;

        // Stage 0 gives step index (1 to 5), stage 1 gives 5 + index and stage 2 gives 10 + index.
        // For example, appeal highest at 17 gives step 9. The unlock is stored at row stageNo,
        // column index - 1.
        switch (stageNo)
        {
            //14
            case 0:
                girl.stage_1 = index;
                girlStep = index;

                //ユーザーデータのアンロックに追加
                gameData.unlockStageData[0,index-1] = true;

                //テスト用

                if (TestFlg)
                {
                    Instantiate(testFilterPref);
                }

                break;
            //17
            case 1:
                girl.stage_2 = index;
                girlStep = 5 + index;

                //ユーザーデータのアンロックに追加
                gameData.unlockStageData[1,index-1] = true;

                break;
            //20
            case 2:
                girl.stage_3 = index;
                girlStep = 10 + index;

                //ユーザーデータのアンロックに追加
                gameData.unlockStageData[2,index-1] = true;

                break;

        }

        girl.step = girlStep;

        // The current character fades out and there is a 0.5 second wait before the new step's
        // prefab is created.
        GameObject.Find("chara").SendMessage("FadeOutChara");

        yield return new WaitForSeconds(0.5f);
        
        Instantiate(Resources.Load(Constant.CHARA_PREFAB + "chara" + girl.step));
        
    }

    public void ShowToast(string message)
    {
        // The toast's text is passed to the new object by SendMessage.
        GameObject obj = Instantiate(toast) as GameObject;
        obj.SendMessage("SetMessage",message);
    }
}
