/*
 * Runs a staged adventure run. The character walks to the next stage, a grid of cards is dealt and
 * shuffled, and the player picks one. The outcome (enemy, boss, treasure or nothing) then plays
 * out, and AdventureResultData records it. The rounds repeat until `stage` passes STAGE_COUNT,
 * when the result window opens. Control moves through an iTween oncomplete callback, SendMessage
 * calls and coroutines started by name: NextStep → MoveCharactor → ActionStage → a Make…CardSet →
 * FadeInCard, then a pick, then ActionStepStart → the outcome coroutine → ResetActionSet →
 * NextStep again. `step` picks which coroutine ActionStepStart runs. `proc_status` marks whether a
 * card may currently be selected.
 */
using System.Collections;
using UnityEngine;

public class AdventureProc : MonoBehaviour
{
    //
    // parameters
    //
    private AdventureResultData resultData;
    private GameData gameData;
    public SaveAdvPartyData.PartyData party;
    private Vector2 msgPosition = new Vector2(0f, 85f);
    private Vector2 scrollBgStartPosition = new Vector2(-192.5f, -130.5f);
    private Vector2 scrollBgEndPosition = new Vector2(-577.5f, -132.5f);
    /// <summary>
    /// Local x that ActionNone walks the action character to before the round is reset.
    /// </summary>
    private float chara_walk_end_position = 235f;
    /// <summary>
    /// Indexed by `stage` after MoveCharactor increments it, so only entries 1 to 4 are read. Entry
    /// 4 is the walk that ends in the result screen, since stage 4 exceeds STAGE_COUNT.
    /// </summary>
    private Vector2[] STEP_CHARA_VECTOR = new[] { new Vector2(96.20f, 56.0f), new Vector2(85.40f, 2.50f), new Vector2(45.257f, -18.70f), new Vector2(-45.063f, -44.10f), new Vector2(-253.70f, -174.40f) };
    /// <summary>
    /// Twelve slots in two rows of six, indexed by card number. Constant.ADV_CARDSET_COUNT must not
    /// exceed 12 or dealing a card throws.
    /// </summary>
    private Vector2[] cardPositions = new[]{
        new Vector2(-185f,-100),new Vector2(-111f,-100),new Vector2(-37f,-100),new Vector2(37f,-100),new Vector2(111f,-100),new Vector2(185f,-100),
        new Vector2(-185f,-250),new Vector2(-111f,-250),new Vector2(-37f,-250),new Vector2(37f,-250),new Vector2(111f,-250),new Vector2(185f,-250),
    };

    /// <summary>
    /// In this class PREPARATION is set by NextStep, SELECT once the cards have faded in, and
    /// SELECTED by SelectedCard.
    /// </summary>
    public enum ADV_PROC_STATUS
    {
        PREPARATION,
        SELECT,
        SELECTED,
        ANIMATION,
        BATTLE,
        TRESURE
    }


    //
    //prefab
    //
    public ADV_PROC_STATUS proc_status;
    public GameObject msgPlzSelectCardPref;
    public GameObject actionChara;
    public Sprite[] actionEnemySprite;
    public Sprite actionBossSprite;
    public GameObject actionObject;
    public GameObject monster;
    public GameObject chest;
    public GameObject msgWinEffect;
    public GameObject msgLoseEffect;
    public GameObject msgItemEffect;
    public GameObject msgMoneyEffect;
    public GameObject msgTrapEffect;
    public GameObject goldSplashEffect;
    public GameObject itemSplashEffect;
    public GameObject chest_ItemPref;
    public GameObject chest_trapEffect;
    private Constant.ADV_CARDSET_1_TYPE[] firstCardSet;
    private Constant.ADV_CARDSET_2_1_TYPE[] enemyCardSet;
    private Constant.ADV_CARDSET_2_2_TYPE[] tresureCardSet;


    //
    // objects
    //
    public GameObject advStageChara;
    /// <summary>
    /// ActionStage compares with `stage &gt; STAGE_COUNT`, so stages 1 to 3 each deal cards and the
    /// walk to stage 4 opens the results.
    /// </summary>
    private static int STAGE_COUNT = 3;
    public int stage;
    public Constant.ADV_STEP step;
    public GameObject advStartEffect;
    public GameObject resultWindow;
    public GameObject cardPref;
    public GameObject cardSet;
    /// <summary>
    /// Filled by whichever Make…CardSet ran last and emptied by ResetCardSet. FadeInCard and
    /// ResetCardSet both walk this list.
    /// </summary>
    public ArrayList cards;
    /// <summary>
    /// Read when flipping cards but never assigned in this class. It must reference the picked card
    /// before ActionStepStart runs.
    /// </summary>
    public GameObject selectedCard;
    /// <summary>
    /// These three chosen card types decide the branches in ActionStep, ActionSecondBoss and
    /// ActionSecondTreasure. They are never assigned in this class.
    /// </summary>
    public Constant.ADV_CARDSET_1_TYPE activeType_First;
    public Constant.ADV_CARDSET_2_1_TYPE activeType_Second_1;
    public Constant.ADV_CARDSET_2_2_TYPE activeType_Sedond_2;
    public GameObject actionSet;


    //
    // Monobehaviour
    //
    void Awake()
    {
        // Hides the top buttons of the UI before the adventure takes over the screen.
        var ui = GameObject.FindGameObjectWithTag("UI").GetComponent<UIManager>();
        ui.FadeTopButton();
        gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();
        name = Constant.GO_ADV_PROC_WINDOW;
        transform.SetParent(GameObject.Find("ui_front_place").transform);
        transform.localScale = new Vector2(1, 1);

        //find activeParty
        party = GameObject.Find(Constant.GO_MAIN_ADVENTURE_WINDOW).GetComponent<AdventureManager>().activeParty;
        Destroy(GameObject.Find(Constant.GO_MAIN_ADVENTURE_WINDOW));

        //game start
        stage = 0;
        // Starting at stage 0 makes the first MoveCharactor call move to STEP_CHARA_VECTOR[1] with
        // scale 0.5.
        step = Constant.ADV_STEP.FIRST;
        resultData = GetComponent<AdventureResultData>();
        // Needs an AdventureResultData component on this same object. The girl's stage and the
        // party's objective and recruit seed the results that the battle and treasure calls update
        // later.
        resultData.SetupAdvResultData((int)gameData.activeGirl.GetStage(), party.objective, party.recruit);
    }


    void Start()
    {
        Instantiate(advStartEffect);
        // The UI object must have a receiver for CloseStatus, since SendMessage with the default
        // options logs an error otherwise.
        GameObject.FindGameObjectWithTag("UI").SendMessage("CloseStatus");
    }


    /// <summary>
    /// Entry point for each round, and also called at the end of every outcome coroutine to start
    /// the next one.
    /// </summary>
    public void NextStep()
    {
        SoundManager.Instance.PlayBGM(SoundManager.ENUM_BGM.ADVENTURE, 0.6f, true);
        proc_status = ADV_PROC_STATUS.PREPARATION;
        MoveCharactor();
    }


    /// <summary>
    /// Increments `stage`, then tweens the character to that stage's point over 2 seconds. When the
    /// move completes, iTween calls ActionStage on this object.
    /// </summary>
    private void MoveCharactor()
    {
        advStageChara.SendMessage("ChangeStatus", AdventureChara.CHARA_ACTION.WALK);
        stage++;

        var hash = new Hashtable();
        hash.Add("x", STEP_CHARA_VECTOR[stage].x);
        hash.Add("y", STEP_CHARA_VECTOR[stage].y);
        hash.Add("time", 2f);
        // The oncomplete callback is resolved by name on this object. Renaming ActionStage would
        // silently break the loop.
        hash.Add("oncompletetarget", gameObject);
        hash.Add("oncomplete", "ActionStage");
        hash.Add("easetype", iTween.EaseType.linear);
        hash.Add("islocal", true);

        iTween.MoveTo(advStageChara, hash);


        // The scale grows with the stage (0.5, 0.7, 1.0). For stage 4 no x or y entry is added, so
        // only time and easetype are passed.
        hash = new Hashtable();
        switch (stage)
        {
            case 1:
                hash.Add("x", .5f);
                hash.Add("y", .5f);
                break;
            case 2:
                hash.Add("x", .7f);
                hash.Add("y", .7f);
                break;
            case 3:
                hash.Add("x", 1f);
                hash.Add("y", 1f);
                break;
        }
        
        hash.Add("time", 2f);
        hash.Add("easetype", iTween.EaseType.linear);

        iTween.ScaleTo(advStageChara, hash);
    }


    /// <summary>
    /// Runs when the walk tween ends. It either finishes the adventure or deals the first card set
    /// of the stage.
    /// </summary>
    private void ActionStage()
    {
        if (stage > STAGE_COUNT)
        {
            GotoResult();
            return;
        }

        StartCoroutine("MakeFirstCardSet");
    }


    private void GotoResult()
    {
        if(GoogleAnalytics.instance)
        {
            GoogleAnalytics.instance.LogScreen("AdventureResult");
        }
        Instantiate(resultWindow);
        

        //tutorial
        if (GameObject.Find("TutorialSet"))
        {
            GameObject.Find("TutorialSet").GetComponent<TutorialManager>().AdvResult();
        }
    }


    /// <summary>
    /// Builds the first-pick deck and deals it. Each type count is its base constant plus the
    /// party's bonus, and the counts are written back to back into an array of ADV_CARDSET_COUNT
    /// slots.
    /// </summary>
    private IEnumerator MakeFirstCardSet()
    {
        advStageChara.SendMessage("ChangeStatus", AdventureChara.CHARA_ACTION.STOP);
        cards = new ArrayList();

        var enemyCount = Constant.ADV_CARDSET_1_ENEMY_BASE;
        var bossCount = Constant.ADV_CARDSET_1_BOSS_BASE;
        var treasureCount = Constant.ADV_CARDSET_1_TREASURE_BASE;
        var noneCount = Constant.ADV_CARDSET_1_NONE_BASE;
        var rouleNo = 0;

        // Each party bonus is added to its base count. A bonus of 0 leaves the base as it is.
        if (party.partyDetail.r1_enemy != 0)
        {
            enemyCount += party.partyDetail.r1_enemy;
        }
        if (party.partyDetail.r1_boss != 0)
        {
            bossCount += party.partyDetail.r1_boss;
        }
        if (party.partyDetail.r1_treasure != 0)
        {
            treasureCount += party.partyDetail.r1_treasure;
        }
        if (party.partyDetail.r1_none != 0)
        {
            noneCount += party.partyDetail.r1_none;
        }

        // The four counts must add up to ADV_CARDSET_COUNT. A larger total throws
        // IndexOutOfRangeException, and a smaller one leaves the tail slots at the enum's default
        // value 0. Example with 12 slots and counts 5, 1, 3, 3: ENEMY fills indices 0–4, BOSS
        // index 5, TREASURE 6–8 and NONE 9–11.
        firstCardSet = new Constant.ADV_CARDSET_1_TYPE[Constant.ADV_CARDSET_COUNT];
        for (var i = 0; i < enemyCount; i++)
        {
            firstCardSet[rouleNo] = Constant.ADV_CARDSET_1_TYPE.ENEMY;
            rouleNo++;
        }
        for (var i = 0; i < bossCount; i++)
        {
            firstCardSet[rouleNo] = Constant.ADV_CARDSET_1_TYPE.BOSS;
            rouleNo++;
        }
        for (var i = 0; i < treasureCount; i++)
        {
            firstCardSet[rouleNo] = Constant.ADV_CARDSET_1_TYPE.TREASURE;
            rouleNo++;
        }
        for (var i = 0; i < noneCount; i++)
        {
            firstCardSet[rouleNo] = Constant.ADV_CARDSET_1_TYPE.NONE;
            rouleNo++;
        }

        // Mixes the deck with 30 random pair swaps. Random.Range with int arguments excludes the
        // upper bound, so both indices stay in range. A draw where both indices match leaves the
        // array unchanged, and the number of each type is never altered.
        for (var i = 0; i < 30; i++)
        {
            var rand_1 = UnityEngine.Random.Range(0, Constant.ADV_CARDSET_COUNT);
            var cardBuff = firstCardSet[rand_1];

            var rand_2 = UnityEngine.Random.Range(0, Constant.ADV_CARDSET_COUNT);
            firstCardSet[rand_1] = firstCardSet[rand_2];
            firstCardSet[rand_2] = cardBuff;
        }


        // Card i is named Card_00, Card_01 and so on, takes slot cardPositions[i], and gets its
        // number before its type.
        for (var i = 0; i < Constant.ADV_CARDSET_COUNT; i++)
        {
            var card = Instantiate(cardPref) as GameObject;
            card.name = "Card_" + i.ToString("00");
            card.transform.SetParent(cardSet.transform);
            card.transform.localScale = new Vector2(1, 1);
            card.transform.localPosition = cardPositions[i];
            cards.Add(card);
            card.SendMessage("SetCardNo", i);
            card.SendMessage("SetFirstCard", firstCardSet[i]);
        }

        // A short pause before the cards fade in one after another.
        yield return new WaitForSeconds(.05f);
        StartCoroutine("FadeInCard");
    }





    //
    // SECOND CARD
    //
    private void BattleEnemy()
    {
        // The flag tells the action set whether the fight is against a strong enemy: false here,
        // true in BattleStrong.
        actionSet.SendMessage("ActionBattleEnemy", false);
    }

    private void BattleStrong()
    {
        actionSet.SendMessage("ActionBattleEnemy", true);
    }



    // SECOND CARD SET : ENEMY
    private IEnumerator MakeSecondCardSet_Enemy()
    {
        // Same build as the first deck with only VICTORY and LOSE cards. The two counts must again
        // add up to ADV_CARDSET_COUNT.
        var victoryCount = Constant.ADV_CARDSET_2_1_VICTORY_BASE;
        var loseCount = Constant.ADV_CARDSET_2_1_LOSE_BASE;

        var rouleNo = 0;

        if (party.partyDetail.r2_1_victory != 0)
        {
            victoryCount += party.partyDetail.r2_1_victory;
        }
        if (party.partyDetail.r2_1_lose != 0)
        {
            loseCount += party.partyDetail.r2_1_lose;
        }


        enemyCardSet = new Constant.ADV_CARDSET_2_1_TYPE[Constant.ADV_CARDSET_COUNT];
        for (var i = 0; i < victoryCount; i++)
        {
            enemyCardSet[rouleNo] = Constant.ADV_CARDSET_2_1_TYPE.VICTORY;
            rouleNo++;
        }
        for (var i = 0; i < loseCount; i++)
        {
            enemyCardSet[rouleNo] = Constant.ADV_CARDSET_2_1_TYPE.LOSE;
            rouleNo++;
        }

        // Same 30-swap mix as the first deck.
        for (var i = 0; i < 30; i++)
        {
            var rand_1 = UnityEngine.Random.Range(0, Constant.ADV_CARDSET_COUNT);
            var cardBuff = enemyCardSet[rand_1];

            var rand_2 = UnityEngine.Random.Range(0, Constant.ADV_CARDSET_COUNT);
            enemyCardSet[rand_1] = enemyCardSet[rand_2];
            enemyCardSet[rand_2] = cardBuff;
        }


        for (var i = 0; i < Constant.ADV_CARDSET_COUNT; i++)
        {
            var card = Instantiate(cardPref) as GameObject;
            card.name = "Card_" + i.ToString("00");
            card.transform.SetParent(cardSet.transform);
            card.transform.localScale = new Vector2(1, 1);
            card.transform.localPosition = cardPositions[i];
            cards.Add(card);
            card.SendMessage("SetCardNo", i);
            card.SendMessage("SetEnemyCard", enemyCardSet[i]);
        }

        yield return new WaitForSeconds(.05f);
        StartCoroutine("FadeInCard");
    }



    // SECOND CARD SET : BOSS
    private IEnumerator MakeSecondCardSet_Boss()
    {
        // Boss version of the battle deck. It starts from the same base counts and party bonuses
        // as the enemy deck.
        var victoryCount = Constant.ADV_CARDSET_2_1_VICTORY_BASE;
        var loseCount = Constant.ADV_CARDSET_2_1_LOSE_BASE;

        var rouleNo = 0;

        if (party.partyDetail.r2_1_victory != 0)
        {
            victoryCount += party.partyDetail.r2_1_victory;
        }
        if (party.partyDetail.r2_1_lose != 0)
        {
            loseCount += party.partyDetail.r2_1_lose;
        }

        // Moves two cards from VICTORY to LOSE, so the total and the filled slots stay the same.
        // Example: 8 victory and 4 lose become 6 and 6.
        victoryCount -= 2;
        loseCount += 2;


        enemyCardSet = new Constant.ADV_CARDSET_2_1_TYPE[Constant.ADV_CARDSET_COUNT];
        for (var i = 0; i < victoryCount; i++)
        {
            enemyCardSet[rouleNo] = Constant.ADV_CARDSET_2_1_TYPE.VICTORY;
            rouleNo++;
        }
        for (var i = 0; i < loseCount; i++)
        {
            enemyCardSet[rouleNo] = Constant.ADV_CARDSET_2_1_TYPE.LOSE;
            rouleNo++;
        }

        for (var i = 0; i < 30; i++)
        {
            var rand_1 = UnityEngine.Random.Range(0, Constant.ADV_CARDSET_COUNT);
            var cardBuff = enemyCardSet[rand_1];

            var rand_2 = UnityEngine.Random.Range(0, Constant.ADV_CARDSET_COUNT);
            enemyCardSet[rand_1] = enemyCardSet[rand_2];
            enemyCardSet[rand_2] = cardBuff;
        }


        for (var i = 0; i < Constant.ADV_CARDSET_COUNT; i++)
        {
            var card = Instantiate(cardPref) as GameObject;
            card.name = "Card_" + i.ToString("00");
            card.transform.SetParent(cardSet.transform);
            card.transform.localScale = new Vector2(1, 1);
            card.transform.localPosition = cardPositions[i];
            cards.Add(card);
            card.SendMessage("SetCardNo", i);
            // Sends SetBossCard, not SetEnemyCard, so the card can tell a boss deck from an enemy
            // deck.
            card.SendMessage("SetBossCard", enemyCardSet[i]);
        }

        yield return new WaitForSeconds(.05f);
        StartCoroutine("FadeInCard");
    }


    // SECOND CARD SET : TRESURE
    private IEnumerator MakeSecondCardSet_Tresure()
    {
        // Treasure deck with ITEM, MONEY and TRAP counts, each base plus party bonus. Their sum
        // must equal ADV_CARDSET_COUNT.
        var itemCount = Constant.ADV_CARDSET_2_2_ITEM_BASE;
        var moneyCount = Constant.ADV_CARDSET_2_2_MONEY_BASE;
        var trapCount = Constant.ADV_CARDSET_2_2_TRAP_BASE;

        var rouleNo = 0;

        if (party.partyDetail.r2_2_item != 0)
        {
            itemCount += party.partyDetail.r2_2_item;
        }
        if (party.partyDetail.r2_2_money != 0)
        {
            moneyCount += party.partyDetail.r2_2_money;
        }
        if (party.partyDetail.r2_2_trap != 0)
        {
            trapCount += party.partyDetail.r2_2_trap;
        }

        tresureCardSet = new Constant.ADV_CARDSET_2_2_TYPE[Constant.ADV_CARDSET_COUNT];
        for (var i = 0; i < itemCount; i++)
        {
            tresureCardSet[rouleNo] = Constant.ADV_CARDSET_2_2_TYPE.ITEM;
            rouleNo++;
        }
        for (var i = 0; i < moneyCount; i++)
        {
            tresureCardSet[rouleNo] = Constant.ADV_CARDSET_2_2_TYPE.MONEY;
            rouleNo++;
        }
        for (var i = 0; i < trapCount; i++)
        {
            tresureCardSet[rouleNo] = Constant.ADV_CARDSET_2_2_TYPE.TRAP;
            rouleNo++;
        }

        for (var i = 0; i < 30; i++)
        {
            var rand_1 = UnityEngine.Random.Range(0, Constant.ADV_CARDSET_COUNT);
            var cardBuff = tresureCardSet[rand_1];

            var rand_2 = UnityEngine.Random.Range(0, Constant.ADV_CARDSET_COUNT);
            tresureCardSet[rand_1] = tresureCardSet[rand_2];
            tresureCardSet[rand_2] = cardBuff;
        }

 
        for (var i = 0; i < Constant.ADV_CARDSET_COUNT; i++)
        {
            var card = Instantiate(cardPref) as GameObject;
            card.name = "Card_" + i.ToString("00");
            card.transform.SetParent(cardSet.transform);
            card.transform.localScale = new Vector2(1, 1);
            card.transform.localPosition = cardPositions[i];
            cards.Add(card);
            card.SendMessage("SetCardNo", i);
            card.SendMessage("SetTresureCard", tresureCardSet[i]);
        }

        yield return new WaitForSeconds(.05f);
        StartCoroutine("FadeInCard");
    }


    /// <summary>
    /// Finds the prompt by the name SelectCardMsg, so the prompt object must carry exactly that
    /// name to be removed.
    /// </summary>
    public void DeleteSelectMsg()
    {
        if (GameObject.Find("SelectCardMsg"))
        {
            Destroy(GameObject.Find("SelectCardMsg"));
        }
    }


    /// <summary>
    /// Dispatches on `step`. FIRST plays the walk-and-reveal, and each SECOND_ value plays the
    /// matching second-pick outcome. Any other value does nothing.
    /// </summary>
    public void ActionStepStart()
    {
        if (step == Constant.ADV_STEP.FIRST)
        {
            StartCoroutine("ActionStep");
            return;
        }

        if (step == Constant.ADV_STEP.SECOND_BATTLE)
        {
            StartCoroutine("ActionSecondBattle");
            return;
        }

        if (step == Constant.ADV_STEP.SECOND_BOSS)
        {
            StartCoroutine("ActionSecondBoss");
            return;
        }

        if (step == Constant.ADV_STEP.SECOND_TREASURE)
        {
            StartCoroutine("ActionSecondTreasure");
            return;
        }
    }


    /// <summary>
    /// Shows the action scene and scrolls its background for 5 seconds. Three seconds in, it flips
    /// the picked card and then every card under CardSet, 0.02 s apart. It then spawns the
    /// encounter object for the first-pick type and starts that type's coroutine.
    /// </summary>
    public IEnumerator ActionStep()
    {
        actionSet.SetActive(true);
        actionChara.SendMessage("ChangeStatus", AdventureChara.CHARA_ACTION.WALK2);

        var actionBg = actionSet.transform.Find("scrollBg").gameObject;

        var hash = new Hashtable();
        hash.Add("x", scrollBgEndPosition.x);
        hash.Add("time", 5f);
        hash.Add("easetype", iTween.EaseType.linear);
        hash.Add("islocal", true);
        iTween.MoveTo(actionBg, hash);

        yield return new WaitForSeconds(3f);

        selectedCard.SendMessage("ReverseAnimation");
        yield return new WaitForSeconds(.2f);

        // Flips every child of CardSet, including the picked card again. The picked card gets
        // ReverseAnimation twice.
        foreach (Transform unselectedCard in GameObject.Find("CardSet").transform)
        {
            unselectedCard.gameObject.SendMessage("ReverseAnimation");
            yield return new WaitForSeconds(.02f);
        }

        switch (activeType_First)
        {
            case Constant.ADV_CARDSET_1_TYPE.ENEMY:

                actionObject = Instantiate(monster) as GameObject;
                // Random.Range(0, Length) excludes Length, so any enemy sprite can be drawn. The
                // array must not be empty.
                var enemySprite = actionEnemySprite[UnityEngine.Random.Range(0, actionEnemySprite.Length)];
                actionObject.GetComponent<UnityEngine.UI.Image>().sprite = enemySprite;
                yield return new WaitForSeconds(1f);
                StartCoroutine("ActionEnemy");
                break;

            case Constant.ADV_CARDSET_1_TYPE.BOSS:

                actionObject = Instantiate(monster) as GameObject;
                actionObject.GetComponent<UnityEngine.UI.Image>().sprite = actionBossSprite;
                yield return new WaitForSeconds(1f);
                StartCoroutine("ActionBoss");
                break;

            case Constant.ADV_CARDSET_1_TYPE.TREASURE:

                actionObject = Instantiate(chest) as GameObject;
                yield return new WaitForSeconds(1f);
                StartCoroutine("ActionTresure");
                break;

            // NONE spawns no encounter object, so actionObject keeps whatever it last held.
            case Constant.ADV_CARDSET_1_TYPE.NONE:

                yield return new WaitForSeconds(1f);
                StartCoroutine("ActionNone");
                break;
        }
    }


    public void SelectedCard()
    {
        proc_status = ADV_PROC_STATUS.SELECTED;
    }


    /// <summary>
    /// Fades cards out 0.02 s apart in list order, then empties the list. The tutorial card, if
    /// present, also fades. The list is cleared only after the loop, so a new deal must not begin
    /// before this coroutine ends.
    /// </summary>
    private IEnumerator ResetCardSet()
    {
        for (var i = 0; i < cards.Count; i++)
        {
            (cards[i] as GameObject).SendMessage("FadeOutCard");
            yield return new WaitForSeconds(.02f);
        }

        if (GameObject.Find("SelectCardSet").transform.Find("tuto_card"))
        {
            GameObject.Find("SelectCardSet").transform.Find("tuto_card").SendMessage("FadeOutCard");
        }
        cards.Clear();
    }


    /// <summary>
    /// Setting SECOND_BATTLE first makes the next ActionStepStart take the battle branch. The fight
    /// itself is handed to the action set, and its outcome comes back through BattleWin or
    /// BattleLose.
    /// </summary>
    private IEnumerator ActionEnemy()
    {
        step = Constant.ADV_STEP.SECOND_BATTLE;
        SoundManager.Instance.PlayBGM(SoundManager.ENUM_BGM.BATTLE, 0.6f, true);

        yield return new WaitForSeconds(.5f);
        StartCoroutine("ResetCardSet");

        yield return new WaitForSeconds(.5f);

        BattleEnemy();
    }


    /// <summary>
    /// Like ActionEnemy but with SECOND_BOSS and a strong fight. The two 0.5 s waits add up to 1 s
    /// before the battle starts.
    /// </summary>
    private IEnumerator ActionBoss()
    {
        step = Constant.ADV_STEP.SECOND_BOSS;
        SoundManager.Instance.PlayBGM(SoundManager.ENUM_BGM.BATTLE, 0.6f, true);

        yield return new WaitForSeconds(.5f);
        StartCoroutine("ResetCardSet");

        yield return new WaitForSeconds(.5f);

        yield return new WaitForSeconds(.5f);

        BattleStrong();
    }


    /// <summary>
    /// Sets SECOND_TREASURE and moves the character to the chest. It then deals the treasure deck
    /// itself, which FadeInCard makes selectable.
    /// </summary>
    private IEnumerator ActionTresure()
    {
        step = Constant.ADV_STEP.SECOND_TREASURE;

        yield return new WaitForSeconds(.5f);
        StartCoroutine("ResetCardSet");

        yield return new WaitForSeconds(.5f);
        actionChara.SendMessage("MoveToUnlockTresure");

        yield return new WaitForSeconds(.5f);
        StartCoroutine("MakeSecondCardSet_Tresure");
    }



    public void BattleWin()
    {
        // A coroutine started by name can take one argument. It carries the win or lose flag into
        // ActionSecondBattle.
        StartCoroutine("ActionSecondBattle", true);
    }


    public void BattleLose()
    {
        StartCoroutine("ActionSecondBattle", false);
    }


    /// <summary>
    /// Updates the results, plays win or lose reactions on both sides and shows the matching
    /// message. After about 5 seconds it resets the scene and starts the next round.
    /// </summary>
    private IEnumerator ActionSecondBattle(bool victory)
    {
        if (victory)
        {
            resultData.BattleWin();
            actionChara.SendMessage("Victory");
            actionObject.SendMessage("Lose");
            yield return new WaitForSeconds(1f);
            Instantiate(msgWinEffect);
            yield return new WaitForSeconds(4f);
            actionChara.SendMessage("StopJump");
        }
        else
        {
            resultData.BattleLose();
            actionChara.SendMessage("Lose");
            actionObject.SendMessage("Win");
            yield return new WaitForSeconds(1f);
            Instantiate(msgLoseEffect);
            yield return new WaitForSeconds(4f);
            iTween.Stop(actionChara);
        }

        ResetActionSet();
        NextStep();
    }


    /// <summary>
    /// Flips the boss deck, then clears it three seconds later. The result comes from
    /// activeType_Second_1, the type of the card picked in this deck. A win records BattleBossWin,
    /// while a loss uses the same BattleLose as an ordinary fight.
    /// </summary>
    private IEnumerator ActionSecondBoss()
    {
        selectedCard.SendMessage("ReverseAnimation");
        yield return new WaitForSeconds(.2f);

        foreach (Transform unselectedCard in GameObject.Find("CardSet").transform)
        {
            unselectedCard.gameObject.SendMessage("ReverseAnimation");
            yield return new WaitForSeconds(.02f);
        }


        yield return new WaitForSeconds(3f);
        StartCoroutine("ResetCardSet");

        yield return new WaitForSeconds(2f);

        if (activeType_Second_1 == Constant.ADV_CARDSET_2_1_TYPE.VICTORY)
        {
            resultData.BattleBossWin();
            actionChara.SendMessage("Victory");
            actionObject.SendMessage("Lose");
            yield return new WaitForSeconds(1f);
            Instantiate(msgWinEffect);
            yield return new WaitForSeconds(2f);
            iTween.Stop(actionChara);
        }
        else
        {
            resultData.BattleLose();
            actionChara.SendMessage("Lose");
            actionObject.SendMessage("Win");
            yield return new WaitForSeconds(1f);
            Instantiate(msgLoseEffect);
            yield return new WaitForSeconds(2f);
            iTween.Stop(actionChara);
        }


        ResetActionSet();
        NextStep();
    }


    /// <summary>
    /// Flips the treasure deck, opens the chest, then branches on the picked treasure type. Each
    /// branch updates the results, shows an effect and a message, and ends with the reset and the
    /// next round.
    /// </summary>
    private IEnumerator ActionSecondTreasure()
    {
        selectedCard.SendMessage("ReverseAnimation");
        yield return new WaitForSeconds(.2f);

        foreach (Transform unselectedCard in GameObject.Find("CardSet").transform)
        {
            unselectedCard.gameObject.SendMessage("ReverseAnimation");
            yield return new WaitForSeconds(.02f);
        }

        actionObject.SendMessage("OpenChest");
        yield return new WaitForSeconds(2f);
        StartCoroutine("ResetCardSet");

        GameObject msg = null;

        switch (activeType_Sedond_2)
        {
            case Constant.ADV_CARDSET_2_2_TYPE.MONEY:
                resultData.TreasureMoney();
                Instantiate(goldSplashEffect);
                // Ten coin sounds 0.1 s apart, about one second of coins, before the money message
                // appears.
                for (var i = 0; i < 10; i++)
                {
                    yield return new WaitForSeconds(.1f);
                    SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.COIN, 0.7f);
                }
                Instantiate(msgMoneyEffect);
                yield return new WaitForSeconds(4f);
                Destroy(msg);
                break;

            case Constant.ADV_CARDSET_2_2_TYPE.ITEM:
                resultData.TreasureItem();
                
                SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.ITEM, 0.7f);
                Instantiate(itemSplashEffect);
                // The item is parented under actionObjDaiza at local (0, -50), so that object must
                // exist. The item is destroyed once its message has shown for 4 seconds.
                var item = Instantiate(chest_ItemPref) as GameObject;
                item.name = "money1";
                item.transform.SetParent(GameObject.Find("actionObjDaiza").transform);
                item.transform.localPosition = new Vector3(0, -50, 0);
                item.transform.localScale = new Vector2(1, 1);
                yield return new WaitForSeconds(1f);
                Instantiate(msgItemEffect);
                yield return new WaitForSeconds(4f);
                Destroy(msg);
                Destroy(item);
                break;

            case Constant.ADV_CARDSET_2_2_TYPE.TRAP:
                resultData.TreasureTrap();
                Instantiate(chest_trapEffect);
                SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.ADV_BAKUHA, 0.7f);
                actionChara.SendMessage("ChangeStatus", AdventureChara.CHARA_ACTION.TRAP);
                yield return new WaitForSeconds(1f);
                Instantiate(msgTrapEffect);
                yield return new WaitForSeconds(4f);
                Destroy(msg);
                break;
        }


        ResetActionSet();
        NextStep();
    }


    /// <summary>
    /// For an empty card, the character stops and flips horizontally twice, as if looking around.
    /// It then walks off to chara_walk_end_position.
    /// </summary>
    private IEnumerator ActionNone()
    {
        yield return new WaitForSeconds(1f);
        StartCoroutine("ResetCardSet");

        actionChara.SendMessage("ChangeStatus", AdventureChara.CHARA_ACTION.STOP2);

        yield return new WaitForSeconds(1f);
        actionChara.transform.localScale = new Vector2(-1, 1);
        yield return new WaitForSeconds(.5f);
        actionChara.transform.localScale = new Vector2(1, 1);

        yield return new WaitForSeconds(1f);
        actionChara.transform.localScale = new Vector2(-1, 1);
        yield return new WaitForSeconds(.5f);
        actionChara.transform.localScale = new Vector2(1, 1);

        yield return new WaitForSeconds(.5f);


        actionChara.SendMessage("ChangeStatus", AdventureChara.CHARA_ACTION.WALK2);

        Hashtable hash = new Hashtable();
        hash.Add("x", chara_walk_end_position);
        hash.Add("time", 2f);
        hash.Add("islocal", true);
        hash.Add("easetype", iTween.EaseType.linear);
        iTween.MoveTo(actionChara, hash);

        // Waits slightly longer than the 2 s walk tween, so the move finishes before
        // ResetActionSet puts the character back.
        yield return new WaitForSeconds(2.2f);

        ResetActionSet();
        NextStep();
    }


    /// <summary>
    /// Returns the action scene to its idle state. Putting `step` back to FIRST makes the next pick
    /// go through ActionStep. It also resets the character, restores the scrolled background,
    /// destroys the encounter object and hides the set.
    /// </summary>
    private void ResetActionSet()
    {
        step = Constant.ADV_STEP.FIRST;
        actionChara.SendMessage("ResetPosition");
        // The background is found by name and put back where ActionStep started scrolling it.
        // Without this the next scroll would begin from the end position.
        GameObject.Find("scrollBg").transform.localPosition = scrollBgStartPosition;
        actionSet.SendMessage("BattleEnd");
        Destroy(actionObject);
        actionSet.SetActive(false);
    }


    public AdventureResultData GetAdventureResult()
    {
        return resultData;
    }


    /// <summary>
    /// Fades in each dealt card 0.02 s apart. Only after all of them does it set SELECT and show
    /// the select prompt, so no card can be picked mid-fade.
    /// </summary>
    private IEnumerator FadeInCard()
    {
        foreach (GameObject card in cards)
        {
            card.SendMessage("FadeInCard");
            yield return new WaitForSeconds(.02f);
        }

        yield return new WaitForSeconds(.2f);
        proc_status = ADV_PROC_STATUS.SELECT;
        Instantiate(msgPlzSelectCardPref);

        // In the tutorial, stages 1 and 2 move to the next tutorial page, and stage 2 also clears
        // tutoBattleFlg. From stage 3 on, AdvStep is called instead.
        if (GameObject.Find("TutorialSet"))
        {
            if (stage < 3)
            {
                if(stage == 2)
                {
                    gameData.saveData.tutoBattleFlg = false;
                }
                GameObject.Find("TutorialSet").GetComponent<TutorialManager>().NextTutorial();
                yield break;
            }

            GameObject.Find("TutorialSet").GetComponent<TutorialManager>().AdvStep();
        }
    }
}
