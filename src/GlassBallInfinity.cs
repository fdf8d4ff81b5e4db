/*
 * Drives the ball in the endless cup-climbing mode: it rests pinned inside a cup, is punched
 * upward on a tap, and then lands in the next cup above, falls back into its own cup, bounces off
 * walls or hits the floor. Start clears the shared static state and BallBegin turns physics on;
 * ShootBallBasic picks one of three shot coroutines by cup kind, and the collision and trigger
 * handlers decide what each contact means. Landing in a new cup adds score, scrolls World down,
 * steps nowCupNumber through CupList and swaps in the next floor's cup array when the count runs
 * out. Combos build through GetCombo, ComboAni and FlyAni, and the second floor contact, or a cup
 * landing after the first, saves the score and restarts the level through GameOverAni2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;



/// <summary>
/// Static fields are read by other scripts and outlive a single run, so Start resets the ones that
/// carry a run's progress; instance points at the ball that started last.
/// </summary>
public class GlassBallInfinity : MonoBehaviour {
    /// <summary>
    /// Cups of the floor being climbed, ordered so the cup above index i sits at i-1; while
    /// climbing, CupList[nowCupNumber-1] is the next cup to reach. The array is replaced by
    /// BuildInfinity.instance.FloorCupList when nowCupNumber reaches 0.
    /// </summary>
    public GameObject[] CupList;
    /// <summary>
    /// Each entry carries an EffectBar component whose EffectAni is started on every landing on a
    /// CupButtom, whether the cup is new or the same one.
    /// </summary>
    public GameObject[] EffectBar;
    public GameObject[] ComboObj;




    public GameObject TheCup;

    public GameObject World;
    public GameObject Hand;
    public GameObject GJText;
    public GameObject AttemptText;
    public GameObject ComboText;
    public GameObject StarPartical;
    public GameObject LuckyText;
    public GameObject ComboTextOnBall;
    public GameObject TheComboStar;
    public GameObject TheComboStarImage;
    public GameObject ComboStarGroup;


    /// <summary>
    /// Landings counted toward a fly. Reset to 0 by a broken chain, on reaching Tuner.comboNumber,
    /// and on the first landing after a fly.
    /// </summary>
    public static int comboCount = 0;
    /// <summary>
    /// Copied from the launching cup's PlayerCup when a shot starts and read on the next landing to
    /// decide whether the chain survives.
    /// </summary>
    public static bool keepCombo = false;
    /// <summary>
    /// Latch so BuildOtherFloor starts once per floor: set the first time nowCupNumber drops to 8
    /// or below, cleared again once it is above 8 after the wrap.
    /// </summary>
    public static bool ifBuild;
    /// <summary>
    /// Starts at Tuner.infinityFloorCount and drops by one per new cup; when it hits 0,
    /// infinityFloorCount is added back as CupList moves on to the next floor.
    /// </summary>
    public static int nowCupNumber = 0;
    public static float startTime;

    public static int nowCupType;
    public static int nextCupType;

    /// <summary>
    /// Score shown as "SCORE: n" on each new-cup landing and compared with endlessHighestScore when
    /// the run ends.
    /// </summary>
    public static int gamePoint = 0;
    /// <summary>
    /// Number of FlyAni runs in this life, passed to saveEndlessData at the end of the run.
    /// </summary>
    private int howManyCombo;

    /// <summary>
    /// Cleared when a shot starts and set again on any cup-bottom landing, so taps during the
    /// flight are ignored.
    /// </summary>
    private bool canPunch = true;
    /// <summary>
    /// True only while a delay cup holds the ball in the basic and narrow shots; ShootBallBasic
    /// rejects taps during it.
    /// </summary>
    private bool inDelay = false;
    /// <summary>
    /// While true, Update pins the ball to TheCup and shots are accepted; cup-bottom collisions
    /// only count while it is false.
    /// </summary>
    private bool inCup = false;
    /// <summary>
    /// Set by FlyAni; the next new-cup landing sees it, scrolls World by a single 5.4 step, clears
    /// the combo and resets it.
    /// </summary>
    private bool fly = false;


    public static GlassBallInfinity instance = null;
    /// <summary>
    /// Floor contact counter: 0 before any touch, 1 after the first touch greys the cups, 2 after
    /// the second touch starts the restart.
    /// </summary>
    int once =0;

    // Use this for initialization
    void Start () {

        // The BuildOtherFloor latch is cleared so the first drop to 8 or below can start a build
        // again.
        ifBuild = false;
        startTime = Time.time;
        // The level entry time is recorded only while retryFirstPass is 0.
        if (TechMgr.Datastore.GameDb.levelList[TechMgr.Datastore.GameDb.GameLevel].retryFirstPass == 0)
        {
            TechMgr.Datastore.GameDb.levelList[TechMgr.Datastore.GameDb.GameLevel].enterLevelAppTime = (int)TechMgr.Stats.db.appTimeInSeconds;
        }
        // Extra time grows linearly with attempts up to the cap: with an extra-time max of 10 and
        // max tries of 5, attempt 2 gives 10*2/5 = 4, and attempt 6 or more gives the full 10.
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

        // instance is set before BallBegin starts so other scripts can reach this ball during its
        // opening frames.
        instance = this;
        keepCombo = false;
        comboCount = 0;
        gamePoint = 0;
        // The hand stays hidden and inCup false until the ball settles in a cup, so ShootBallBasic
        // does nothing at the very start.
        Hand.SetActive(false);
        inCup = false;
        // Counting starts from the top of the first floor's index range; the first landing reads
        // CupList[nowCupNumber-1] as the next cup.
        nowCupNumber = Tuner.infinityFloorCount;

        StartCoroutine(BallBegin());
    }


    /// <summary>
    /// Sizes the ball and then enables its collider, gravity and the hand. After a level-up stall
    /// the ball grows over 0.5s and is thrown upward; otherwise it snaps to size at once.
    /// </summary>
    private IEnumerator BallBegin()
    {
        yield return new WaitForEndOfFrame();
        if (CreateLevelInfinity.ifLevelUpStall)
        {
            yield return new WaitForSeconds(0.3f);
            // The ball scale is Tuner.PlayerCupSize capped at 1, so a value of 1.3 still gives
            // scale 1 while 0.8 gives 0.8.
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
            // A zero-length tween applies the scale right away, so no wait is needed in this
            // branch.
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

        // The collider turns on only after scaling, so the ball cannot touch cups while its size
        // is still changing.
        transform.GetComponent<CircleCollider2D>().enabled = true;
        GameScene.GameOver = false;
        Hand.SetActive(true);
        // The stall flag is consumed here so the upward throw of 10 happens once per level-up.
        if (CreateLevelInfinity.ifLevelUpStall)
        {
            CreateLevelInfinity.ifLevelUpStall = false;
            transform.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector3(0, 10, 0);
        }
        // Gravity 6 is used while falling into a cup at the start; every shot raises it to 12.
        transform.gameObject.GetComponent<Rigidbody2D>().gravityScale = 6.0f;
        GameScene.instance.StartBar.SetActive(false);

    }

    // Update is called once per frame
    void Update () {
        // While seated, the ball is snapped to TheCup every frame with its spin removed, so it
        // rides along with moving, kicked and tilted cups.
        if (inCup){
            transform.GetComponent<Rigidbody2D>().angularVelocity = 0;
            if (TheCup.transform.GetComponent<PlayerCup>().ifDelay)
            {
                // The delay check comes first, so a delay cup that is also narrow or high still
                // uses the 0.35, 0.7 offset; narrow cups seat the ball 1.7 up, high cups 1.3 and
                // others 0.7, all at z -1.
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
		// All four conditions must hold: seated, game running, no delay wait, and no shot already
		// underway. canPunch is cleared at once so repeated taps cannot stack shot coroutines.
		if (inCup && !GameScene.GameOver && !inDelay && canPunch)
        {
            canPunch = false;
            // High is checked before narrow, so a cup with both flags gets the high shot.
            if (TheCup.transform.GetComponent<PlayerCup>().ifHigh)
            {
                StartCoroutine("ShootHighAni");
            }
            else if (TheCup.transform.GetComponent<PlayerCup>().ifNarrow)
            {
                StartCoroutine("ShootNarrowAni");
            }
            else
            {
                StartCoroutine("ShootBasicAni");
            }
        }
	}


	// MARK : ON Collision and Trigger

	// On Collision
	private void OnCollisionEnter2D(Collision2D target){
		// A landing on the starting cup's bottom. Unlike CupButtom below, it gives no points and
		// does not scroll World or step nowCupNumber.
		if (target.transform.tag == "FirstCupButtom" && inCup == false){

			canPunch = true;

			// When falling down to the new cup
			if (TheCup != target.transform.parent.transform.gameObject) {


				// Called once for each first landing on a cup.
				Tuner.instance.CupSpeedInfinity ();
                TheCup = target.transform.parent.transform.gameObject;
                nowCupType = TheCup.transform.GetComponentInParent<FloorData>().cupType;

                // nowCupNumber still holds its start value here, so the next target is the last
                // entry of CupList.
                nextCupType = CupList[nowCupNumber-1].transform.GetComponentInParent<FloorData>().cupType;

                TheCup.transform.GetComponent<PlayerCup>().enabled = true;
                // toRight is set when the current cup is left of, or level with, the next cup on
                // x.
                if (TheCup.transform.position.x <= CupList[nowCupNumber-1].transform.position.x)
                {
                    TheCup.transform.GetComponent<PlayerCup>().toRight = true;
                }


            }else if (!GameScene.GameOver){

				// Falling back into the same cup pops a lucky label under TheCup: it scales in
				// over 0.7s, fades its text over 0.2s and is then deactivated, not destroyed.
				GameObject newLuckyText = Instantiate (LuckyText, TheCup.transform);

				LeanTween.scale (newLuckyText, Vector3.one, 0.7f).setEase (LeanTweenType.easeOutElastic).setOnComplete (() => {
					LeanTween.textAlpha(newLuckyText.transform.GetComponent<RectTransform>(), 0f, 0.2f).setEase (LeanTweenType.easeInOutSine).setOnComplete(() =>
						{
							newLuckyText.SetActive (false);
						});

				});

			}
			// A high cup shows Spring[0] while the ball sits in it; the high shot switches to
			// Spring[1].
			if (TheCup.transform.GetComponent<PlayerCup>().ifHigh)
            {
                TheCup.transform.GetComponent<PlayerCup>().Spring[1].SetActive(false);
                TheCup.transform.GetComponent<PlayerCup>().Spring[0].SetActive(true);
            }
            // Random.Range with ints excludes the upper bound, so one of Ice[0] to Ice[6] is
            // played.
            Singleton<GameMgr>.Instance.Audios.PlaySfx(Singleton<GameMgr>.Instance.Audios.Ice[UnityEngine.Random.Range(0, 7)]);
            // Gravity is switched off so the ball rests while Update holds it in place.
            transform.gameObject.GetComponent<Rigidbody2D>().gravityScale = 0;


			// Get to the new cup


			inCup = true;
			// After the first floor touch, landing in any cup ends the run.
			if (once == 1){
				StartCoroutine (GameOverAni2 ());
			}
            

		}else if (target.transform.tag == "CupButtom" && inCup == false){
			// After the first floor touch, landing in any cup ends the run; the landing is still
			// processed below.
			if (once == 1){
				StartCoroutine (GameOverAni2 ());
			}

			canPunch = true;
			// When falling down to the new cup
			if (TheCup != target.transform.parent.transform.gameObject) {

				Tuner.instance.CupSpeedInfinity ();

                // The landing pays one point, plus one more when the cup left behind was high. On
                // the landing after a fly, TheCup is still the launch cup, which is why FlyAni
                // subtracts one for a high launch cup.
                if (TheCup.transform.GetComponent<PlayerCup>().ifHigh)
                {
                    gamePoint += 1;
                }

                gamePoint += 1;
				nowCupNumber -= 1;
				// Once eight or fewer cups remain on this floor, the next floor is built in the
				// background, and only once thanks to ifBuild.
				if (nowCupNumber <= 8 && ifBuild == false) {
					ifBuild = true;
					StartCoroutine (BuildInfinity.instance.BuildOtherFloor ());
				}
				if (nowCupNumber > 8) {
					ifBuild = false;
				}

                // CheckBlock
                if (TheCup.transform.GetComponent<PlayerCup> ().ifBlock) {
                    LeanTween.alpha (TheCup.transform.GetComponent<PlayerCup> ().BlockItem.transform.GetComponent<RectTransform> (), 0.2f, 0.5f).setEase (LeanTweenType.easeInOutSine);
                }



				// Tweens still running on the old cup, such as the shot kick, are cancelled before
				// it is stopped.
				LeanTween.cancel (TheCup);

                // A jump out of a high cup scrolls World two steps (10.8) and any other landing
                // one step (5.4); the landing after a fly always takes one step because FlyAni
                // already scrolled the rest.
                if (TheCup.transform.GetComponent<PlayerCup>().ifHigh && fly == false)
                {
                    LeanTween.moveY(World, World.transform.position.y - 10.8f, 0.3f).setEase(LeanTweenType.easeInOutSine);
                }
                else
                {
                    LeanTween.moveY(World, World.transform.position.y - 5.4f, 0.3f).setEase(LeanTweenType.easeInOutSine);
                    if (fly)
                    {
                        comboCount = 0;
                        fly = false;
                    }
                }

				TheCup.transform.GetComponent<PlayerCup> ().Stop = true;

				// TheCup switches to the new cup only after the old one is stopped and scrolled;
				// the score text and combo below use the new cup.
				TheCup = target.transform.parent.transform.gameObject;

				GameScene.instance.TopLevelText.transform.GetComponent<Text> ().text = "SCORE: " + gamePoint.ToString ();

                nowCupType = TheCup.transform.GetComponentInParent<FloorData>().cupType;

                // Get combo
                if (keepCombo == false && comboCount < Tuner.comboNumber - 1)
                {
                    comboCount = 0;
                }
                else
                {
                    GetCombo();
                }


                // A moving cup is halted so the ball sits in a cup that no longer slides.
                if(TheCup.transform.GetComponent<MovingCup>() != null){
					LeanTween.cancel(TheCup);
					TheCup.transform.GetComponent<MovingCup>().Stop = true;
				}


                TheCup.transform.GetComponent<PlayerCup>().enabled = true;


                // With cups left on this floor, the next target is CupList[nowCupNumber-1].
                if (nowCupNumber > 0)
                {

                    if (TheCup.transform.position.x <= CupList[nowCupNumber - 1].transform.position.x)
                    {
                        TheCup.transform.GetComponent<PlayerCup>().toRight = true;
                        nextCupType = CupList[nowCupNumber - 1].transform.GetComponentInParent<FloorData>().cupType;


                    }
                }
                else
                {
                    // At 0 the next target is the top entry of the newly built floor, index
                    // infinityFloorCount-1. nowCupNumber then wraps to infinityFloorCount, the old
                    // array is kept in PrevFloorCupList for FlyAni's lookups, and CupList becomes
                    // the new floor.
                    if (TheCup.transform.position.x <= BuildInfinity.instance.FloorCupList[Tuner.infinityFloorCount + nowCupNumber-1].transform.position.x)
                    {
                        TheCup.transform.GetComponent<PlayerCup>().toRight = true;
                        nextCupType = BuildInfinity.instance.FloorCupList[Tuner.infinityFloorCount + nowCupNumber-1].transform.GetComponentInParent<FloorData>().cupType;


                    }
                    nowCupNumber = Tuner.infinityFloorCount + nowCupNumber;

                    BuildInfinity.instance.PrevFloorCupList = CupList;

                    CupList = BuildInfinity.instance.FloorCupList;

                }

                // Disable the prev bar on next cup
                TheCup.transform.GetComponent<PlayerCup>().EnableBar.SetActive(false);
                // The cup now holding the ball has its bar hidden, its floor image reset to white
                // and its level text dimmed to PlayerCup.halfWhite.
                TheCup.transform.GetComponent<PlayerCup>().Floor.transform.GetComponent<Image>().color = Color.white;
                TheCup.transform.GetComponent<PlayerCup>().LevelText.transform.GetComponent<Text>().color = PlayerCup.halfWhite;
               


			}else if (!GameScene.GameOver){

				// Falling back into the same cup shows the same lucky label as on the starting
				// cup.
				GameObject newLuckyText = Instantiate (LuckyText, TheCup.transform);

				LeanTween.scale (newLuckyText, Vector3.one, 0.7f).setEase (LeanTweenType.easeOutElastic).setOnComplete (() => {
					LeanTween.textAlpha(newLuckyText.transform.GetComponent<RectTransform>(), 0f, 0.2f).setEase (LeanTweenType.easeInOutSine).setOnComplete(() =>
						{
							newLuckyText.SetActive (false);
						});

				});

			}
			if (TheCup.transform.GetComponent<PlayerCup>().ifHigh)
            {
                TheCup.transform.GetComponent<PlayerCup>().Spring[1].SetActive(false);
                TheCup.transform.GetComponent<PlayerCup>().Spring[0].SetActive(true);
			}

            Singleton<GameMgr>.Instance.Audios.PlaySfx(Singleton<GameMgr>.Instance.Audios.Ice[UnityEngine.Random.Range(0, 7)]);



			// Gravity off and inCup set last, after all bookkeeping, so Update begins pinning the
			// ball on the next frame.
			transform.gameObject.GetComponent<Rigidbody2D>().gravityScale = 0;

            // Get to the new cup

	
			inCup = true;

            //Play EffectBar
            foreach (GameObject EB in EffectBar)
            {
                StartCoroutine(EB.transform.GetComponent<EffectBar>().EffectAni());
            }
            

		}else if (target.transform.tag == "Floor"){

            // Each floor contact keeps 80% of the ball's velocity, so it bounces lower each time.
            transform.GetComponent<Rigidbody2D>().velocity = transform.GetComponent<Rigidbody2D>().velocity*0.8f;

			// GameOver is set once, which also blocks ShootBallBasic and the lucky label.
			if (!GameScene.GameOver) {
				GameScene.GameOver = true;
				GameScene.instance.RetryButton.SetActive (true);
			}

			// Game Over Animation
			if (once == 0)
            {
	
                // First touch: red bar at the ball's x, sound, and the cups are greyed and
                // stopped; the run ends on the next floor touch or cup landing.
                target.transform.GetComponent<Floor>().CreateRedBar(transform.position.x);
                Singleton<GameMgr>.Instance.Audios.PlaySfx(Singleton<GameMgr>.Instance.Audios.TouchFloor);

				once = 1;
				StartCoroutine (GameOverAni ());
			}else if (once == 1){

								// Second touch saves the score and restarts. Later floor touches
								// with once at 2 only slow the ball.
								target.transform.GetComponent<Floor> ().CreateRedBar2 (transform.position.x);
                Singleton<GameMgr>.Instance.Audios.PlaySfx(Singleton<GameMgr>.Instance.Audios.TouchFloor);

				once = 2;
				StartCoroutine (GameOverAni2 ());
			}



		}else if (target.transform.tag == "CupEdge"){

            // Cup rims only make a sound; the bounce itself is left to the physics engine.
            Singleton<GameMgr>.Instance.Audios.PlaySfx(Singleton<GameMgr>.Instance.Audios.Ice[UnityEngine.Random.Range(0, 7)]);


		}else if (target.transform.tag == "Wall"){
			// The star effect is made under the ball and then moved to the ball's parent so it
			// stays where the hit happened, and it is destroyed 0.5s later.
			GameObject newStarPartical = Instantiate (StarPartical, transform);
			newStarPartical.transform.SetParent (transform.parent);
			StartCoroutine (selfDistruct (newStarPartical));
            Singleton<GameMgr>.Instance.Audios.PlaySfx(Singleton<GameMgr>.Instance.Audios.Ice[UnityEngine.Random.Range(0, 7)]);


		}

		

	}

	// On Trigger
	private void OnTriggerEnter2D(Collider2D target){
		// Shots turn the ball into a trigger so it passes up through cups; passing a cup's
		// EnableBar turns it solid again so it can land.
		if (target.tag == "EnableBar"){
			GetComponent<CircleCollider2D>().isTrigger = false;
		}

		// Hit Wall
		if (target.tag == "Wall") {
			// While the ball is a trigger the wall cannot push it, so its x velocity is mirrored
			// here by hand: (6, 20) becomes (-6, 20).
			transform.GetComponent<Rigidbody2D> ().velocity = new Vector2 (-transform.GetComponent<Rigidbody2D> ().velocity.x, transform.GetComponent<Rigidbody2D> ().velocity.y);
			GameObject newStarPartical = Instantiate (StarPartical, transform);
			newStarPartical.transform.SetParent (transform.parent);
			StartCoroutine (selfDistruct (newStarPartical));
            Singleton<GameMgr>.Instance.Audios.PlaySfx(Singleton<GameMgr>.Instance.Audios.TouchFloor);

        // Hit Star
	    } else if (target.transform.tag == "ComboStar") {

           

            // The star reacts only while the ball is falling, so passing it on the way up does
            // nothing.
            if (transform.GetComponent<Rigidbody2D>().velocity.y < 0) {

                GameObject newStarPartical = Instantiate(StarPartical, transform);
                newStarPartical.transform.SetParent(transform.parent);
                StartCoroutine(selfDistruct(newStarPartical));
                Singleton<GameMgr>.Instance.Audios.PlaySfx(Singleton<GameMgr>.Instance.Audios.Score);

            }
        }
	}


	// MARK : Get Combo
	private void GetCombo(){
        // Called when the chain continues. With comboNumber 5, counts 1 to 3 show "COMBO Xn", 4
        // shows "READY!" and marks the next cup, and 5 resets the count to 0 and starts FlyAni.
        comboCount++;
        if (comboCount > 0)
        {
            StartCoroutine(ComboAni());
        }

        if (comboCount == Tuner.comboNumber) {
            comboCount = 0;
            StartCoroutine(FlyAni());
        }
	}

	// MARK : Coroutine
	private IEnumerator ComboAni(){




        // Shows the combo label above the ball and flashes the landed cup's image white once per
        // combo step. At READY it also whitens the cup above, moves the combo star into it and
        // starts that cup's rainbow effect.
        int TheCupNumber = 0;
		// The cup is kept locally because TheCup changes on the next landing while the flashes
		// still run.
		GameObject animationCup = TheCup;
		Color thisColor = animationCup.transform.GetComponentInParent<FloorData>().CupImage.transform.GetComponent<Image>().color;

        ComboTextOnBall.transform.position = new Vector3(transform.position.x, transform.position.y+2f, transform.position.z);
        ComboTextOnBall.transform.eulerAngles = Vector2.zero;

        // The label is chosen before the first yield, so during a fly it still sees comboCount at
        // comboNumber and shows "WEEEEEE!".
        if (comboCount < Tuner.comboNumber - 1)
        {
            ComboTextOnBall.transform.GetComponent<Text>().text = "COMBO X" + string.Format("{0}", comboCount);
        }
        else if (comboCount == Tuner.comboNumber - 1)
        {
            ComboTextOnBall.transform.GetComponent<Text>().text = "READY!";
            // The landed cup's index is looked up; the cup above it sits at that index minus 1.
            for (int a = 0; a < CupList.Length; a++)
            {
                if (TheCup == CupList[a])
                {
                    TheCupNumber = a;
                }
            }

            // At index 0, or when the cup is not in CupList, the cup above is taken to be the top
            // entry of BuildInfinity's current floor.
            if(TheCupNumber != 0)
            {
                CupList[TheCupNumber-1].transform.GetComponentInParent<FloorData>().CupImage.transform.GetComponent<Image>().color = Color.white;

                TheComboStar.transform.parent = CupList[TheCupNumber - 1].transform;
                if (CupList[TheCupNumber - 1].transform.GetComponent<PlayerCup>().ifNarrow || CupList[TheCupNumber - 1].transform.GetComponent<PlayerCup>().ifHigh)
                {
                    // Narrow and high cups get the star 0.7 higher, matching their deeper ball
                    // seat.
                    TheComboStar.transform.position = new Vector3(CupList[TheCupNumber - 1].transform.position.x, CupList[TheCupNumber - 1].transform.position.y + 0.7f, CupList[TheCupNumber - 1].transform.position.z);
                }
                else
                {
                    TheComboStar.transform.position = CupList[TheCupNumber - 1].transform.position;
                }
                StartCoroutine(CupList[TheCupNumber - 1].transform.GetComponent<PlayerCup>().RainbowAni());

            }
            else
            {
                BuildInfinity.instance.FloorCupList[Tuner.infinityFloorCount - 1].transform.GetComponentInParent<FloorData>().CupImage.transform.GetComponent<Image>().color = Color.white;

                TheComboStar.transform.parent = BuildInfinity.instance.FloorCupList[Tuner.infinityFloorCount - 1].transform;
                if (BuildInfinity.instance.FloorCupList[Tuner.infinityFloorCount - 1].transform.GetComponent<PlayerCup>().ifNarrow || BuildInfinity.instance.FloorCupList[Tuner.infinityFloorCount - 1].GetComponent<PlayerCup>().ifHigh)
                {
                    TheComboStar.transform.position = new Vector3(BuildInfinity.instance.FloorCupList[Tuner.infinityFloorCount - 1].transform.position.x, BuildInfinity.instance.FloorCupList[Tuner.infinityFloorCount - 1].transform.position.y + 0.7f, BuildInfinity.instance.FloorCupList[Tuner.infinityFloorCount - 1].transform.position.z);
                }
                else
                {
                    TheComboStar.transform.position = BuildInfinity.instance.FloorCupList[Tuner.infinityFloorCount - 1].transform.position;
                }
                StartCoroutine(BuildInfinity.instance.FloorCupList[Tuner.infinityFloorCount - 1].transform.GetComponent<PlayerCup>().RainbowAni());
            }

            // The star image grows to scale 2 with an elastic ease to flag the fly target.
            LeanTween.scale(TheComboStarImage, new Vector3(2f, 2f, 2f), 1f).setEase(LeanTweenType.easeOutElastic);
        }
        else
        {
            ComboTextOnBall.transform.GetComponent<Text>().text = "WEEEEEE!";
        }

        // The label pops in over 0.7s and shrinks away over 0.1s.
        LeanTween.scale(ComboTextOnBall, Vector3.one, 0.7f).setEase(LeanTweenType.easeOutElastic).setOnComplete(() => {
            LeanTween.scale(ComboTextOnBall, Vector3.zero, 0.1f).setEase(LeanTweenType.easeInOutSine);
        });

        float animationTime = 0.7f;
        // Taken now, because GetCombo sets comboCount to 0 right after this starts for a fly.
        int flashCount = comboCount;

		// Each flash half lasts 0.7/(2*n), so the whole flashing takes 0.7s for any count: with 5
		// steps every half is 0.07s.
		for (int a = 0;a<flashCount;a++){
			LeanTween.color(animationCup.transform.GetComponentInParent<FloorData>().CupImage.transform.GetComponent<RectTransform>(), Color.white, animationTime/(2*flashCount));
			yield return new WaitForSeconds(animationTime/(2*flashCount));
			LeanTween.color(animationCup.transform.GetComponentInParent<FloorData>().CupImage.transform.GetComponent<RectTransform>(), thisColor, animationTime/(2*flashCount));
			yield return new WaitForSeconds(animationTime/(2*flashCount));
		}
	}

	/// <summary>
	/// Lifts the ball straight up over Tuner.flyFloor cups. It pays the points for the skipped
	/// cups, scrolls World by the matching height, slides the target cup under the ball and then
	/// drops the ball into it. The landing that follows steps nowCupNumber and pays the last point.
	/// </summary>
	private IEnumerator FlyAni(){
        howManyCombo+=1;

        if (TheCup.transform.GetComponent<PlayerCup>().ifHigh)
        {
            // Trace with flyFloor 3: +2 here, +1 per high cup from the launch cup up through the
            // two above, then +1 on landing plus 1 more if the launch cup was high; the -1 here
            // cancels that double count, giving 3 plus one per high cup.
            gamePoint -= 1;
        }
        gamePoint += Tuner.flyFloor - 1;
        int TheCupNumber = 0;
        int highCount = 0;

        // A World scroll still running from the last landing is cancelled so the fly scroll starts
        // from a fixed position.
        LeanTween.cancel(World);
		yield return new WaitForEndOfFrame();

		fly = true;

		// The launch cup's index is found; if it is no longer in CupList, because the list was
		// swapped on this landing, TheCupNumber stays 0.
		for (int a = 0; a < CupList.Length; a++) {
			if (TheCup == CupList [a]) {
				TheCupNumber = a;
			}
		}

        // With index 0, the launch cup and those below it are read from PrevFloorCupList.
        if (TheCupNumber == 0)
        {
            // Index mapping: b equal to infinityFloorCount means the cup just below on the floor
            // beneath, PrevFloorCupList[0]; negative b means the floor above,
            // FloorCupList[infinityFloorCount+b]. This first count runs from the cup below the
            // launch cup up flyFloor cups, all for the scroll height.
            for (int b = TheCupNumber + 1; b > TheCupNumber - Tuner.flyFloor; b--)
            {
                if (b == Tuner.infinityFloorCount)
                {
                    if (BuildInfinity.instance.PrevFloorCupList[0].transform.GetComponent<PlayerCup>().ifHigh)
                    {
                        highCount += 1;
                    }
                }
                else if (b >= 0)
                {
                    if (BuildInfinity.instance.PrevFloorCupList[b].transform.GetComponent<PlayerCup>().ifHigh)
                    {
                        highCount += 1;
                    }
                }
                else
                {
                    if (BuildInfinity.instance.FloorCupList[Tuner.infinityFloorCount + b].transform.GetComponent<PlayerCup>().ifHigh)
                    {
                        highCount += 1;
                    }
                }
            }
        }
        else
        {
            for (int b = TheCupNumber + 1; b > TheCupNumber - Tuner.flyFloor; b--)
            {

                if (b == Tuner.infinityFloorCount)
                {
                    if (BuildInfinity.instance.PrevFloorCupList[0].transform.GetComponent<PlayerCup>().ifHigh)
                    {
                        highCount += 1;
                    }
                }
                else if (b >= 0)
                {
                    if (CupList[b].transform.GetComponent<PlayerCup>().ifHigh)
                    {
                        highCount += 1;
                    }
                }
                else
                {
                    if (BuildInfinity.instance.FloorCupList[Tuner.infinityFloorCount + b].transform.GetComponent<PlayerCup>().ifHigh)
                    {
                        highCount += 1;
                    }
                }
            }

        }


        // The point count starts at the launch cup itself, one index less than the height count.
        if (TheCupNumber == 0)
        {
            for (int b = TheCupNumber; b > TheCupNumber - Tuner.flyFloor; b--)
            {

                if (b == Tuner.infinityFloorCount)
                {
                    if (BuildInfinity.instance.PrevFloorCupList[0].transform.GetComponent<PlayerCup>().ifHigh)
                    {
                        gamePoint += 1;
                    }
                }
                else if (b >= 0)
                {
                    if (BuildInfinity.instance.PrevFloorCupList[b].transform.GetComponent<PlayerCup>().ifHigh)
                    {
                        gamePoint += 1;
                    }
                }
                else
                {
                    if (BuildInfinity.instance.FloorCupList[Tuner.infinityFloorCount + b].transform.GetComponent<PlayerCup>().ifHigh)
                    {
                        gamePoint += 1;
                    }
                }
            }
        }
        else
        {
            for (int b = TheCupNumber; b > TheCupNumber - Tuner.flyFloor; b--)
            {

                if (b == Tuner.infinityFloorCount)
                {
                    if (BuildInfinity.instance.PrevFloorCupList[0].transform.GetComponent<PlayerCup>().ifHigh)
                    {
                        gamePoint += 1;
                    }
                }
                else if (b >= 0)
                {
                    if (CupList[b].transform.GetComponent<PlayerCup>().ifHigh)
                    {
                        gamePoint += 1;
                    }
                }
                else
                {
                    if (BuildInfinity.instance.FloorCupList[Tuner.infinityFloorCount + b].transform.GetComponent<PlayerCup>().ifHigh)
                    {
                        gamePoint += 1;
                    }
                }
            }
        }
        // Steps back one fewer than flyFloor, because the landing on the target cup subtracts the
        // last one.
        nowCupNumber -= Tuner.flyFloor-1;

        inCup = false;
        // Collider and physics are off while the ball is tweened, so nothing can hit it on the
        // way.
        transform.GetComponent<CircleCollider2D>().enabled = false;
        transform.GetComponent<Rigidbody2D>().simulated = false;
		yield return new WaitForEndOfFrame();
        // The ball rises to world y 0 while World sinks 5.4 per cup plus 5.4 per high cup: with
        // flyFloor 3 and one high cup, 21.6.
        LeanTween.moveY(transform.gameObject, 0f, 0.5f).setEase(LeanTweenType.easeOutSine);
        LeanTween.moveY(World, World.transform.position.y - (5.4f*(Tuner.flyFloor+ highCount)), 0.5f).setEase(LeanTweenType.easeOutSine);
       
        // The target cup flyFloor above is moved to the ball's x and held still, so the straight
        // drop lands in it; negative indexes reach into the next floor's array.
        if (TheCupNumber - Tuner.flyFloor >= 0)
        {
            CupList[TheCupNumber - Tuner.flyFloor].transform.position = new Vector3(transform.position.x, CupList[TheCupNumber - Tuner.flyFloor].transform.position.y, CupList[TheCupNumber - Tuner.flyFloor].transform.position.z);
            if (CupList[TheCupNumber - Tuner.flyFloor].transform.GetComponent<MovingCup>() != null)
            {
                CupList[TheCupNumber - Tuner.flyFloor].transform.GetComponent<MovingCup>().Stop = true;
                CupList[TheCupNumber - Tuner.flyFloor].transform.GetComponent<MovingCup>().enabled = false;
                LeanTween.cancel(CupList[TheCupNumber - Tuner.flyFloor]);
            }
        }
        else
        {
            BuildInfinity.instance.FloorCupList[Tuner.infinityFloorCount + (TheCupNumber - Tuner.flyFloor)].transform.position = new Vector3(transform.position.x, BuildInfinity.instance.FloorCupList[Tuner.infinityFloorCount + (TheCupNumber - Tuner.flyFloor)].transform.position.y, BuildInfinity.instance.FloorCupList[Tuner.infinityFloorCount + (TheCupNumber - Tuner.flyFloor)].transform.position.z);
            if (BuildInfinity.instance.FloorCupList[Tuner.infinityFloorCount + (TheCupNumber - Tuner.flyFloor)].transform.GetComponent<MovingCup>() != null)
            {
                BuildInfinity.instance.FloorCupList[Tuner.infinityFloorCount + (TheCupNumber - Tuner.flyFloor)].transform.GetComponent<MovingCup>().Stop = true;
                BuildInfinity.instance.FloorCupList[Tuner.infinityFloorCount + (TheCupNumber - Tuner.flyFloor)].transform.GetComponent<MovingCup>().enabled = false;
                LeanTween.cancel(BuildInfinity.instance.FloorCupList[Tuner.infinityFloorCount + (TheCupNumber - Tuner.flyFloor)]);
            }

        }
        // After the 0.5s tweens, physics returns with an upward push of 10 and gravity 6 to fall
        // into the target cup.
        yield return new WaitForSeconds(0.5f);
        transform.GetComponent<CircleCollider2D>().enabled = true;
        transform.GetComponent<Rigidbody2D>().simulated = true;
        transform.gameObject.GetComponent<Rigidbody2D> ().velocity = new Vector3 (0, 10, 0);
        transform.gameObject.GetComponent<Rigidbody2D>().gravityScale = 6;
    }




	/// <summary>
	/// Basic punch. The hand swings in, the cup kicks up and tilts, and the ball is launched with
	/// basicBallForce. A tilted cup adds sideways speed in proportion to tiltAngle/90. The hand
	/// then slides out and resets. Gravity is doubled to 12 for the flight.
	/// </summary>
	private IEnumerator ShootBasicAni(){
		//Game Logic
		keepCombo = TheCup.transform.GetComponent<PlayerCup>().keepCombo;

		// keepCombo is taken from the launch cup before TheCup changes on landing.
		yield return new WaitForEndOfFrame();
		LeanTween.rotateZ(Hand, 0f, Tuner.PunchTime).setEase (LeanTweenType.easeInSine);
		yield return new WaitForSeconds(Tuner.PunchTime);

        Singleton<GameMgr>.Instance.Audios.PlaySfx(Singleton<GameMgr>.Instance.Audios.Punch);



		Hand.transform.GetComponent<HandSmoke> ().CreateSmoke ();
		// A delay cup holds the ball for Tuner.delayTime after the punch; inCup stays true
		// meanwhile, so Update keeps it seated.
		if (TheCup.transform.GetComponent<PlayerCup>().ifDelay){
			inDelay = true;
			yield return new WaitForSeconds (Tuner.delayTime);
			inDelay = false;
		}
		// The cup kicks up 150 local units and turns by a random whole angle from -20 to 20.
		LeanTween.moveLocalY(TheCup, TheCup.transform.localPosition.y + 150f, 0.1f).setEase (LeanTweenType.easeOutSine);
		LeanTween.rotateZ (TheCup, UnityEngine.Random.Range (-20, 21), 0.2f).setEase (LeanTweenType.easeInOutSine);
		// Clearing inCup releases the ball from Update, and the trigger flag lets it pass through
		// cups until an EnableBar.
		inCup = false;
		GetComponent<CircleCollider2D>().isTrigger = true;
		yield return new WaitForEndOfFrame ();

		if (TheCup.transform.GetComponent<PlayerCup>().ifTilt){
			if (TheCup.transform.GetComponent<PlayerCup>().ifTiltLeft){
				// The sideways speed scales with the tilt: a force of 18 and tiltAngle 30 give
				// 18*30/90 = 6, toward the left for a left-tilted cup.
				transform.gameObject.GetComponent<Rigidbody2D> ().velocity = new Vector3 (-Tuner.basicBallForce*Tuner.tiltAngle/90, Tuner.basicBallForce, 0);
			}else{
				transform.gameObject.GetComponent<Rigidbody2D> ().velocity = new Vector3 (Tuner.basicBallForce*Tuner.tiltAngle/90, Tuner.basicBallForce, 0);
			}
		}else{
			transform.gameObject.GetComponent<Rigidbody2D> ().velocity = new Vector3 (0, Tuner.basicBallForce, 0);
		}
		transform.gameObject.GetComponent<Rigidbody2D> ().gravityScale = 12;
		yield return new WaitForSeconds (0.1f);
		// The cup falls back 150 units with a bounce, then rotates back to its resting tilt,
		// positive for a left tilt.
		LeanTween.moveLocalY(TheCup, TheCup.transform.localPosition.y - 150f, 0.6f).setEase (LeanTweenType.easeOutBounce);
		yield return new WaitForSeconds (0.1f);
        if (TheCup.transform.GetComponent<PlayerCup>().ifTilt)
        {
            if (TheCup.transform.GetComponent<PlayerCup>().ifTiltLeft)
            {
                LeanTween.rotateZ(TheCup, Tuner.tiltAngle, 0.2f).setEase(LeanTweenType.easeInOutSine);
            }
            else
            {
                LeanTween.rotateZ(TheCup, -Tuner.tiltAngle, 0.2f).setEase(LeanTweenType.easeInOutSine);
            }
        }
        else
        {
            LeanTween.rotateZ(TheCup, 0f, 0.2f).setEase(LeanTweenType.easeInOutSine);
        }
		// The hand slides out to x 20, is turned back to -90 at once, and is moved 10 units along
		// its own x axis ready for the next punch.
		LeanTween.moveX(Hand, 20f, 0.3f).setEase(LeanTweenType.easeInExpo);
		yield return new WaitForSeconds(0.3f);
		LeanTween.rotateZ(Hand, -90f, 0.0f);
		yield return new WaitForEndOfFrame ();
		Hand.transform.Translate(-10f, 0f, 0f);


	}




    /// <summary>
    /// The same sequence as ShootBasicAni, but the upward speed is Tuner.narrowBallForce, while the
    /// sideways speed from a tilt still uses basicBallForce.
    /// </summary>
    private IEnumerator ShootNarrowAni()
    {
        // The time scale is forced back to normal before the punch.
        Time.timeScale = 1f;
        //Game Logic
        keepCombo = TheCup.transform.GetComponent<PlayerCup>().keepCombo;
        yield return new WaitForEndOfFrame();
        LeanTween.rotateZ(Hand, 0f, Tuner.PunchTime).setEase(LeanTweenType.easeInSine);
        yield return new WaitForSeconds(Tuner.PunchTime);

        Singleton<GameMgr>.Instance.Audios.PlaySfx(Singleton<GameMgr>.Instance.Audios.Punch);



        Hand.transform.GetComponent<HandSmoke>().CreateSmoke();
        if (TheCup.transform.GetComponent<PlayerCup>().ifDelay)
        {
            inDelay = true;
            yield return new WaitForSeconds(Tuner.delayTime);
            inDelay = false;
        }
        LeanTween.moveLocalY(TheCup, TheCup.transform.localPosition.y + 150f, 0.1f).setEase(LeanTweenType.easeOutSine);
        LeanTween.rotateZ(TheCup, UnityEngine.Random.Range(-20, 21), 0.2f).setEase(LeanTweenType.easeInOutSine);
        inCup = false;
        GetComponent<CircleCollider2D>().isTrigger = true;
        yield return new WaitForEndOfFrame();

        if (TheCup.transform.GetComponent<PlayerCup>().ifTilt)
        {
            if (TheCup.transform.GetComponent<PlayerCup>().ifTiltLeft)
            {
                // A left tilt sends the ball left at basicBallForce*tiltAngle/90, the same
                // sideways speed as a basic shot.
                transform.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector3(-Tuner.basicBallForce * Tuner.tiltAngle / 90, Tuner.narrowBallForce, 0);
            }
            else
            {
                transform.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector3(Tuner.basicBallForce * Tuner.tiltAngle / 90, Tuner.narrowBallForce, 0);
            }
        }
        else
        {
            transform.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector3(0, Tuner.narrowBallForce, 0);
        }
        transform.gameObject.GetComponent<Rigidbody2D>().gravityScale = 12;
        yield return new WaitForSeconds(0.1f);
        LeanTween.moveLocalY(TheCup, TheCup.transform.localPosition.y - 150f, 0.6f).setEase(LeanTweenType.easeOutBounce);
        yield return new WaitForSeconds(0.1f);
        if (TheCup.transform.GetComponent<PlayerCup>().ifTilt)
        {
            if (TheCup.transform.GetComponent<PlayerCup>().ifTiltLeft)
            {
                LeanTween.rotateZ(TheCup, Tuner.tiltAngle, 0.2f).setEase(LeanTweenType.easeInOutSine);
            }
            else
            {
                LeanTween.rotateZ(TheCup, -Tuner.tiltAngle, 0.2f).setEase(LeanTweenType.easeInOutSine);
            }
        }
        else
        {
            LeanTween.rotateZ(TheCup, 0f, 0.2f).setEase(LeanTweenType.easeInOutSine);
        }
        LeanTween.moveX(Hand, 20f, 0.3f).setEase(LeanTweenType.easeInExpo);
        yield return new WaitForSeconds(0.3f);
        LeanTween.rotateZ(Hand, -90f, 0.0f);
        yield return new WaitForEndOfFrame();
        Hand.transform.Translate(-10f, 0f, 0f);
    }




    /// <summary>
    /// The same sequence as ShootBasicAni with Tuner.highBallForce on both axes, and the spring art
    /// switched to its released frame on the punch.
    /// </summary>
    private IEnumerator ShootHighAni()
    {
        Time.timeScale = 1f;
        //Game Logic
        keepCombo = TheCup.transform.GetComponent<PlayerCup>().keepCombo;
        yield return new WaitForEndOfFrame();
        LeanTween.rotateZ(Hand, 0f, Tuner.PunchTime).setEase(LeanTweenType.easeInSine);
        yield return new WaitForSeconds(Tuner.PunchTime);

        // Spring[1] stays on while the ball flies; the next cup landing switches back to
        // Spring[0].
        TheCup.transform.GetComponent<PlayerCup>().Spring[0].SetActive(false);
        TheCup.transform.GetComponent<PlayerCup>().Spring[1].SetActive(true);
        Singleton<GameMgr>.Instance.Audios.PlaySfx(Singleton<GameMgr>.Instance.Audios.Punch);



        Hand.transform.GetComponent<HandSmoke>().CreateSmoke();
        // Unlike the other shots, inDelay is not set here, but canPunch is already false so taps
        // are still ignored.
        if (TheCup.transform.GetComponent<PlayerCup>().ifDelay)
        {
                        yield return new WaitForSeconds(Tuner.delayTime);
        }
        LeanTween.moveLocalY(TheCup, TheCup.transform.localPosition.y + 150f, 0.1f).setEase(LeanTweenType.easeOutSine);
        LeanTween.rotateZ(TheCup, UnityEngine.Random.Range(-20, 21), 0.2f).setEase(LeanTweenType.easeInOutSine);
        inCup = false;
        GetComponent<CircleCollider2D>().isTrigger = true;
        yield return new WaitForEndOfFrame();

        if (TheCup.transform.GetComponent<PlayerCup>().ifTilt)
        {
            if (TheCup.transform.GetComponent<PlayerCup>().ifTiltLeft)
            {
                // Both axes use highBallForce: a force of 27 and tiltAngle 30 give a sideways
                // speed of 9.
                transform.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector3(-Tuner.highBallForce * Tuner.tiltAngle / 90, Tuner.highBallForce, 0);
            }
            else
            {
                transform.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector3(Tuner.highBallForce * Tuner.tiltAngle / 90, Tuner.highBallForce, 0);
            }
        }
        else
        {
            transform.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector3(0, Tuner.highBallForce, 0);
        }
        transform.gameObject.GetComponent<Rigidbody2D>().gravityScale = 12;
        yield return new WaitForSeconds(0.1f);
        LeanTween.moveLocalY(TheCup, TheCup.transform.localPosition.y - 150f, 0.6f).setEase(LeanTweenType.easeOutBounce);
        yield return new WaitForSeconds(0.1f);
        if (TheCup.transform.GetComponent<PlayerCup>().ifTilt)
        {
            if (TheCup.transform.GetComponent<PlayerCup>().ifTiltLeft)
            {
                LeanTween.rotateZ(TheCup, Tuner.tiltAngle, 0.2f).setEase(LeanTweenType.easeInOutSine);
            }
            else
            {
                LeanTween.rotateZ(TheCup, -Tuner.tiltAngle, 0.2f).setEase(LeanTweenType.easeInOutSine);
            }
        }
        else
        {
            LeanTween.rotateZ(TheCup, 0f, 0.2f).setEase(LeanTweenType.easeInOutSine);
        }
        LeanTween.moveX(Hand, 20f, 0.3f).setEase(LeanTweenType.easeInExpo);
        yield return new WaitForSeconds(0.3f);
        LeanTween.rotateZ(Hand, -90f, 0.0f);
        yield return new WaitForEndOfFrame();
        Hand.transform.Translate(-10f, 0f, 0f);
    }

	/// <summary>
	/// Greys every cup on this floor and stops them after the first floor touch. The grey level is
	/// the luminance of the cup's own image colour.
	/// </summary>
	private IEnumerator GameOverAni(){

		for (int a = 0 ;a <CupList.Length;a++){
			// The weights 0.3, 0.59 and 0.11 turn the colour into one grey value: pure red (1, 0,
			// 0) becomes 0.3 on all three channels.
			Color tempColor = CupList [a].transform.GetComponent<Image> ().color;
			if (CupList [a].transform.GetComponent<PlayerCup>().ifHigh){
				CupList [a].GetComponentInParent<FloorData>().SpecialObj.transform.GetComponent<Image>().color = new Color (tempColor.r*0.3f + tempColor.g*0.59f + tempColor.b*0.11f, tempColor.r*0.3f + tempColor.g*0.59f + tempColor.b*0.11f, tempColor.r*0.3f + tempColor.g*0.59f + tempColor.b*0.11f);
			}
			CupList [a].GetComponentInParent<FloorData>().CupImage.transform.GetComponent<Image>().color = new Color (tempColor.r*0.3f + tempColor.g*0.59f + tempColor.b*0.11f, tempColor.r*0.3f + tempColor.g*0.59f + tempColor.b*0.11f, tempColor.r*0.3f + tempColor.g*0.59f + tempColor.b*0.11f);


			// Pending tweens are cancelled and the cup is flagged to stop, so the board freezes.
			LeanTween.cancel(CupList[a]);
			CupList[a].transform.GetComponent<PlayerCup>().Stop = true;
		}
		yield return new WaitForEndOfFrame ();

	}

	/// <summary>
	/// Ends the run: saves the score, flagging a new record, updates the rubber-banding time and
	/// restarts the level.
	/// </summary>
	private IEnumerator GameOverAni2(){
		// One frame is waited so a landing that triggered this has added its point first.
		yield return new WaitForEndOfFrame (); // Wait for game point
		if (gamePoint > TechMgr.Datastore.GameDb.endlessHighestScore) {
			TechMgr.Datastore.GameDb.endlessHighestScore = gamePoint;
			GameScene.instance.saveEndlessData (true, howManyCombo);
		}else{
			GameScene.instance.saveEndlessData (false, howManyCombo);
		}


		yield return new WaitForEndOfFrame ();
		// The same linear formula as in Start, using the attempt count at game over.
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
		CreateLevelInfinity.instance.RestartLevel ();

	}

	/// <summary>
	/// Destroys the given star effect 0.5s after it was spawned.
	/// </summary>
	private IEnumerator selfDistruct(GameObject star){
		yield return new WaitForSeconds (0.5f);
		Destroy (star);

	}






}
