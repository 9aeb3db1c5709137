/*
 * Drives a tutorial schedule button that reacts to a long press. Holding it for 0.6 seconds opens
 * the schedule detail. Releasing after that hides the filter, detail and icon and advances the
 * tutorial. A shorter press only resets the state, and a disabled button ignores both events.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialScheduleButton : MonoBehaviour
{
	private const float DETAIL_VIEW_TIME = 0.6f;

	private ScheduleManager schedule;

	private float timer;
	private bool longtapFlg;
	private bool detailFlg;
	private bool disableFlg;

	private void Start()
	{
	}

	public void ButtonDown()
	{
		if (disableFlg) {
			return;
		}

		longtapFlg = true;
		timer = 0f;
	}

	public void DisableButton()
	{
		disableFlg = true;
		// Grays the image and turns off the Button component so it stops reacting to clicks.
		GetComponent<Image> ().color = new Color (0.4f, 0.4f, 0.4f, 1f);
		GetComponent<Button> ().enabled = false;
	}

	public void ButtonUp()
	{
		if (disableFlg) {
			return;
		}

		if (detailFlg) {
			GameObject.Find ("buttonList_baito").transform.Find("filter").gameObject.SetActive (false);
			GameObject.Find ("buttonList_baito").transform.Find("ScheduleDetail").gameObject.SetActive (false);
			GameObject.Find ("buttonList_baito").transform.Find("schedule_icon_kajiya").gameObject.SetActive (false);
			GameObject.Find ("TutorialSet").GetComponent<TutorialManager> ().NextTutorial ();
		}

		longtapFlg = false;
		detailFlg = false;
	}

	void Update()
	{
		if (detailFlg) {
			return;
		}

		if (longtapFlg) {
			timer += Time.deltaTime;
			if (timer >= DETAIL_VIEW_TIME) {
				GameObject.Find ("buttonList_baito").transform.Find("ScheduleDetail").gameObject.SetActive (true);
				detailFlg = true;
			}
		}
	}
}
