/*
 * Types paged dialogue into a Text one character at a time and drives tutorial and event flow from
 * taps on the message box. initMessage must load the pages before StartMessage shows the current
 * one. Update then reveals the text and starts a looping arrow fade once a page is complete.
 * PushMsgBox either hurries the typing or advances the page, notifying managers found by tag.
 * After the last page it hands control to one of them, guarded by flags that the Init methods
 * reset.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Typewriter : MonoBehaviour {

	// InspectorのTextをセットするよう
	// 今回は文字表示Textをとする
	public Text text;

	public float stringTime;

	private string[] messageAry;
	private int part = 0;
	private string allText;
	private float timer;

	public GameObject msgArrow;

	private int i;
	private bool typewriteFlg = false;
	private bool arrowFlg;

	//------------ event manage
	private bool eventBattleFlg = true;
	/// <summary>
	/// Battle and dance dispatch start blocked, so InitEventBattleFlg or InitEventDanceFlg must be
	/// called before the last page can start them.
	/// </summary>
	private bool eventDanceFlg = true;
	private bool eventFlg = false;
	private bool eventEndFlg = false;
	private int eventChoise;
	//-----------------------

	//-------- tutorial manage
	private bool tutoFlg;
	//-------------------

	private void Awake()
	{
		typewriteFlg = false;
	}

	public void initMessage(string[] msgText)
	{
		messageAry = msgText;
		part = 0;
	}

	public void StartMessage()
	{
		allText = messageAry[part];
		text.text = string.Empty;

		i = 0;
		typewriteFlg = true;
		arrowFlg = false;
		// Stops the previous page's looping arrow tween before hiding the arrow, so the fade does
		// not keep running over new text.
		iTween.Stop (gameObject);
		msgArrow.GetComponent<Image> ().color = new Color (1f, 1f, 1f, 0f);
	}

	private void Update()
	{
		if (typewriteFlg) {
			timer += Time.deltaTime;
			if (timer >= stringTime) {
				timer = 0;
				// Each tick shows the first i characters and then grows i. A 5-character page
				// shows 0 through 5 characters and stops once i reaches 6.
				text.text = allText.Substring (0, i);
				i++;
			}
			if (i > allText.Length) {
				typewriteFlg = false;
				Hashtable ht = new Hashtable();
				ht.Add("from", 0f);
				ht.Add("to", 1f);
				ht.Add("easetype", iTween.EaseType.linear);
				ht.Add("time", 1f); //１秒間かけて指定した値へアニメーションします。
				ht.Add("onupdate", "FadeArrow");
				ht.Add("looptype",iTween.LoopType.pingPong); //pingPongを指定すると、ループさせることができます。
				iTween.ValueTo(gameObject, ht);
			}
		}
	}

	void FadeArrow(float value)
	{
		msgArrow.GetComponent<Image> ().color = new Color (1f, 1f, 1f, value);
	}

	public void PushMsgBox()
	{
		if (typewriteFlg && i != allText.Length) {
			// Jumps the typing ahead so the remaining characters appear within the next two ticks
			// instead of advancing the page.
			i = allText.Length - 1;
		}
		else {
			arrowFlg = true;
			part ++;
			if (part >= messageAry.Length) {
				// Only the first matching handler runs, in the order tutorial, event, battle,
				// dance. Each sets its flag so repeated taps on the last page do not call it
				// again.
				if (GameObject.FindGameObjectWithTag ("Tutorial") && tutoFlg == false) {
					tutoFlg = true;
					GameObject.FindGameObjectWithTag ("Tutorial").GetComponent<TutorialManager> ().NextTutorial ();
				} else {
					if (GameObject.FindGameObjectWithTag ("Event") && eventFlg == false) {
						eventFlg = true;
						// After EventEndFlag has been called, the stored choice goes to the end
						// process instead of the normal one.
						if (eventEndFlg) {
							GameObject.FindGameObjectWithTag ("Event").GetComponent<EventManager>().EventEndProcess(eventChoise);
						} else {
							GameObject.FindGameObjectWithTag ("Event").GetComponent<EventManager>().EventProcess();
						}
					} else {
						if (GameObject.FindGameObjectWithTag ("EventBattle") && eventBattleFlg == false) {
							eventBattleFlg = true;
							GameObject.FindGameObjectWithTag ("EventBattle").GetComponent<EventBattleManager> ().StartProcess ();
						} else {
							if (GameObject.FindGameObjectWithTag ("EventDance") && eventDanceFlg == false) {
								eventDanceFlg = true;
								GameObject.FindGameObjectWithTag ("EventDance").GetComponent<EventDanceManager> ().DanceProcess ();
							}
						}
					}
				}
			} else {
				if (GameObject.FindGameObjectWithTag ("Tutorial")) {
					GameObject.FindGameObjectWithTag ("Tutorial").GetComponent<TutorialManager> ().NextStep ();
				}
				// A page whose text is exactly [flash] spawns the flash effect under the event
				// window, and it is still typed out like any other page.
				if (GameObject.FindGameObjectWithTag ("Event") && messageAry[part] == "[flash]") {
					GameObject obj = Instantiate (Resources.Load ("Event/Prefabs/flash")) as GameObject;
					obj.transform.SetParent (GameObject.Find ("EventWindow").transform.Find ("EventPrefab"));
					obj.transform.localPosition = Vector2.zero;
					obj.transform.localScale = Vector2.one;
				}
				if (GameObject.FindGameObjectWithTag ("EventBattle")) {
					GameObject.FindGameObjectWithTag ("EventBattle").GetComponent<EventBattleManager> ().NextProcess ();
				}
				if (GameObject.FindGameObjectWithTag ("EventDance")) {
					GameObject.FindGameObjectWithTag ("EventDance").GetComponent<EventDanceManager> ().NextProcess ();
				}
				StartMessage ();
			}
		}
	}
	
	//---------- event manage
	public void InitEventFlag()
	{
		eventFlg = false;
	}
	
	public void EventEndFlag()
	{
		eventEndFlg = true;
	}

	public void InitEventBattleFlg()
	{
		eventBattleFlg = false;
	}

	public void InitEventDanceFlg()
	{
		eventDanceFlg = false;
	}

	public void InitEventEndFlag()
	{
		eventEndFlg = false;
	}
	
	public void SetEventEndChoise(int choice)
	{
		eventChoise = choice;
	}
	//----------------------

	//---- tutorial -----
	public void InitTutoFlag()
	{
		tutoFlg = false;
	}

	public void StopTutoFlag()
	{
		tutoFlg = true;
	}
	//-------------------
}
