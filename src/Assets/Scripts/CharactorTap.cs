/*
 * Controls the character on screen. It fades the character in and out, reacts to taps on the head,
 * bust or elsewhere, and changes its face by itself every 20 to 50 seconds. Start reads the active
 * girl from GameData, keeps only the tap and face rows whose step equals the girl's step, and
 * fades the images in. A tap picks a random matching row, shows that face for three seconds and
 * its message, and may change hearts through UIManager. actionFlg blocks new taps and auto changes
 * until ChangeFace ends, about four seconds later.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class CharactorTap : MonoBehaviour {

	public CharaTapData tapData;
	public CharaFaceData faceData;

	SaveData.GirlsData girl;
	public Image charactorBaseBody;
	public Image charactorBaseFace;
	public Button[] anyButton;

	UIManager ui;

	public GameObject charaMessagePref;

	/// <summary>
	/// Range in seconds for the random wait between automatic face changes.
	/// </summary>
	float[] faceChangeTimer = {20.0f,50.0f};
	float changeTime = 3.0f;

	float randomFaceChangeTime;
	float timer;

	ArrayList tapDatas;
	ArrayList faceDatas;
	int girlStep;
	bool actionFlg;


	//自動で自分の表情を変えるフラグ
	bool autoFaceChange;
	//キャラクター番号対応
	int charaNo = 99;
 
	void Awake(){
		transform.SetParent(GameObject.Find("CharactorSet").transform);
		transform.localScale = new Vector2(1,1);
		transform.localPosition = new Vector2(0,0);

		this.ui = GameObject.FindGameObjectWithTag("UI").GetComponent<UIManager>();

		autoFaceChange = true;
	}

	/// <summary>
	/// charaNo stays 99 until this is called, and 99 means face sprites follow the girl's step.
	/// Setting a number makes sprites use it instead and stops automatic face changes.
	/// </summary>
	public void SetCharaNo(int no){
		charaNo = no;
		autoFaceChange = false;
		this.charactorBaseFace.sprite = Resources.Load<Sprite> (Constant.CHARA_GRAPHIC_FACE + charaNo + "_" + 0);
	}

//Start
	void Start () {
		girl = GameObject.FindGameObjectWithTag ("GameData").GetComponent<GameData> ().activeGirl;

		randomFaceChangeTime = Random.Range (faceChangeTimer [0], faceChangeTimer [1]);
		SetNowStepTapData ();
		SetNowStepFaceData ();

		Hashtable hash = new Hashtable();
		hash.Add("from", 0f);
		hash.Add("to", 1.0f);
		hash.Add("time", 0.4f);
		hash.Add("onupdate", "FadeChara");
		hash.Add("oncompletetarget", gameObject);
		hash.Add("oncomplete", "InitChara");
		// ValueTo feeds values from 0 to 1 over 0.4 seconds into FadeChara, which sets the alpha
		// of both images. When it finishes, InitChara renames the object "chara".
		iTween.ValueTo(gameObject, hash);

		// This has to come after SetNowStepTapData, because that call sets girlStep, which is part
		// of the sprite name.
		ChangeBaseFace ();
	}

	public void FadeChara(float value){
		charactorBaseBody.color = new Color (1,1,1,value);
		charactorBaseFace.color = new Color (1,1,1,value);
	}
//Initialize
	void InitChara(){
		name = "chara";
	}
//FadeOut
	public void FadeOutChara(){
		
		// Buttons are turned off first, so no tap can start a coroutine while the character fades
		// and VanishChara destroys it.
		for(int i = 0; i < anyButton.Length; i ++){
			anyButton [i].enabled = false;
		}

		Hashtable hash = new Hashtable();
		hash.Add("from", 1.0f);
		hash.Add("to", 0f);
		hash.Add("time", 0.4f);
		hash.Add("onupdate", "FadeChara");
		hash.Add("oncompletetarget", gameObject);
		hash.Add("oncomplete", "VanishChara");
		iTween.ValueTo(gameObject, hash);
	}
//Vanish
	void VanishChara(){

		Destroy (gameObject);
	}

	public void SetNowStepTapData(){
		tapDatas = new ArrayList ();
		// girlStep is cached here and used in face sprite names, so it only changes when one of
		// these setters runs.
		girlStep = girl.step;
		for (int i = 0; i < tapData.sheets[0].list.Count; i++) {
			if (tapData.sheets [0].list [i].step == girlStep) {
				tapDatas.Add (tapData.sheets [0].list [i]);
			}
		}
	}

	public void SetNowStepFaceData(){
		faceDatas = new ArrayList ();
		girlStep = girl.step;
		for (int i = 0; i < faceData.sheets[0].list.Count; i++) {
			if (faceData.sheets [0].list [i].step == girlStep) {
				faceDatas.Add (faceData.sheets [0].list [i]);
			}
		}
	}

//頭をタップ
	public void TapHead(){
		if (actionFlg == true) {
			return;
		}
		actionFlg = true;
	
		ArrayList actionDatas = new ArrayList ();
		for (int i = 0; i < tapDatas.Count; i++) {
			CharaTapData.Param param = (CharaTapData.Param)tapDatas [i];
			if (param.place == (int)Constant.TAP_PLACE.HEAD) {
				actionDatas.Add (param);
			}
		}

		// The table must hold at least one row for this place at the current step. Integer
		// Random.Range leaves out its upper bound, so any row in the list can be chosen.
		CharaTapData.Param tapParam = (CharaTapData.Param)actionDatas [Random.Range (0, actionDatas.Count)];

		StartCoroutine ("ChangeFace", tapParam.face);
		StartCoroutine ("ViewMessage", tapParam.message);

		// loveflg 1 may add a heart and 2 may remove two; any other value leaves hearts alone.
		if (tapParam.loveflg == 1) {
			ProcHartUpDown (0);
		}
		if (tapParam.loveflg == 2) {
			ProcHartUpDown (1);
		}
	}
//胸をタッチ
	public void TapBust(){
		if (actionFlg == true) {
			return;
		}
		actionFlg = true;

		ArrayList actionDatas = new ArrayList ();
		for (int i = 0; i < tapDatas.Count; i++) {
			CharaTapData.Param param = (CharaTapData.Param)tapDatas [i];
			if (param.place == (int)Constant.TAP_PLACE.BUST) {
				actionDatas.Add (param);
			}
		}

		CharaTapData.Param tapParam = (CharaTapData.Param)actionDatas [Random.Range (0, actionDatas.Count)];

		// Both coroutines run side by side. ChangeFace keeps actionFlg set for 3 + 1 seconds and
		// then clears it.
		StartCoroutine ("ChangeFace", tapParam.face);
		StartCoroutine ("ViewMessage", tapParam.message);

		if (tapParam.loveflg == 1) {
			ProcHartUpDown (0);
		}
		if (tapParam.loveflg == 2) {
			ProcHartUpDown (1);
		}
	}
//その他をタッチ
	public void TapOther(){
		if (actionFlg == true) {
			return;
		}
		actionFlg = true;
	
		ArrayList actionDatas = new ArrayList ();
		for (int i = 0; i < tapDatas.Count; i++) {
			CharaTapData.Param param = (CharaTapData.Param)tapDatas [i];
			if (param.place == (int)Constant.TAP_PLACE.OTHER) {
				actionDatas.Add (param);
			}
		}

		// Same selection as TapHead, using rows placed at OTHER.
		CharaTapData.Param tapParam = (CharaTapData.Param)actionDatas [Random.Range (0, actionDatas.Count)];

		StartCoroutine ("ChangeFace", tapParam.face);
		StartCoroutine ("ViewMessage", tapParam.message);

		if (tapParam.loveflg == 1) {
			ProcHartUpDown (0);
		}
		if (tapParam.loveflg == 2) {
			ProcHartUpDown (1);
		}
	}
		
//メッセージの表示

	IEnumerator ViewMessage (string message)
	{
		// メッセージ表示用のコンテナを器にする
		GameObject messageSet = Instantiate (charaMessagePref) as GameObject;
		// 名称を変更
		messageSet.name = "MessageSet";
		// キャラの下に配置する
		messageSet.transform.SetParent (GameObject.Find ("CharactorSet").transform);
		// 等倍で表示
		messageSet.transform.localScale = new Vector2 (1, 1);
		// テキストに表示内容をセット
		messageSet.transform.Find ("msgText").GetComponent<Text>().text = message;
		// 表示の秒数を決定
		yield return new WaitForSeconds(3.0f);

		// フェードアウトを行う
		Hashtable hash = new Hashtable();
		hash.Add("from", 1.0f);
		hash.Add("to", 0f);
		hash.Add("time", 0.5f);
		// FadeMessage and VanishMessage look up msgBg, msgText and MessageSet by name across the
		// whole scene, not through the local messageSet.
		hash.Add("onupdate", "FadeMessage");
		hash.Add("oncompletetarget", gameObject);
		hash.Add("oncomplete", "VanishMessage");
		iTween.ValueTo(gameObject, hash);		
	}
		
	void FadeMessage(float value){
		GameObject.Find ("msgBg").GetComponent<Image>().color = new Color (0, 0, 0, value);
		GameObject.Find ("msgText").GetComponent<Text>().color = new Color (1, 1, 1, value);
	}

	void VanishMessage(){
		Destroy (GameObject.Find ("MessageSet"));
	}

//表情の変更
	IEnumerator ChangeFace (int faceNo)
	{
		actionFlg = true; 
		// Example: with no fixed character, step 2 and face 3 load CHARA_GRAPHIC_FACE + "2_3".
		if (charaNo == 99) {
			this.charactorBaseFace.sprite = Resources.Load<Sprite> (Constant.CHARA_GRAPHIC_FACE + girlStep + "_" + faceNo);
		} else {
			this.charactorBaseFace.sprite = Resources.Load<Sprite> (Constant.CHARA_GRAPHIC_FACE + charaNo + "_" + faceNo);
		}
		yield return new WaitForSeconds(3.0f);
		ChangeBaseFace ();
		// The extra second after the base face returns keeps taps blocked a little longer.
		yield return new WaitForSeconds(1.0f);
		actionFlg = false;
	}
		
//ベースの表情を切れているかどうかで変更する
	public void ChangeBaseFace(){

		if (charaNo == 99) {
			// Fatigue at or above Constant.DANGER_FATIGUE makes face 5 the base face, otherwise
			// face 0. A fixed charaNo always uses face 0.
			if (girl.fatigue >= (Constant.DANGER_FATIGUE)) {
				this.charactorBaseFace.sprite = Resources.Load<Sprite> (Constant.CHARA_GRAPHIC_FACE + girlStep + "_5");
			} else {
				this.charactorBaseFace.sprite = Resources.Load<Sprite> (Constant.CHARA_GRAPHIC_FACE + girlStep + "_0");
			}
		} else {
			this.charactorBaseFace.sprite = Resources.Load<Sprite> (Constant.CHARA_GRAPHIC_FACE + charaNo + "_0");
		}
	}

	public void AlbumChangeFace(int faceNo){
		StartCoroutine ("ChangeFace", faceNo);
	}

	//自動の表情変化処理
	void Update () {

		// Automatic changes run only while saveData.tutoFlg_adv is false and no fixed character
		// number has been set.
		if (GameObject.FindGameObjectWithTag ("GameData").GetComponent<GameData> ().saveData.tutoFlg_adv == false) {
			if(autoFaceChange == true){
				timer += Time.deltaTime;
				if (randomFaceChangeTime < timer) {
					timer = 0;
					// If an action is running when the wait ends, the timer resets but the wait is
					// kept, so the next try comes one full wait later.
					if (actionFlg == true) {
						return;
					}
					randomFaceChangeTime = Random.Range (faceChangeTimer [0], faceChangeTimer [1]);

					ArrayList actionDatas = new ArrayList ();
					for (int i = 0; i < faceDatas.Count; i++) {
						CharaFaceData.Param param = (CharaFaceData.Param)faceDatas [i];
						actionDatas.Add (param);
					}

					// faceDatas must hold at least one row for the current step.
					CharaFaceData.Param faceParam = (CharaFaceData.Param)actionDatas [Random.Range (0, actionDatas.Count)];

					StartCoroutine ("ChangeFace", faceParam.face);
					StartCoroutine ("ViewMessage", faceParam.message);
				}
			}
		}
	}

	void ProcHartUpDown(int type){

		if (type == 0) {
			// Range(0, 101) gives 0 to 100. So ratio <= 40 covers 41 of 101 values and adds one
			// heart, and in the other branch ratio <= 60 covers 61 of 101 values and adds -2.
			int ratio = Random.Range (0, 101);
			if (ratio <= 40) {
				this.ui.ActionAddHart (1);
			}
		} else {
			int ratio = Random.Range (0, 101);
			if (ratio <= 60) {
				this.ui.ActionAddHart (-2);
			}
		}
	}
}
