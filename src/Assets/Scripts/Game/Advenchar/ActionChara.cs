/*
 * Animates the adventure battle character's UI image. A STAT value set by the public methods
 * decides what Update draws: walk frames every 0.2 s on WALK, a fixed frame on STOP and the
 * victory sprite on VICTORY. iTween moves the object along local x meanwhile. An attack is a 0.1 s
 * lunge to x 0 whose completion calls Attack or Finish by name, and each of those plays a sound,
 * messages the ActionBattle found in Start and slides back to x -100. Victory and Lose cancel
 * tweens, walk back and start a coroutine, and victory ends in an endless bounce until StopJump.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ActionChara : MonoBehaviour
{
    //アクションバトル管理変数
    ActionBattle actionB;
    //行動フラグ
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
    /// <summary>
    /// Defaults to STOP, the first enum member, so until another state is set Update keeps showing
    /// walkSprite[1].
    /// </summary>
    STAT status;
    float attackTimer;

    float walkTimer;

    //行動変数
    public Sprite[] walkSprite;
    public Sprite attackSprite;
    public Sprite backSprite;
    public Sprite victorySprite;
    public Sprite loseSprite;
    public Sprite unlockSprite;
    public Sprite trapSprite;

    /// <summary>
    /// Index into walkSprite that Update advances while walking.
    /// </summary>
    int walkflg;
    public UnityEngine.UI.Image charaImg;

    /// <summary>
    /// Local x targets: index 0 (-100) is where the character rests between hits and returns to,
    /// and index 1 (0) is the lunge point of an attack.
    /// </summary>
    float[] attackCharaPosiX = new float[2] { -100.0f, 0.0f };
    Vector2 startPosition = new Vector2(-103.2f, -44.2f);

    float tresureCharaPosition = 32.3f;

    float attackTime = 0.7f;
    float walkTime = 0.2f;

    // Use this for initialization
    void Start()
    {
        // Looked up by object name, so a missing "actionSet" object makes GetComponent throw here;
        // Attack and Finish depend on this reference.
        actionB = GameObject.Find("actionSet").GetComponent<ActionBattle>();
        walkTimer = 0.0f;
    }

    /// <summary>
    /// 状態の変更
    /// </summary>
    public void ChangeStat(STAT argStat)
    {
        status = argStat;
    }
    // Update is called once per frame
    void Update()
    {

        //歩いている間
        if (status == STAT.WALK)
        {
            walkTimer += Time.deltaTime;

            // The timer is zeroed rather than reduced, so any overshoot is dropped: at 60 fps
            // (about 0.0167 s a frame) the frame changes every 12 frames.
            if (walkTimer >= walkTime)
            {
                walkTimer = 0.0f;
                walkflg++;
                // Wraps the index; with three walk sprites the shown sequence is 1, 2, 0, 1 and so
                // on.
                if (walkflg >= walkSprite.Length)
                {
                    walkflg = 0;
                }

                charaImg.sprite = walkSprite[walkflg];
            }
        }

        //停止時の描画
        if (status == STAT.STOP)
        {
            // Reassigned every frame, so while STOP (or VICTORY below) any sprite set by another
            // method, such as TrapChara, is overwritten next frame; walkSprite needs at least two
            // entries.
            charaImg.sprite = walkSprite[1];
        }

        //勝利時の描画
        if (status == STAT.VICTORY)
        {
            charaImg.sprite = victorySprite;
        }
    }

    /// <summary>
    /// 位置のリセット
    /// </summary>
    public void ResetPosition()
    {
        // Neither cancels running tweens nor changes status.
        transform.localPosition = startPosition;
        charaImg.sprite = walkSprite[0];
        walkTimer = 0.0f;
        attackTimer = 0.0f;

    }

    /// <summary>
    /// 開始地点に戻る
    /// </summary>
    public void MoveStartPoint()
    {
        charaImg.sprite = backSprite;
        // Cancels any lunge in progress, so its pending Attack or Finish callback no longer fires
        // and only this move runs.
        iTween.Stop(gameObject);
        Hashtable hash = new Hashtable();
        hash.Add("x", attackCharaPosiX[0]);
        hash.Add("time", 0.5f);
        hash.Add("easetype", iTween.EaseType.linear);
        hash.Add("islocal", true);

        iTween.MoveTo(gameObject, hash);
    }

    /// <summary>
    /// 攻撃モーション
    /// </summary>
    /// <param name="finishFlg"></param>
    public void AttackAnimation(bool finishFlg = false)
    {
        charaImg.sprite = attackSprite;
        Hashtable hash = new Hashtable();
        hash.Add("x", attackCharaPosiX[1]);
        hash.Add("time", 0.1f);
        hash.Add("oncompletetarget", gameObject);

        // Chooses which method iTween invokes on this object when the lunge arrives: Finish also
        // damages the enemy, Attack only shows the hit.
        if (finishFlg)
        {
            hash.Add("oncomplete", "Finish");
        }
        else
        {
            hash.Add("oncomplete", "Attack");
        }

        hash.Add("easetype", iTween.EaseType.linear);
        hash.Add("islocal", true);

        iTween.MoveTo(gameObject, hash);
    }

    /// <summary>
    /// 宝箱に向けて移動
    /// </summary>
    public void MoveToUnlockTresure()
    {
        Hashtable hash = new Hashtable();
        hash.Add("x", tresureCharaPosition);
        hash.Add("time", 2.0f);
        hash.Add("islocal", true);
        hash.Add("easetype", iTween.EaseType.linear);
        hash.Add("oncompletetarget", gameObject);
        // Unlock is private but still reached, because iTween calls the oncomplete method by name.
        hash.Add("oncomplete", "Unlock");

        iTween.MoveTo(gameObject, hash);

    }

    /// <summary>
    /// バトル準備
    /// </summary>
    public void BattleReady()
    {
        // ATTACK is not drawn by Update, so backSprite stays shown until a tween callback changes
        // it.
        status = STAT.ATTACK;
        charaImg.sprite = backSprite;
    }

    /// <summary>
    /// 鍵あけモーション
    /// </summary>
    void Unlock()
    {
        status = STAT.TREASURE;
        charaImg.sprite = unlockSprite;
    }

    /// <summary>
    /// 止まる
    /// </summary>
    public void StopChara()
    {
        status = STAT.STOP;
    }

    /// <summary>
    /// トラップ
    /// </summary>
    public void TrapChara()
    {
        charaImg.sprite = trapSprite;
    }

    /// <summary>
    /// ここから勝利演出
    /// </summary>
    public void Victory()
    {
        status = STAT.VICTORY;

        iTween.Stop(gameObject);
        MoveStartPoint();

        // StartCoroutine runs the body up to its first yield at once, so victorySprite replaces
        // MoveStartPoint's backSprite in this same call.
        StartCoroutine("PauseVictory");

    }
      
    /// <summary>
    /// 勝利演出停止
    /// </summary>
    /// <returns></returns>
    IEnumerator PauseVictory()
    {
        charaImg.sprite = victorySprite;
        yield return new WaitForSeconds(1.0f);

        //ジャンプ
        Hashtable hash = new Hashtable();

        hash.Add("time", 0.2f);
        // Bounces the image child, not the character, between its local y and 14, 0.2 s each way,
        // looping until StopJump; the Stop in MoveStartPoint does not affect it.
        hash.Add("y", 14f);
        hash.Add("islocal", true);
        hash.Add("looptype", iTween.LoopType.pingPong);
        iTween.MoveTo(charaImg.gameObject, hash);
    }

    /// <summary>
    /// ジャンプ停止
    /// </summary>
    public void StopJump()
    {
        iTween.Stop(charaImg.gameObject);
        // Puts the image back at local y 0, keeping its x.
        charaImg.gameObject.transform.localPosition =
                    new Vector2(charaImg.gameObject.transform.localPosition.x, 0.0f);
        
    }

    /// <summary>
    /// 歩く
    /// </summary>
    public void WalkChara()
    {
        status = STAT.WALK;
    }

    /// <summary>
    /// 負けたとき
    /// </summary>
    public void Lose()
    {
        status = STAT.LOSE;

        iTween.Stop(gameObject);
        MoveStartPoint();

        // As with victory, loseSprite is set immediately; LOSE is not redrawn by Update, so it
        // stays.
        StartCoroutine("PauseLose");
    }

    /// <summary>
    /// 負け演出停止
    /// </summary>
    /// <returns></returns>
    IEnumerator PauseLose()
    {
        charaImg.sprite = loseSprite;
        yield return new WaitForSeconds(1.0f);
    }

    /// <summary>
    /// 少し戻る
    /// </summary>
    void Attack()
    {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.ADV_ATTACK, 0.7f);
        // Sent to the ActionBattle object; with the default options SendMessage logs an error if
        // no receiver handles it.
        actionB.SendMessage("ViewAttackEffect");
        charaImg.sprite = backSprite;
        Hashtable hash = new Hashtable();
        hash.Add("x", attackCharaPosiX[0]);
        // No oncomplete here, so the attack chain ends once the retreat finishes.
        hash.Add("time", 0.2f);

        hash.Add("easetype", iTween.EaseType.linear);
        hash.Add("islocal", true);

        iTween.MoveTo(gameObject, hash);
    }

    /// <summary>
    /// 戻る
    /// </summary>
    void Finish()
    {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.ADV_ATTACK, 0.7f);
        actionB.SendMessage("ViewAttackEffect");
        // The only place in this class that tells ActionBattle to damage the enemy.
        actionB.SendMessage("DamageEnemy");
        charaImg.sprite = backSprite;
        Hashtable hash = new Hashtable();
        hash.Add("x", attackCharaPosiX[0]);

        hash.Add("time", 0.2f);
  
        hash.Add("easetype", iTween.EaseType.linear);
        hash.Add("islocal", true);

        iTween.MoveTo(gameObject, hash);
    }
}
