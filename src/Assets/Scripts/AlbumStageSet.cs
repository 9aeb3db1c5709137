/*
 * Shows one page of stage thumbnails in the album. Awake parents it under the SetBase object, and
 * each page change destroys the buttons under stageBtnBase and rebuilds them. Page 0 has a single
 * button for stage 0. A page p above 0 has five buttons for stages (p-1)*5+1 to (p-1)*5+5.
 * Unlocked stages get their normal sprite and an enabled Button; locked ones get the "_s" sprite
 * and a disabled Button.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlbumStageSet : MonoBehaviour {

	private GameObject game;
	private GameData gameData;

	private int page;

	public GameObject albStageButon;

	public GameObject btnPrev;
	public GameObject btnNext;
	public Text lblAge;

	public GameObject stageDetailWindow;

	Vector2 POSITION_BUTTON_ONE = new Vector2(0,50f);
	/// <summary>
	/// Slot positions on pages with five buttons, indexed by the loop counter i in MakeStagePage.
	/// </summary>
	Vector2[] POSITION_BUTTON_FIVE = new Vector2[]{
		new Vector2(0,50f),
		new Vector2(-145,125f),
		new Vector2(-145,-40f),
		new Vector2(145,125f),
		new Vector2(145,-40f)
	};

	Vector2 SCALE_BASE = new Vector2(1,1);

	void Awake(){
		this.game = GameObject.FindGameObjectWithTag ("GameData");
		this.gameData = game.GetComponent<GameData> ();

		transform.SetParent(GameObject.Find("SetBase").transform);
		transform.localScale = SCALE_BASE;

		page = 0;
	}

	// Use this for initialization
	void Start () {
		MakeStagePage ();
	}

	public void SelectPrevButton(){

		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT,0.7f);

		this.page -= 1;
		MakeStagePage ();
	}

	public void SelectNextButton(){

		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT,0.7f);

		this.page += 1;
		MakeStagePage ();
	}

	void MakeStagePage(){

		// Unity's Destroy waits until the end of the frame, so the old children still exist while
		// this call adds the new ones.
		foreach (Transform child in GameObject.Find("stageBtnBase").transform) {
			GameObject.Destroy(child.gameObject);
		}

		if (this.page == 0) {
			btnPrev.SetActive (false);
		} else {
			btnPrev.SetActive (true);
		}

		// Prev is hidden on page 0 and Next on the last page. This keeps page within 0 to
		// Constant.ALB_MAX_STAGE_PAGE for the Constant.ALB_AGE_STRINGS lookup.
		if(this.page == Constant.ALB_MAX_STAGE_PAGE){
			btnNext.SetActive (false);
		}else{
			btnNext.SetActive (true);
		}

		lblAge.text = Constant.ALB_AGE_STRINGS [this.page];

		if (page == 0) {
			GameObject stageButon = Instantiate (albStageButon) as GameObject;
			stageButon.transform.SetParent (GameObject.Find ("stageBtnBase").transform);
			stageButon.transform.localPosition = POSITION_BUTTON_ONE;
			stageButon.transform.localScale = SCALE_BASE;
			stageButon.GetComponent<Image> ().sprite = Resources.Load<Sprite> (Constant.ALBUM_STAGE_FILE + "0");
			stageButon.name = "btnStage_0";
		} else {
			for (int i = 0; i < 5; i ++) {
				GameObject stageButon = Instantiate (albStageButon) as GameObject;
				stageButon.transform.SetParent (GameObject.Find ("stageBtnBase").transform);
				stageButon.transform.localPosition = POSITION_BUTTON_FIVE [i];
				stageButon.transform.localScale = SCALE_BASE;
				// Example: page 2 with i 0 gives stage (2-1)*5+1 = 6, named btnStage_6, and its
				// lock flag is unlockStageData[1, 0].
				stageButon.name = "btnStage_" + ((page - 1) * 5 + (i + 1));
				if (gameData.unlockStageData [(page - 1), i] == true) {
					stageButon.GetComponent<Image> ().sprite = Resources.Load<Sprite> (Constant.ALBUM_STAGE_FILE + ((page - 1) * 5 + (i + 1)));
					stageButon.GetComponent<Button>().enabled = true;
				} else {
					stageButon.GetComponent<Image> ().sprite = Resources.Load<Sprite> (Constant.ALBUM_STAGE_FILE + ((page - 1) * 5 + (i + 1)) + "_s");
					stageButon.GetComponent<Button>().enabled = false;
				}
			}
		}
	}

	public void SelectStageButton(int stepNo){
		GameObject detailObj = Instantiate(stageDetailWindow) as GameObject;
		// SendMessage calls SetChara with the stage number on the new detail window's components.
		detailObj.SendMessage ("SetChara", stepNo);
	}
		
}
