/*
 * Drives one card on the tutorial adventure screen. One of the Set*Card methods records the card's
 * category and result and preloads its face sprite, which is shown only when ChangeCardFront runs.
 * SelectCard works only while AdventureProc is in SELECT status. It notifies AdventureProc, moves
 * the card under SelectCardSet, plays the Select animation and tweens the card to a fixed local
 * spot. When the tween finishes, ActionCard copies the stored result into AdventureProc and starts
 * its action step. FadeInCard and FadeOutCard tween the Image alpha, and the fade-out destroys the
 * card.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TutoAdvCard : MonoBehaviour {
    /// <summary>
    /// Only the field matching cardType is read by ActionCard, so the other two card_* fields may
    /// hold defaults or stale values.
    /// </summary>
    public Constant.ADV_CARD_TYPE	cardType;
    public Constant.ADV_CARDSET_1_TYPE	card_first;
    public Constant.ADV_CARDSET_2_1_TYPE	card_battle;
    public Constant.ADV_CARDSET_2_2_TYPE	card_tresure;
    /// <summary>
    /// If the enum value matches no case in a Set*Card method, this keeps its previous sprite, or
    /// null if none was loaded.
    /// </summary>
    private Sprite	frontSprite;	
    public int	cardNo;
    /// <summary>
    /// Local coordinates, applied after the card is reparented under SelectCardSet.
    /// </summary>
    private Vector2 SELECT_CARD_PLACE = new Vector2(0f, 155f);
    public GameObject	moveEffectPref;
    public GameObject	reverseEffectPref;
    
	// Use this for initialization
	void Start () {
		
	}
    
    /////////////////////////////////////////
    //
    //カードの数字をセット
    // 生成時に呼ぶ
    //
    //
    public void SetCardNo(int i)
    {
        // Passed to the move effect in SelectCard.
        cardNo = i;
    }
    
    
    //最初のカードのセット
    public void SetFirstCard(Constant.ADV_CARDSET_1_TYPE cardSetType)
    {
        cardType = Constant.ADV_CARD_TYPE.FIRST;
        card_first = cardSetType;
        switch(card_first)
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
    
    //戦闘時のカードのセット
    public void SetEnemyCard(Constant.ADV_CARDSET_2_1_TYPE cardSetType)
    {
        // The same sprites as SetBossCard; the two differ only in the cardType they store.
        cardType = Constant.ADV_CARD_TYPE.SECOND_BATTLE;
        card_battle = cardSetType;
 
        //スプライトのセット
        switch(card_battle)
        {
            case Constant.ADV_CARDSET_2_1_TYPE.VICTORY:
                frontSprite = Resources.Load<Sprite>(Constant.ADV_CARDSPRITE_DIR + Constant.ADV_CARDSPRITE_WIN);
                break;
            case Constant.ADV_CARDSET_2_1_TYPE.LOSE:
                frontSprite = Resources.Load<Sprite>(Constant.ADV_CARDSPRITE_DIR + Constant.ADV_CARDSPRITE_LOSE);
                break;
        }       
    }

    //ボス戦時のカードのセット
    public void SetBossCard(Constant.ADV_CARDSET_2_1_TYPE cardSetType)
    {
        cardType = Constant.ADV_CARD_TYPE.SECOND_BOSS;
        card_battle = cardSetType;
        //スプライトのセット
        switch(card_battle)
        {  
            case Constant.ADV_CARDSET_2_1_TYPE.VICTORY:
                frontSprite = Resources.Load<Sprite>(Constant.ADV_CARDSPRITE_DIR + Constant.ADV_CARDSPRITE_WIN);
                break;
            case Constant.ADV_CARDSET_2_1_TYPE.LOSE:
                frontSprite = Resources.Load<Sprite>(Constant.ADV_CARDSPRITE_DIR + Constant.ADV_CARDSPRITE_LOSE);
                break;
        }
    }

    //宝箱時のカードのセット
    public void SetTresureCard(Constant.ADV_CARDSET_2_2_TYPE cardSetType)
    {
        cardType = Constant.ADV_CARD_TYPE.SECOND_TREASURE;
        card_tresure = cardSetType;
        //スプライトのセット
        switch(card_tresure)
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
    
    
    
    //フェードインアウト
    //セレクトカード用
    public void FadeInCard()
    {
        Hashtable ht = new Hashtable();
        ht.Add("from", 0.0f);
        ht.Add("to", 1.0f);
        ht.Add("time", 0.2f);
        ht.Add("onupdate", "FadeCard");
        // iTween calls FadeCard each update with a value rising from 0 to 1 over 0.2 seconds; the
        // card remains afterwards.
        iTween.ValueTo(gameObject, ht);      
    }
    
    public void FadeOutCard()
    {
        Hashtable ht = new Hashtable();
        ht.Add("from", 1.0f);
        ht.Add("to", 0.0f);
        ht.Add("time", 0.2f);
        ht.Add("onupdate", "FadeCard");
        // The target is needed so that iTween calls DeleteCard on this object once alpha reaches
        // 0.
        ht.Add("oncompletetarget", gameObject);
        ht.Add("oncomplete", "DeleteCard");
        iTween.ValueTo(gameObject, ht);   						
    }
    
    //カード用の透明度制御メソッド
    private void FadeCard(float value)
    {
        // RGB is forced to white on every step, so any tint on the Image is replaced and only
        // alpha changes.
        GetComponent<Image>().color = new Color(1.0f,1.0f,1.0f,value);   
    }    
    
    //カードの削除
    //iTweenのオンコンプリートで自身を追跡してもらう。
    private void DeleteCard()
    {
        Destroy(gameObject);  
    }
    
    //カードが選択された瞬間の処理
    public void SelectCard()
    {
        GameObject advPrc = GameObject.Find(Constant.GO_ADV_PROC_WINDOW);
        // Clicks made while AdventureProc is in any other status do nothing.
        if(advPrc.GetComponent<AdventureProc>().proc_status != AdventureProc.ADV_PROC_STATUS.SELECT)
        {
            return;
        }
        
        // SE
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT_CARD, 0.7f);

        //ボタンを一旦消す
        GetComponent<Button>().enabled = false;
        
        //advPrcにカードの選択時の処理を送る（ステータスの変更）
        advPrc.SendMessage("SelectedCard");
        
        //親を入れ替える
        transform.SetParent(GameObject.Find("SelectCardSet").transform);
        
        //アニメーションを再生
        GetComponent<Animator>().SetTrigger("Select");
        
        //キラキラエフェクト生成
        GameObject effect = Instantiate(moveEffectPref) as GameObject;
        effect.SendMessage("MoveEffect", cardNo);

        //選択されてねメッセージ削除
        GameObject.Find(Constant.GO_ADV_PROC_WINDOW).SendMessage("DeleteSelectMsg");
        
        //位置をiTweenで移動
        Hashtable ht = new Hashtable();
        ht.Add("x", SELECT_CARD_PLACE.x);
        ht.Add("y", SELECT_CARD_PLACE.y);
        ht.Add("time", 1.2f);
        ht.Add("oncompletetarget", gameObject);
        ht.Add("oncomplete", "ActionCard");  
        // easeInBack first pulls the card slightly away from the target, then speeds it into
        // place.
        ht.Add("easetype", iTween.EaseType.easeInBack);
        ht.Add("islocal", true);
        // When the move completes, ActionCard hands the result to AdventureProc.
        iTween.MoveTo(gameObject, ht);     
    }
    
    
    //カードを裏に動かすときのアニメーションを動かす
    public void ReverseAnimation()
    {
        GetComponent<Animator>().SetTrigger("Front");
    }
    
    //カードを裏にするエフェクト
    public void ReverseEffect()
    {
        // Spawned with the prefab's own position and no parent.
        Instantiate(reverseEffectPref);
    }
    
    //カードをひっくり返す（アニメーション内で）
    public void ChangeCardFront()
    {
        // Applies the sprite cached by the last Set*Card call.
        GetComponent<Image>().sprite = frontSprite;
    }
    
    public void ChangeCardBack()
    {
    }
    
    //カードの移動が終了した時のメソッド
    //カード名よりアクション実行
    private void ActionCard()
    {
        //プロセススクリプトを取得
        AdventureProc advPrc= GameObject.Find(Constant.GO_ADV_PROC_WINDOW).GetComponent<AdventureProc>();
        // Battle and boss cards both write card_battle to activeType_Second_1, and treasure cards
        // write card_tresure.
        switch(cardType)
        {
            case Constant.ADV_CARD_TYPE.FIRST:
                advPrc.activeType_First = card_first;
                break;
            case Constant.ADV_CARD_TYPE.SECOND_BATTLE:
                advPrc.activeType_Second_1 = card_battle;
                break;
            case Constant.ADV_CARD_TYPE.SECOND_BOSS:
                advPrc.activeType_Second_1 = card_battle;
                break;
            case Constant.ADV_CARD_TYPE.SECOND_TREASURE:
                advPrc.activeType_Sedond_2 = card_tresure;
                break;
        }
        // This is assigned before ActionStepStart so the selected card is already recorded when
        // that step begins.
        advPrc.selectedCard = gameObject;
        advPrc.ActionStepStart();
    }
    


}
