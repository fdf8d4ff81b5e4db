/*
 * Runs the level screen's UI and records play statistics. Awake resets shared statics and slides
 * the UI in. OpenOption and CloseOption slide the option board down or up, and the changing flag
 * blocks a new move until the current tween completes. The save methods update the current level's
 * entry in TechMgr.Datastore.GameDb.levelList, indexed by GameLevel, or append session records,
 * and the lose, win and endless ones then post to the analytics server. GoHome covers the screen
 * and then switches to HomeScene through the Scenes manager.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GameScene : BaseScene
{
    public static GameScene instance;

    public GameObject OptionBoard;
    public GameObject OptionButton;
    public GameObject CloseOptionButton;
    public GameObject LevelText;
    public GameObject RetryButton;
    public GameObject NextButton;
    public GameObject FadeImage;
    public GameObject TopLevelText;
    public GameObject TopTryText;
    public GameObject HomeSceneBlockImage;
    public GameObject StartBar;
    public GameObject UIObjects;
    public GameObject BossText;
    public PhysicsMaterial2D BallMaterial;

    public static bool GameOver = true;
    /// <summary>
    /// rubberBandingExtraTime and rubberBandingExtraSize are written into each retry session as
    /// speed and cupSize; Awake resets only the time value to 0.
    /// </summary>
    public static float rubberBandingExtraTime;
    public static float rubberBandingExtraSize;

    public static bool ifOptionOn;
    public static bool ifFade;

    /// <summary>
    /// Copied into finalBandLevelFirstPass when a level is won for the first time.
    /// </summary>
    public static int attempNumber;

    /// <summary>
    /// True while the option board tween runs; it is cleared in that tween's completion callback.
    /// </summary>
    private bool changing;

    #region Mono Methods

    private void Awake()
    {
        rubberBandingExtraTime = 0f;
        ifOptionOn = false;
        GameScene.instance = this;
        GameScene.ifFade = true;
        // Slides UIObjects to x = 0 over 0.3 seconds, so the slide starts from the offset it has
        // in the prefab.
        LeanTween.moveX(UIObjects, 0f, 0.3f).setEase(LeanTweenType.easeOutSine);
    }

    protected override void OnViewEnable()
    {

    }

    protected override void OnViewDisable()
    {

    }

    #endregion

    public void OpenOption()
    {
        // Both guards are needed because the target below is the board's current y minus 6. A
        // second move started mid-tween would compute its target from a half-way position and
        // leave the board misplaced.
        if (!ifOptionOn && !changing)
        {
            changing = true;
            ifOptionOn = true;
            // GameLevel is zero-based, so level index 0 is shown as 1.
            LevelText.transform.GetComponent<Text>().text = string.Format("{0}", TechMgr.Datastore.GameDb.GameLevel + 1);
			// Refreshes the next button each time the board opens, because UnlockedLevel may have
			// changed since the last check.
			NextBottonCheck ();
            LeanTween.moveY(OptionBoard, OptionBoard.transform.position.y - 6f, 0.4f).setEase(LeanTweenType.easeOutBack).setOnComplete(()=> { changing = false; });
            OptionButton.SetActive(false);
            CloseOptionButton.SetActive(true);
        }
    }

    public void CloseOption()
    {
        if (ifOptionOn && !changing)
        {
            changing = true;
            ifOptionOn = false;
            LeanTween.moveY(OptionBoard, OptionBoard.transform.position.y + 6f, 0.4f).setEase(LeanTweenType.easeInBack).setOnComplete(() => { changing = false; });
            OptionButton.SetActive(true);
            CloseOptionButton.SetActive(false);
        }
    }

	public void GoHome()
	{
		StartCoroutine(GoHomeAni());
	}

    public void saveLoseData()
    {
        // Retries made after a level has been passed at least once are counted apart from those
        // made before the first pass.
        if (TechMgr.Datastore.GameDb.levelList[TechMgr.Datastore.GameDb.GameLevel].passedCount > 0)
        {
            TechMgr.Datastore.GameDb.levelList[TechMgr.Datastore.GameDb.GameLevel].retrySubsequentPass += 1;
        }
        else
        {
            TechMgr.Datastore.GameDb.levelList[TechMgr.Datastore.GameDb.GameLevel].retryFirstPass += 1;
        }

        // Time since GlassBall.startTime is added on every loss, whether or not the level was
        // already passed.
        TechMgr.Datastore.GameDb.levelList[TechMgr.Datastore.GameDb.GameLevel].timeSpentFirstPass += Time.time - GlassBall.startTime;

        TechMgr.AnalyticsServer.ConfirmImNotRobot();
        TechMgr.AnalyticsServer.PostDataToServer();
    }

    public void saveWinData()
    {
        // This check must come before the passedCount increment below, so the first win still sees
        // 0 and records the first-pass fields.
        if (TechMgr.Datastore.GameDb.levelList[TechMgr.Datastore.GameDb.GameLevel].passedCount > 0)
        {
            TechMgr.Datastore.GameDb.levelList[TechMgr.Datastore.GameDb.GameLevel].retrySubsequentPass += 1;
        }
        else
        {
            TechMgr.Datastore.GameDb.levelList[TechMgr.Datastore.GameDb.GameLevel].finalBandLevelFirstPass = GameScene.attempNumber;
            TechMgr.Datastore.GameDb.levelList[TechMgr.Datastore.GameDb.GameLevel].retryFirstPass += 1;
            TechMgr.Datastore.GameDb.levelList[TechMgr.Datastore.GameDb.GameLevel].timeSpentFirstPass += Time.time - GlassBall.startTime;
        }

        TechMgr.Datastore.GameDb.levelList[TechMgr.Datastore.GameDb.GameLevel].passedCount += 1;

        TechMgr.AnalyticsServer.ConfirmImNotRobot();
        TechMgr.AnalyticsServer.PostDataToServer();
    }

    public void saveEndlessData(bool ifNewHigh, int combo)
    {
        string bottomType = string.Empty;
        string topType = string.Empty;

        // Cup type numbers 0 to 8 become text labels; any other value leaves the label as an empty
        // string.
        switch (GlassBallInfinity.nowCupType) 
        {
            case 0:
                bottomType = "First";
                break;
            case 1:
                bottomType = "End";
                break;
            case 2:
                bottomType = "Basic";
                break;
            case 3:
                bottomType = "DoubleFloor";
                break;
            case 4:
                bottomType = "FastWheel";
                break;
            case 5:
                bottomType = "Tilt";
                break;
            case 6:
                bottomType = "Champagne";
                break;
            case 7:
                bottomType = "DoubleMoving";
                break;
            case 8:
                bottomType = "Curtain";
                break;
        }

        switch (GlassBallInfinity.nextCupType) 
        {
            case 0:
                topType = "First";
                break;
            case 1:
                topType = "End";
                break;
            case 2:
                topType = "Basic";
                break;
            case 3:
                topType = "DoubleFloor";
                break;
            case 4:
                topType = "FastWheel";
                break;
            case 5:
                topType = "Tilt";
                break;
            case 6:
                topType = "Champagne";
                break;
            case 7:
                topType = "DoubleMoving";
                break;
            case 8:
                topType = "Curtain";
                break;
        }


		// Appends one record per call, with the score taken from GlassBallInfinity.gamePoint.
		TechMgr.Datastore.GameDb.endlessRetrySessionList.Add (new GameDb.endlessRetrySession() {
			score = GlassBallInfinity.gamePoint, 
			newHigh = ifNewHigh, 
			reachCupTop = topType,
			comboCount = combo,
			reachCupBottom = bottomType 
		});

		TechMgr.AnalyticsServer.PostDataToServer();
	}

    public void saveRetryData(bool ifWin)
    {
        string nowFloorType = string.Empty;
        string nextFloorType = string.Empty;

        // Incremented before the record is built, so retryNumber counts this retry too. If the
        // total started at 0, the first call records 1.
        TechMgr.Datastore.GameDb.totalRetryTimeWholeGame += 1;


        // The current floor index is CupList.Length - nowCupNumber - 1. With 10 cups and
        // nowCupNumber 7 that is floor 2, and on a loss the next floor is index 3. Labels follow
        // this table's own numbering, and unmatched values stay empty.
        switch (Tuner.instance.LevelList[TechMgr.Datastore.GameDb.GameLevel].FloorList[GlassBall.instance.CupList.Length - GlassBall.nowCupNumber - 1].FloorType)
        {
            case 0:
                nowFloorType = "First";
                break;
            case 1:
                nowFloorType = "End";
                break;
            case 2:
                nowFloorType = "Basic";
                break;
            case 3:
                nowFloorType = "Champagne";
                break;
            case 4:
                nowFloorType = "FastWheel";
                break;
            case 5:
                nowFloorType = "DoubleMoving";
                break;
            case 6:
                nowFloorType = "DoubleFloor";
                break;
            case 7:
                nowFloorType = "Tilt";
                break;
            case 8:
                nowFloorType = "Curtain";
                break;
        }

        // The next floor is looked up only on a loss; a win records "WIN" as the top instead.
        if (!ifWin)
        {
            switch (Tuner.instance.LevelList[TechMgr.Datastore.GameDb.GameLevel].FloorList[GlassBall.instance.CupList.Length - GlassBall.nowCupNumber].FloorType)
            {
                case 0:
                    nextFloorType = "First";
                    break;
                case 1:
                    nextFloorType = "End";
                    break;
                case 2:
                    nextFloorType = "Basic";
                    break;
                case 3:
                    nextFloorType = "Champagne";
                    break;
                case 4:
                    nextFloorType = "FastWheel";
                    break;
                case 5:
                    nextFloorType = "DoubleMoving";
                    break;
                case 6:
                    nextFloorType = "DoubleFloor";
                    break;
                case 7:
                    nextFloorType = "Tilt";
                    break;
                case 8:
                    nextFloorType = "Curtain";
                    break;
            }
        }

        if (ifWin)
        {
            TechMgr.Datastore.GameDb.retrySessionList.Add (new GameDb.retrySession() {
                retryNumber = TechMgr.Datastore.GameDb.totalRetryTimeWholeGame,
                levelNumber = TechMgr.Datastore.GameDb.GameLevel,
                reachFloorNumber = GlassBall.instance.CupList.Length - GlassBall.nowCupNumber - 1,
                reachCupBottom = nowFloorType,
                reachCupTop = "WIN",
                isFail = !ifWin,
                speed = GameScene.rubberBandingExtraTime,
                cupSize = GameScene.rubberBandingExtraSize
            });
        }
        else
        {
            TechMgr.Datastore.GameDb.retrySessionList.Add (new GameDb.retrySession() {
                retryNumber = TechMgr.Datastore.GameDb.totalRetryTimeWholeGame,
                levelNumber = TechMgr.Datastore.GameDb.GameLevel,
                reachFloorNumber = GlassBall.instance.CupList.Length - GlassBall.nowCupNumber - 1,
                reachCupBottom = nowFloorType,
                reachCupTop = nextFloorType,
                isFail = !ifWin,
                speed = GameScene.rubberBandingExtraTime,
                cupSize = GameScene.rubberBandingExtraSize
            });
        }
    }

    public void UnlockLevel()
    {
        // Only raises UnlockedLevel and never lowers it, so replaying an earlier level keeps later
        // ones open.
        if (TechMgr.Datastore.GameDb.GameLevel > TechMgr.Datastore.GameDb.UnlockedLevel)
            TechMgr.Datastore.GameDb.UnlockedLevel = TechMgr.Datastore.GameDb.GameLevel;
    }

	public void NextBottonCheck()
	{
		// Next is shown when the current level is below the highest unlocked one, or when the last
		// level in Tuner's list is unlocked. With 5 levels and UnlockedLevel 4, it is shown on
		// every level.
		if (TechMgr.Datastore.GameDb.GameLevel < TechMgr.Datastore.GameDb.UnlockedLevel || TechMgr.Datastore.GameDb.UnlockedLevel == Tuner.instance.LevelList.Count - 1)
		{
			NextButton.SetActive (true);
		}
		else 
		{
			NextButton.SetActive (false);
		}		
	}

    private IEnumerator GoHomeAni()
    {
        // Waits for the frame to end and slides the block image to y = 0 over 0.5 seconds. It then
        // waits that same 0.5 seconds, so the scene switches only once the cover is in place.
        yield return new WaitForEndOfFrame();
		LeanTween.moveY(HomeSceneBlockImage, 0f, 0.5f).setEase(LeanTweenType.easeOutSine);
		yield return new WaitForSeconds(0.5f);
        Singleton<GameMgr>.Instance.Scenes.GoToScene<HomeScene>();
    }

    /// <summary>
    /// Must be run with StartCoroutine. BossText pops to full size over 1 second, stays until 3
    /// seconds have passed, then shrinks to zero in 0.1 seconds.
    /// </summary>
    public IEnumerator ClearBoss()
	{
		LeanTween.scale(BossText, Vector3.one, 1f).setEase(LeanTweenType.easeOutElastic);
		yield return new WaitForSeconds(3f);
		LeanTween.scale(BossText, Vector3.zero, 0.1f).setEase(LeanTweenType.easeInOutSine);
	}
}
