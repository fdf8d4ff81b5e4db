/*
 * Slides a UI cup back and forth between the left and right screen limits. Each full sweep lasts
 * MovingCupTime plus the shared rubber-banding extra time, and setting Stop halts the sweeps
 * between legs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MovingCup : MonoBehaviour
{
    public bool Stop;

    void Start()
    {
        // Started by name so the StopCoroutine("CupMove") calls inside can target it.
        StartCoroutine("CupMove");

    }

    public IEnumerator CupMove()
    {
        yield return new WaitForSeconds(0.5f);

        // W is Screen.width rescaled so the height counts as 2272 (1080×1920 gives 1278). The time
        // simplifies to sweep × ((W − size)/2 − x)/(W − size), the share of the span still ahead.
        // With W − size = 978 and x = 0, the first leg takes half a sweep.
        LeanTween.moveX(transform.gameObject, ((Screen.width / (Screen.height / 2272f) - transform.GetComponent<RectTransform>().sizeDelta.x) / 200f), (Tuner.MovingCupTime + GameScene.rubberBandingExtraTime) * ((Screen.width / (Screen.height / 2272f)) - transform.GetComponent<RectTransform>().sizeDelta.x / 2f - (transform.localPosition.x + (Screen.width / (Screen.height / 2272f)) / 2)) / ((Screen.width / (Screen.height / 2272f)) - transform.GetComponent<RectTransform>().sizeDelta.x)).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds((Tuner.MovingCupTime + GameScene.rubberBandingExtraTime) * ((Screen.width / (Screen.height / 2272f)) - transform.GetComponent<RectTransform>().sizeDelta.x / 2f - (transform.localPosition.x + (Screen.width / (Screen.height / 2272f)) / 2)) / ((Screen.width / (Screen.height / 2272f)) - transform.GetComponent<RectTransform>().sizeDelta.x));


        while (true)
        {
            // Stop is only read between legs, so a leg that is already tweening still finishes.
            if (Stop)
            {
                StopCoroutine("CupMove");
            }
            if (!Stop)
            {
                LeanTween.moveX(transform.gameObject, ((-(Screen.width / (Screen.height / 2272f)) + transform.GetComponent<RectTransform>().sizeDelta.x) / 200f), Tuner.MovingCupTime + GameScene.rubberBandingExtraTime).setEase(LeanTweenType.easeInOutSine);
            }
            yield return new WaitForSeconds(Tuner.MovingCupTime + GameScene.rubberBandingExtraTime);


            if (Stop)
            {
                StopCoroutine("CupMove");
            }
            if (!Stop)
            {
                LeanTween.moveX(transform.gameObject, ((Screen.width / (Screen.height / 2272f) - transform.GetComponent<RectTransform>().sizeDelta.x) / 200f), Tuner.MovingCupTime + GameScene.rubberBandingExtraTime).setEase(LeanTweenType.easeInOutSine);
            }



            yield return new WaitForSeconds(Tuner.MovingCupTime + GameScene.rubberBandingExtraTime);

        }
    }
}
