/*
 * Opens the event debug window by creating its prefab at zero position and unit scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class EventDebug : MonoBehaviour {
    public GameObject eventDebug;

    public void CerateEventDebugWindow()
    {
        GameObject eventDeb = Instantiate(eventDebug) as GameObject;
        eventDeb.transform.localPosition = Vector2.zero;
        eventDeb.transform.localScale = Vector2.one;
    }
}
