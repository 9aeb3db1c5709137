/*
 * Shares a screenshot and a progress summary through the native share call, and grants one crystal
 * for the first share of each calendar day. Start, and then every 60 seconds of Update, re-check
 * whether today's reward is open, toggling the badge object and crystalClaim together. Click_Share
 * re-checks, builds the text, shares, then consumes the claim by storing the current time and
 * saving.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TwitterButton : MonoBehaviour
{
	
	private AppCManager appC;
	private GameData gameData;
	
	public GameObject shareCrystalImgObj;
	
	private bool crystalClaim;
	
	private float timer;
	
	private void Start()
	{
		gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();
		appC = GameObject.FindGameObjectWithTag("APPC").GetComponent<AppCManager>();
		CheckCrystalClaim();
	}
	
	private void CheckCrystalClaim()
	{
		// lastShareCrystalDay keeps the full time of the last claim. A claim at 15:00 blocks the
		// rest of that day because today's midnight date is earlier, while the next day's midnight
		// date compares later and reopens it.
		if (DateTime.Now.Date > gameData.lastShareCrystalDay) {
			shareCrystalImgObj.SetActive(true);
			crystalClaim = true;
		} else {
			shareCrystalImgObj.SetActive(false);
			crystalClaim = false;
		}
	}
	
	private void Update()
	{
		timer += Time.deltaTime;
		if (timer > 60f) {
			timer = 0f;
			CheckCrystalClaim();
		}
	}

	public void Click_Share ()
	{
		//google analytics touch
		if (GoogleAnalytics.instance) {
			GoogleAnalytics.instance.LogScreen("ClickMainTwitter");
		}

		CheckCrystalClaim();
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON, 0.7f);
		
		string textToDisplay = string.Empty;
		string imagePath = string.Empty;
		string url = string.Empty;
		
		//備考欄
		float comp_check = 0f;
		for (int i = 0; i < gameData.itemCompAry.Length; i++) {
			if (gameData.itemCompAry [i]) {
				comp_check ++;
			}
		}
		// The item rate rounds down and the ending rate rounds up. With 3 of 7 unlocked, 42.86
		// becomes 42 for items but 43 for endings.
		float itemCompRate = Mathf.FloorToInt ( (comp_check / gameData.itemCompAry.Length) * 100);
		comp_check = 0f;
		for (int i = 0; i < gameData.unlockEndingData.Length; i++) {
			if (gameData.unlockEndingData [i]) {
				comp_check ++;
			}
		}
		float endingCompRate = Mathf.CeilToInt( (comp_check / gameData.unlockEndingData.Length) * 100);
		
		Application.CaptureScreenshot("image.png");
		imagePath = Application.persistentDataPath + "/image.png";
		
		textToDisplay = Constant.TWTSTRING_MAIN1
			+ gameData.activeGirl.name
				+ " |B:" + gameData.activeGirl.bust.ToString("n1") + "cm "
				+ "W:" + gameData.activeGirl.waist.ToString("n1") + "cm "
				+ "H:" + gameData.activeGirl.hip.ToString("n1") + "cm"
				+ Constant.TWTSTRING_MAIN2
				+ endingCompRate
				+ Constant.TWTSTRING_MAIN3
				+ Constant.TWTSTRING_MAIN4
				+ itemCompRate
				+ Constant.TWTSTRING_MAIN5
				+ Constant.TWTSTRING2;
		
		url = Constant.TWITTER_URL_ANDROID;
		
		SocialConnector.Share(textToDisplay, url, imagePath);
		
		// The claim is read after the share call, so the crystal is granted even if the user
		// cancels the share sheet.
		if (crystalClaim) {
			SoundManager.Instance.PlaySE (SoundManager.ENUM_SE.COIN, 0.7f);
			gameData.crystal++;
			appC.SetCrystalToAppc();
			gameData.lastShareCrystalDay = DateTime.Now;
			gameData.SaveAllData();
			shareCrystalImgObj.SetActive(false);
			crystalClaim = false;
		}
	}
}
