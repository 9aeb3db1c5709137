/*
 * Plays a timed opening sequence and then moves to the NameMaking scene. Opening starts a
 * scrolling text crawl and four scene coroutines at 0, 15, 38 and 58 seconds, then loads
 * NameMaking at 87 seconds, the same length as the crawl. Each scene instantiates its images under
 * imgField and animates them with iTween tweens, whose onupdate callbacks are looked up by name on
 * this object. Each scene hides its start and end behind frontFilter. The callbacks read shared
 * fields set by the running scene: targetObj for scenes 1 and 2, scene3Objs and scene4Objs for
 * scenes 3 and 4, and filterFadeColor for every fade.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OpeningManager : MonoBehaviour
{

    public GameObject imgField;

    public GameObject[] imgOpeningBg;
    public GameObject[] imgOpeningScn3Objs;
    public GameObject[] imgOpeningScn4Objs;

    public Image frontFilter;
    /// <summary>
    /// ProcFadeFilter reads this colour on every update. Each FadeInFilter or FadeOutFilter call
    /// replaces it, so the latest call decides the colour of any fade still running.
    /// </summary>
    Color filterFadeColor = new Color();
    /// <summary>
    /// Object scaled by ZoomSchene1 and ZoomSchene2. Scenes 1 and 2 set it before their zoom tweens
    /// start.
    /// </summary>
    GameObject targetObj;
    /// <summary>
    /// Filled by scenes 3 and 4. The zoom, fade and move callbacks index into these arrays, so the
    /// slot order (background first) matters.
    /// </summary>
    GameObject[] scene3Objs, scene4Objs;

    public Text openingString;
    public GameObject stringFilter;
    /// <summary>
    /// Only index 1 is read, as the x target of the string filter slide.
    /// </summary>
    float[] filterMoveRange = new float[2] { 0.0f, 1140.0f };

    void Start()
    {
        //AnalyticsのOpeningにログをトラックする
        if (GoogleAnalytics.instance)
        {
            GoogleAnalytics.instance.LogScreen("Opening");
        }
        StartCoroutine("Opening");
        SoundManager.Instance.PlayBGM(SoundManager.ENUM_BGM.OPENING, 0.6f, true);
    }

    /// <summary>
    /// Each wait is the length of the slot given to the scene just started. Every scene finishes
    /// its own steps inside its slot (13.5, 21, 18 and 26 s against 15, 23, 20 and 29 s), so scenes
    /// do not overlap.
    /// </summary>
    IEnumerator Opening()
    {
        MoveString();
        StartCoroutine("OpeningSchene1");
        yield return new WaitForSeconds(15.0f);
        StartCoroutine("OpeningSchene2");
        yield return new WaitForSeconds(23.0f);
        StartCoroutine("OpeningSchene3");
        yield return new WaitForSeconds(20.0f);
        StartCoroutine("OpeningSchene4");
        yield return new WaitForSeconds(29.0f);
        // 15 + 23 + 20 + 29 = 87 s, matching the 87 s text crawl in MoveString. SkipOpening loads
        // the same scene at any earlier point.
        Application.LoadLevel("NameMaking");
    }

    IEnumerator OpeningSchene1()
    {
        GameObject imgbg;
        imgbg = Instantiate(imgOpeningBg[0]) as GameObject;
        imgbg.transform.SetParent(imgField.transform);
        imgbg.transform.localScale = Vector2.one;
        // Starts low so that the MoveTo below can scroll the image up to y -38.758 over 5 s.
        imgbg.transform.localPosition = new Vector2(0.0f, -857.7576f);

        //パーツ設定
        targetObj = imgbg;


        // Scene 1 uncovers from black over 1 s. Its later fade out goes to white, which scene 2
        // continues with its own fade in from white.
        FadeInFilter(1.0f, new Color(0f, 0f, 0f));
        yield return new WaitForSeconds(2.0f);

        //--- 背景スクロール ---
        Hashtable hash = new Hashtable();

        hash.Add("time", 5.0f);
        hash.Add("y", -38.758f);
        hash.Add("easetype", iTween.EaseType.linear);
        hash.Add("islocal", true);
        iTween.MoveTo(imgbg, hash);

        //--- ズーム ---
        yield return new WaitForSeconds(9.0f);
        // The zoom starts 11 s into the scene, after the 5 s scroll has finished, and runs
        // alongside the 2 s white fade.
        hash = new Hashtable();
        hash.Add("time", 2.0f);
        hash.Add("from", 1.0f);
        hash.Add("to", 2.0f);
        hash.Add("easetype", iTween.EaseType.linear);
        hash.Add("islocal", true);
        hash.Add("onupdate", "ZoomSchene1");
        iTween.ValueTo(this.gameObject, hash);

        FadeOutFilter(2.0f, new Color(1f, 1f, 1f));

        yield return new WaitForSeconds(2.5f);
        // Destroyed 0.5 s after the white cover becomes fully opaque, so its removal is hidden.
        Destroy(imgbg);
  
    }

    IEnumerator OpeningSchene2()
    {
        FadeInFilter(0.5f, new Color(1f, 1f, 1f));
        GameObject imgbg;
        imgbg = Instantiate(imgOpeningBg[1]) as GameObject;
        imgbg.transform.SetParent(imgField.transform);
        imgbg.transform.localScale = Vector2.one;
        // Zero offsets put the rect edges exactly on its anchors.
        imgbg.GetComponent<RectTransform>().offsetMax = Vector2.zero;
        imgbg.GetComponent<RectTransform>().offsetMin = Vector2.zero;

        yield return new WaitForSeconds(2.0f);

        //パーツ設定
        targetObj = imgbg;

        //--- ズーム ---
        Hashtable hash = new Hashtable();
        hash.Add("time", 15.0f);
        hash.Add("from", 1.0f);
        hash.Add("to", 4.472f);
        hash.Add("easetype", iTween.EaseType.linear);
        hash.Add("islocal", true);
        hash.Add("onupdate", "ZoomSchene2");
        // Scales from 1 to 4.472 over 15 s, finishing at the same moment the shake below is
        // stopped.
        iTween.ValueTo(this.gameObject, hash);

        //--- ゆさゆさ ---
        Hashtable yusaHash = new Hashtable();
        yusaHash.Add("y", -0.3f);
        yusaHash.Add("time", 1.0f);
        yusaHash.Add("looptype", iTween.LoopType.pingPong);
        yusaHash.Add("easetype", iTween.EaseType.linear);
        yusaHash.Add("islocal", true);
        // Nudges the image 0.3 units down and back every second, looping until iTween.Stop.
        iTween.MoveAdd(imgbg, yusaHash);

        yield return new WaitForSeconds(15f);
        // Stops the tweens running on imgbg, which is the shake. The zoom tweens run on this
        // object and are unaffected.
        iTween.Stop(imgbg);

        //--- ズーム2 ---
        hash = new Hashtable();
        hash.Add("time", 3f);
        // Starts from 4.472, the value the first zoom ended on, so the scale continues to 8
        // without a jump.
        hash.Add("from", 4.472f);
        hash.Add("to", 8f);
        hash.Add("easetype", iTween.EaseType.linear);
        hash.Add("islocal", true);
        hash.Add("onupdate", "ZoomSchene2");
        iTween.ValueTo(this.gameObject, hash);

        yield return new WaitForSeconds(2.0f);
        // The white fade begins 2 s into the 3 s zoom, so the image is still growing while it is
        // covered.
        FadeOutFilter(1.0f, new Color(1f, 1f, 1f));

        yield return new WaitForSeconds(2.0f);

        Destroy(imgbg);
    }

    IEnumerator OpeningSchene3()
    {
        // Four slots: background, then trees 1 to 3. ZoomSchene3 scales all of them together.
        scene3Objs = new GameObject[4];

        // Fades in from white to match the end of scene 2.
        FadeInFilter(0.5f, new Color(1f, 1f, 1f));
        GameObject imgbg;
        imgbg = Instantiate(imgOpeningBg[2]) as GameObject;
        imgbg.transform.SetParent(imgField.transform);
        imgbg.transform.localScale = Vector2.one;
        imgbg.GetComponent<RectTransform>().offsetMax = Vector2.zero;
        imgbg.GetComponent<RectTransform>().offsetMin = Vector2.zero;
        scene3Objs[0] = imgbg;


        //--- 木① ---
        GameObject wood1 = Instantiate(imgOpeningScn3Objs[0]) as GameObject;
        wood1.transform.SetParent(imgField.transform);
        wood1.transform.localScale = Vector2.one;
        wood1.transform.localPosition = new Vector2(90.0f, 5.9f);
        wood1.GetComponent<RectTransform>().offsetMax = new Vector2(100.0f, 0.0f);
        wood1.GetComponent<RectTransform>().offsetMin = new Vector2(0.0f, 0.0f);
        scene3Objs[1] = wood1;

        //--- 木② ---
        GameObject wood2 = Instantiate(imgOpeningScn3Objs[1]) as GameObject;
        wood2.transform.SetParent(imgField.transform);
        wood2.transform.localScale = Vector2.one;
        wood2.transform.localPosition = new Vector2(-90.0f, 25.0f);
        wood2.GetComponent<RectTransform>().offsetMax = new Vector2(-212.0f, -49.0f);
        wood2.GetComponent<RectTransform>().offsetMin = new Vector2(0.00201416f, 23.0f);
        scene3Objs[2] = wood2;

        //--- 木③ ---
        GameObject wood3 = Instantiate(imgOpeningScn3Objs[2]) as GameObject;
        wood3.transform.SetParent(imgField.transform);
        wood3.transform.localScale = Vector2.one;
        wood3.transform.localPosition = new Vector2(-2.0f, 74.0f);
        // Tree 3 keeps its prefab offsets; only its position is set.
        scene3Objs[3] = wood3;

        yield return new WaitForSeconds(3f);

        //ズーム
        Hashtable hash = new Hashtable();
        hash.Add("time", 10.0f);
        hash.Add("from", 1.0f);
        hash.Add("to", 2.0f);
        hash.Add("easetype", iTween.EaseType.linear);
        hash.Add("islocal", true);
        hash.Add("onupdate", "ZoomSchene3");
        // Scales all four objects in scene3Objs from 1 to 2 over 10 s, each around its own pivot.
        iTween.ValueTo(this.gameObject, hash);

        yield return new WaitForSeconds(2.0f);

        //--- 木③移動 ---
        Hashtable wood3Hash = new Hashtable();
        wood3Hash.Add("x", -796f);
        wood3Hash.Add("time", 5.0f);
        wood3Hash.Add("easetype", iTween.EaseType.linear);
        wood3Hash.Add("islocal", true);
        wood3Hash.Add("oncompletetarget", this.gameObject);
        // The trees slide outward one after another, 1 s and then 2 s apart: tree 3 to x -796,
        // tree 1 to x 796 and tree 2 to x -680. Each slide takes 5 s while the zoom continues.
        iTween.MoveTo(wood3, wood3Hash);
        yield return new WaitForSeconds(1.0f);

        //--- 木①移動 ---
        Hashtable wood1Hash = new Hashtable();
        wood1Hash.Add("x", 796f);
        wood1Hash.Add("time", 5.0f);
        wood1Hash.Add("easetype", iTween.EaseType.linear);
        wood1Hash.Add("islocal", true);
        wood1Hash.Add("oncompletetarget", this.gameObject);
        iTween.MoveTo(wood1, wood1Hash);
        yield return new WaitForSeconds(2.0f);

        //--- 木②移動 ---
        Hashtable wood2Hash = new Hashtable();
        wood2Hash.Add("x", -680f);
        wood2Hash.Add("time", 5.0f);
        wood2Hash.Add("easetype", iTween.EaseType.linear);
        wood2Hash.Add("oncompletetarget", this.gameObject);
        wood2Hash.Add("islocal", true);
        iTween.MoveTo(wood2, wood2Hash);
        yield return new WaitForSeconds(8f);

        // This scene ends on black, and scene 4 fades in from black.
        FadeOutFilter(1.0f, new Color(0, 0, 0));
        yield return new WaitForSeconds(2.0f);
        Destroy(imgbg);
    }

    IEnumerator OpeningSchene4()
    {
        // Slots: 0 background, 1 desk, 2 book, 3 cutout. FadeDesk, FadeBook and MoveScene4Bg rely
        // on these indices.
        scene4Objs = new GameObject[4];
        FadeInFilter(0.5f, new Color(0, 0, 0));
        GameObject imgbg;
        imgbg = Instantiate(imgOpeningBg[3]) as GameObject;
        imgbg.transform.SetParent(imgField.transform);
        imgbg.transform.localScale = Vector2.one;
        imgbg.GetComponent<RectTransform>().offsetMax = Vector2.zero;
        imgbg.GetComponent<RectTransform>().offsetMin = Vector2.zero;
        scene4Objs[0] = imgbg;

        //--- 机 ---
        GameObject desk = Instantiate(imgOpeningScn4Objs[0]) as GameObject;
        desk.transform.SetParent(imgField.transform);
        desk.transform.localScale = Vector2.one;
        desk.GetComponent<RectTransform>().offsetMax = new Vector2(-200f, -200f);
        desk.GetComponent<RectTransform>().offsetMin = new Vector2(0.0f, 0.0f);
        scene4Objs[1] = desk;

        //--- 本 ---
        GameObject book = Instantiate(imgOpeningScn4Objs[1]) as GameObject;
        book.transform.SetParent(imgField.transform);
        book.transform.localScale = Vector2.one;
        book.transform.localPosition = new Vector2(-90.0f, 25.0f);
        book.GetComponent<RectTransform>().offsetMax = new Vector2(-170.0f, -300.0f);
        book.GetComponent<RectTransform>().offsetMin = new Vector2(130.0f, 0.0f);
        scene4Objs[2] = book;

        //--- 切り抜き ---
        GameObject dark = Instantiate(imgOpeningScn4Objs[2]) as GameObject;
        dark.transform.SetParent(imgField.transform);
        dark.transform.localScale = Vector2.one;
        dark.transform.localPosition = new Vector2(-90.0f, 25.0f);
        dark.GetComponent<RectTransform>().offsetMax = new Vector2(30f, 5f);
        dark.GetComponent<RectTransform>().offsetMin = new Vector2(-36f, 0f);
        scene4Objs[3] = dark;

        yield return new WaitForSeconds(3.0f);

        //ズーム
        Hashtable hash = new Hashtable();
        hash.Add("time", 15.0f);
        hash.Add("from", 1.0f);
        hash.Add("to", 4.0f);
        hash.Add("easetype", iTween.EaseType.linear);
        hash.Add("islocal", true);
        hash.Add("onupdate", "ZoomSchene4");
        // All four objects scale from 1 to 4 over 15 s. The book and desk fades happen during this
        // zoom, and the background move happens after it.
        iTween.ValueTo(this.gameObject, hash);

        yield return new WaitForSeconds(2.0f);

        //--- 本の消滅 ---
        Hashtable bookFadeHash = new Hashtable();
        bookFadeHash.Add("time", 1.5f);
        bookFadeHash.Add("from", 1.0f);
        bookFadeHash.Add("to", 0.0f);
        bookFadeHash.Add("easetype", iTween.EaseType.linear);
        bookFadeHash.Add("onupdate", "FadeBook");
        // The book fades to transparent over 1.5 s, and the desk follows 2 s later.
        iTween.ValueTo(this.gameObject, bookFadeHash);
        yield return new WaitForSeconds(2.0f);

        //--- 机の消滅 ---
        Hashtable deskFadeHash = new Hashtable();
        deskFadeHash.Add("time", 1.5f);
        deskFadeHash.Add("from", 1.0f);
        deskFadeHash.Add("to", 0.0f);
        deskFadeHash.Add("easetype", iTween.EaseType.linear);
        deskFadeHash.Add("onupdate", "FadeDesk");
        iTween.ValueTo(this.gameObject, deskFadeHash);

        yield return new WaitForSeconds(13.0f);

        //--- 黒背景の移動 ---
        Hashtable bgMoveHash = new Hashtable();
        bgMoveHash.Add("from", 0.0f);
        bgMoveHash.Add("to", -477.0f);
        bgMoveHash.Add("time", 5.0f);
        bgMoveHash.Add("easetype", iTween.EaseType.linear);
        bgMoveHash.Add("onupdate", "MoveScene4Bg");
        // Shifts the background down by 477 units over 5 s by moving both rect edges by the same
        // amount.
        iTween.ValueTo(this.gameObject, bgMoveHash);

        yield return new WaitForSeconds(4.0f);
        // The white fade starts 1 s before the background move ends. This scene's objects stay
        // until the scene load at the 87 s mark replaces the scene.
        FadeOutFilter(2.0f, new Color(1f, 1f, 1f));
        yield return new WaitForSeconds(2.0f);
    }


    /// <summary>
    /// Fades frontFilter's alpha from 1 to 0 over timer seconds in the given colour, uncovering
    /// what is behind it.
    /// </summary>
    private void FadeInFilter(float timer, Color color)
    {
        Hashtable hash = new Hashtable();
        filterFadeColor = color;
        hash.Add("from", 1.0f);
        hash.Add("to", 0.0f);
        hash.Add("time", timer);
        hash.Add("onupdate", "ProcFadeFilter");

        iTween.ValueTo(this.gameObject, hash);
    }

    /// <summary>
    /// The reverse of FadeInFilter: alpha goes from 0 to 1, covering the scene in the given colour.
    /// </summary>
    private void FadeOutFilter(float timer, Color color)
    {
        Hashtable hash = new Hashtable();
        filterFadeColor = color;
        hash.Add("from", 0.0f);
        hash.Add("to", 1.0f);
        hash.Add("time", timer);
        hash.Add("onupdate", "ProcFadeFilter");
        iTween.ValueTo(this.gameObject, hash);

    }

    private void ProcFadeFilter(float value)
    {
        // The colour comes from the shared field and the alpha from the tween.
        frontFilter.color = new Color(filterFadeColor.r, filterFadeColor.g, filterFadeColor.b, value);
    }

    /// <summary>
    /// Called with the tweened value each frame; scales x and y equally.
    /// </summary>
    private void ZoomSchene1(float value)
    {
        targetObj.transform.localScale = new Vector2(value, value);
    }

    private void ZoomSchene2(float value)
    {
        targetObj.transform.localScale = new Vector2(value, value);
    }

    private void ZoomSchene3(float value)
    {
        // Iterates the whole array, so every slot must hold a live object while the scene 3 zoom
        // runs.
        for (int i = 0; i < scene3Objs.Length; i++)
        {
            scene3Objs[i].transform.localScale = new Vector2(value, value);
        }
    }

    private void ZoomSchene4(float value)
    {
        for (int i = 0; i < scene4Objs.Length; i++)
        {
            scene4Objs[i].transform.localScale = new Vector2(value, value);
        }
    }

    /// <summary>
    /// Setting offsetMax and offsetMin to the same vertical value moves both edges together. For
    /// example, -477 drops the rect by 477 units while keeping its size.
    /// </summary>
    private void MoveScene4Bg(float value)
    {
        scene4Objs[0].GetComponent<RectTransform>().offsetMax = new Vector2(0.0f, value);
        scene4Objs[0].GetComponent<RectTransform>().offsetMin = new Vector2(0.0f, value);
    }

    private void FadeBook(float value)
    {
        // Writes full white with the tweened alpha, which replaces any tint the book image had.
        scene4Objs[2].GetComponent<Image>().color = new Color(1f, 1f, 1f, value);
    }

    private void FadeDesk(float value)
    {
        scene4Objs[1].GetComponent<Image>().color = new Color(1f, 1f, 1f, value);
    }

    void DestroyObject(GameObject obj)
    {
        Destroy(obj);
    }


    /// <summary>
    /// Sets the text and restarts the string filter slide from x 0.
    /// </summary>
    private void OpeningMessage(string moji)
    {
        openingString.text = moji;
        MoveStringFilter();
    }

    private void MoveString()
    {
        // The text starts at y -1602 and rises to y 1172 in 87 s, the full length of the opening.
        openingString.gameObject.transform.localPosition = new Vector2(0, -1602.0f);

        Hashtable hash = new Hashtable();
        hash.Add("y", 1172.0f);
        hash.Add("time", 87.0f);
        hash.Add("easetype", iTween.EaseType.linear);
        hash.Add("islocal", true);
        iTween.MoveTo(openingString.gameObject, hash);
    }

    private void MoveStringFilter()
    {
        stringFilter.transform.localPosition = Vector2.zero;

        Hashtable hash = new Hashtable();
        // Each call resets the filter to the origin first, so repeated calls replay the same 5 s
        // slide to x 1140.
        hash.Add("x", filterMoveRange[1]);
        hash.Add("time", 5.0f);
        hash.Add("easetype", iTween.EaseType.linear);
        hash.Add("islocal", true);
        iTween.MoveTo(stringFilter, hash);
    }

    public void SkipOpening()
    {
        // Leaving the scene destroys this object. That stops the Opening coroutine and its pending
        // scene changes.
        Application.LoadLevel("NameMaking");
    }
}
