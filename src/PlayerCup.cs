/*
 * Moves the player's cup across the screen and applies its optional level modifiers. Start applies
 * the enabled ones once: the conveyor, the initial tilt, block growth and a solid floor. It then
 * launches CupMove, which sweeps the cup edge to edge at normal or fast speed, flips the tilt at
 * each turn when tilting is on, and checks Stop before every leg. RainbowAni is a separate
 * coroutine that fades in the two combo strips and scrolls them in a repeating cycle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerCup : MonoBehaviour
{
    public GameObject Floor, LevelText, EnableBar, BlockItem, Conveyor;
    public GameObject[] Spring;
    public GameObject TheStarPoint;
    public GameObject[] ComboObj;

    /// <summary>
    /// toRight picks the direction of the first leg, and Stop is polled between the legs of CupMove
    /// to halt it.
    /// </summary>
    public bool toRight, Stop;
    /// <summary>
    /// Seconds each half of the RainbowAni scroll cycle lasts; a full cycle takes twice this.
    /// </summary>
    float colorFlowTime = 2;

    /// <summary>
    /// These switches are read in Start and CupMove, except ifTiltLeft, which is state rather than
    /// a setting: CupMove sets it true after turning to +tiltAngle and false after turning to
    /// −tiltAngle.
    /// </summary>
    public bool ifFast, ifHigh, ifTilt, ifTiltLeft, ifDelay, ifBlock, ifNarrow, ifConveyor;
    /// <summary>
    /// CupMove clears this after each completed sweep in its loop, and nothing here sets it back to
    /// true.
    /// </summary>
    public bool keepCombo = true;



    // Start is called before the first frame update
    void Start()
    {

        if (ifConveyor)
        {
            Conveyor.transform.GetComponent<Conveyor>().Started = true;
        }

        if (ifTilt)
        {
            // Heading right uses −tiltAngle and heading left uses +tiltAngle, and CupMove keeps
            // this same pairing at every turn.
            if (toRight)
            {
                LeanTween.rotateZ(transform.gameObject, -Tuner.tiltAngle, 0.1f);
                ifTiltLeft = false;
            }
            else
            {
                LeanTween.rotateZ(transform.gameObject, Tuner.tiltAngle, 0.1f);
                ifTiltLeft = true;
            }

        }

        if (ifBlock)
        {
            // Grows the block horizontally to full scale over 0.5 s, starting from whatever x
            // scale it already has.
            LeanTween.scaleX(BlockItem, 1, 0.5f).setEase(LeanTweenType.easeInOutSine);

        }


        // Makes the floor a solid collider rather than a trigger before the cup starts moving.
        Floor.transform.GetComponent<BoxCollider2D>().isTrigger = false;


        // Started by name so the StopCoroutine("CupMove") calls inside can target it.
        StartCoroutine("CupMove");



    }




    /// <summary>
    /// Fast or normal speed and a right or left start give four branches with one shape. Each first
    /// moves to the edge in the starting direction, timed by the distance left, then loops over
    /// full-length legs that alternate direction. Each leg's duration is recomputed from Tuner and
    /// GameScene.rubberBandingExtraTime, so any change applies from the next leg.
    /// </summary>
    public IEnumerator CupMove()
    {
        // Defers the first leg to the end of the frame in which Start ran.
        yield return new WaitForEndOfFrame();
        if (ifFast)
        {
            if (toRight)
            {
                // W is Screen.width rescaled to a height of 2272, and the moveX edges are ±(W −
                // size)/200. The duration is sweep time × ((W − size)/2 − x)/(W − size). With W −
                // size = 978 and x = 0 the fraction is 0.5; at x = 489 it is 0, so the time is 0.
                LeanTween.moveX(transform.gameObject, ((Screen.width / (Screen.height / 2272f) - transform.GetComponent<RectTransform>().sizeDelta.x) / 200f), (Tuner.PlayerCupFastTime + GameScene.rubberBandingExtraTime) * ((-transform.localPosition.x + (Screen.width / (Screen.height / 2272f) - transform.GetComponent<RectTransform>().sizeDelta.x) / 2f) / (Screen.width / (Screen.height / 2272f) - transform.GetComponent<RectTransform>().sizeDelta.x))).setEase(LeanTweenType.easeInOutSine);
                // Waits exactly as long as the first tween, so the loop's first leg starts when
                // that tween ends.
                yield return new WaitForSeconds((Tuner.PlayerCupFastTime + GameScene.rubberBandingExtraTime) * ((-transform.localPosition.x + (Screen.width / (Screen.height / 2272f) - transform.GetComponent<RectTransform>().sizeDelta.x) / 2f) / (Screen.width / (Screen.height / 2272f) - transform.GetComponent<RectTransform>().sizeDelta.x)));

                if (ifTilt)
                {
                    // Pre-tilts for the coming leftward leg; the loop then sets the same angle
                    // again.
                    LeanTween.rotateZ(transform.gameObject, +Tuner.tiltAngle, 0.1f);
                    yield return new WaitForSeconds(0.05f);
                    ifTiltLeft = true;
                }

                while (true)
                {


                    // Stop is only checked between legs, so a leg that is already tweening still
                    // completes.
                    if (Stop)
                    {
                        StopCoroutine("CupMove");
                    }

                    if (!Stop)
                    {
                        LeanTween.moveX(transform.gameObject, (-(Screen.width / (Screen.height / 2272f) - transform.GetComponent<RectTransform>().sizeDelta.x) / 200f), Tuner.PlayerCupFastTime + GameScene.rubberBandingExtraTime).setEase(LeanTweenType.easeInOutSine);
                        if (ifTilt)
                        {
                            LeanTween.rotateZ(transform.gameObject, Tuner.tiltAngle, 0.1f);
                            // This 0.05 s pause adds to the leg's wait, so each tilting leg lasts
                            // its tween time plus 0.05 s.
                            yield return new WaitForSeconds(0.05f);
                            ifTiltLeft = true;
                        }
                    }

                    yield return new WaitForSeconds(Tuner.PlayerCupFastTime + GameScene.rubberBandingExtraTime);
                    // Cleared when the loop's first leg ends, and again on every cycle after that.
                    keepCombo = false;

                    if (Stop)
                    {
                        StopCoroutine("CupMove");
                    }

                    if (!Stop)
                    {
                        LeanTween.moveX(transform.gameObject, ((Screen.width / (Screen.height / 2272f) - transform.GetComponent<RectTransform>().sizeDelta.x) / 200f), Tuner.PlayerCupFastTime + GameScene.rubberBandingExtraTime).setEase(LeanTweenType.easeInOutSine);
                        if (ifTilt)
                        {
                            LeanTween.rotateZ(transform.gameObject, -Tuner.tiltAngle, 0.1f);
                            yield return new WaitForSeconds(0.05f);
                            ifTiltLeft = false;
                        }

                    }

                    yield return new WaitForSeconds(Tuner.PlayerCupFastTime + GameScene.rubberBandingExtraTime);

                }

            }
            else
            {
                // Mirrors the rightward case: the fraction becomes (x + (W − size)/2)/(W − size),
                // the distance to the left edge over the full span.
                LeanTween.moveX(transform.gameObject, (-(Screen.width / (Screen.height / 2272f) - transform.GetComponent<RectTransform>().sizeDelta.x) / 200f), (Tuner.PlayerCupFastTime + GameScene.rubberBandingExtraTime) * ((transform.localPosition.x + (Screen.width / (Screen.height / 2272f) - transform.GetComponent<RectTransform>().sizeDelta.x) / 2f) / (Screen.width / (Screen.height / 2272f) - transform.GetComponent<RectTransform>().sizeDelta.x))).setEase(LeanTweenType.easeInOutSine);
                yield return new WaitForSeconds((Tuner.PlayerCupFastTime + GameScene.rubberBandingExtraTime) * ((transform.localPosition.x + (Screen.width / (Screen.height / 2272f) - transform.GetComponent<RectTransform>().sizeDelta.x) / 2f) / (Screen.width / (Screen.height / 2272f) - transform.GetComponent<RectTransform>().sizeDelta.x)));


                // The cup heads right next, so it leans by −tiltAngle.
                if (ifTilt)
                {
                    LeanTween.rotateZ(transform.gameObject, -Tuner.tiltAngle, 0.1f);
                    yield return new WaitForSeconds(0.05f);
                    ifTiltLeft = false;
                }

                while (true)
                {

                    if (Stop)
                    {
                        StopCoroutine("CupMove");
                    }

                    if (!Stop)
                    {
                        LeanTween.moveX(transform.gameObject, ((Screen.width / (Screen.height / 2272f) - transform.GetComponent<RectTransform>().sizeDelta.x) / 200f), Tuner.PlayerCupFastTime + GameScene.rubberBandingExtraTime).setEase(LeanTweenType.easeInOutSine);
                        if (ifTilt)
                        {
                            LeanTween.rotateZ(transform.gameObject, -Tuner.tiltAngle, 0.1f);
                            yield return new WaitForSeconds(0.05f);
                            ifTiltLeft = false;
                        }
                    }
                    yield return new WaitForSeconds(Tuner.PlayerCupFastTime + GameScene.rubberBandingExtraTime);
                    keepCombo = false;

                    if (Stop)
                    {
                        StopCoroutine("CupMove");
                    }

                    if (!Stop)
                    {
                        LeanTween.moveX(transform.gameObject, (-(Screen.width / (Screen.height / 2272f) - transform.GetComponent<RectTransform>().sizeDelta.x) / 200f), Tuner.PlayerCupFastTime + GameScene.rubberBandingExtraTime).setEase(LeanTweenType.easeInOutSine);
                        if (ifTilt)
                        {
                            LeanTween.rotateZ(transform.gameObject, Tuner.tiltAngle, 0.1f);
                            yield return new WaitForSeconds(0.05f);
                            ifTiltLeft = true;
                        }

                    }

                    yield return new WaitForSeconds(Tuner.PlayerCupFastTime + GameScene.rubberBandingExtraTime);

                }
            }
        }
        else
        {
            // Same pattern as the fast branch, timed with PlayerCupTime instead of
            // PlayerCupFastTime.
            if (toRight)
            {
                LeanTween.moveX(transform.gameObject, ((Screen.width / (Screen.height / 2272f) - transform.GetComponent<RectTransform>().sizeDelta.x) / 200f), (Tuner.PlayerCupTime + GameScene.rubberBandingExtraTime) * ((-transform.localPosition.x + (Screen.width / (Screen.height / 2272f) - transform.GetComponent<RectTransform>().sizeDelta.x) / 2f) / (Screen.width / (Screen.height / 2272f) - transform.GetComponent<RectTransform>().sizeDelta.x))).setEase(LeanTweenType.easeInOutSine);
                yield return new WaitForSeconds((Tuner.PlayerCupTime + GameScene.rubberBandingExtraTime) * ((-transform.localPosition.x + (Screen.width / (Screen.height / 2272f) - transform.GetComponent<RectTransform>().sizeDelta.x) / 2f) / (Screen.width / (Screen.height / 2272f) - transform.GetComponent<RectTransform>().sizeDelta.x)));

                if (ifTilt)
                {
                    LeanTween.rotateZ(transform.gameObject, +Tuner.tiltAngle, 0.1f);
                    yield return new WaitForSeconds(0.05f);
                    ifTiltLeft = true;
                }

                while (true)
                {


                    if (Stop)
                    {
                        StopCoroutine("CupMove");
                    }

                    if (!Stop)
                    {
                        LeanTween.moveX(transform.gameObject, (-(Screen.width / (Screen.height / 2272f) - transform.GetComponent<RectTransform>().sizeDelta.x) / 200f), Tuner.PlayerCupTime + GameScene.rubberBandingExtraTime).setEase(LeanTweenType.easeInOutSine);
                        if (ifTilt)
                        {
                            LeanTween.rotateZ(transform.gameObject, Tuner.tiltAngle, 0.1f);
                            yield return new WaitForSeconds(0.05f);
                            ifTiltLeft = true;
                        }
                    }
                    yield return new WaitForSeconds(Tuner.PlayerCupTime + GameScene.rubberBandingExtraTime);
                    keepCombo = false;

                    if (Stop)
                    {
                        StopCoroutine("CupMove");
                    }

                    if (!Stop)
                    {
                        LeanTween.moveX(transform.gameObject, ((Screen.width / (Screen.height / 2272f) - transform.GetComponent<RectTransform>().sizeDelta.x) / 200f), Tuner.PlayerCupTime + GameScene.rubberBandingExtraTime).setEase(LeanTweenType.easeInOutSine);
                        if (ifTilt)
                        {
                            LeanTween.rotateZ(transform.gameObject, -Tuner.tiltAngle, 0.1f);
                            yield return new WaitForSeconds(0.05f);
                            ifTiltLeft = false;
                        }

                    }

                    yield return new WaitForSeconds(Tuner.PlayerCupTime + GameScene.rubberBandingExtraTime);

                }

            }
            else
            {
                // Left-start version of the normal-speed leg, using the same distance fraction as
                // the fast left case.
                LeanTween.moveX(transform.gameObject, (-(Screen.width / (Screen.height / 2272f) - transform.GetComponent<RectTransform>().sizeDelta.x) / 200f), (Tuner.PlayerCupTime + GameScene.rubberBandingExtraTime) * ((transform.localPosition.x + (Screen.width / (Screen.height / 2272f) - transform.GetComponent<RectTransform>().sizeDelta.x) / 2f) / (Screen.width / (Screen.height / 2272f) - transform.GetComponent<RectTransform>().sizeDelta.x))).setEase(LeanTweenType.easeInOutSine);
                yield return new WaitForSeconds((Tuner.PlayerCupTime + GameScene.rubberBandingExtraTime) * ((transform.localPosition.x + (Screen.width / (Screen.height / 2272f) - transform.GetComponent<RectTransform>().sizeDelta.x) / 2f) / (Screen.width / (Screen.height / 2272f) - transform.GetComponent<RectTransform>().sizeDelta.x)));


                if (ifTilt)
                {
                    LeanTween.rotateZ(transform.gameObject, -Tuner.tiltAngle, 0.1f);
                    yield return new WaitForSeconds(0.05f);
                    ifTiltLeft = false;
                }

                while (true)
                {

                    if (Stop)
                    {
                        StopCoroutine("CupMove");
                    }

                    if (!Stop)
                    {
                        LeanTween.moveX(transform.gameObject, ((Screen.width / (Screen.height / 2272f) - transform.GetComponent<RectTransform>().sizeDelta.x) / 200f), Tuner.PlayerCupTime + GameScene.rubberBandingExtraTime).setEase(LeanTweenType.easeInOutSine);
                        if (ifTilt)
                        {
                            LeanTween.rotateZ(transform.gameObject, -Tuner.tiltAngle, 0.1f);
                            yield return new WaitForSeconds(0.05f);
                            ifTiltLeft = false;
                        }
                    }
                    yield return new WaitForSeconds(Tuner.PlayerCupTime + GameScene.rubberBandingExtraTime);
                    keepCombo = false;

                    if (Stop)
                    {
                        StopCoroutine("CupMove");
                    }

                    if (!Stop)
                    {
                        LeanTween.moveX(transform.gameObject, (-(Screen.width / (Screen.height / 2272f) - transform.GetComponent<RectTransform>().sizeDelta.x) / 200f), Tuner.PlayerCupTime + GameScene.rubberBandingExtraTime).setEase(LeanTweenType.easeInOutSine);
                        if (ifTilt)
                        {
                            LeanTween.rotateZ(transform.gameObject, Tuner.tiltAngle, 0.1f);
                            yield return new WaitForSeconds(0.05f);
                            ifTiltLeft = true;
                        }

                    }

                    yield return new WaitForSeconds(Tuner.PlayerCupTime + GameScene.rubberBandingExtraTime);

                }
            }
        }






    }







    /// <summary>
    /// Shared grey tints of 180/255 ≈ 0.71 and 49/255 ≈ 0.19 per channel, with alpha 1 from the
    /// three-argument Color constructor.
    /// </summary>
    public static Color halfWhite = new Color(180f / 255f, 180f / 255f, 180f / 255f);
    public static Color quarterWhite = new Color(49f / 255f, 49f / 255f, 49f / 255f);
    /// <summary>
    /// Fades both combo strips in over 0.3 s, then scrolls them forever in a leapfrog. One slides
    /// from 0 to −760 while the other slides in to 0; then the one that left jumps to 760 and the
    /// two swap roles. A full cycle takes 2 × colorFlowTime, which is 4 s with the initial value.
    /// </summary>
    public IEnumerator RainbowAni()
    {
        yield return new WaitForEndOfFrame();
        LeanTween.alpha(ComboObj[0].transform.GetComponent<RectTransform>(), 1, 0.3f).setEase(LeanTweenType.easeInOutSine);


        LeanTween.alpha(ComboObj[1].transform.GetComponent<RectTransform>(), 1, 0.3f).setEase(LeanTweenType.easeInOutSine);

        while (true)
        {

            LeanTween.moveLocalX(ComboObj[0], -760, colorFlowTime);
            // On the first pass ComboObj[1] slides to 0 from wherever it sits; on later passes it
            // starts from 760, which the end of the loop sets.
            LeanTween.moveLocalX(ComboObj[1], 0, colorFlowTime);


            yield return new WaitForSeconds(colorFlowTime);
            try
            {
                // Jumps ComboObj[0] from −760 to 760 so it can enter again from the right; only x
                // changes, while y and z are kept.
                ComboObj[0].transform.localPosition = new Vector3(760, ComboObj[0].transform.localPosition.y, ComboObj[0].transform.localPosition.z);

                LeanTween.moveLocalX(ComboObj[0], 0, colorFlowTime);
                LeanTween.moveLocalX(ComboObj[1], -760, colorFlowTime);
            }
            catch (System.Exception e)
            {
                // Any exception from these transform or tween calls is printed, and the scroll
                // carries on at the next wait.
                print(e);
            }


            yield return new WaitForSeconds(colorFlowTime);
            try
            {
                // ComboObj[1] has just reached −760; placing it at 760 lets the next pass slide it
                // back in to 0.
                ComboObj[1].transform.localPosition = new Vector3(760, ComboObj[1].transform.localPosition.y, ComboObj[1].transform.localPosition.z);

            }
            catch (System.Exception e)
            {
                print(e);
            }

        }



    }


}
