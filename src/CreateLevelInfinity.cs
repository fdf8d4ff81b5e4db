/*
 * Runs the same swap of a static CurrentLevel for endless mode, built from the InfinityLevel
 * prefab and working with GlassBallInfinity. Awake resets the shared GameLevel to 0, and Start
 * resets thisGameLevel and runs LevelUp, which slides the new level in from the right with no
 * banner. RestartLevel does not rebuild the level: WhiteAni shows the result panel with the score
 * and best score, and GoOn hides that panel, zeroes GlassBallInfinity.gamePoint and replaces the
 * level, so GoOn expects a level to exist already. As in the normal mode, changing blocks the next
 * and previous methods while a swap coroutine runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CreateLevelInfinity : MonoBehaviour
 {
    public static CreateLevelInfinity instance;
    public static GameObject CurrentLevel;
    public static GameObject PrevLevel;
    public GameObject WhiteImage;
    public GameObject InfinityLevel;
    /// <summary>
    /// Reset to 0 in Start; no other code here changes it.
    /// </summary>
    public static int thisGameLevel=0;
    public GameObject LevelBlock;
    public GameObject LevelBlockText;
    public GameObject LevelBlockText2;

    public GameObject ResultButton;
    public GameObject GameOverPoint;
    public GameObject HighPoint;
    public GameObject GameOverTitle;
    public static Color myRed = new Color(1f, 0.39215687f, 0.39215687f);
    public GameObject[] FloorPrefab;
    public GameObject[] CocktailFloorPrefab;
    private bool changing;

    private void Awake()
    {
        instance = this;
        // Overwrites the saved GameLevel in the shared GameDb with 0 each time this component
        // wakes.
        TechMgr.Datastore.GameDb.GameLevel = 0;
    }

    private void Start()
    {
        thisGameLevel = 0;
        
        StartCoroutine(LevelUp());
    }
    public void createLevel()
    {
        if (!changing)
        {
            // save the last game level
            TechMgr.Datastore.GameDb.GameLevel += 1;
            // Same wrap as the normal mode: the index returns to 0 after the last entry of
            // LevelList.
            TechMgr.Datastore.GameDb.GameLevel %= Tuner.instance.LevelList.Count;

            GameScene.instance.UnlockLevel();

            GameScene.instance.NextBottonCheck();
            // Only LevelText is refreshed here; this class does not update a top-bar level label.
            GameScene.instance.LevelText.transform.GetComponent<Text>().text = string.Format("{0}", TechMgr.Datastore.GameDb.GameLevel + 1);

            StartCoroutine(LevelUp());
        }
    }
    public void fastCreateLevel() {
        if (!changing)
        {
            // save the last game level
            TechMgr.Datastore.GameDb.GameLevel += 1;
            TechMgr.Datastore.GameDb.GameLevel %= Tuner.instance.LevelList.Count;

            GameScene.instance.NextBottonCheck();
            GameScene.instance.LevelText.transform.GetComponent<Text>().text = string.Format("{0}", TechMgr.Datastore.GameDb.GameLevel + 1);

            StartCoroutine(FastLevelUp());
        }
    }
    public void fastPrevLevel()                                               //用來在一開始時看那些樣式
    {
        if (!changing)
        {
            // save the last game level
            TechMgr.Datastore.GameDb.GameLevel -= 1;
            // Below zero the index jumps to UnlockedLevel instead of wrapping to the end of
            // LevelList.
            if (TechMgr.Datastore.GameDb.GameLevel < 0) {
                TechMgr.Datastore.GameDb.GameLevel = TechMgr.Datastore.GameDb.UnlockedLevel;
            }
            GameScene.instance.NextBottonCheck();
            
            GameScene.instance.LevelText.transform.GetComponent<Text>().text = string.Format("{0}", TechMgr.Datastore.GameDb.GameLevel + 1);

            StartCoroutine(FastLevelDown());
        }
    }

    public void RestartLevel()
    {
        // Ends the run by showing the result panel; the level stays in place until GoOn replaces
        // it.
        GlassBallInfinity.instance.transform.tag = "PassBall";       //用來關閉GlassBall的碰撞用的

        StartCoroutine(WhiteAni());
    }
    /// <summary>
    /// Leaves the result panel: hides the button, fades the overlay and texts out (HighPoint at
    /// once, the others over 0.1 s), zeroes the score and swaps in a fresh InfinityLevel instance.
    /// </summary>
    public void GoOn() {
        ResultButton.SetActive(false);
        LeanTween.alpha(WhiteImage.transform.GetComponent<RectTransform>(), 0, 0.1f).setEase(LeanTweenType.easeInOutSine);
        LeanTween.textAlpha(HighPoint.transform.GetComponent<RectTransform>(), 0, 0f).setEase(LeanTweenType.easeInOutSine);
        LeanTween.textAlpha(GameOverPoint.transform.GetComponent<RectTransform>(), 0, 0.1f).setEase(LeanTweenType.easeInOutSine);
        LeanTween.textAlpha(GameOverTitle.transform.GetComponent<RectTransform>(), 0, 0.1f).setEase(LeanTweenType.easeInOutSine);
        GlassBallInfinity.gamePoint = 0;
        PrevLevel = CurrentLevel;

        CurrentLevel = Instantiate(InfinityLevel, transform);
        // The old level is destroyed in the same call, with no slide, and PrevLevel must not be
        // null here since its transform is read.
        Destroy(PrevLevel.transform.gameObject);
    }
    /// <summary>
    /// Only yields once until the end of the frame; it has no other effect.
    /// </summary>
    public IEnumerator StallToRestart() {
        yield return new WaitForEndOfFrame(); 
    }
    public static bool ifLevelUpStall = false;

    /// <summary>
    /// Shorter than the normal LevelUp: resets tries and extra time, freezes the old level, slides
    /// the new one in from the right, and destroys the old one in the same frame, so it disappears
    /// instead of sliding out.
    /// </summary>
    private IEnumerator LevelUp()                                                    //第一次打開
    {

        GameScene.attempNumber = 0;
        GameScene.instance.TopTryText.transform.GetComponent<Text>().text = string.Format("Try : {0}", GameScene.attempNumber);
        GameScene.rubberBandingExtraTime = 0f;

        changing = true;

        ifLevelUpStall = true;
        if (CurrentLevel != null)
        {
            GlassBallInfinity.instance.transform.tag = "PassBall";     //用來關閉GlassBall的碰撞用的
            if (GlassBallInfinity.instance.Hand != null) {
                GlassBallInfinity.instance.Hand.SetActive(false);
            }
            
            foreach (GameObject cup in GameObject.FindGameObjectsWithTag("Cup"))
            {
                cup.transform.GetComponent<PlayerCup>().Stop = true;
            }
            // Cancels every running LeanTween, not just this object's.
            LeanTween.cancelAll();
            PrevLevel = CurrentLevel;
        }
        else
        {
            yield return new WaitForEndOfFrame();
        }
     
        
        
        CurrentLevel = Instantiate(InfinityLevel, transform);


        //Move Prefab From Right To Left
        CurrentLevel.transform.localPosition = new Vector3(Screen.width, 0, 0);
        LeanTween.moveLocalX(CurrentLevel, 0, 0.3f).setEase(LeanTweenType.easeInOutSine);


        Destroy(PrevLevel);
        changing = false;

    }
    /// <summary>
    /// Slides a new level in from the left and the old one out to the right, destroying the old one
    /// after the 0.3 s slide.
    /// </summary>
    private IEnumerator LevelDown()
    {
        changing = true;
        if (CurrentLevel != null)
        {
            GlassBall.instance.transform.tag = "PassBall";     //用來關閉GlassBall的碰撞用的
            if (GlassBall.instance.Hand != null)
            {
                GlassBall.instance.Hand.SetActive(false);
            }

            foreach (GameObject cup in GameObject.FindGameObjectsWithTag("Cup"))
            {
                cup.transform.GetComponent<PlayerCup>().Stop = true;
            }
            LeanTween.cancelAll();
            PrevLevel = CurrentLevel;
        }
        else
        {
            yield return new WaitForEndOfFrame();
        }


        CurrentLevel = Instantiate(InfinityLevel, transform);
        CurrentLevel.transform.localPosition = new Vector3(-Screen.width, 0, 0);
        LeanTween.moveLocalX(CurrentLevel, 0, 0.3f).setEase(LeanTweenType.easeInOutSine);

        if (PrevLevel != null)
        {
            LeanTween.moveLocalX(PrevLevel, Screen.width, 0.3f).setEase(LeanTweenType.easeInOutSine);
        }

        yield return new WaitForEndOfFrame();
        yield return new WaitForSeconds(0.3f);

        Destroy(PrevLevel);
        changing = false;
    }
    /// <summary>
    /// Instant swap with no slide, run after the end of the current frame; it resets tries and
    /// extra time but leaves cups and tweens untouched.
    /// </summary>
    private IEnumerator FastLevelUp()
    {
        GameScene.attempNumber = 0;
        GameScene.instance.TopTryText.transform.GetComponent<Text>().text = string.Format("Try : {0}", GameScene.attempNumber);
        GameScene.rubberBandingExtraTime = 0f;
        changing = true;
        if (CurrentLevel != null)
        {
            GlassBallInfinity.instance.transform.tag = "PassBall";    //用來關閉GlassBall的碰撞用的
            PrevLevel = CurrentLevel;
        }

        yield return new WaitForEndOfFrame();

        CurrentLevel = Instantiate(InfinityLevel, transform);

        Destroy(PrevLevel);
        changing = false;

    }
    /// <summary>
    /// Same as FastLevelUp; only the caller's change to GameLevel differs.
    /// </summary>
    private IEnumerator FastLevelDown()
    {
        GameScene.attempNumber = 0;
        GameScene.instance.TopTryText.transform.GetComponent<Text>().text = string.Format("Try : {0}", GameScene.attempNumber);
        GameScene.rubberBandingExtraTime = 0f;
        changing = true;
        if (CurrentLevel != null)
        {
            GlassBallInfinity.instance.transform.tag = "PassBall";    //用來關閉GlassBall的碰撞用的
            PrevLevel = CurrentLevel;
        }

        yield return new WaitForEndOfFrame();

        CurrentLevel = Instantiate(InfinityLevel, transform);

        Destroy(PrevLevel);
        changing = false;

    }

    /// <summary>
    /// Shows the result panel at once: zero-length tweens set the overlay to alpha 0.97 and the
    /// three texts to full opacity, with the score wrapped in a rich-text size tag of 420 and the
    /// best score read from endlessHighestScore.
    /// </summary>
    private IEnumerator WhiteAni()
    {   


        ResultButton.SetActive(true);
        GameOverPoint.transform.GetComponent<Text>().text = "<size= 420>" + GlassBallInfinity.gamePoint.ToString() + "</size>";
        HighPoint.transform.GetComponent<Text>().text = "BEST: " + TechMgr.Datastore.GameDb.endlessHighestScore.ToString() ;
        
        LeanTween.alpha(WhiteImage.transform.GetComponent<RectTransform>(), 0.97f, 0f).setEase(LeanTweenType.easeInOutSine);
        LeanTween.textAlpha(GameOverPoint.transform.GetComponent<RectTransform>(), 1, 0f).setEase(LeanTweenType.easeInOutSine);
        LeanTween.textAlpha(HighPoint.transform.GetComponent<RectTransform>(), 1, 0f).setEase(LeanTweenType.easeInOutSine);
        LeanTween.textAlpha(GameOverTitle.transform.GetComponent<RectTransform>(), 1, 0f).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(0.1f);
    }
}
