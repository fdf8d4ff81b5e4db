using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;



/// <summary>
/// Controls the ball in the level mode. It sits in the current cup, is punched upward, and lands in
/// the cup above as the floors scroll down. Landing in the top cup wins the level and touching a
/// floor loses it; GameScene reads the static state to save each attempt.
/// </summary>
public class GlassBall : MonoBehaviour {
    public GameObject[] CupList;

    public GameObject TheCup;

    public GameObject World;
    public GameObject Hand;
    public GameObject StarPartical;


    /// <summary>
    /// Index in CupList of the cup the ball is in. CupList runs from the top cup (0) down to the
    /// bottom cup, so the index counts down as the ball climbs.
    /// </summary>
    public static int nowCupNumber = 0;
    public static float startTime;

    private bool canPunch = true;
    private bool inDelay = false;
    private bool inCup = false;


    public static GlassBall instance = null;
    /// <summary>
    /// Floor-contact stage. 0 means the ball has not yet touched a floor. 1 means the first touch
    /// has lost the level; a second touch, or a cup landing while the value is 1, rebuilds it.
    /// </summary>
    int once =0;

    // Use this for initialization
    void Start () {

        startTime = Time.time;
        if (TechMgr.Datastore.GameDb.levelList[TechMgr.Datastore.GameDb.GameLevel].retryFirstPass == 0)
        {
            TechMgr.Datastore.GameDb.levelList[TechMgr.Datastore.GameDb.GameLevel].enterLevelAppTime = (int)TechMgr.Stats.db.appTimeInSeconds;
        }
        // Rubber-banding extra time grows with the attempt count up to rubberBandingMaxTry, as in
        // GlassBallInfinity.
        if (Tuner.rubberBandingType != 0)
        {
            if (GameScene.attempNumber < Tuner.rubberBandingMaxTry[Tuner.rubberBandingType])
            {
                GameScene.rubberBandingExtraTime = Tuner.rubberBandingExtraTimeMax[Tuner.rubberBandingType] * GameScene.attempNumber / Tuner.rubberBandingMaxTry[Tuner.rubberBandingType];
            }
            else
            {
                GameScene.rubberBandingExtraTime = Tuner.rubberBandingExtraTimeMax[Tuner.rubberBandingType];
            }
        }

        instance = this;
        Hand.SetActive(false);
        inCup = false;
        // The ball starts in the bottom cup, the last entry of CupList, which BuildFloors fills
        // with one cup per floor of the level.
        nowCupNumber = Tuner.instance.LevelList[TechMgr.Datastore.GameDb.GameLevel].FloorList.Count - 1;

        StartCoroutine(BallBegin());
    }


    /// <summary>
    /// Intro, as in GlassBallInfinity: the ball is scaled to the tuned cup size, or to 1, before its
    /// collider, gravity and the hand are enabled; after a level change it is also launched upward.
    /// </summary>
    private IEnumerator BallBegin()
    {
        yield return new WaitForEndOfFrame();
        if (CreateLevel.ifLevelUpStall)
        {
            yield return new WaitForSeconds(0.3f);
            if (Tuner.PlayerCupSize < 1.0f)
            {
                LeanTween.scale(transform.gameObject, new Vector3(Tuner.PlayerCupSize, Tuner.PlayerCupSize, Tuner.PlayerCupSize), 0.5f).setEase(LeanTweenType.easeOutBack);
                yield return new WaitForSeconds(0.5f);
            }
            else
            {
                LeanTween.scale(transform.gameObject, new Vector3(1.0f, 1.0f, 1.0f), 0.5f).setEase(LeanTweenType.easeOutBack);
                yield return new WaitForSeconds(0.5f);
            }
        }
        else
        {
            if (Tuner.PlayerCupSize < 1.0f)
            {
                LeanTween.scale(transform.gameObject, new Vector3(Tuner.PlayerCupSize, Tuner.PlayerCupSize, Tuner.PlayerCupSize), 0f).setEase(LeanTweenType.easeOutBack);
            }
            else
            {
                LeanTween.scale(transform.gameObject, new Vector3(1.0f, 1.0f, 1.0f), 0f).setEase(LeanTweenType.easeOutBack);
            }
        }
        yield return new WaitForEndOfFrame();

        transform.GetComponent<CircleCollider2D>().enabled = true;
        GameScene.GameOver = false;
        Hand.SetActive(true);
        if (CreateLevel.ifLevelUpStall)
        {
            CreateLevel.ifLevelUpStall = false;
            transform.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector3(0, 10, 0);
        }
        transform.gameObject.GetComponent<Rigidbody2D>().gravityScale = 6.0f;
        GameScene.instance.StartBar.SetActive(false);

    }

    // Update is called once per frame
    void Update () {
        // While the ball rests in a cup it follows the cup at the offset of the cup's type, as in
        // GlassBallInfinity.
        if (inCup){
            transform.GetComponent<Rigidbody2D>().angularVelocity = 0;
            if (TheCup.transform.GetComponent<PlayerCup>().ifDelay)
            {
                transform.position = new Vector3(TheCup.transform.position.x + 0.35f, TheCup.transform.position.y + 0.7f, -1f);
            }
            else if (TheCup.transform.GetComponent<PlayerCup>().ifNarrow)
            {
                transform.position = new Vector3(TheCup.transform.position.x, TheCup.transform.position.y + 1.7f, -1f);
            }
            else if (TheCup.transform.GetComponent<PlayerCup>().ifHigh)
            {
                transform.position = new Vector3(TheCup.transform.position.x, TheCup.transform.position.y + 1.3f, -1f);
            }
            else
            {
                transform.position = new Vector3(TheCup.transform.position.x, TheCup.transform.position.y + 0.7f, -1f);
            }
        }
    }




	// MARK : Mouse Event
	public void ShootBallBasic (){
		// The same guards as GlassBallInfinity: the ball in a cup, the level not lost, no delay
		// pending and no punch in progress.
		if (inCup && !GameScene.GameOver && !inDelay && canPunch)
        {
            canPunch = false;
            if (TheCup.transform.GetComponent<PlayerCup>().ifHigh)
            {
                StartCoroutine(ShootAni(Tuner.highBallForce, Tuner.highBallForce));
            }
            else if (TheCup.transform.GetComponent<PlayerCup>().ifNarrow)
            {
                StartCoroutine(ShootAni(Tuner.narrowBallForce, Tuner.basicBallForce));
            }
            else
            {
                StartCoroutine(ShootAni(Tuner.basicBallForce, Tuner.basicBallForce));
            }
        }
	}


	// MARK : ON Collision and Trigger

	// On Collision
	private void OnCollisionEnter2D(Collision2D target){
		// While a level is being swapped the ball is tagged PassBall, and its collisions do nothing.
		if (transform.tag != "GlassBall"){
			return;
		}

		// Landing on the bottom of the first cup starts that cup moving toward the one above.
		if (target.transform.tag == "FirstCupButtom" && inCup == false){

			canPunch = true;

			if (TheCup != target.transform.parent.transform.gameObject) {
                TheCup = target.transform.parent.transform.gameObject;

                TheCup.transform.GetComponent<PlayerCup>().enabled = true;
                if (TheCup.transform.position.x <= CupList[nowCupNumber-1].transform.position.x)
                {
                    TheCup.transform.GetComponent<PlayerCup>().toRight = true;
                }
            }
            Singleton<GameMgr>.Instance.Audios.PlaySfx(Singleton<GameMgr>.Instance.Audios.Ice[Random.Range(0, 7)]);
            transform.gameObject.GetComponent<Rigidbody2D>().gravityScale = 0;

			inCup = true;
			// A landing after the first floor touch rebuilds the level.
			if (once == 1){
				StartCoroutine (GameOverAni2 ());
			}

		}else if (target.transform.tag == "CupButtom" && inCup == false){
			if (once == 1){
				StartCoroutine (GameOverAni2 ());
			}

			canPunch = true;
			// When falling down to the new cup
			if (TheCup != target.transform.parent.transform.gameObject) {

				nowCupNumber -= 1;

				LeanTween.cancel (TheCup);

                // The world scrolls down one floor (5.4) per landing, or two floors (10.8) when
                // leaving a high cup.
                if (TheCup.transform.GetComponent<PlayerCup>().ifHigh)
                {
                    LeanTween.moveY(World, World.transform.position.y - 10.8f, 0.3f).setEase(LeanTweenType.easeInOutSine);
                }
                else
                {
                    LeanTween.moveY(World, World.transform.position.y - 5.4f, 0.3f).setEase(LeanTweenType.easeInOutSine);
                }

				TheCup.transform.GetComponent<PlayerCup> ().Stop = true;

				TheCup = target.transform.parent.transform.gameObject;

                // A moving cup stops once the ball has landed in it.
                if(TheCup.transform.GetComponent<MovingCup>() != null){
					LeanTween.cancel(TheCup);
					TheCup.transform.GetComponent<MovingCup>().Stop = true;
				}

                // Disable the prev bar on next cup
                TheCup.transform.GetComponent<PlayerCup>().EnableBar.SetActive(false);
                TheCup.transform.GetComponent<PlayerCup>().Floor.transform.GetComponent<Image>().color = Color.white;
                TheCup.transform.GetComponent<PlayerCup>().LevelText.transform.GetComponent<Text>().color = PlayerCup.halfWhite;

                // CupList[0] is the top cup: landing there wins, and the next level is built. The
                // special name is read before createLevel moves GameLevel on, and ClearBoss starts
                // after it, as createLevel cancels every tween.
                if (nowCupNumber == 0 && !GameScene.GameOver)
                {
                    bool ifBoss = Tuner.instance.LevelList[TechMgr.Datastore.GameDb.GameLevel].specialName != string.Empty;
                    GameScene.instance.saveRetryData(true);
                    GameScene.instance.saveWinData();
                    CreateLevel.instance.createLevel();
                    if (ifBoss)
                    {
                        GameScene.instance.StartCoroutine(GameScene.instance.ClearBoss());
                    }
                }
                else if (nowCupNumber > 0)
                {
                    TheCup.transform.GetComponent<PlayerCup>().enabled = true;
                    if (TheCup.transform.position.x <= CupList[nowCupNumber - 1].transform.position.x)
                    {
                        TheCup.transform.GetComponent<PlayerCup>().toRight = true;
                    }
                }
			}
			if (TheCup.transform.GetComponent<PlayerCup>().ifHigh)
            {
                TheCup.transform.GetComponent<PlayerCup>().Spring[1].SetActive(false);
                TheCup.transform.GetComponent<PlayerCup>().Spring[0].SetActive(true);
			}

            Singleton<GameMgr>.Instance.Audios.PlaySfx(Singleton<GameMgr>.Instance.Audios.Ice[Random.Range(0, 7)]);

			transform.gameObject.GetComponent<Rigidbody2D>().gravityScale = 0;

			inCup = true;

		}else if (target.transform.tag == "Floor"){

            // Each floor hit damps the bounce by 20%.
            transform.GetComponent<Rigidbody2D>().velocity = transform.GetComponent<Rigidbody2D>().velocity*0.8f;

			if (!GameScene.GameOver) {
				GameScene.GameOver = true;
				GameScene.instance.RetryButton.SetActive (true);
			}

			// Game Over Animation
			if (once == 0)
            {
                target.transform.GetComponent<Floor>().CreateRedBar(transform.position.x);
                Singleton<GameMgr>.Instance.Audios.PlaySfx(Singleton<GameMgr>.Instance.Audios.TouchFloor);

				once = 1;
				StartCoroutine (GameOverAni ());
			}else if (once == 1){
                target.transform.GetComponent<Floor> ().CreateRedBar2 (transform.position.x);
                Singleton<GameMgr>.Instance.Audios.PlaySfx(Singleton<GameMgr>.Instance.Audios.TouchFloor);

				once = 2;
				StartCoroutine (GameOverAni2 ());
			}

		}else if (target.transform.tag == "CupEdge"){

            Singleton<GameMgr>.Instance.Audios.PlaySfx(Singleton<GameMgr>.Instance.Audios.Ice[Random.Range(0, 7)]);

		}else if (target.transform.tag == "Wall"){
			GameObject newStarPartical = Instantiate (StarPartical, transform);
			StartCoroutine (selfDistruct (newStarPartical));
            Singleton<GameMgr>.Instance.Audios.PlaySfx(Singleton<GameMgr>.Instance.Audios.Ice[Random.Range(0, 7)]);
		}
	}

	// On Trigger
	private void OnTriggerEnter2D(Collider2D target){
		if (transform.tag != "GlassBall"){
			return;
		}
		// The ball becomes solid again after it passes the cup's enable bar; the punch made it a
		// trigger so it could leave its own cup.
		if (target.tag == "EnableBar"){
			GetComponent<CircleCollider2D>().isTrigger = false;
		}

		// Hit Wall: a trigger wall reflects only the horizontal speed.
		if (target.tag == "Wall") {
			transform.GetComponent<Rigidbody2D> ().velocity = new Vector2 (-transform.GetComponent<Rigidbody2D> ().velocity.x, transform.GetComponent<Rigidbody2D> ().velocity.y);
			GameObject newStarPartical = Instantiate (StarPartical, transform);
			StartCoroutine (selfDistruct (newStarPartical));
            Singleton<GameMgr>.Instance.Audios.PlaySfx(Singleton<GameMgr>.Instance.Audios.TouchFloor);
	    }
	}


	/// <summary>
	/// The punch, as in GlassBallInfinity: the hand swings in, the cup kicks up and tilts, and the
	/// ball is launched with upForce, a tilted cup adding sideways speed of sideForce times
	/// tiltAngle/90. A high cup swaps its springs, and its delay wait does not set inDelay.
	/// </summary>
	private IEnumerator ShootAni(float upForce, float sideForce){
		yield return new WaitForEndOfFrame();
		LeanTween.rotateZ(Hand, 0f, Tuner.PunchTime).setEase (LeanTweenType.easeInSine);
		yield return new WaitForSeconds(Tuner.PunchTime);

        if (TheCup.transform.GetComponent<PlayerCup>().ifHigh)
        {
            TheCup.transform.GetComponent<PlayerCup>().Spring[0].SetActive(false);
            TheCup.transform.GetComponent<PlayerCup>().Spring[1].SetActive(true);
        }
        Singleton<GameMgr>.Instance.Audios.PlaySfx(Singleton<GameMgr>.Instance.Audios.Punch);

		Hand.transform.GetComponent<HandSmoke> ().CreateSmoke ();
		if (TheCup.transform.GetComponent<PlayerCup>().ifDelay){
			inDelay = !TheCup.transform.GetComponent<PlayerCup>().ifHigh;
			yield return new WaitForSeconds (Tuner.delayTime);
			inDelay = false;
		}
		LeanTween.moveLocalY(TheCup, TheCup.transform.localPosition.y + 150f, 0.1f).setEase (LeanTweenType.easeOutSine);
		LeanTween.rotateZ (TheCup, Random.Range (-20, 21), 0.2f).setEase (LeanTweenType.easeInOutSine);
		inCup = false;
		GetComponent<CircleCollider2D>().isTrigger = true;
		yield return new WaitForEndOfFrame ();

		if (TheCup.transform.GetComponent<PlayerCup>().ifTilt){
			if (TheCup.transform.GetComponent<PlayerCup>().ifTiltLeft){
				transform.gameObject.GetComponent<Rigidbody2D> ().velocity = new Vector3 (-sideForce*Tuner.tiltAngle/90, upForce, 0);
			}else{
				transform.gameObject.GetComponent<Rigidbody2D> ().velocity = new Vector3 (sideForce*Tuner.tiltAngle/90, upForce, 0);
			}
		}else{
			transform.gameObject.GetComponent<Rigidbody2D> ().velocity = new Vector3 (0, upForce, 0);
		}
		transform.gameObject.GetComponent<Rigidbody2D> ().gravityScale = 12;
		yield return new WaitForSeconds (0.1f);
		LeanTween.moveLocalY(TheCup, TheCup.transform.localPosition.y - 150f, 0.6f).setEase (LeanTweenType.easeOutBounce);
		yield return new WaitForSeconds (0.1f);
        if (TheCup.transform.GetComponent<PlayerCup>().ifTilt)
        {
            LeanTween.rotateZ(TheCup, TheCup.transform.GetComponent<PlayerCup>().ifTiltLeft ? Tuner.tiltAngle : -Tuner.tiltAngle, 0.2f).setEase(LeanTweenType.easeInOutSine);
        }
        else
        {
            LeanTween.rotateZ(TheCup, 0f, 0.2f).setEase(LeanTweenType.easeInOutSine);
        }
		LeanTween.moveX(Hand, 20f, 0.3f).setEase(LeanTweenType.easeInExpo);
		yield return new WaitForSeconds(0.3f);
		LeanTween.rotateZ(Hand, -90f, 0.0f);
		yield return new WaitForEndOfFrame ();
		Hand.transform.Translate(-10f, 0f, 0f);
	}

	/// <summary>
	/// First floor touch: the cups turn grey and stop, as in GlassBallInfinity, then the attempt is
	/// counted, shown and saved.
	/// </summary>
	private IEnumerator GameOverAni(){

		for (int a = 0 ;a <CupList.Length;a++){
			Color tempColor = CupList [a].transform.GetComponent<Image> ().color;
			if (CupList [a].transform.GetComponent<PlayerCup>().ifHigh){
				CupList [a].GetComponentInParent<FloorData>().SpecialObj.transform.GetComponent<Image>().color = new Color (tempColor.r*0.3f + tempColor.g*0.59f + tempColor.b*0.11f, tempColor.r*0.3f + tempColor.g*0.59f + tempColor.b*0.11f, tempColor.r*0.3f + tempColor.g*0.59f + tempColor.b*0.11f);
			}
			CupList [a].GetComponentInParent<FloorData>().CupImage.transform.GetComponent<Image>().color = new Color (tempColor.r*0.3f + tempColor.g*0.59f + tempColor.b*0.11f, tempColor.r*0.3f + tempColor.g*0.59f + tempColor.b*0.11f, tempColor.r*0.3f + tempColor.g*0.59f + tempColor.b*0.11f);

			LeanTween.cancel(CupList[a]);
			CupList[a].transform.GetComponent<PlayerCup>().Stop = true;
		}

		GameScene.attempNumber += 1;
		GameScene.instance.TopTryText.transform.GetComponent<Text>().text = string.Format("Try : {0}", GameScene.attempNumber);
		// The retry session is added before saveLoseData posts, so the post carries it.
		GameScene.instance.saveRetryData(false);
		GameScene.instance.saveLoseData();
		yield return new WaitForEndOfFrame ();

	}

	/// <summary>
	/// Rebuilds the level after a lost attempt.
	/// </summary>
	private IEnumerator GameOverAni2(){
		yield return new WaitForEndOfFrame ();
		CreateLevel.instance.RestartLevel ();
	}

	private IEnumerator selfDistruct(GameObject star){
		yield return new WaitForSeconds (0.5f);
		Destroy (star);

	}
}
