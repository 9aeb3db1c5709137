/*
 * A debug list button for one event row. SetEventoInfo names it by EventNo and labels it with type
 * and number, and GoEvent passes that row to the window named EventDebug.
 */
using UnityEngine;
using UnityEngine.UI;

public class EventButton : MonoBehaviour {
    public Text text;

    private EventData.Param eventDataDebug;

    private EventController eventController;

    public void SetEventoInfo(EventData.Param eventData)
    {
        name = eventData.EventNo.ToString();
        eventDataDebug = eventData;
        text.text = eventData.event_type + "\n" + eventData.EventNo;
    }

    public void GoEvent() {
        GameObject.Find("EventDebug").GetComponent<EventDebugManager>().EventProcess(eventDataDebug);
    }
}
