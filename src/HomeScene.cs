/*
 * Drives the title screen. Each time the view is enabled, it runs one-time setup if GameDb.preGame
 * is set, drawing random test groups. It then starts the intro animations: a colour band that
 * cycles without end, the world and title sliding in, and a pulsing tap prompt that runs until
 * Stop is set. Beer plays the pass sound, fills the liqueur images, pops in the items, slides the
 * world off and then asks the Scenes manager for GameScene.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class HomeScene : BaseScene
{
    public static HomeScene instance;
	public GameObject[] ColorObj;
	public GameObject TapText;
    public GameObject TitleText;
    public GameObject World;
    public GameObject[] Liqueur;
    public GameObject[] Item;
    /// <summary>
    /// Read by TapTextAni between pulses; setting it true ends the pulse loop and fades the prompt
    /// out.
    /// </summary>
    public static bool Stop;

    private float colorFlowTime = 3f;

    protected override void OnViewEnable()
	{
		// Clearing preGame first means later visits skip these draws and keep the stored groups.
		if (TechMgr.Datastore.GameDb.preGame)
		{
			TechMgr.Datastore.GameDb.preGame = false;
			TechMgr.Datastore.GameDb.BuildAnalyticsList ();
			// Range with int bounds excludes the upper bound, giving 0 to 11. The cases give
			// ABTestType 0, 1, 2 and 3 chances of 2, 3, 4 and 3 in 12.
			int randomNumber = UnityEngine.Random.Range (0, 12);

			switch (randomNumber) 
			{
			case 0:
			case 1:
				TechMgr.Datastore.GameDb.ABTestType = 0;
				break;
			case 2:
			case 3:
			case 4:
				TechMgr.Datastore.GameDb.ABTestType = 1;
				break;
			case 5:
			case 6:
			case 7:
			case 8:
				TechMgr.Datastore.GameDb.ABTestType = 2;
				break;
			case 9:
			case 10:
			case 11:
				TechMgr.Datastore.GameDb.ABTestType = 3;
				break;
			}

			// The drawn group is also copied into Tuner's static rubberBandingType.
			Tuner.rubberBandingType = TechMgr.Datastore.GameDb.ABTestType;

			// Draws 0 to 4, and each value picks one of five fixed pairs of endless test values
			// with equal chance.
			int randomNumber2 = UnityEngine.Random.Range (0, 5);

			switch (randomNumber2) 
			{
			case 0:
				TechMgr.Datastore.GameDb.endlessABTestType1 = 0;
				TechMgr.Datastore.GameDb.endlessABTestType2 = 1;
				break;
			case 1:
				TechMgr.Datastore.GameDb.endlessABTestType1 = 1;
				TechMgr.Datastore.GameDb.endlessABTestType2 = 0;
				break;
			case 2:
				TechMgr.Datastore.GameDb.endlessABTestType1 = 1;
				TechMgr.Datastore.GameDb.endlessABTestType2 = 1;
				break;
			case 3:
				TechMgr.Datastore.GameDb.endlessABTestType1 = 1;
				TechMgr.Datastore.GameDb.endlessABTestType2 = 2;
				break;
			case 4:
				TechMgr.Datastore.GameDb.endlessABTestType1 = 2;
				TechMgr.Datastore.GameDb.endlessABTestType2 = 1;
				break;
			}
		}

		// Covers stored data where preGame is already cleared but endlessABTestType1 is still -1,
		// drawing the endless pair from the same table.
		if (TechMgr.Datastore.GameDb.endlessABTestType1 == -1)
		{
			int randomNumber2 = UnityEngine.Random.Range (0, 5);

			switch (randomNumber2) 
			{
			case 0:
				TechMgr.Datastore.GameDb.endlessABTestType1 = 0;
				TechMgr.Datastore.GameDb.endlessABTestType2 = 1;
				break;
			case 1:
				TechMgr.Datastore.GameDb.endlessABTestType1 = 1;
				TechMgr.Datastore.GameDb.endlessABTestType2 = 0;
				break;
			case 2:
				TechMgr.Datastore.GameDb.endlessABTestType1 = 1;
				TechMgr.Datastore.GameDb.endlessABTestType2 = 1;
				break;
			case 3:
				TechMgr.Datastore.GameDb.endlessABTestType1 = 1;
				TechMgr.Datastore.GameDb.endlessABTestType2 = 2;
				break;
			case 4:
				TechMgr.Datastore.GameDb.endlessABTestType1 = 2;
				TechMgr.Datastore.GameDb.endlessABTestType2 = 1;
				break;
			}
		}
        // instance is set on enable rather than in Awake, so it points at the most recently shown
        // home scene.
        instance = this;

        StartCoroutine(StartAni());
    }

    protected override void OnViewDisable()
    {
       
    }

    private IEnumerator StartAni()
    {
        // Waits 0.1 seconds before the tweens start; World then slides to x = 0 and the title
        // moves 9.5 units down.
        yield return new WaitForSeconds(0.1f);
        StartCoroutine(ColorRotate());
       
        LeanTween.moveX(World, 0f, 0.6f).setEase(LeanTweenType.easeOutBack);
        LeanTween.moveY(TitleText, TitleText.transform.position.y - 9.5f, 0.8f).setEase(LeanTweenType.easeOutBack);
        StartCoroutine(TapTextAni());
    }

    private IEnumerator ColorRotate()
    {
		yield return new WaitForEndOfFrame ();
		while (true) 
		{
			// Two colour objects take turns. On each leg one moves from 0 to -30.55 while the
			// other comes in to 0. The one that left is then snapped to x = 30.55, ready to come
			// in on the next leg. The loop never exits by itself.
			LeanTween.moveX (ColorObj [0], -30.55f, colorFlowTime);
			LeanTween.moveX (ColorObj [1], 0f, colorFlowTime);
			yield return new WaitForSeconds (colorFlowTime);
			ColorObj [0].transform.position = new Vector3 (30.55f, ColorObj[0].transform.position.y, ColorObj[0].transform.position.z);

			LeanTween.moveX (ColorObj [0], 0f, colorFlowTime);
			LeanTween.moveX (ColorObj [1], -30.55f, colorFlowTime);
			yield return new WaitForSeconds (colorFlowTime);
			ColorObj [1].transform.position = new Vector3 (30.55f, ColorObj[0].transform.position.y, ColorObj[0].transform.position.z);
		}
    }

    private IEnumerator TapTextAni()
    {
        Stop = false;
        // After 1.5 seconds the prompt fades to half alpha. Each one-second cycle then grows it to
        // 1.1 scale and 0.7 alpha and back. Stop is checked only between cycles, so a cycle
        // already begun finishes before the 0.2 second fade out.
        yield return new WaitForSeconds(1.5f);
        LeanTween.textAlpha(TapText.transform.GetComponent<RectTransform>(), 0.5f, 0.5f).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(0.5f);
        while (!Stop)
        {
            LeanTween.scale(TapText, new Vector3(1.1f, 1.1f, 1.1f), 0.5f).setEase(LeanTweenType.easeInOutSine);
            LeanTween.textAlpha(TapText.transform.GetComponent<RectTransform>(), 0.7f, 0.5f).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(0.5f);
            LeanTween.scale(TapText, Vector3.one, 0.5f).setEase(LeanTweenType.easeInOutSine);
            LeanTween.textAlpha(TapText.transform.GetComponent<RectTransform>(), 0.5f, 0.5f).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(0.5f);
        }
        LeanTween.textAlpha(TapText.transform.GetComponent<RectTransform>(), 0f, 0.2f).setEase(LeanTweenType.easeInOutSine);
    }
		
    public IEnumerator Beer()
    {
        yield return new WaitForEndOfFrame();
        Singleton<GameMgr>.Instance.Audios.PlaySfx(Singleton<GameMgr>.Instance.Audios.Pass);
        LeanTween.alpha(HomeBall.instance.transform.GetComponent<RectTransform>(), 0, 0.3f);

        // Both Liqueur images fill from 0 to 1 together over 1 second, so the array needs at least
        // two entries; Item likewise needs two.
        LeanTween.value(gameObject, (float fill) =>
        {
            Liqueur[0].transform.GetComponent<Image>().fillAmount = fill;
            Liqueur[1].transform.GetComponent<Image>().fillAmount = fill;
        }, 0f, 1f, 1f).setEase(LeanTweenType.easeOutSine);
        yield return new WaitForSeconds(0.8f);
        LeanTween.scale(Item[0], Vector3.one, 1f).setEase(LeanTweenType.easeOutElastic);

        yield return new WaitForSeconds(0.5f);
        LeanTween.scale(Item[1], Vector3.one, 0.6f).setEase(LeanTweenType.easeOutCubic);

        yield return new WaitForSeconds(1f);
        // offSet scales the screen width to a height of 2272. At 1080 by 2272 it is 1080, so World
        // and TitleText slide to x = -13.5.
        float offSet = Screen.width / (Screen.height / 2272f);
        LeanTween.moveX(World, -offSet / 80f, 0.5f).setEase(LeanTweenType.easeInBack);
        LeanTween.moveX(TitleText, -offSet / 80f, 0.5f).setEase(LeanTweenType.easeInBack);
        yield return new WaitForSeconds(0.5f);
        // Runs 2.8 seconds after the start, the sum of the 0.8, 0.5, 1 and 0.5 second waits.
        Singleton<GameMgr>.Instance.Scenes.GoToScene<GameScene>();
    }
}
