/*
 * Animates a dancing character: it walks in to x=0, and a chain of coroutines then poses and walks
 * it between x=150, 0, -150 and back to 0. Each step of the chain is started by iTween's
 * oncomplete, which names the next method. The end of the entry walk and the end of the whole
 * dance are reported to EventDanceManager on the EventDanceWindow object. Update only maps the
 * shared status to a sprite and times the walk frames and dance poses.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class EventDanceAction : MonoBehaviour
{
	public enum STAT
	{
		STOP,
		WALK,
		DANCE1,
		DANCE2,
	}

	private float walkTimer;
	private float danceTimer;
	private float walkTime = 0.2f;
	private float danceTime = 0.4f;
	/// <summary>
	/// Index into walkSprite; it is advanced before use, so frames run 1, 2, … and wrap to 0.
	/// </summary>
	private int walkflg = 0;
	private STAT status;
	public Sprite[] walkSprite;
	public Sprite normalSprite;
	public Sprite dance1Sprite;
	public Sprite dance2Sprite;
	public Image charaImg;

	void Start ()
	{

	}

	void Update ()
	{
		if (status == STAT.WALK) {
			walkTimer = walkTimer + Time.deltaTime;
			if (walkTimer >= walkTime) {
				walkTimer = 0f;
				walkflg++;

				if (walkflg >= walkSprite.Length) {
					walkflg = 0;
				}
				charaImg.sprite = walkSprite [walkflg];
			}
		}

		if (status == STAT.DANCE1) {
			charaImg.sprite = dance1Sprite;
			// danceTimer is shared by both dance poses and reset only when it reaches 0.4 s, so
			// after 0.4 s of pose time the status drops to STOP even if the coroutine has not yet
			// changed it.
			danceTimer = danceTimer + Time.deltaTime;
			if (danceTimer >= danceTime) {
				danceTimer = 0f;
				status = STAT.STOP;
			}
		}

		if (status == STAT.DANCE2) {
			charaImg.sprite = dance2Sprite;
			danceTimer = danceTimer + Time.deltaTime;
			if (danceTimer >= danceTime) {
				danceTimer = 0f;
				status = STAT.STOP;
			}
		}

		// Checked after the dance branches, so a pose that timed out this frame already shows the
		// normal sprite.
		if (status == STAT.STOP) {
			charaImg.sprite = normalSprite;
		}
	}

	public void MoveStartPosition ()
	{
		status = STAT.WALK;
		Hashtable hash = new Hashtable ();
		hash.Add ("x", 0f);
		hash.Add ("time", 2f);
		hash.Add ("islocal", true);
		hash.Add ("easetype", iTween.EaseType.linear);
		hash.Add ("oncompletetarget", gameObject);
		hash.Add ("oncomplete", "StopChara");
		iTween.MoveTo (gameObject, hash);
	}

	public void StopChara ()
	{
		status = STAT.STOP;
		GameObject.Find ("EventDanceWindow").GetComponent<EventDanceManager> ().StartDance ();
	}

	public void Dance ()
	{
		StartCoroutine ("Dance1");
	}

	IEnumerator Dance1 ()
	{
		// Each dance step is pose 1, pose 2, pose 1 at 0.2 s apiece, then a 1 s walk whose
		// oncomplete starts the next step: 150 leads to Dance2, 0 to Dance3, -150 to Dance4, and 0
		// to EndDance.
		status = STAT.DANCE1;
		yield return new WaitForSeconds (0.2f);
		status = STAT.DANCE2;
		yield return new WaitForSeconds (0.2f);
		status = STAT.DANCE1;
		yield return new WaitForSeconds (0.2f);
		Walk (150, "Dance2");
	}

	IEnumerator Dance2 ()
	{
		status = STAT.DANCE1;
		yield return new WaitForSeconds (0.2f);
		status = STAT.DANCE2;
		yield return new WaitForSeconds (0.2f);
		status = STAT.DANCE1;
		yield return new WaitForSeconds (0.2f);
		Walk (0, "Dance3");
	}

	IEnumerator Dance3 ()
	{
		status = STAT.DANCE1;
		yield return new WaitForSeconds (0.2f);
		status = STAT.DANCE2;
		yield return new WaitForSeconds (0.2f);
		status = STAT.DANCE1;
		yield return new WaitForSeconds (0.2f);
		Walk (-150, "Dance4");
	}

	IEnumerator Dance4 ()
	{
		status = STAT.DANCE1;
		yield return new WaitForSeconds (0.2f);
		status = STAT.DANCE2;
		yield return new WaitForSeconds (0.2f);
		status = STAT.DANCE1;
		yield return new WaitForSeconds (0.2f);
		Walk (0, "EndDance");
	}

	void EndDance ()
	{
		status = STAT.STOP;
		GameObject.Find ("EventDanceWindow").GetComponent<EventDanceManager> ().EndDance ();
	}

	public void Walk (float posiX, string nextDance)
	{
		status = STAT.WALK;
		// Facing: scale 1 when the target is left of the current x, -1 otherwise, including when
		// the character is already at the target.
		if (transform.localPosition.x > posiX) {
			transform.localScale = new Vector2 (1, 1);
		} else { 
			transform.localScale = new Vector2 (-1, 1);
		}
		Hashtable hash = new Hashtable ();
		hash.Add ("x", posiX);
		hash.Add ("time", 1f);
		hash.Add ("islocal", true);
		hash.Add ("easetype", iTween.EaseType.linear);
		hash.Add ("oncompletetarget", gameObject);
		hash.Add ("oncomplete", nextDance);
		iTween.MoveTo (gameObject, hash);
	}
}
