/*
 * Confirmation popup: SetSelectEvent or SetNotSelectEvent fills the text, SelectOk has the
 * PreEvent object's PreEventManager run the selected event and then closes, and SelectNo only
 * closes.
 */
using UnityEngine;

public class PreEventAlert : MonoBehaviour {

	public UnityEngine.UI.Text text;

	EventData.Param eventParam;

	public void SetSelectEvent(EventData.Param param)
	{
		eventParam = param;
		text.text = param.event_name + "确认跳过剧情继续吗？";
	}

	public void SetNotSelectEvent()
	{
		text.text = "确认跳过特殊结局的剧情吗？";
	}

	public void SelectOk()
	{
		GameObject.Find("PreEvent").GetComponent<PreEventManager>().SelectEventProcess();
		Destroy(this.gameObject);
	}

	public void SelectNo()
	{
		Destroy(this.gameObject);
	}
}
