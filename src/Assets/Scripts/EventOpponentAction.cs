/*
 * Animates an opponent mini character in an event scene using sprite swaps and iTween moves.
 * SetMiniChara fills the sprite names that Update and every other method load. Update runs a small
 * state machine: WALK cycles four frames every 0.2 s, ATTACK starts a dash every 1 s, and STOP
 * redraws the standing frame on every frame. The dash tween names Attack as its completion call,
 * and Attack strikes and then tweens back home. Victory and Lose stop any tween, walk back and
 * show a pose.
 */
using UnityEngine;
using System.Collections;

public class EventOpponentAction : MonoBehaviour
{
	const string MINI_CHARA_RESORCE_PATH = "MiniChara/Event/";

	const string WALK_1 = "_enemy_08";
	const string WALK_2 = "_enemy_09";
	const string WALK_3 = "_enemy_10";
	const string WALK_4 = "_enemy_11";
	const string DASH = "_enemy_07";
	const string ATTACK = "_enemy_15";
	const string VICTORY = "_enemy_01";
	const string LOSE = "_enemy_02";

	/// <summary>
	/// Index 0 is the home x used when returning, and index 1 is the x where the strike lands.
	/// </summary>
	private float[] attackCharaPosiX = {113.2f,65f};	//攻撃時のキャラの移動位置
	private Vector2 startPosition = new Vector2(113.2f,-30f);	//キャラクターの開始位置

	private STAT status = STAT.STOP;
	private float attackTimer = 0f;
	private float attackTime = 1f;

	private float walkTimer = 0f;
	private float walkTime = 0.2f;

	private string[] walkSprite = new string[4];
	private string dashSprite;
	private string attackSprite;
	private string backSprite;
	private string victorySprite;
	private string loseSprite;

	private string girlStep;

	public UnityEngine.UI.Image charaImg;

	GameData gameData;

	private int walkflg = 0;

	void Start()
	{
		// On start the character is moved under actionObjDaiza and its scale is reset.
		transform.SetParent(GameObject.Find("actionObjDaiza").transform);
		transform.localScale = new Vector2(1f,1f);
	}

	/// <summary>
	/// ミニキャラクターの使用グラフィックをセットする
	/// </summary>
	public void SetMiniChara(string charaNo)
	{
		// Each name is charaNo followed by a suffix; for example, "3" gives "3_enemy_08".
		// backSprite reuses the first walk frame.
		walkSprite [0] = charaNo + WALK_1;
		walkSprite [1] = charaNo + WALK_2;
		walkSprite [2] = charaNo + WALK_3;
		walkSprite [3] = charaNo + WALK_4;
		dashSprite = charaNo + DASH;
		attackSprite = charaNo + ATTACK;
		backSprite = charaNo + WALK_1;
		victorySprite = charaNo + VICTORY;
		loseSprite = charaNo + LOSE;
	}

	/// <summary>
	/// ミニキャラクターのステータスを変更する
	/// </summary>
	/// <param name="argStat">Status.</param>
	public void ChangeStat(STAT argStat)
	{
		status = argStat;
	}

	/// <summary>
	/// 更新
	/// </summary>
	void Update()
	{
		if(status == STAT.ATTACK)
		{
			attackTimer += Time.deltaTime;

			if(attackTimer >= attackTime)
			{
				attackTimer = 0f;
				AttackAnimation();
			}
		}

		if(status == STAT.WALK)
		{
			walkTimer += Time.deltaTime;

			if(walkTimer >= walkTime)
			{
				walkTimer = 0f;
				// The counter goes up before the frame is drawn and wraps at 4, so after a reset
				// the first frame shown is index 1.
				walkflg++;

				if(walkflg >= walkSprite.Length)
				{
					walkflg = 0;
				}

				SetSprite(walkSprite[walkflg]);
			}
		}

		if(status == STAT.STOP)
		{
			//停止中は歩行の初期位置を使用
			SetSprite(walkSprite[1]);
		}
	}

	/// <summary>
	/// ポジション、移動用タイマー、攻撃用タイマーをリセットする
	/// </summary>
	public void ResetPosition()
	{
		//移動位置と使用グラの初期化
		transform.localPosition = startPosition;
		SetSprite(walkSprite[0]);
		//タイマーの初期化
		walkTimer = 0f;
		attackTimer = 0f;
	}

	/// <summary>
	/// 歩きアニメーションに反転
	/// </summary>
	public void MoveStartPoint()
	{
		SetSprite(backSprite);
		//動いているとこを止めてリセット
		iTween.Stop(this.gameObject);
		Hashtable hash = new Hashtable();
		hash.Add("x", attackCharaPosiX[0]);
		hash.Add("time", 0.5f);
		hash.Add("easetype", iTween.EaseType.linear);
		hash.Add("islocal",true);
		iTween.MoveTo(this.gameObject, hash);
	}

	/// <summary>
	/// 攻撃アニメーション
	/// </summary>
	void AttackAnimation()
	{
		//攻撃位置へ移動
		SetSprite(dashSprite);
		Hashtable hash = new Hashtable();
		hash.Add("x", attackCharaPosiX[1]);
		hash.Add("time", 0.1f);
		hash.Add("oncompletetarget", this.gameObject);
		// On arrival iTween calls the Attack method on this object by name.
		hash.Add("oncomplete", "Attack");
		hash.Add("easetype", iTween.EaseType.linear);
		hash.Add("islocal",true);
		iTween.MoveTo(this.gameObject, hash);
	}

	/// <summary>
	/// 停止
	/// </summary>
	public void StopChara()
	{
		status = STAT.STOP;
	}

	/// <summary>
	/// 勝った時のポーズ
	/// </summary>
	public void Victory()
	{
		// The status is moved off ATTACK and WALK so Update stops the dash timer and the walk
		// cycle before the character returns home.
		status = STAT.VICTORY;
		iTween.Stop(gameObject);
		MoveStartPoint();
		StartCoroutine("PauseVictory");
	}

	IEnumerator PauseVictory()
	{
		SetSprite(victorySprite);
		yield return new WaitForSeconds(1f);
	}

	//ジャンプモーションを止める
	public void StopJump()
	{
		iTween.Stop(charaImg.gameObject);
		// Only y is reset to 0; x is kept as it is.
		charaImg.gameObject.transform.localPosition = new Vector2(
			charaImg.gameObject.transform.localPosition.x, 0f);
	}

		/// <summary>
		/// 歩く
		/// </summary>
		public void WalkChara()
		{
			status = STAT.WALK;
		}

	/// <summary>
	/// 負けポーズ
	/// </summary>
	public void Lose()
	{
		status = STAT.LOSE;
		iTween.Stop(gameObject);
		MoveStartPoint();
		StartCoroutine("PauseLose");
	}

	IEnumerator PauseLose()
	{
		SetSprite(loseSprite);
		yield return new WaitForSeconds(1f);
	}

	/// <summary>
	/// 攻撃モーション
	/// </summary>
	IEnumerator Attack()
	{
		yield return new WaitForSeconds(0.2f);
		SetSprite(attackSprite);
		yield return new WaitForSeconds(0.1f);
		SetSprite(backSprite);

		//元の場所に戻る
		Hashtable hash = new Hashtable();
		hash.Add("x", attackCharaPosiX[0]);
		hash.Add("time", 0.2f);
		hash.Add("easetype", iTween.EaseType.linear);
		hash.Add("islocal",true);
		iTween.MoveTo(this.gameObject, hash);		
	}

	/// <summary>
	/// 待機画面までドロン
	/// </summary>
	public void MoveStartPosition()
	{
		Hashtable hash = new Hashtable();
		hash.Add("x", startPosition.x);
		hash.Add("time", 2f);	
		hash.Add("islocal",true);
		hash.Add("easetype", iTween.EaseType.linear);
		hash.Add("oncompletetarget", this.gameObject);		
		// When the character arrives, StopChara sets STOP, and Update then holds the standing
		// frame.
		hash.Add("oncomplete", "StopChara");
		iTween.MoveTo(gameObject, hash);
	}

	/// <summary>
	/// ミニキャラの画像をセットする
	/// </summary>
	/// <param name="imgFileName">Image file name.</param>
	private void SetSprite(string imgFileName)
	{
		Sprite sprite = Resources.Load<Sprite>(MINI_CHARA_RESORCE_PATH+imgFileName);
		// The image is resized to the sprite's texture rect so it matches the sprite's pixel size.
		charaImg.GetComponent<RectTransform>().sizeDelta = new Vector2(sprite.textureRect.width,sprite.textureRect.height);
		charaImg.sprite = sprite;
		Resources.UnloadAsset(sprite);
	}


	public enum STAT
	{
		STOP,
		WALK,
		ATTACK,
		DOWN,
		VICTORY,
		LOSE,
		TREASURE
	};
}
