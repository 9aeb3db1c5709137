/*
 * Drives a mini character image through walk, stop, attack, victory and lose animations, swapping
 * sprites loaded by name and moving the object with iTween. Every sprite name is built in Start
 * from the active girl's step, so SetSprite calls need Start to have run. The other methods switch
 * the shared status, and Update animates only the WALK, ATTACK and STOP states each frame. In
 * ATTACK, a timer starts a dash to x=-30 once per second; iTween calls Attack by name when the
 * dash ends, and Attack strikes and steps back to x=-100.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class EventAction : MonoBehaviour
{
	public GameObject effectPrefs;
    private const string MINI_CHARA_RESORCE_PATH = "MiniChara/Adventure/";
    private const string WALK_1 = "_b_08";
    private const string WALK_2 = "_b_09";
    private const string WALK_3 = "_b_10";
    private const string WALK_4 = "_b_11";
    private const string DASH = "_b_07";
    private const string ATTACK = "_b_15";
    private const string VICTORY = "_b_01";
    private const string LOSE = "_b_02";

    public enum STAT
	{
		STOP,
		WALK,
		ATTACK,
		DOWN,
		VICTORY,
		LOSE,
		TREASURE,
	}

	private STAT status;
	private float attackTimer;
	private float walkTimer;
	private string dashSprite;
	private string attackSprite;
	private string backSprite;
	private string victorySprite;
	private string loseSprite;
	private string girlStep;
	private int walkflg = 0;
	/// <summary>
	/// Local x targets: index 0 is the stand-off point the character returns to, index 1 the point
	/// it dashes to when striking.
	/// </summary>
	private float[] attackCharaPosiX = {-100,-30};
	private Vector2 startPosition = new Vector2(-103.2F, -44.2F);
	private float attackTime = 1f;
	private float walkTime = 0.2f;
	private string[] walkSprite = new string[4];
	public Image charaImg;
	private GameData gameData;

	void Start ()
	{
		gameData = GameObject.FindGameObjectWithTag ("GameData").GetComponent<GameData> ();
		// Step formatted to two digits, e.g. step 3 gives "03", so the first walk frame is
		// "03_b_08", loaded from MiniChara/Adventure/03_b_08.
		girlStep = gameData.activeGirl.step.ToString ("00");
		walkSprite [0] = girlStep + WALK_1;
		walkSprite [1] = girlStep + WALK_2;
		walkSprite [2] = girlStep + WALK_3;
		walkSprite [3] = girlStep + WALK_4;
		dashSprite = girlStep + DASH;
		attackSprite = girlStep + ATTACK;
		backSprite = girlStep + WALK_1;
		victorySprite = girlStep + VICTORY;
		loseSprite = girlStep + LOSE;
		walkTimer = 0f;
	}

	public void ChangeStat (STAT argStat)
	{
		status = argStat;
	}

	void Update ()
	{
		if (status == STAT.ATTACK) {
			attackTimer = attackTimer + Time.deltaTime;
			// With attackTime at 1 s a new dash begins once per second; the 0.1 s dash, Attack's
			// two 0.1 s waits and its 0.2 s return add up to 0.5 s and fit inside that gap.
			if (attackTimer >= attackTime) {
				attackTimer = 0f;
				AttackAnimation ();
			}
		}

		if (status == STAT.WALK) {
			walkTimer = walkTimer + Time.deltaTime;
			if (walkTimer >= walkTime) {
				walkTimer = 0f;
				// The index is advanced before use, so starting from walkflg 0 the frames run 1,
				// 2, 3, 0, one every 0.2 s.
				walkflg++;

				if (walkflg >= walkSprite.Length) {
					walkflg = 0;
				}
                SetSprite(walkSprite [walkflg]);
			}
		}

		if (status == STAT.STOP) {
            // Reapplied every frame while stopped; VICTORY, LOSE and the other states match no
            // branch, so the last sprite set stays.
            SetSprite(walkSprite[1]);
		}
	}

	public void ResetPosition ()
	{
		gameObject.transform.localPosition = startPosition;
        SetSprite(walkSprite[0]);
		walkTimer = 0f;
		attackTimer = 0f;
	}

	public void MoveStartPoint ()
	{
        SetSprite(backSprite);
		iTween.Stop (gameObject);
		Hashtable hash = new Hashtable ();
		hash.Add ("x", attackCharaPosiX [0]);
		hash.Add ("time", 0.5f);
		hash.Add ("easetype", iTween.EaseType.linear);
		hash.Add ("islocal", true);
		iTween.MoveTo (gameObject, hash);
	}

	void AttackAnimation ()
	{
        SetSprite(dashSprite);
		Hashtable hash = new Hashtable ();
		hash.Add ("x", attackCharaPosiX [1]);
		hash.Add ("time", 0.1f);
		// iTween calls the method named Attack on this object when the 0.1 s dash to x=-30
		// finishes.
		hash.Add ("oncompletetarget", gameObject);
		hash.Add ("oncomplete", "Attack");
		hash.Add ("easetype", iTween.EaseType.linear);
		hash.Add ("islocal", true);
		iTween.MoveTo (gameObject, hash);
	}

	public void StopChara ()
	{
		status = STAT.STOP;
	}

	public void Victory ()
	{
		status = STAT.VICTORY;
		iTween.Stop (gameObject);
		MoveStartPoint ();
		attackTimer = 0f;
		// StartCoroutine runs PauseVictory up to its first yield at once, so the victory sprite
		// replaces the back sprite MoveStartPoint just set; the bounce starts one second later.
		StartCoroutine ("PauseVictory");
	}

	IEnumerator PauseVictory(){
        SetSprite(victorySprite);
		yield return new WaitForSeconds (1f);
		Hashtable hash = new Hashtable ();
		hash.Add ("time", 0.2f);
		hash.Add ("y", 14f);
		hash.Add ("islocal", true);
		hash.Add ("looptype", iTween.LoopType.pingPong);
		// Only the image child bounces, up 14 local units and back in a ping-pong loop, until
		// StopJump stops it.
		iTween.MoveTo (charaImg.gameObject, hash);
	}

	public void StopJump(){
		iTween.Stop (charaImg.gameObject);
        // Puts the image back at local y 0 and keeps its x, so the bounce leaves no offset.
        charaImg.gameObject.transform.localPosition = new Vector2(charaImg.gameObject.transform.localPosition.x,0);
	}

	public void WalkChara ()
	{
		status = STAT.WALK;
	}

	public void Lose ()
	{
		status = STAT.LOSE;
		iTween.Stop (gameObject);
		MoveStartPoint ();
		StartCoroutine ("PauseLose");
	}

	IEnumerator PauseLose(){
        SetSprite(loseSprite);
		yield return new WaitForSeconds (1f);
	}


    IEnumerator Attack ()
	{
		yield return new WaitForSeconds (0.1f);
        SetSprite(attackSprite);
		SoundManager.Instance.PlaySE (SoundManager.ENUM_SE.ADV_ATTACK, 0.7f);

		var effect =	Instantiate (effectPrefs) as GameObject;
		// The hit effect is parented under the object named actionSet and placed at local (0, -56)
		// with scale 100.
		effect.transform.SetParent (GameObject.Find("actionSet").transform);
		effect.transform.localScale = new Vector2 (100, 100);
		effect.transform.localPosition = new Vector2 (0, -56);
		yield return new WaitForSeconds (0.1f);
        SetSprite(backSprite);
		Hashtable hash = new Hashtable ();
		hash.Add ("x", attackCharaPosiX [0]);
		hash.Add ("time", 0.2f);
		hash.Add ("easetype", iTween.EaseType.linear);
		hash.Add ("islocal", true);
		iTween.MoveTo (gameObject, hash);
	}

	public void MoveStartPosition ()
	{
		Hashtable hash = new Hashtable ();
		hash.Add ("x", startPosition.x);
		hash.Add ("time", 2f);
		hash.Add ("islocal", true);
		hash.Add ("easetype", iTween.EaseType.linear);
		hash.Add ("oncompletetarget", gameObject);
		// Walks to the start x over 2 s, then iTween calls StopChara, which sets STOP so Update
		// shows the standing frame.
		hash.Add ("oncomplete", "StopChara");
		iTween.MoveTo (gameObject, hash);
	}

	private void SetSprite(string imgFileName)
	{
        Sprite tempSprite = Resources.Load<Sprite>(MINI_CHARA_RESORCE_PATH + imgFileName);
		// The RectTransform is sized to the sprite's texture rect, so each frame shows at its
		// native pixel size.
		charaImg.GetComponent <RectTransform>().sizeDelta = new Vector2(tempSprite.textureRect.width, tempSprite.textureRect.height);
		charaImg.sprite = tempSprite;
		Resources.UnloadAsset (tempSprite);
	}
}
