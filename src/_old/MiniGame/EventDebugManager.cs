/*
 * A debug window that lists events and starts one on request. Start names the window "EventDebug",
 * which is the name EventButton looks up. It then parents the window under ui_front_place and adds
 * a button for each row of the first sheet whose event_type is not "-".
 */
using UnityEngine;

public class EventDebugManager : MonoBehaviour {
    public EventData eventData;
    public GameObject eventButton;
    public GameObject scrollBase;

    private EventController eventController;

    // Use this for initialization
    void Start() {
        name = "EventDebug";
        transform.SetParent(GameObject.Find("ui_front_place").transform);
        transform.localPosition = Vector2.zero;
        transform.localScale = Vector2.one;

        // EventController comes from the object named GameManager, which must exist when this
        // window starts.
        eventController = GameObject.Find("GameManager").GetComponent<EventController>();
        CreateEvent();
    }

    // ボタンをセットする
    void CreateEvent() {
        for (int i = 0; i < eventData.sheets[0].list.Count; i++) {
            string event_type = eventData.sheets[0].list[i].event_type;
            if (event_type != "-") {
                GameObject btn = Instantiate(eventButton) as GameObject;
                btn.transform.SetParent(scrollBase.transform);
                btn.transform.localScale = Vector2.one;

                btn.GetComponent<EventButton>().SetEventoInfo(eventData.sheets[0].list[i]);

            }
        }

    }

    // イベントをスタートする
    public void EventProcess(EventData.Param debugEventData) {
        eventController.EventOccurs(debugEventData);
        // The window closes right after starting the event, so each window starts at most one
        // event.
        Destroy(gameObject);
    }
}
