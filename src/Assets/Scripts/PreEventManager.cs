/*
 * Shows the ending candidates and returns the player's choice to EventController.
 * CreatePreEventList adds one row for each candidate and a final decline row. A row's click calls
 * PreEventAlert or PreEventNoSelectAlert, which stores the choice in eventparam (null for decline)
 * and opens a confirmation. SelectEventProcess then either starts the chosen event with
 * endingEventFlg set or continues through JudgeNextEvent, and destroys the list.
 */
using UnityEngine;
using System.Collections;

public class PreEventManager : MonoBehaviour {

    public GameObject scrollBase;
    public GameObject preEventList;

    private EventController eventController;

    private EventData.Param eventparam;

    public GameObject preEventgAlert;

	// Use this for initialization
	void Awake () {
        // EventController is read from the object tagged as the game manager.
        eventController=GameObject.FindGameObjectWithTag(Constant.GO_GAME_MANAGER).GetComponent<EventController>();
	}
	
	void Start () {
        // PreEventProcess finds this object by the name "PreEvent", so the name must stay.
        this.name = "PreEvent";

        this.transform.SetParent(GameObject.Find(Constant.GO_UI_POPUP_PLACE).transform);
        this.transform.localPosition = Vector3.zero;
        this.transform.localScale = Vector2.one;
	}


    public void CreatePreEventList(ArrayList preEventArray)
    {
        for(int i=0;i<preEventArray.Count;i++)
        {
            GameObject obj = Instantiate(preEventList) as GameObject;
            obj.transform.SetParent(scrollBase.transform);

            obj.SendMessage("SetEventParam", preEventArray[i] as EventData.Param);
        }

        // The decline row is added last, so it always sits below the candidates.
        GameObject notSelectList = Instantiate(preEventList) as GameObject;
        notSelectList.transform.SetParent(scrollBase.transform);

        notSelectList.SendMessage("NotSelectList");
    }


    public void PreEventAlert(EventData.Param param)
    {
        eventparam = param;
        GameObject obj = Instantiate(preEventgAlert) as GameObject;
        obj.transform.SetParent(GameObject.Find(Constant.GO_UI_POPUP_PLACE).transform);
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector2.one;

        obj.SendMessage("SetSelectEvent",eventparam);
    }

    public void PreEventNoSelectAlert()
    {
        // A null value marks the decline choice, and SelectEventProcess reads it that way.
        eventparam = null;
        GameObject obj = Instantiate(preEventgAlert) as GameObject;
        obj.transform.SetParent(GameObject.Find(Constant.GO_UI_POPUP_PLACE).transform);
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector2.one;

        obj.SendMessage("SetNotSelectEvent");
    }


    public void SelectEventProcess()
    {
        if(eventparam!=null)
        {
            eventController.endingEventFlg = true;
            eventController.EventOccurs(eventparam);
        }
        else
        {
            eventController.JudgeNextEvent();
        }

        Destroy(this.gameObject);
    }
}
