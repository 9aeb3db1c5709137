/*
 * Drives an enemy object in the action battle with iTween moves. Start parents it under the
 * pedestal object at its origin. AttackEnemy lunges it along local x, and when the lunge completes
 * iTween calls AttackBack or AttackBackFinish by name: each plays a sound, asks the ActionBattle
 * object for an effect and player damage, then tweens back to x 0. Win and Lose stop any tween and
 * return it to the start, and Lose also schedules DefeatEnemy.
 */
using UnityEngine;
using System.Collections;

public class ActionObject : MonoBehaviour
{
	
    // -- 変数 --

    // アクションバトルのスクリプト格納用
    private ActionBattle actionB;

    // 時間
    private float timer;

    // 進む速度
    private float attackTime = 0.7f;
	// 進む方向
	private float attackPosi = -110f;

    // 状態
    private STAT status;

    // 状態の種類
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





    // -- メインメソッド --

    void Start ()
    {
        // 各スクリプト格納
        actionB = GameObject.Find("actionSet").GetComponent<ActionBattle>();

        // 台座オブジェクトを親にセット
        this.transform.SetParent(GameObject.Find ("actionObjDaiza").transform);
        // Reset after reparenting so the object sits at the pedestal's origin at unit scale,
        // whatever its world transform was before.
        this.transform.localScale = new Vector2(1f, 1f);
        this.transform.localPosition = new Vector2(0f, 0f);

        // タイマー初期化
        this.timer = 0f;
    }
	
	void Update ()
    {

	}

    // ** 状態を変更する
    public void ChangeStat (STAT argStat)
    {
        this.status = argStat;
    }

	/// <summary>
	/// プレイヤーが勝った
	/// </summary>
	public void Win()
	{
	    this.status = STAT.VICTORY;
		
        iTween.Stop(this.gameObject);
        MoveStartPoint();
	}
	
	/// <summary>
	/// プレイヤーが負けた
	/// </summary>
	public void Lose()
	{
	    this.status = STAT.LOSE;
		
        iTween.Stop(this.gameObject);
        MoveStartPoint();
        	
        // The 0.5 second delay matches the 0.5 second return tween, so the defeat effect starts
        // once the object is back at x 0.
        Invoke("DefeatEnemy", 0.5f);
	}

    /// <summary>
    /// スタート地点に移動
    /// </summary>
    public void MoveStartPoint()
	{
        // Stopping first keeps a lunge still in flight from competing with the return move.
        iTween.Stop(this.gameObject);

        // 移動アニメーション
        Hashtable hashArgu = new Hashtable();
        hashArgu.Add("x", 0f);
	    hashArgu.Add("time", 0.5f);
	    hashArgu.Add("easetype", iTween.EaseType.linear);
	    hashArgu.Add("islocal", true);
        iTween.MoveTo(this.gameObject, hashArgu);
	}
	
	/// <summary>
	/// 正面(プレイヤー側)へ移動
	/// </summary>
    public void AttackEnemy (bool finish = false)
    {
		// 攻撃アニメーション
		Hashtable hashArgu = new Hashtable();
		// The lunge goes to local x -110 in 0.1 seconds, and the return takes 0.2 seconds.
		hashArgu.Add("x", attackPosi);
	    hashArgu.Add("time", 0.1f);
		// The completion callbacks are methods on this object called by name. Finish chooses 3
		// damage instead of 1.
		hashArgu.Add("oncompletetarget", this.gameObject);
		if (finish)
		{
	    	hashArgu.Add("oncomplete", "AttackBackFinish");
		}else{
	    	hashArgu.Add("oncomplete", "AttackBack");
		}
	    hashArgu.Add("easetype", iTween.EaseType.linear);
	    hashArgu.Add("islocal", true);
		iTween.MoveTo(this.gameObject, hashArgu);
    }



	/// <summary>
	/// 戻る時のメソッド
	/// </summary>
	private void AttackBack ()
    {
        // 攻撃時の音再生
        SoundManager.Instance.PlaySE( SoundManager.ENUM_SE.ADV_ATTACK , 0.7f );

		// 攻撃エフェクト
		actionB.SendMessage("ViewEnemyAttackEffect");
		// 攻撃時の体力減らす
		actionB.SendMessage("DamagePlayer", 1);

		// 攻撃アニメーション
		Hashtable hashArgu = new Hashtable();
		hashArgu.Add("x", 0f);
	    hashArgu.Add("time", 0.2f);
		hashArgu.Add("islocal", true);
	    hashArgu.Add("easetype", iTween.EaseType.linear);
		iTween.MoveTo(this.gameObject, hashArgu);
    }

	/// <summary>
	/// 戻る時のメソッド
	/// </summary>
	private void AttackBackFinish ()
    {
        // 攻撃時の音再生
        SoundManager.Instance.PlaySE( SoundManager.ENUM_SE.ADV_ATTACK , 0.7f );

		// 攻撃エフェクト
		actionB.SendMessage("ViewEnemyAttackEffect");
		// 攻撃時の体力減らす
		actionB.SendMessage("DamagePlayer", 3);

		// 攻撃アニメーション
		Hashtable hashArgu = new Hashtable();
		hashArgu.Add("x", 0f);
	    hashArgu.Add("time", 0.2f);
		hashArgu.Add("islocal", true);
	    hashArgu.Add("easetype", iTween.EaseType.linear);
		iTween.MoveTo(this.gameObject, hashArgu);
    }



	/// <summary>
	/// エネミー撃破エフェクト
	/// </summary>
	public void DefeatEnemy()
	{
        // Clears the finished return tween, so the shake and the shrink below run at the same time
        // for 5 seconds.
        iTween.Stop(this.gameObject);
        
        // 消える前の演出
        Hashtable hashArgu = new Hashtable();
	    hashArgu.Add("amount", new Vector3(0.05f,0f,0f));
	    hashArgu.Add("time", 5f);
        iTween.ShakePosition(this.gameObject, hashArgu);

		hashArgu = new Hashtable();
		// Only x is given, so the width shrinks to 0 while the height is left unchanged.
		hashArgu.Add("x", 0f);
	    hashArgu.Add("time", 5f);
		iTween.ScaleTo(this.gameObject, hashArgu);
	}

    /// <summary>
    /// 宝箱をあける
    /// </summary>
    public void OpenChest()
    {
        // アニメーションのステータス変更
        this.GetComponent<Animator>().SetTrigger("OpenChest");
    }

}
