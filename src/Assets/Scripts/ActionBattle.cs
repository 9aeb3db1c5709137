/*
 * Runs a swipe-arrow duel. ActionBattleEnemy gives each side three hearts, shows the pad and
 * builds a row of arrow prompts. Update counts the timer slider down and turns drags on the pad
 * into direction codes: 0 up, 1 right, 2 down, 3 left. These codes also index both sprite arrays.
 * InputCommand checks each code against arrowAnswers in order and reports a full sequence, a miss
 * or a timeout by SendMessage to the acting character or object. The public DamageEnemy and
 * DamagePlayer then remove hearts and either continue the duel or end it through AdventureProc.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActionBattle : MonoBehaviour {

	private const string ANSWER_SPRITE = "answerSprite_";

	AdventureProc advProc;

	public GameObject battleInfo;
	public Slider timerSlider;
	public GameObject battlePad;
	/// <summary>
	/// While true, Update runs the timer and reads swipes; it is cleared on a finished sequence, a
	/// miss, a timeout, a win or a loss.
	/// </summary>
	bool actionActiveFlg;
	float actionTimer;
	bool bossFlg;

	//スワイプの処理
	bool actionDragFlg;
	Vector3 swipeStartPosi;
	Vector3 swipeEndPosi;

	//矢印の画像
	public Sprite[] whiteArrows;
	public Sprite[] redArrows;
	/// <summary>
	/// Expected direction codes built by MakeAnswer; nowCommandNo is the index of the next one the
	/// player must enter.
	/// </summary>
	int[] arrowAnswers;

	public GameObject arrowPref;

	//攻撃するキャラクター
	GameObject actionObj;
	GameObject actionChara;

	//入力済みの数
	int nowCommandNo;

	public GameObject hartPref;
	public GameObject hartAreaPlayer;
	public GameObject hartAreaEnemy;
	int hartPlayer;
	int hartEnemy;


	public GameObject trail;	//トレイル

	public GameObject attackEffectPref;		//攻撃エフェクト
	public GameObject attackEffectEnemyPref;	//敵の攻撃エフェクト
	public GameObject changeArrowEffectPref;	//矢印変更エフェクト

	Camera mainCamera;

	GameData gameData;

	void Start(){
		// ActionBattleEnemy relies on these lookups, so Start must have run before a battle
		// begins.
		mainCamera = GameObject.Find ("EffectCamera").GetComponent<Camera> ();
		advProc = GameObject.Find(Constant.GO_ADV_PROC_WINDOW).GetComponent<AdventureProc>();
		gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();
	}
	//敵と戦闘に入る
	public void ActionBattleEnemy(bool bossFlg){

		this.bossFlg = bossFlg;

		// actionChara receives BattleReady and AttackAnimation messages, while actionObj receives
		// AttackEnemy.
		actionChara = GameObject.Find (Constant.GO_ADV_PROC_WINDOW).GetComponent<AdventureProc>().actionChara;
		actionObj = GameObject.Find (Constant.GO_ADV_PROC_WINDOW).GetComponent<AdventureProc>().actionObject;

		hartPlayer = 3;
		hartEnemy = 3;

		// Clears hearts left from an earlier battle, then adds three fresh ones to each side.
		foreach(Transform childTransForm in hartAreaPlayer.transform){
	     	Destroy(childTransForm.gameObject);
	    }
		for(int i=1;i<=3;i++){
			GameObject hart = Instantiate(hartPref) as GameObject;
			hart.name = "hart";
			hart.transform.SetParent(hartAreaPlayer.transform);
			hart.transform.localScale = Vector2.one;
		}
		foreach(Transform childTransForm in hartAreaEnemy.transform){
	     	Destroy(childTransForm.gameObject);
	    }
		for(int i=3;i>=1;i--){
			GameObject hart = Instantiate(hartPref) as GameObject;
			hart.name = "hart";
			hart.transform.SetParent(hartAreaEnemy.transform);
			hart.transform.localScale = Vector2.one;
		}

		battleInfo.SetActive(true);
		battlePad.SetActive(true);
		actionChara.SendMessage("BattleReady");
		MakeAnswer();
		nowCommandNo = 0;

		// Input is enabled only after MakeAnswer has built the prompt and reset the counter.
		actionActiveFlg = true;
		//チュートリアルの場合は操作を1つ進める
		if(GameObject.Find("TutorialSet") && gameData.saveData.tutoBattleFlg){	 
			GameObject.Find("TutorialSet").GetComponent<TutorialManager>().NextTutorial();
		}
	}


	void Update () {
		if(actionActiveFlg){
			// Each tick of just over 0.1 s lowers the slider by 0.1, so the 5 set in MakeAnswer
			// lasts about 50 ticks (around 5 s). The timer is frozen during the tutorial.
			actionTimer += Time.deltaTime;
			if(actionTimer > 0.1f && !gameData.saveData.tutoBattleFlg){
				actionTimer = 0;
				timerSlider.value -= 0.1f;
				if(timerSlider.value <= 0){
					TimeUp ();
				}
			}

			//スワイプ
			if (Input.GetMouseButtonDown (0) && isTouchPad()) {
								actionDragFlg = true;
								// Only x and y of the start point matter later; z is fixed at 100.
								swipeStartPosi = new Vector3 (mainCamera.ScreenToWorldPoint (Input.mousePosition).x, mainCamera.ScreenToWorldPoint (Input.mousePosition).y, 100.0f);
								trail.transform.position = mainCamera.ScreenToWorldPoint (Input.mousePosition);
								trail.SetActive (true);
								trail.GetComponent<TrailRenderer> ().time = 1.0f;
						}
						if (Input.GetMouseButton (0) && isTouchPad ()) {
								swipeEndPosi = new Vector3 (mainCamera.ScreenToWorldPoint (Input.mousePosition).x, mainCamera.ScreenToWorldPoint (Input.mousePosition).y, 100.0f);
				//トレイルのポジション
								trail.transform.position = mainCamera.ScreenToWorldPoint (Input.mousePosition);
						}
			//ボタン以外をクリックしたら離れたものとして計算
			if (Input.GetMouseButton (0) && !isTouchPad ()) {
				ButtonUp ();
			}
						if (Input.GetMouseButtonUp (0) && isTouchPad ()) {
							ButtonUp();
						}

		}
	}

	/// <summary>
	/// The dominant axis of the drag from its start to the current pointer picks the direction. For
	/// example, a drag from (0,0) to (3,-1) has |3|&gt;|1| and x&gt;0, so it gives 1. Equal
	/// magnitudes fall to the vertical branch.
	/// </summary>
	void ButtonUp(){
			if (actionDragFlg) {
				Vector3 dragParam = mainCamera.ScreenToWorldPoint (Input.mousePosition);
				Vector3 swipeMoveVec = dragParam - swipeStartPosi;
			
				if (Mathf.Abs (swipeMoveVec.x) > Mathf.Abs (swipeMoveVec.y)) {
					if (swipeMoveVec.x > 0) {
						InputCommand (1);
					} else {
						InputCommand (3);
					}
				} else {
					if (swipeMoveVec.y > 0) {
						InputCommand (0);
					} else {
						InputCommand (2);
					}
				}
				//トレイルを消す
				trail.GetComponent<TrailRenderer> ().time = 0.0f;
				trail.SetActive (false);
			}
			// Resetting here stops later calls from firing again while the button stays held off
			// the pad.
			actionDragFlg = false;
	}

	//戦闘受付時のコマンド入力
	void InputCommand(int dis){

		if(arrowAnswers[nowCommandNo] == dis){
			actionChara.SendMessage("AttackAnimation",false);
			ChangeArrow(nowCommandNo,dis);
			nowCommandNo++;
			if(nowCommandNo >= arrowAnswers.Length){
				actionActiveFlg = false;
				actionChara.SendMessage("AttackAnimation",true);
			}
		}else if(!gameData.saveData.tutoBattleFlg){	//チュートリアル中のミスは無視
			actionActiveFlg = false;
			actionObj.SendMessage("AttackEnemy",false);
		}
	}

	void TimeUp(){
		actionActiveFlg = false;
		actionObj.SendMessage("AttackEnemy",true);
	}

	/// <summary>
	/// Finds the arrow by the answerSprite_N name MakeAnswer gave it, so both methods must keep
	/// that naming.
	/// </summary>
	void ChangeArrow(int commandNo,int direction){
		GameObject effect = Instantiate(changeArrowEffectPref) as GameObject;
		effect.transform.SetParent(GameObject.Find(ANSWER_SPRITE+commandNo).transform);
		effect.transform.localPosition = new Vector3(0,0,10);
		effect.transform.localScale = new Vector3(100,100,100);
		GameObject.Find(ANSWER_SPRITE+commandNo).GetComponent<Image>().sprite = redArrows[direction];
	}

	//こちらの攻撃のエフェクト
	public void ViewAttackEffect(){
		Instantiate(attackEffectPref);
	}
	

	//モンスターの攻撃のエフェクト
	public void ViewEnemyAttackEffect(){
		Instantiate(attackEffectEnemyPref);
	}

	/// <summary>
	/// Resets the slider to 5 and removes the previous arrows before creating new ones.
	/// </summary>
	void MakeAnswer(){
		//矢印の数は変数ansNumで設定するので、矢印のオブジェクトは先にすべて削除しています。
		nowCommandNo = 0;
		timerSlider.value = 5;
		GameObject spaceObj = battleInfo.transform.Find("arrowSpace").gameObject;
		foreach (Transform childTransForm in spaceObj.transform) {
			Destroy (childTransForm.gameObject);
				}

		int ansNum = 0;		//入力する矢印の数です。
		if (!gameData.saveData.tutoBattleFlg) {
						if (bossFlg) {
								// Random.Range with ints excludes its upper bound, so ansNum runs
								// from element 0 up to element 1 minus one. Likewise Range(0,4)
								// below gives codes 0 to 3.
								ansNum = Random.Range (Constant.ADV_ACT_BATTLEARROW_STRONG [0], Constant.ADV_ACT_BATTLEARROW_STRONG [1]);
						} else {
								ansNum = Random.Range (Constant.ADV_ACT_BATTLEARROW_ENEMY [0], Constant.ADV_ACT_BATTLEARROW_ENEMY [1]);
						}		
						//正解の矢印をランダムに決めて配列arrowAnswersに記録し、矢印のオブジェクトを作ります。
		
						arrowAnswers = new int[ansNum];
						for (int i = 0; i < ansNum; i++) {
								arrowAnswers [i] = Random.Range (0, 4);
								GameObject arrowObj = Instantiate (arrowPref) as GameObject;
								arrowObj.name = ANSWER_SPRITE + i;
								arrowObj.transform.SetParent (spaceObj.transform);
								arrowObj.transform.localScale = Vector2.one;
								Image arrowSprite = arrowObj.GetComponent<Image> ();
								arrowSprite.sprite = whiteArrows [arrowAnswers [i]];
						}
				} else {
						//チュートリアル
						//決まった正解の矢印を配列arrowAnswersに記録し、矢印のオブジェクトを作ります。
						ansNum = 4;
						arrowAnswers = new int[ansNum];
						arrowAnswers [0] = 0;
						GameObject arrowObj1 = Instantiate (arrowPref) as GameObject;
						arrowObj1.name = ANSWER_SPRITE + 0;
						arrowObj1.transform.SetParent (spaceObj.transform);
						arrowObj1.transform.localScale = Vector2.one;
						Image arrowSprite1 = arrowObj1.GetComponent<Image> ();
						arrowSprite1.sprite = whiteArrows [arrowAnswers [0]];

						arrowAnswers [1] = 2;
						GameObject arrowObj2 = Instantiate (arrowPref) as GameObject;
						arrowObj2.name = ANSWER_SPRITE + 1;
						arrowObj2.transform.SetParent (spaceObj.transform);
						arrowObj2.transform.localScale = Vector2.one;
						Image arrowSprite2 = arrowObj2.GetComponent<Image> ();
						arrowSprite2.sprite = whiteArrows [arrowAnswers [1]];
						
						arrowAnswers [2] = 3;
						GameObject arrowObj3 = Instantiate (arrowPref) as GameObject;
						arrowObj3.name = ANSWER_SPRITE + 2;
						arrowObj3.transform.SetParent (spaceObj.transform);
						arrowObj3.transform.localScale = Vector2.one;
						Image arrowSprite3 = arrowObj3.GetComponent<Image> ();
						arrowSprite3.sprite = whiteArrows [arrowAnswers [2]];

						arrowAnswers [3] = 1;
						GameObject arrowObj4 = Instantiate (arrowPref) as GameObject;
						arrowObj4.name = ANSWER_SPRITE + 3;
						arrowObj4.transform.SetParent (spaceObj.transform);
						arrowObj4.transform.localScale = Vector2.one;
						Image arrowSprite4 = arrowObj4.GetComponent<Image> ();
						arrowSprite4.sprite = whiteArrows [arrowAnswers [3]];
				}
	}

	//敵にダメージ
	public void DamageEnemy(){

		// Each call removes one heart; at zero BattleWin is called, otherwise a fresh prompt is
		// built and input resumes.
		Destroy(hartAreaEnemy.transform.Find("hart").gameObject);

		hartEnemy--;
		if(hartEnemy <=0){
			advProc.BattleWin();
			actionActiveFlg = false;
		}else{
			MakeAnswer();
			actionActiveFlg = true;
		}
	}

	//こちらがダメージを受ける
	public void DamagePlayer(int dmg=1){

		// A dmg of 3 clears every player heart; any other value removes one heart object, while
		// the counter falls by dmg.
		if(dmg == 3){
			foreach(Transform childTransForm in hartAreaPlayer.transform){
	     		Destroy(childTransForm.gameObject);
	    	}
		}else{
			Destroy(hartAreaPlayer.transform.Find("hart").gameObject);
		}

		hartPlayer -= dmg;
		if(hartPlayer <=0){
			advProc.BattleLose();
			actionActiveFlg = false;
		}else{
			// The duel resumes with the same prompt, progress and slider value; nothing here
			// rebuilds them.
			actionActiveFlg = true;
		}
	}

	/// <summary>
	/// Only hides the panels; hearts and arrows stay until the next ActionBattleEnemy or
	/// MakeAnswer.
	/// </summary>
	public void BattleEnd(){
		battleInfo.SetActive(false);
		battlePad.SetActive(false);
	}

	/// <summary>
	/// True only when the collider OverlapPoint returns at the pointer is named padBg.
	/// </summary>
	private bool isTouchPad(){
			Vector2 mousePos = (Vector2)mainCamera.ScreenToWorldPoint (Input.mousePosition);
			Collider2D col =  Physics2D.OverlapPoint(mousePos);
			if( col != null && col.name == "padBg"  ){
				return true;
			}
		return false;
	}
}
