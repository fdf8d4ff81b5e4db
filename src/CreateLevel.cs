/*
 * Manages the playable level object for the normal mode: it keeps one instance of ModelLevel as
 * the static CurrentLevel under this transform and replaces it whenever the level changes or
 * restarts. The public methods adjust the saved GameLevel in TechMgr.Datastore.GameDb, refresh
 * GameScene's labels and then start a coroutine that moves the old instance into PrevLevel,
 * instantiates a new one and destroys the old. LevelUp slides the new level in from the right
 * behind a "LEVEL n" banner, the Fast coroutines swap with no animation, and WhiteAni swaps behind
 * a short white flash. The private changing flag is true while a LevelUp, LevelDown or Fast
 * coroutine runs, and the next and previous methods do nothing while it is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CreateLevel : MonoBehaviour
{
    /// <summary>
    /// Set to true at the start of every LevelUp; nothing in this class sets it back to false.
    /// </summary>
    public static bool ifLevelUpStall = false;
    public static CreateLevel instance;
    /// <summary>
    /// The live level instance; static, so the same reference is seen by every CreateLevel and by
    /// other classes.
    /// </summary>
    public static GameObject CurrentLevel;
    public static GameObject PrevLevel;
    public GameObject WhiteImage;
    public GameObject ModelLevel;
    public GameObject LevelBlock;
    public GameObject LevelBlockText;
    public GameObject LevelBlockText2;
    public GameObject ResultButton;
    public GameObject GameOverPoint;
    public GameObject GameOverTitle;
    public static Color myRed = new Color(1f, 0.39215687f, 0.39215687f);
    public GameObject[] FloorPrefab;
    public GameObject[] CocktailFloorPrefab;
    /// <summary>
    /// True while a level-change coroutine runs; createLevel, fastCreateLevel and fastPrevLevel
    /// return without doing anything while it is set, so two swaps cannot overlap through them.
    /// </summary>
    private bool changing;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        // GameLevel is zero-based, so a stored 0 is shown as "Level : 1".
        GameScene.instance.TopLevelText.transform.GetComponent<Text>().text = string.Format("Level : {0}", TechMgr.Datastore.GameDb.GameLevel + 1);
        // When CurrentLevel is null, LevelUp skips freezing the old level and just waits for the
        // end of the frame before instantiating.
        StartCoroutine(LevelUp());
    }
    public void createLevel()
    {
        if (!changing)
        {
            // save the last game level
            TechMgr.Datastore.GameDb.GameLevel += 1;
            // Wraps past the last level: with 20 entries in LevelList, index 19 becomes 20 and
            // then 0, shown as level 1.
            TechMgr.Datastore.GameDb.GameLevel %= Tuner.instance.LevelList.Count;

            GameScene.instance.UnlockLevel();

            GameScene.instance.NextBottonCheck();

            GameScene.instance.TopLevelText.transform.GetComponent<Text>().text = string.Format("Level : {0}", TechMgr.Datastore.GameDb.GameLevel + 1);
            GameScene.instance.LevelText.transform.GetComponent<Text>().text = string.Format("{0}", TechMgr.Datastore.GameDb.GameLevel + 1);
            StartCoroutine(LevelUp());
        }
    }
    /// <summary>
    /// Same level advance and wrap as createLevel, but without unlocking and with the instant
    /// FastLevelUp swap instead of the animated one.
    /// </summary>
    public void fastCreateLevel()
    {
        if (!changing)
        {
            // save the last game level
            TechMgr.Datastore.GameDb.GameLevel += 1;
            TechMgr.Datastore.GameDb.GameLevel %= Tuner.instance.LevelList.Count;

            GameScene.instance.NextBottonCheck();

            GameScene.instance.TopLevelText.transform.GetComponent<Text>().text = string.Format("Level : {0}", TechMgr.Datastore.GameDb.GameLevel + 1);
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
            // Stepping back from the first level jumps to UnlockedLevel: GameLevel 0 becomes -1,
            // then, with UnlockedLevel 5, becomes 5 and is shown as level 6.
            if (TechMgr.Datastore.GameDb.GameLevel < 0)
            {
                TechMgr.Datastore.GameDb.GameLevel = TechMgr.Datastore.GameDb.UnlockedLevel;
            }
            GameScene.instance.NextBottonCheck();

            GameScene.instance.TopLevelText.transform.GetComponent<Text>().text = string.Format("Level : {0}", TechMgr.Datastore.GameDb.GameLevel + 1);
            GameScene.instance.LevelText.transform.GetComponent<Text>().text = string.Format("{0}", TechMgr.Datastore.GameDb.GameLevel + 1);
            StartCoroutine(FastLevelDown());
        }
    }

    /// <summary>
    /// Reloads the current level without changing GameLevel and without checking changing; WhiteAni
    /// rebuilds it from ModelLevel.
    /// </summary>
    public void RestartLevel()
    {
        GameScene.instance.TopLevelText.transform.GetComponent<Text>().text = string.Format("Level : {0}", TechMgr.Datastore.GameDb.GameLevel + 1);
        GlassBall.instance.transform.tag = "PassBall";       //用來關閉GlassBall的碰撞用的
        StartCoroutine(WhiteAni());
    }
    /// <summary>
    /// Full animated transition: resets the try counter and extra time, freezes the old level,
    /// slides a new one in from the right with the LEVEL banner, fades the banner out and destroys
    /// the old level about 1.3 seconds after starting.
    /// </summary>
    private IEnumerator LevelUp()                  //第一次打開
    {

        GameScene.attempNumber = 0;      //回復嘗試次數的歸零
        GameScene.instance.TopTryText.transform.GetComponent<Text>().text = string.Format("Try : {0}", GameScene.attempNumber);
        GameScene.rubberBandingExtraTime = 0f;     //關閉補時間 


        changing = true;
        ifLevelUpStall = true;
        // Stops the ball, the hand and every Cup-tagged PlayerCup of the outgoing level before it
        // slides away.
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
            // cancelAll stops every running LeanTween, not only this object's, including any
            // banner fade still running from a previous LevelUp.
            LeanTween.cancelAll();
            PrevLevel = CurrentLevel;
        }
        else
        {
            yield return new WaitForEndOfFrame();
        }

        CurrentLevel = Instantiate(ModelLevel, transform);

        //Move Prefab From Right To Left
        CurrentLevel.transform.localPosition = new Vector3(Screen.width, 0, 0);
        LeanTween.moveLocalX(CurrentLevel, 0, 0.3f).setEase(LeanTweenType.easeInOutSine);

        //Move LevelBlock Prefab From Right To Left
        LevelBlock.transform.GetComponent<Image>().color = new Color(38f / 255f, 38f / 255f, 38f / 255f, 0.97f);
        LevelBlockText.transform.GetComponent<Text>().color = Color.white;
        LevelBlockText2.transform.GetComponent<Text>().color = Color.white;

        LevelBlock.transform.localPosition = new Vector3(Screen.width, 0, 0);
        LevelBlockText.transform.localPosition = new Vector3(Screen.width, LevelBlockText.transform.localPosition.y, 0);
        LevelBlockText2.transform.localPosition = new Vector3(Screen.width, LevelBlockText2.transform.localPosition.y, 0);
        LevelBlockText.transform.GetComponent<Text>().text = string.Format("LEVEL {0}", TechMgr.Datastore.GameDb.GameLevel + 1);
        LeanTween.moveLocalX(LevelBlock, 0, 0.3f).setEase(LeanTweenType.easeOutSine);

        if (PrevLevel != null)
        {
            LeanTween.moveLocalX(PrevLevel, -Screen.width, 0.3f).setEase(LeanTweenType.easeInOutSine);
        }

        // Timeline: block and level slide for 0.3 s, the texts start their 1 s elastic slide at
        // 0.1 s, and the fade starts 1.2 s later at 1.3 s.
        yield return new WaitForSeconds(0.1f);

        LeanTween.moveLocalX(LevelBlockText, 0, 1f).setEase(LeanTweenType.easeOutElastic);
        LeanTween.moveLocalX(LevelBlockText2, 0, 1f).setEase(LeanTweenType.easeOutElastic);

        yield return new WaitForSeconds(1.2f);

        //Alpha Out
        LeanTween.alpha(LevelBlock.transform.GetComponent<RectTransform>(), 0, 0.5f).setEase(LeanTweenType.easeInOutSine);
        LeanTween.textAlpha(LevelBlockText.transform.GetComponent<RectTransform>(), 0, 0.5f).setEase(LeanTweenType.easeInOutSine);
        LeanTween.textAlpha(LevelBlockText2.transform.GetComponent<RectTransform>(), 0, 0.5f).setEase(LeanTweenType.easeInOutSine);

        // By now the 0.3 s slide-out of PrevLevel has long finished; the banner fade is still
        // running when changing is cleared below.
        Destroy(PrevLevel);

        changing = false;
    }
    /// <summary>
    /// Mirror of the level slide in LevelUp: the new instance comes in from the left while the old
    /// one leaves to the right, with no banner and no reset of tries; the old one is destroyed once
    /// the 0.3 s slide has had time to finish.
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

        CurrentLevel = Instantiate(ModelLevel, transform);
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
    /// Instant swap: resets tries and extra time, retags the ball and replaces the level after the
    /// end of the frame, without stopping cups, cancelling tweens or sliding.
    /// </summary>
    private IEnumerator FastLevelUp()              //on next level
    {
        GameScene.attempNumber = 0;
        GameScene.instance.TopTryText.transform.GetComponent<Text>().text = string.Format("Try : {0}", GameScene.attempNumber);
        GameScene.rubberBandingExtraTime = 0f;
        changing = true;
        if (CurrentLevel != null)
        {
            GlassBall.instance.transform.tag = "PassBall";    //用來關閉GlassBall的碰撞用的
            PrevLevel = CurrentLevel;
        }

        yield return new WaitForEndOfFrame();

        CurrentLevel = Instantiate(ModelLevel, transform);

        Destroy(PrevLevel);
        changing = false;

    }
    /// <summary>
    /// Identical to FastLevelUp; the direction lives only in how fastPrevLevel changed GameLevel
    /// first.
    /// </summary>
    private IEnumerator FastLevelDown()
    {
        GameScene.attempNumber = 0;
        GameScene.instance.TopTryText.transform.GetComponent<Text>().text = string.Format("Try : {0}", GameScene.attempNumber);
        GameScene.rubberBandingExtraTime = 0f;
        changing = true;
        if (CurrentLevel != null)
        {
            GlassBall.instance.transform.tag = "PassBall";    //用來關閉GlassBall的碰撞用的
            PrevLevel = CurrentLevel;
        }

        yield return new WaitForEndOfFrame();

        CurrentLevel = Instantiate(ModelLevel, transform);

        Destroy(PrevLevel);
        changing = false;

    }

    /// <summary>
    /// Restart flash: the white overlay fades in over 0.1 s, the level is rebuilt while the screen
    /// is covered, and the overlay fades out over 0.1 s before being switched off.
    /// </summary>
    private IEnumerator WhiteAni()
    {
        WhiteImage.SetActive(true);

        //Alpha In
        LeanTween.alpha(WhiteImage.transform.GetComponent<RectTransform>(), 1, 0.1f).setEase(LeanTweenType.easeInOutSine);

        yield return new WaitForSeconds(0.1f);

        PrevLevel = CurrentLevel;

        CurrentLevel = Instantiate(ModelLevel, transform);

        Destroy(PrevLevel.transform.gameObject);
        //Alpha Out
        LeanTween.alpha(WhiteImage.transform.GetComponent<RectTransform>(), 0, 0.1f).setEase(LeanTweenType.easeInOutSine);

        yield return new WaitForSeconds(0.1f);

        WhiteImage.SetActive(false);

    }
}
