/*
 * Chooses and opens the event for the current month of the active girl. JudgeEvent is the entry
 * point: by month and age it opens the year-end event, builds the ending-candidate list, opens the
 * birthday event or rolls a small event, and it hands control to GameManager.PassTime when no
 * event is due. Each event gets a fresh window built from eventSet, and that window's EventManager
 * is kept so NextEvent can feed it further rows. CreateSmallEventList must run before SmallEvent,
 * because it creates the pool that small events are drawn from. The public flags tell other
 * components which kind of event is running, and JudgeNextEvent clears the year-end and ending
 * flags.
 */
using UnityEngine;
using System.Collections;

public class EventController : MonoBehaviour {

    //1ヶ月に起こるイベントの確率
    private const int EVENT_RATE = 15;

    private GameData gameData;
    private GameManager gameManager;
    public GameObject eventSet;
    /// <summary>
    /// Rows are addressed by position inside the sheet for localize.localType: row 0 for the
    /// year-end event, row 17 for birthdays, and any row index passed to NextEvent.
    /// </summary>
    public EventData eventData;
    public GameObject preEndingEventSet;
    private LocalizeData localize;
    private EventManager eventManager;
    /// <summary>
    /// Stays null until CreateSmallEventList runs. It holds EventData.Param rows, and a row can
    /// appear twice.
    /// </summary>
    private ArrayList smallEventList;

    public int girlAge;
    public bool bigEventFlg;  
    public bool endingEventFlg;
    public bool birthEventFlg;

	// Use this for initialization
	void Start () {
        gameData = GameObject.Find(Constant.GO_GAME_DATA).GetComponent<GameData>();
        localize = gameData.GetComponent<LocalizeData>();
        gameManager = this.gameObject.GetComponent<GameManager>();
	}

    public void JudgeEvent()
    {
        // This is the month before the birth month, wrapped so that birthMonth 1 gives 12.
        // GameManager.JudgeEndingBeforeMonth uses the same rule to show its notice in this month.
        int lastMonth = gameData.activeGirl.birthMonth-1;

        if(lastMonth==0)
        {
            lastMonth = 12;
        }
        //チュートリアル中とエンディング前月はイベントを起こさずに時間経過
        if(GameObject.FindGameObjectWithTag(Constant.GO_TUTORIAL)||(gameData.activeGirl.age==Constant.AGE_21&&lastMonth==gameData.month))
        {
            gameManager.PassTime();
            return;
        }

        girlAge = gameData.activeGirl.age;
        int month = gameData.month;

        // Age and month are joined with no separator, so age 21 in month 10 gives "2110" and
        // matches the ending branch.
        string currentAge = gameData.activeGirl.age.ToString() + month.ToString();

        //年イベントフラグON
        if (month == 12)
        {
            bigEventFlg = true;
            // Month 12 is tested first, so a December birthday opens the year-end event and not
            // the birthday branch.
            EventOccurs(eventData.sheets[localize.localType].list[0]);
        }
            //エンディングイベント判定
        else if (currentAge=="2110")
        {
            JudgeEndingEvent();
        }
            //誕生日フラグON
        else if (month == gameData.activeGirl.birthMonth)
        {
            birthEventFlg = true;
            JudgeBirthEvent();
        }
            //ノーマルイベント発生
        else
        {
            SmallEvent();
        }
    }


    private void JudgeEndingEvent()
    {
        // Each stat adds its item bonus to the base value. Renown has no item part.
        int str = gameData.activeGirl.strength + gameData.activeGirl.itemStr;
        int intell = gameData.activeGirl.intelligence+gameData.activeGirl.itemInt;
        int dex = gameData.activeGirl.dextality+gameData.activeGirl.itemDex;
        int apl = gameData.activeGirl.appeal+gameData.activeGirl.itemApeal;
        int mrl = gameData.activeGirl.moral + gameData.activeGirl.itemMoral;
        int renown = gameData.activeGirl.renown;

        ArrayList endingArray = new ArrayList();

        for(int i=0;i<eventData.sheets[localize.localType].list.Count;i++)
        {
            string eventType = eventData.sheets[localize.localType].list[i].event_type;

            if(eventType.Contains(Constant.EVENT_TYPE_ENDING))
            {
                // A row qualifies when every stat reaches its threshold. event_mrl 0 ignores
                // moral, a positive value needs mrl at or above it, and a negative value needs mrl
                // at or below it. For example, -20 accepts mrl -30 but rejects -10.
                EventData.Param param = eventData.sheets[localize.localType].list[i];
                
                //能力値判定
                if(str>=param.event_str&&intell>=param.event_int&&dex>=param.event_dex&&apl>=param.event_apl&&renown>=param.event_renown)
                {
                    //倫理値判定
                    if(param.event_mrl==0)
                    {
                        endingArray.Add(param);
                    }
                    else if(param.event_mrl>=0)
                    {
                        if(mrl>=param.event_mrl)
                        {
                            endingArray.Add(param);
                        }
                    }
                    else
                    {
                        if(mrl<=param.event_mrl)
                        {
                            endingArray.Add(param);
                        }
                    }
                }
            }
        }

        //エンディングイベントが発生しうる場合
        if(endingArray.Count!=0)
        {
            // The spawned prefab gets CreatePreEventList with every qualifying row.
            // PreEventManager handles that message by listing each row and adding a decline entry.
            GameObject obj = Instantiate(preEndingEventSet) as GameObject;
            obj.SendMessage("CreatePreEventList", endingArray);
        }
        else
        {
            // With no qualifying ending, the month goes on to the birthday or small-event check.
            JudgeNextEvent();
        }
    }

    private void JudgeBirthEvent()
    {
        //12歳以外の誕生日なら誕生日イベント発生
        if (gameData.activeGirl.age != 12)
        {
            // At age 12 the birthday flag is cleared and a small event is rolled instead.
            EventOccurs(eventData.sheets[localize.localType].list[17]);
        }
        else
        {
            birthEventFlg = false;
            SmallEvent();
        }
    }


    public void SmallEvent()
    {
        //発生率抽選
        int rate = EVENT_RATE + Mathf.FloorToInt(gameData.activeGirl.hart);
        // The chance is 15 plus floor(hart) out of 100, since Random.Range(0,100) returns 0 to 99.
        // With hart 10 the chance is 25 in 100, and from 100 upward the event always fires.
        if(rate>Random.Range(0,100))
        {
            //小イベント抽選
            if(smallEventList.Count>0)
            {
                // The integer Random.Range excludes its upper bound, so every index is valid.
                int rand = Random.Range(0, smallEventList.Count);
                EventOccurs(smallEventList[rand] as EventData.Param);
            }
        }
        else
        {
            gameManager.PassTime();
        }
    }

    public void JudgeNextEvent()
    {
        // The message box's event flags are reset, if the box exists, before the next event is
        // chosen.
        if(GameObject.Find(Constant.GO_messageBox))
        {
            GameObject.Find(Constant.GO_messageBox).GetComponent<Typewriter>().InitEventFlag();
            GameObject.Find(Constant.GO_messageBox).GetComponent<Typewriter>().InitEventEndFlag();
        }

        bigEventFlg = false;
        endingEventFlg = false;

        int month = gameData.month;

        //誕生日イベントなら起動
        if(month==gameData.activeGirl.birthMonth)
        {
            birthEventFlg = true;
            JudgeBirthEvent();
        }
        //その他シナリオ
        else
        {
            SmallEvent();
        }
    }


    public void EventOccurs(EventData.Param eventData)
    {
        //イベントウィンドウ起動
        GameObject eventObj = Instantiate(eventSet) as GameObject;
        eventObj.name = Constant.GO_EVENTWINDOW;
        // The window is placed under the front UI place, then its local scale is set back to 1
        // because reparenting keeps the world scale.
        eventObj.transform.SetParent(GameObject.Find(Constant.GO_UI_FRONT_PLACE).transform);
        eventObj.transform.localScale = new Vector2(1f,1f);

        //イベント配置
        eventManager = eventObj.GetComponent<EventManager>();
        // Here eventData is the parameter, which hides the field of the same name. The stored
        // eventManager always points at the most recent window.
        eventManager.SetEventData(eventData);

    }

    public void NextEvent(int nextLine)
    {
        // This requires an earlier EventOccurs so that eventManager is set. nextLine is a row
        // index in the current locale's sheet.
        eventManager.SetEventData(eventData.sheets[localize.localType].list[nextLine]);
        eventManager.StartMessage();
    }



    public void CreateSmallEventList(ScheduleDatas.Param[] selectedSchedule)
    {
        //取ってきたスケジュールの場所から、イベントタイプを決める
        ArrayList eventTypes = new ArrayList();
        foreach(ScheduleDatas.Param schedule in selectedSchedule)
        {
            eventTypes.Add(schedule.name);
            // Each schedule's name becomes an event type, and action places 8, 9 and 12 also add
            // "城".
            if(schedule.actionPlace==8||schedule.actionPlace==9||schedule.actionPlace==12)
            {
                eventTypes.Add("城");
            }
        }

        // The pool is rebuilt on each call. Rows whose type contains "base" are always added, and
        // rows whose type equals a collected type are also added. A row that matches both is added
        // twice, which doubles its chance in SmallEvent.
        smallEventList = new ArrayList();
        //発生候補リストに詰める
        for(int i=0;i<eventData.sheets[localize.localType].list.Count;i++)
        {
            string eventType = eventData.sheets[localize.localType].list[i].event_type;
            //基本イベント
            if(eventType.Contains("base"))
            {
                smallEventList.Add(eventData.sheets[localize.localType].list[i]);
            }

            //取得したスケジュールの行動
            if(eventTypes.Contains(eventType))
            {
                smallEventList.Add(eventData.sheets[localize.localType].list[i]);
            }
        }
    }

}
