/*
 * Represents one adventure card. A Set*Card call stores the card's category and outcome and loads
 * the matching front sprite, which ChangeCardFront shows later. A click during AdventureProc's
 * SELECT state disables the button, notifies AdventureProc, reparents the card, spawns a move
 * effect and tweens the card to (0, 155) over 1.2 s. On arrival ActionCard writes the outcome into
 * the AdventureProc field for its category, stores this card as selectedCard and calls
 * ActionStepStart. FadeInCard and FadeOutCard tween the image alpha, and the fade-out then
 * destroys the card.
 */
using System.Collections;
using UnityEngine;

public class AdvCard : MonoBehaviour
{

    /// <summary>
    /// Says which of the three outcome fields below is meaningful for this card; the other two are
    /// not cleared.
    /// </summary>
    public Constant.ADV_CARD_TYPE cardType;
    public Constant.ADV_CARDSET_1_TYPE card_first;
    public Constant.ADV_CARDSET_2_1_TYPE card_battle;
    public Constant.ADV_CARDSET_2_2_TYPE card_tresure;
    /// <summary>
    /// Null until a Set*Card call loads it; Resources.Load also returns null when the path does not
    /// exist.
    /// </summary>
    private Sprite frontSprite;
    public int cardNo;
    public GameObject moveEffectPref;
    public GameObject reverseEffectPref;
    /// <summary>
    /// Local position the selected card travels to, measured under SelectCardSet after reparenting.
    /// </summary>
    Vector2 SELECT_CARD_PLACE = new Vector2(0.0f, 155.0f);

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// カード№初期化
    /// </summary>
    public void SetCardNo(int i)
    {
        cardNo = i;
    }

    /// <summary>
    /// 一枚目のカードの場合
    /// </summary>
    /// <param name="cardSetType"></param>
    public void SetFirstCard(Constant.ADV_CARDSET_1_TYPE cardSetType)
    {
        cardType = Constant.ADV_CARD_TYPE.FIRST;
        card_first = cardSetType;

        // No default branch: an unlisted value leaves frontSprite as it was.
        switch (card_first)
        {
            case Constant.ADV_CARDSET_1_TYPE.ENEMY:
                frontSprite = Resources.Load<Sprite>(Constant.ADV_CARDSPRITE_DIR + Constant.ADV_CARDSPRITE_ENEMY);
                break;
            case Constant.ADV_CARDSET_1_TYPE.BOSS:
                frontSprite = Resources.Load<Sprite>(Constant.ADV_CARDSPRITE_DIR + Constant.ADV_CARDSPRITE_BOSS);
                break;
            case Constant.ADV_CARDSET_1_TYPE.TREASURE:
                frontSprite = Resources.Load<Sprite>(Constant.ADV_CARDSPRITE_DIR + Constant.ADV_CARDSPRITE_TRESURE);
                break;
            case Constant.ADV_CARDSET_1_TYPE.NONE:
                frontSprite = Resources.Load<Sprite>(Constant.ADV_CARDSPRITE_DIR + Constant.ADV_CARDSPRITE_NONE);
                break;

        }
    }

    /// <summary>
    /// 二枚目のカードが雑魚敵の場合
    /// </summary>
    /// <param name="cardSetType"></param>
    public void SetEnemyCard(Constant.ADV_CARDSET_2_1_TYPE cardSetType)
    {
        cardType = Constant.ADV_CARD_TYPE.SECOND_BATTLE;
        card_battle = cardSetType;

        switch (card_battle)
        {
            case Constant.ADV_CARDSET_2_1_TYPE.VICTORY:
                frontSprite = Resources.Load<Sprite>(Constant.ADV_CARDSPRITE_DIR + Constant.ADV_CARDSPRITE_WIN);
                break;
            case Constant.ADV_CARDSET_2_1_TYPE.LOSE:
                frontSprite = Resources.Load<Sprite>(Constant.ADV_CARDSPRITE_DIR + Constant.ADV_CARDSPRITE_LOSE);
                break;
        }
    }

    /// <summary>
    /// 二枚目のカードがボスの場合
    /// </summary>
    /// <param name="cardSetType"></param>
    public void SetBossCard(Constant.ADV_CARDSET_2_1_TYPE cardSetType)
    {
        // Loads the same win/lose sprites as SetEnemyCard; only cardType differs.
        cardType = Constant.ADV_CARD_TYPE.SECOND_BOSS;
        card_battle = cardSetType;

        switch (card_battle)
        {
            case Constant.ADV_CARDSET_2_1_TYPE.VICTORY:
                frontSprite = Resources.Load<Sprite>(Constant.ADV_CARDSPRITE_DIR + Constant.ADV_CARDSPRITE_WIN);
                break;
            case Constant.ADV_CARDSET_2_1_TYPE.LOSE:
                frontSprite = Resources.Load<Sprite>(Constant.ADV_CARDSPRITE_DIR + Constant.ADV_CARDSPRITE_LOSE);
                break;
        }

    }

    /// <summary>
    /// 二枚目が宝箱の場合
    /// </summary>
    /// <param name="cardSetType"></param>
    public void SetTresureCard(Constant.ADV_CARDSET_2_2_TYPE cardSetType)
    {
        cardType = Constant.ADV_CARD_TYPE.SECOND_TREASURE;
        card_tresure = cardSetType;

        switch (card_tresure)
        {
            case Constant.ADV_CARDSET_2_2_TYPE.ITEM:
                frontSprite = Resources.Load<Sprite>(Constant.ADV_CARDSPRITE_DIR + Constant.ADV_CARDSPRITE_ITEM);
                break;
            case Constant.ADV_CARDSET_2_2_TYPE.MONEY:
                frontSprite = Resources.Load<Sprite>(Constant.ADV_CARDSPRITE_DIR + Constant.ADV_CARDSPRITE_MONEY);
                break;
            case Constant.ADV_CARDSET_2_2_TYPE.TRAP:
                frontSprite = Resources.Load<Sprite>(Constant.ADV_CARDSPRITE_DIR + Constant.ADV_CARDSPRITE_TRAP);
                break;
        }
    }

    public void FadeInCard()
    {
        Hashtable hash = new Hashtable();

        hash.Add("from", 0f);
        hash.Add("to", 1f);
        hash.Add("time", 0.2f);
        // iTween calls FadeCard on this object with each interpolated value from 0 to 1 over 0.2
        // s.
        hash.Add("onupdate", "FadeCard");
        iTween.ValueTo(this.gameObject, hash);
    }

    public void FadeOutCard()
    {
        Hashtable hash = new Hashtable();

        hash.Add("from", 1f);
        hash.Add("to", 0f);
        hash.Add("time", 0.2f);
        hash.Add("onupdate", "FadeCard");
        hash.Add("oncompletetarget", this.gameObject);
        // After alpha reaches 0, DeleteCard destroys the whole card object.
        hash.Add("oncomplete", "DeleteCard");
        iTween.ValueTo(this.gameObject, hash);
    }

    void FadeCard(float value)
    {
        // Rebuilds the colour as white with the given alpha, so any tint on the image is replaced.
        GetComponent<UnityEngine.UI.Image>().color = new Color(1f, 1f, 1f, value);
    }

    void DeleteCard()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// カードを選択すると、所定の位置に移動する演出
    /// </summary>
    public void SelectCard()
    {
        //統括スクリプトが選択状態以外の場合は何も起こらないようにする
        GameObject advproc = GameObject.Find(Constant.GO_ADV_PROC_WINDOW);
        // Clicks outside the SELECT state are ignored; if the window object cannot be found, this
        // line throws.
        if (advproc.GetComponent<AdventureProc>().proc_status != AdventureProc.ADV_PROC_STATUS.SELECT) return;
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT_CARD, 0.7f);
        //ボタンを動かせなくする
        GetComponent<UnityEngine.UI.Button>().enabled = false;
        //選択を通知
        advproc.SendMessage("SelectedCard");

        //横に置く
        transform.SetParent(GameObject.Find("SelectCardSet").transform);

        Animator anim = GetComponent<Animator>();
        anim.SetTrigger("Select");

        GameObject moveEf = Instantiate(moveEffectPref) as GameObject;
        // Passes this card's number so the effect can tell which card moved.
        moveEf.SendMessage("MoveEffect", cardNo);

        GameObject.Find(Constant.GO_ADV_PROC_WINDOW).SendMessage("DeleteSelectMsg");

        const float MOVE_TO_TIME = 1.2f;
        Hashtable hash = new Hashtable();
        hash.Add("x", SELECT_CARD_PLACE.x);
        hash.Add("y", SELECT_CARD_PLACE.y);
        hash.Add("time", MOVE_TO_TIME);
        hash.Add("oncompletetarget", this.gameObject);
        hash.Add("oncomplete", "ActionCard");
        // easeInBack pulls the card slightly backwards before it speeds toward the target.
        hash.Add("easetype", iTween.EaseType.easeInBack);
        hash.Add("islocal", true);

        iTween.MoveTo(this.gameObject, hash);
    }

    /// <summary>
    /// 裏面をめくるアニメーション開始
    /// </summary>
    public void ReverseAnimation()
    {           
        Animator anim = GetComponent<Animator>();
        anim.SetTrigger("Front");
        
    }

    /// <summary>
    /// 裏面エフェクト表示
    /// </summary>
    public void ReverseEffect()
    {
        Instantiate(reverseEffectPref);
    }

    
    /// <summary>
    /// 表面を表示
    /// </summary>
    public void ChangeCardFront()
    {
        GetComponent<UnityEngine.UI.Image>().sprite = frontSprite;
    }

    public void ChangeCardBack()
    {
    }

    /// <summary>
    /// カードを操作する
    /// </summary>
    void ActionCard()
    {
        //統括システムに飛ばす
        AdventureProc advProc = GameObject.Find(Constant.GO_ADV_PROC_WINDOW).GetComponent<AdventureProc>();
        // Battle and boss cards both write activeType_Second_1; AdventureProc can still tell them
        // apart through selectedCard, set below.
        switch (cardType)
        {
            case Constant.ADV_CARD_TYPE.FIRST:
                advProc.activeType_First = card_first;
                break;
            case Constant.ADV_CARD_TYPE.SECOND_BATTLE:
                advProc.activeType_Second_1 = card_battle;
                break;
            case Constant.ADV_CARD_TYPE.SECOND_BOSS:
                advProc.activeType_Second_1 = card_battle;
                break;
            case Constant.ADV_CARD_TYPE.SECOND_TREASURE:
                advProc.activeType_Sedond_2 = card_tresure;
                break;
        }
   
        // Assigned before ActionStepStart so that call can already read the chosen card.
        advProc.selectedCard = this.gameObject;
        advProc.ActionStepStart();
    }

    // Update is called once per frame
    void Update()
    {

    }

}
