/*
 * Runs a review-prompt popup. On wake, it places itself under the popup layer and caches the game
 * data and crystal manager. Reviewing opens the store page and, after a short delay, grants 5
 * crystals once. It then pushes the new count, marks the prompt handled, hides the review entry,
 * saves and closes. Declining marks the prompt handled and saves without a reward, while
 * postponing only closes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ReviewWindow : MonoBehaviour {

	GameData gamedata;
	AppCManager appc;

	private bool nowReviewFlg;
	
	void Awake () {

		this.name = "ReviewWindow";
		this.transform.SetParent (GameObject.Find ("ui_popup_place").transform);
		this.transform.localPosition = Vector2.zero;
		this.transform.localScale = Vector2.one;

		gamedata = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();
		appc = GameObject.FindGameObjectWithTag("APPC").GetComponent<AppCManager>();

		//google analytics screen name
		if (GoogleAnalytics.instance) {
			GoogleAnalytics.instance.LogScreen("ReviewWindow");
		}
	}

	public void SelectNowReview()
	{
		SoundManager.Instance.PlaySE (SoundManager.ENUM_SE.BUTTON, 0.7f);

		//google play
		Application.OpenURL(Constant.REVIEW_URL_ANDROID);
		// Disabling the button stops further taps, and the nowReviewFlg check in the coroutine
		// also keeps the reward to one grant per window.
		transform.Find("btnNowReview").GetComponent<Button>().enabled = false;

		//google analytics touch
		if (GoogleAnalytics.instance) {
			GoogleAnalytics.instance.LogScreen("GoReviewSite");
		}

		//AddCrystalEffect
		StartCoroutine("AddReviewCrystal");
	}

	private IEnumerator AddReviewCrystal()
	{
		if (!nowReviewFlg) {
			nowReviewFlg = true;
			yield return new WaitForSeconds (0.3f);
			gamedata.crystal += 5;
			SoundManager.Instance.PlaySE (SoundManager.ENUM_SE.COIN, 0.7f);
			yield return new WaitForSeconds (1f);
			appc.SetCrystalToAppc ();
			gamedata.systemData.SetReviewFlg (true);
			FadeReviewButton ();
			gamedata.SaveAllData ();
			Destroy (gameObject);
		}
	}
	
	public void SelectAfterReview()
	{
		SoundManager.Instance.PlaySE (SoundManager.ENUM_SE.BUTTON, 0.7f);

		// Closes without setting the review flag or saving, so the prompt is left unhandled.
		Destroy( gameObject );
	}

	public void SelectNoReview()
	{
		SoundManager.Instance.PlaySE (SoundManager.ENUM_SE.BUTTON, 0.7f);
		gamedata.systemData.SetReviewFlg (true);
		FadeReviewButton ();
		gamedata.SaveAllData ();
		Destroy( gameObject );
	}

	void FadeReviewButton()
	{
		GameObject.Find ("ReviewInfo").SetActive (false);
	}
}
