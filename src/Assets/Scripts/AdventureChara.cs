/*
 * Animates a mini character sprite on an adventure screen through a small state machine. Public
 * calls such as ChangeStatus, BattleReady, Victory and Lose set the state. Update then advances
 * per-frame behaviour only for the walking, stopped, treasure and trap states. Every frame comes
 * from a Resources path built from the active girl's step and a fixed suffix. Movement uses
 * iTween, whose completion callbacks are named by string and chain a strike: AttackAnimation, then
 * Attack or Finish, then AfterAttackMove, then ReadyForNextAttack.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class AdventureChara : MonoBehaviour
{
    /// <summary>
    /// Update reacts only to WALK, STOP, WALK2, STOP2, TREASURE and TRAP. In the other states the
    /// sprite set on entry simply stays.
    /// </summary>
    public enum CHARA_ACTION
    {
        VICTORY = 0,
        LOOSE,
        WALK,
        STOP,
        WALK2,
        STOP2,
        TREASURE,
        TRAP,
        BATTLE_READY,
        ATTACK
    };

    /// <summary>
    /// Paths are built as directory + two-digit step + suffix. For example, a step of 3 with the
    /// dash suffix gives "MiniChara/Adventure/03_b_07".
    /// </summary>
    private const string MINICHARA_DIR = "MiniChara/Adventure/";
    private const string MINICHARA_FILE_VICTORY = "_b_01";
    private const string MINICHARA_FILE_LOOSE = "_b_02";
    private const string MINICHARA_FILE_WALK1 = "_b_03";
    private const string MINICHARA_FILE_WALK2 = "_b_04";
    private const string MINICHARA_FILE_WALK3 = "_b_05";
    private const string MINICHARA_FILE_WALK4 = "_b_06";
    private const string MINICHARA_FILE_DASH = "_b_07";
    private const string MINICHARA_FILE_WALK2_1 = "_b_08";
    private const string MINICHARA_FILE_WALK2_2 = "_b_09";
    private const string MINICHARA_FILE_WALK2_3 = "_b_10";
    private const string MINICHARA_FILE_WALK2_4 = "_b_11";
    private const string MINICHARA_FILE_TREASURE = "_b_12";
    private const string MINICHARA_FILE_TRAP = "_b_13";
    private const string MINICHARA_FILE_RAEDYSLASH = "_b_14";
    private const string MINICHARA_FILE_SLASH = "_b_15";
    /// <summary>
    /// The stop frames reuse walk frames: STOP shares "_b_04" with WALK2, and STOP2 shares "_b_09"
    /// with WALK2_2.
    /// </summary>
    private const string MINICHARA_FILE_STOP = "_b_04";
    private const string MINICHARA_FILE_STOP2 = "_b_09";

    private SaveData.GirlsData girlData;

    public GameObject chara;
    private Image charaImg;

    public ActionBattle actionBattle;

    public CHARA_ACTION action;
    
    /// <summary>
    /// Index 0-3 of the current frame in the four-frame walk cycle. It is shared by both walk
    /// variants.
    /// </summary>
    private int walkFlg = 0;
    private float actionTimer = 0;
    private float attackTimer = 0;

    /// <summary>
    /// Index 0 is the local x the character returns to between strikes. Index 1 is the x it dashes
    /// to for a strike.
    /// </summary>
    private float[] attackCharaPosiX = new float[] { -100, 0 };
    private Vector2 startPosition = new Vector2(-103.2f, -44.2f);
    private float tresureCharaPosition = 32.3f;
    private float walkChangeTime = 0.2f;    //足踏みの時間
    private float victoryTime = 0.5f;
    private float sitTime = 0.5f;
    private float trapTime = 1.5f;
    private float attackTime = 0.7f;

    void Awake()
    {
        // Needs an object tagged "GameData" that carries a GameData component. Otherwise this
        // lookup throws before any sprite can be set.
        girlData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>().activeGirl;
        charaImg = chara.GetComponent<Image>();
    }

    public void ChangeStatus(CHARA_ACTION toAction)
    {
        // Restarting the timer gives the new state a full walkChangeTime before its first frame
        // change. walkFlg is left as it is, so the cycle resumes from its stored index.
        actionTimer = 0;

        action = toAction;

        if (action == CHARA_ACTION.WALK)
        {
            SetSprite(MINICHARA_DIR + girlData.step.ToString("00") + MINICHARA_FILE_WALK1);
        }
        if (action == CHARA_ACTION.WALK2)
        {
            SetSprite(MINICHARA_DIR + girlData.step.ToString("00") + MINICHARA_FILE_WALK2_1);
        }
    }

    void Update()
    {
        // Runs once per frame. States without a case here do no per-frame work.
        switch (action)
        {
            case CHARA_ACTION.WALK:
                ActionWalk();
                break;
            case CHARA_ACTION.STOP:
                ActionStop();
                break;
            case CHARA_ACTION.WALK2:
                ActionWalk2();
                break;
            case CHARA_ACTION.STOP2:
                ActionStop2();
                break;
            case CHARA_ACTION.TREASURE:
                ActionTreasure();
                break;
            case CHARA_ACTION.TRAP:
                ActionTrap();
                break;
            default:
                break;
        }
    }

    private void ActionTreasure()
    {
        // Reloads the same treasure frame every frame while in TREASURE.
        SetSprite(MINICHARA_DIR + girlData.step.ToString("00") + MINICHARA_FILE_TREASURE);
    }

    private void ActionTrap()
    {
        SetSprite(MINICHARA_DIR + girlData.step.ToString("00") + MINICHARA_FILE_TRAP);
    }

    private void ActionBattleReady()
    {
        SetSprite(MINICHARA_DIR + girlData.step.ToString("00") + MINICHARA_FILE_RAEDYSLASH);
    }

    private void ActionAttack()
    {
        actionTimer += Time.deltaTime;
    }

    private void ActionStop()
    {
        actionTimer += Time.deltaTime;
        SetSprite(MINICHARA_DIR + girlData.step.ToString("00") + MINICHARA_FILE_STOP);
    }

    private void ActionStop2()
    {
        actionTimer += Time.deltaTime;
        SetSprite(MINICHARA_DIR + girlData.step.ToString("00") + MINICHARA_FILE_STOP2);
    }

    private void ActionWalk()
    {
        actionTimer += Time.deltaTime;

        // Example at 60 fps: about 0.0167 s per frame, so the threshold of 0.2 is crossed after 12
        // frames. Overshoot past 0.2 is discarded by the reset, and a full four-frame cycle takes
        // roughly 0.8 s.
        if(actionTimer >= walkChangeTime)
        {
            actionTimer = 0;
            walkFlg++;

            // Wraps the index 3 back to 0, so the switch below only sees 0-3.
            if (walkFlg >= 4)
            {
                walkFlg = 0;
            }

            switch (walkFlg)
            {
                case 0:
                    SetSprite(MINICHARA_DIR + girlData.step.ToString("00") + MINICHARA_FILE_WALK1);
                    break;
                case 1:
                    SetSprite(MINICHARA_DIR + girlData.step.ToString("00") + MINICHARA_FILE_WALK2);
                    break;
                case 2:
                    SetSprite(MINICHARA_DIR + girlData.step.ToString("00") + MINICHARA_FILE_WALK3);
                    break;
                case 3:
                    SetSprite(MINICHARA_DIR + girlData.step.ToString("00") + MINICHARA_FILE_WALK4);
                    break;
                default:
                    break;
            }
        }
    }

    private void ActionWalk2()
    {
        actionTimer += Time.deltaTime;

        // Same timing as ActionWalk, but it cycles through the second walk set (_b_08 to _b_11).
        if (actionTimer >= walkChangeTime)
        {
            actionTimer = 0;
            walkFlg++;

            if (walkFlg >= 4)
            {
                walkFlg = 0;
            }

            switch (walkFlg)
            {
                case 0:
                    SetSprite(MINICHARA_DIR + girlData.step.ToString("00") + MINICHARA_FILE_WALK2_1);
                    break;
                case 1:
                    SetSprite(MINICHARA_DIR + girlData.step.ToString("00") + MINICHARA_FILE_WALK2_2);
                    break;
                case 2:
                    SetSprite(MINICHARA_DIR + girlData.step.ToString("00") + MINICHARA_FILE_WALK2_3);
                    break;
                case 3:
                    SetSprite(MINICHARA_DIR + girlData.step.ToString("00") + MINICHARA_FILE_WALK2_4);
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// 戦闘待機状態にセットする
    /// </summary>
    public void BattleReady()
    {
        action = CHARA_ACTION.BATTLE_READY;
        // Update has no case for BATTLE_READY, so this ready pose stays until another call changes
        // it.
        SetSprite(MINICHARA_DIR + girlData.step.ToString("00") + MINICHARA_FILE_RAEDYSLASH);
    }

    /// <summary>
    /// 指定した画像を読み込み、更新する
    /// </summary>
    private void SetSprite(string imgFileName)
    {
        //画像読み込み
        Sprite sp = Resources.Load<Sprite>(imgFileName);
        // Sizes the image to the sprite's own pixel rectangle so each frame shows at native size.
        // Resources.Load returns null for a missing path, which makes this line throw.
        charaImg.GetComponent<RectTransform>().sizeDelta = new Vector2(sp.textureRect.width, sp.textureRect.height);
        charaImg.sprite = sp;
        Resources.UnloadAsset(sp);
    }

    /// <summary>
    /// リセット
    /// </summary>
    public void ResetPosition()
    {
        // Assigning a Vector2 sets local z to 0. Start x is -103.2, slightly left of the -100 home
        // x used between attacks. The action state is not changed.
        transform.localPosition = startPosition;
        SetSprite(MINICHARA_DIR + girlData.step.ToString("00") + MINICHARA_FILE_WALK2_1);
        actionTimer = 0;
    }

    public void AttackAnimation(bool finishFlg = false)
    {
        SetSprite(MINICHARA_DIR + girlData.step.ToString("00") + MINICHARA_FILE_DASH);
        
        Hashtable hash = new Hashtable();
        hash.Add("x", attackCharaPosiX[1]);
        hash.Add("time", 0.1f);
        // iTween delivers "oncomplete" by method name to this object, so the private Attack and
        // Finish are reachable. Renaming either breaks the chain silently.
        hash.Add("oncompletetarget", this.gameObject);
        // finishFlg picks Finish, which also damages the enemy, instead of Attack, which only
        // shows the effect.
        if (finishFlg)
        {
            hash.Add("oncomplete", "Finish");
        }
        else
        {
            hash.Add("oncomplete", "Attack");
        }
        
        // Only x is given, so the dash keeps its current y. It reaches x 0 in 0.1 s.
        hash.Add("easetype", iTween.EaseType.linear);
        hash.Add("islocal", true);

        iTween.MoveTo(gameObject, hash);

    }

    public void MoveStartPoint()
    {
        SetSprite(MINICHARA_DIR + girlData.step.ToString("00") + MINICHARA_FILE_WALK2_2);
        // Stopping first keeps an in-flight dash or its completion callback from fighting this 0.5
        // s return to x -100.
        iTween.Stop(gameObject);
        Hashtable hash = new Hashtable();
        hash.Add("x", attackCharaPosiX[0]);
        hash.Add("time", 0.5f);
        hash.Add("easetype", iTween.EaseType.linear);
        hash.Add("islocal", true);

        iTween.MoveTo(gameObject, hash);
    }

    public void MoveToUnlockTresure()
    {
        Hashtable hash = new Hashtable();
        hash.Add("x", tresureCharaPosition);
        hash.Add("time", 2f);
        hash.Add("islocal", true);
        hash.Add("easetype", iTween.EaseType.linear);
        hash.Add("oncompletetarget", this.gameObject);
        // After the 2 s walk to x 32.3, Unlock switches to TREASURE, and Update then holds the
        // treasure frame.
        hash.Add("oncomplete", "Unlock");

        iTween.MoveTo(gameObject, hash);
    }

    private void Unlock()
    {
        ChangeStatus(CHARA_ACTION.TREASURE);
    }

    /// <summary>
    /// 勝利ポーズ
    /// </summary>
    public void Victory()
    {
        // Setting VICTORY first stops Update from overwriting the sprite set by MoveStartPoint and
        // the coroutine.
        action = CHARA_ACTION.VICTORY;
        iTween.Stop(gameObject);
        MoveStartPoint();
        // The coroutine is started by name, so it can only be stopped by that same string.
        StartCoroutine("PauseVictory");
    }

    IEnumerator PauseVictory()
    {
        // The 1 s wait outlasts the 0.5 s return move, so the bounce starts after the character is
        // home.
        yield return new WaitForSeconds(1f);

        SetSprite(MINICHARA_DIR + girlData.step.ToString("00") + MINICHARA_FILE_VICTORY);

        Hashtable hash = new Hashtable();
        hash.Add("time", 0.2f);
        hash.Add("y", 14f);
        hash.Add("islocal", true);
        // Bounces the child image, not this object, up to y 14 and back every 0.2 s with no end.
        // StopJump is what ends it.
        hash.Add("looptype", iTween.LoopType.pingPong);
        iTween.MoveTo(charaImg.gameObject, hash);
    }

    public void StopJump()
    {
        iTween.Stop(charaImg.gameObject);
        // Puts the child's y back at 0 and keeps its x, undoing any offset the stopped bounce left
        // behind.
        charaImg.gameObject.transform.localPosition = new Vector2(charaImg.gameObject.transform.localPosition.x, 0);
    }

    public void Lose()
    {
        action = CHARA_ACTION.LOOSE;
        iTween.Stop(gameObject);
        MoveStartPoint();
        // StartCoroutine runs PauseLose up to its first yield at once. The lose frame therefore
        // replaces MoveStartPoint's walk frame within this same call.
        StartCoroutine("PauseLose");
    }

    IEnumerator PauseLose()
    {
        SetSprite(MINICHARA_DIR + girlData.step.ToString("00") + MINICHARA_FILE_LOOSE);
        yield return new WaitForSeconds(1f);
    }

    private void AfterAttackMove()
    {
        Hashtable hash = new Hashtable();
        hash.Add("x", attackCharaPosiX[0]);
        // The 0.2 s return after a strike. Added to the 0.1 s dash, one attack takes about 0.3 s
        // of movement.
        hash.Add("time", 0.2f);
        hash.Add("easetype", iTween.EaseType.linear);
        hash.Add("oncompletetarget", this.gameObject);
        hash.Add("oncomplete", "ReadyForNextAttack");
        hash.Add("islocal", true);

        iTween.MoveTo(gameObject, hash);
    }

    private void ReadyForNextAttack()
    {
        // Restores the ready pose, so the character is set for the next AttackAnimation call.
        SetSprite(MINICHARA_DIR + girlData.step.ToString("00") + MINICHARA_FILE_RAEDYSLASH);
    }

    #region 攻撃系


    private void Attack()
    {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.ADV_ATTACK, 0.7f);
        SetSprite(MINICHARA_DIR + girlData.step.ToString("00") + MINICHARA_FILE_SLASH);
        // SendMessage reaches any ViewAttackEffect method on actionBattle's GameObject. With the
        // default options, Unity logs an error if none exists.
        actionBattle.SendMessage("ViewAttackEffect");
        AfterAttackMove();
    }

    private void Finish()
    {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.ADV_ATTACK, 0.7f);
        SetSprite(MINICHARA_DIR + girlData.step.ToString("00") + MINICHARA_FILE_SLASH);
        actionBattle.SendMessage("ViewAttackEffect");
        // Finish is the only path that sends DamageEnemy. Plain Attack calls are visual only.
        actionBattle.SendMessage("DamageEnemy");
        AfterAttackMove();
    }
    #endregion
}
