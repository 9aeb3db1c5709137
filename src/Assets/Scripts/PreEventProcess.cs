/*
 * Handles one row of the ending-candidate list. preEventFlg marks a candidate row, as opposed to
 * the decline row. SelectEvent asks the object named "PreEvent" to open the matching alert.
 */
using UnityEngine;
using UnityEngine.UI;

public class PreEventProcess : MonoBehaviour {

    public Text preEventText;
    private EventData.Param eventParam;
    private bool preEventFlg;
    
	void Awake () {
	
	}
	
	void Start () {
        this.transform.localScale = Vector2.one;
	}

    public void SetEventParam(EventData.Param param)
    {
        eventParam = param;
        // Only rows given a param are candidates. A row set up by NotSelectList keeps the flag
        // false.
        preEventFlg = true;
        preEventText.text = eventParam.event_name;
    }

    public void SelectEvent()
    {
        if(preEventFlg)
        {
            GameObject.Find("PreEvent").SendMessage("PreEventAlert", eventParam);
        }
        else
        {
            GameObject.Find("PreEvent").SendMessage("PreEventNoSelectAlert");
        }
    }


    public void NotSelectList()
    {
        preEventFlg = false;
        preEventText.text = "不观看特殊结局的剧情";
    }
}
