/*
 * Runs the ball's intro and its single punch in the home scene. BallBegin scales the ball, shows
 * the hand and launches the ball upward. The first landing on a cup bottom locks the ball in that
 * cup, where Update pins it every frame. ShootBallBasic starts ShootBasicAni, which jolts the cup,
 * relaunches the ball and removes the hand; the next landing starts HomeScene's Beer coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HomeBall : MonoBehaviour
{
    public static HomeBall instance;
    public GameObject TheCup, TheCupImage, Hand, GJText, World;

    /// <summary>
    /// Landing stage: 0 before the first cup landing, 1 while waiting for the second, and 2 once
    /// both have happened.
    /// </summary>
    int once;
    void Start()
    {
        instance = this;
        Hand.SetActive(false);
        inCup = false;
        once = 0;
        StartCoroutine(BallBegin());

    }

    // Update is called once per frame
    void Update()
    {
        if (inCup)
        {

            // The offset (0.35, 0.7 × PlayerCupSize) keeps the ball seated in the cup as the cup
            // moves, and z stays fixed at -1.
            transform.position = new Vector3(TheCup.transform.position.x + 0.35f, TheCup.transform.position.y + 0.7f * Tuner.PlayerCupSize, -1);
        }
    }


    public void ShootBallBasic()
    {
        if (inCup && canPunch)
        {
            inAir = true;
            // Clearing canPunch makes repeat calls do nothing until a first-stage landing sets it
            // again.
            canPunch = false;
            StartCoroutine("ShootBasicAni");
        }
    }





    bool inAir, inCup, canPunch = true;

    private void OnCollisionEnter2D(Collision2D target)
    {
        // Any collision resets the time scale to 1, whichever branch runs.
        Time.timeScale = 1;
        if (target.transform.tag == "FirstCupButtom" && !inCup && once == 0)
        {
            Singleton<GameMgr>.Instance.Audios.PlaySfx(Singleton<GameMgr>.Instance.Audios.Ice[5]);

            once = 1;
            canPunch = true;
            TheCup = target.transform.parent.transform.gameObject;
            gameObject.GetComponent<Rigidbody2D>().gravityScale = 0;
            inCup = true;

        }
        else if (target.transform.tag == "FirstCupButtom" && !inCup && once == 1 && !inAir)
        {


            // This branch needs !inAir, which ShootBasicAni clears 0.1 s after the launch, so
            // contact early in the flight is ignored.
            Singleton<GameMgr>.Instance.Audios.PlaySfx(Singleton<GameMgr>.Instance.Audios.Ice[6]);


            once = 2;
            inCup = true;
            StartCoroutine(HomeScene.instance.Beer());
        }

       

    }

    IEnumerator BallBegin()
    {
        yield return new WaitForSeconds(0.6f);

       

        // Scales to PlayerCupSize capped at 1: a size of 0.8 gives 0.8, and a size of 1.3 gives 1.
        if (Tuner.PlayerCupSize < 1f)
        {

            LeanTween.scale(gameObject, new Vector3(Tuner.PlayerCupSize, Tuner.PlayerCupSize, Tuner.PlayerCupSize), 0.5f).setEase(LeanTweenType.easeOutBack);
        }
        else
        {
            LeanTween.scale(gameObject, new Vector3(1, 1, 1), 0.5f).setEase(LeanTweenType.easeOutBack);
        }

        yield return new WaitForSeconds(0.3f);


        GameScene.GameOver = false;

        Hand.SetActive(true);



        // The upward kick plus gravity 6 brings the ball back down into the first collision
        // branch.
        gameObject.GetComponent<Rigidbody2D>().velocity = new Vector3(0, 10f, 0);

        gameObject.GetComponent<Rigidbody2D>().gravityScale = 6;



    }


    IEnumerator ShootBasicAni()
    {

        HomeScene.Stop = true;
        yield return new WaitForEndOfFrame();
        LeanTween.rotateZ(Hand, 0, Tuner.PunchTime).setEase(LeanTweenType.easeInSine);
        yield return new WaitForSeconds(Tuner.PunchTime);


        Singleton<GameMgr>.Instance.Audios.PlaySfx(Singleton<GameMgr>.Instance.Audios.Punch);


        Hand.transform.GetComponent<HandSmoke>().CreateSmoke();
        // The cup is knocked up 100 local units and tilted by a random whole degree from -20 to
        // 20, since the int Random.Range excludes 21.
        LeanTween.moveLocalY(TheCup, TheCup.transform.localPosition.y + 100, 0.1f).setEase(LeanTweenType.easeOutSine);
        LeanTween.rotateZ(TheCup, Random.Range(-20, 21), 0.2f).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForEndOfFrame();
        // Clearing inCup stops Update from pinning the ball, so the new velocity can take effect.
        inCup = false;

        gameObject.GetComponent<Rigidbody2D>().velocity = new Vector3(0, Tuner.basicBallForce, 0);

        gameObject.GetComponent<Rigidbody2D>().gravityScale = 12;


        yield return new WaitForSeconds(0.1f);
        // This runs after the 0.1 s rise, so subtracting 100 brings the cup back near its starting
        // height.
        LeanTween.moveLocalY(TheCup, TheCup.transform.localPosition.y - 100, 0.6f).setEase(LeanTweenType.easeOutBounce);
        inAir = false;


        yield return new WaitForSeconds(0.1f);

        LeanTween.rotateZ(TheCup, 0, 0.2f).setEase(LeanTweenType.easeInOutSine);
        LeanTween.moveX(Hand, 20, 0.3f).setEase(LeanTweenType.easeInExpo);
        yield return new WaitForSeconds(0.3f);

        Destroy(Hand);

     

    }



}
