// The rules the jobs rest on, called on the game's own scripts directly.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class RuleTests
    {
        /// <summary>
        /// One GameDb shared by every test in the class. Tests change its fields and leave them
        /// changed, so each test first sets the fields its assertions depend on.
        /// </summary>
        private static readonly GameDb db;

        /// <summary>
        /// GAME_DATA_DIR is set to a fresh temporary directory before TechMgr.Datastore is first
        /// touched. LastPost reads analytics.jsonl from that same directory. The Tuner object is
        /// created once here, because the tests below call Tuner.instance without creating one.
        /// </summary>
        static RuleTests()
        {
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", Directory.CreateTempSubdirectory("rules").FullName);
            db = TechMgr.Datastore.GameDb;
            db.BuildAnalyticsList();
            new GameObject("Tuner").AddComponent<Tuner>();
        }

        /// <summary>A script on an object that stays asleep until its fields are set, as in a prefab.</summary>
        private static T Script<T>(Action<T> set = null) where T : MonoBehaviour
        {
            GameObject go = new GameObject(typeof(T).Name);
            // Unity does not run Awake on a component of an inactive object. Keeping the object
            // inactive lets set fill in fields such as UIObjects or m_canvas first.
            go.SetActive(false);
            T script = go.AddComponent<T>();
            set?.Invoke(script);
            // Turning the object on runs Awake and OnEnable with the fields already in place.
            go.SetActive(true);
            return script;
        }

        /// <summary>
        /// Returns the last line of analytics.jsonl. It throws if the file is missing or empty, so
        /// a test that calls it also checks that something was posted.
        /// </summary>
        private static string LastPost() => File.ReadLines(Path.Combine(Environment.GetEnvironmentVariable("GAME_DATA_DIR"), "analytics.jsonl")).Last();

        /// <summary>
        /// Pins endlessABTestType2 to 0 before each row. In the two rows, raising the score from 25
        /// to 50 lowers PlayerCupTime from 1.75 to 1.5 and PlayerCupFastTime from 1.05 to 0.9,
        /// checked to four decimal places.
        /// </summary>
        [Theory]
        [InlineData(25, 1.75f, 1.05f)]
        [InlineData(50, 1.5f, 0.9f)]
        public void CupSpeedInfinityFallsWithTheScoreToItsLimit(int score, float time, float fastTime)
        {
            db.endlessABTestType2 = 0;
            GlassBallInfinity.gamePoint = score;
            Tuner.instance.CupSpeedInfinity();
            Assert.Equal(time, Tuner.PlayerCupTime, 4);
            Assert.Equal(fastTime, Tuner.PlayerCupFastTime, 4);
        }

        /// <summary>
        /// Each of the two cups sits under its own FloorData, which holds a CupImage. The cups are
        /// handed to CupSize through GlassBall.instance.CupList. With type 1 and 10 tries the extra
        /// becomes 0.3. With type 0 and 60 tries it stays at the 0.05 set beforehand.
        /// </summary>
        [Theory]
        [InlineData(1, 10, 0.3f)]
        [InlineData(0, 60, 0.05f)]
        public void CupSizeWidensTheCupsWithTheTriesUpToTheCap(int type, int tries, float extra)
        {
            GameObject[] cups = new GameObject[2];
            for (int i = 0; i < cups.Length; i++)
            {
                FloorData floor = new GameObject("Floor").AddComponent<FloorData>();
                floor.CupImage = new GameObject("CupImage");
                cups[i] = new GameObject("Cup");
                cups[i].transform.SetParent(floor.transform);
                PlayerCup cup = cups[i].AddComponent<PlayerCup>();
                cup.ifHigh = true;
                cup.Spring = new[] { new GameObject("Spring"), new GameObject("Spring") };
            }
            GlassBall.instance = new GameObject("Ball").AddComponent<GlassBall>();
            GlassBall.instance.CupList = cups;
            Tuner.rubberBandingType = type;
            GameScene.attempNumber = tries;
            GameScene.rubberBandingExtraSize = 0.05f;
            Tuner.instance.CupSize();
            Assert.Equal(extra, GameScene.rubberBandingExtraSize, 5);
            // Cup 1 grows by 1 + extra, for example 1.3 when extra is 0.3. Its floor's CupImage
            // and cup 0's second Spring shrink by 1 / 1.3. Cup 0's own CupImage keeps scale 1.
            Assert.Equal(1f + extra, cups[1].transform.localScale.x, 5);
            Assert.Equal(1f / (1f + extra), cups[1].GetComponentInParent<FloorData>().CupImage.transform.localScale.x, 5);
            Assert.Equal(1f, cups[0].GetComponentInParent<FloorData>().CupImage.transform.localScale.x);
            Assert.Equal(1f / (1f + extra), cups[0].GetComponent<PlayerCup>().Spring[1].transform.localScale.x, 5);
        }

        [Fact]
        public void LossesAndWinsCountAsFirstPassUntilTheLevelIsPassed()
        {
            // Level 4's analytics entry is replaced with a fresh one, so the counts start from
            // zero whatever earlier tests did.
            GameScene scene = Script<GameScene>(s => s.UIObjects = new GameObject("UI"));
            db.GameLevel = 4;
            db.levelList[4] = new GameDb.levelAnalytics();
            GameScene.attempNumber = 2;
            // Each save that counts the time adds three seconds.
            GlassBall.startTime = Time.time - 3f;
            // At attempt 2 a loss and then a win give these first-pass counts: two retries, one
            // pass, band 2, and 6 seconds (two timed saves of 3 seconds each). The post after the
            // win carries confirmedNotRobot true.
            scene.saveLoseData();
            scene.saveWinData();
            GameDb.levelAnalytics first = db.levelList[4];
            Assert.Equal((2, 0, 1, 2), (first.retryFirstPass, first.retrySubsequentPass, first.passedCount, first.finalBandLevelFirstPass));
            Assert.Contains("\"confirmedNotRobot\":true", LastPost());
            Assert.Equal(6f, first.timeSpentFirstPass);
            // Once the level has been passed, attempt 7 leaves the first-pass retries and band
            // alone. It adds two subsequent retries and one pass. Only one of the two saves adds
            // time, taking 6 to 9.
            GameScene.attempNumber = 7;
            scene.saveWinData();
            scene.saveLoseData();
            Assert.Equal((2, 2, 2, 2, 9f), (first.retryFirstPass, first.retrySubsequentPass, first.passedCount, first.finalBandLevelFirstPass, first.timeSpentFirstPass));
        }

        [Theory]
        [InlineData(false, "Champagne", "FastWheel")]
        [InlineData(true, "Champagne", "WIN")]
        public void RetrySessionNamesTheFloorReachedAndTheOneAbove(bool win, string bottom, string top)
        {
            GameScene scene = Script<GameScene>(s => s.UIObjects = new GameObject("UI"));
            // Level 8's floors are 0 2 3 2 3 4 4 2 1: with nine cups, cup 4 is floor 4.
            db.GameLevel = 7;
            // CupList is nine empty slots. Only its length and nowCupNumber 4 feed the floor
            // lookup described above.
            GlassBall.instance = new GameObject("Ball").AddComponent<GlassBall>();
            GlassBall.instance.CupList = new GameObject[9];
            GlassBall.nowCupNumber = 4;
            // The retry total is read before the save, so the expected retryNumber is the old
            // total plus one, whatever earlier tests added.
            int retries = db.totalRetryTimeWholeGame;
            scene.saveRetryData(win);
            GameDb.retrySession session = db.retrySessionList.Last();
            // A loss names Champagne below and FastWheel above. A win names Champagne below and
            // WIN above. isFail is the opposite of win.
            Assert.Equal((retries + 1, 7, 4, bottom, top, !win), (session.retryNumber, session.levelNumber, session.reachFloorNumber, session.reachCupBottom, session.reachCupTop, session.isFail));
        }

        [Fact]
        public void EndlessSessionNamesTheCupsInTheEndlessOrderAndPostsIt()
        {
            GameScene scene = Script<GameScene>(s => s.UIObjects = new GameObject("UI"));
            // The current cup type 3 is expected as DoubleFloor and the next type 6 as Champagne.
            // The score of 12, the new-high flag and a combo count of 2 are copied into the
            // session. The bottom name also appears in the post.
            GlassBallInfinity.nowCupType = 3;
            GlassBallInfinity.nextCupType = 6;
            GlassBallInfinity.gamePoint = 12;
            scene.saveEndlessData(true, 2);
            GameDb.endlessRetrySession session = db.endlessRetrySessionList.Last();
            Assert.Equal((12, true, "DoubleFloor", "Champagne", 2), (session.score, session.newHigh, session.reachCupBottom, session.reachCupTop, session.comboCount));
            Assert.Contains("\"reachCupBottom\":\"DoubleFloor\"", LastPost());
        }

        [Fact]
        public void FirstShowDrawsTheGroupsByTheirWeightsAndCopiesTheGroupToTuner()
        {
            // groups is a weight table: draws of 0 to 11 give group 0 twice, 1 three times, 2 four
            // times and 3 three times. pairs lists the five endless pairs that a draw of 0 to 4
            // picks from.
            int[] groups = { 0, 0, 1, 1, 1, 2, 2, 2, 2, 3, 3, 3 };
            int[][] pairs = { new[] { 0, 1 }, new[] { 1, 0 }, new[] { 1, 1 }, new[] { 1, 2 }, new[] { 2, 1 } };
            HashSet<int> seen = new HashSet<int>();
            // The loop has no fixed bound. It tries seeds 0, 1, 2 and so on until all twelve group
            // draws have been seen.
            for (int seed = 0; seen.Count < 12; seed++)
            {
                // Replays the seed to predict the draws, group first and then pair, and then
                // reseeds. HomeScene must draw the same two numbers in that order for the
                // expectations to match.
                UnityEngine.Random.InitState(seed);
                int group = UnityEngine.Random.Range(0, 12), pair = UnityEngine.Random.Range(0, 5);
                seen.Add(group);
                // preGame is set back to true on every pass. The assertion expects it cleared, the
                // drawn group stored in both ABTestType and Tuner.rubberBandingType, and the drawn
                // pair stored in the two endless fields.
                db.preGame = true;
                UnityEngine.Random.InitState(seed);
                Script<HomeScene>(s => s.m_canvas = new GameObject("Canvas")).SetViewActive(true);
                Assert.Equal((false, groups[group], groups[group], pairs[pair][0], pairs[pair][1]), (db.preGame, db.ABTestType, Tuner.rubberBandingType, db.endlessABTestType1, db.endlessABTestType2));
            }
        }

        [Fact]
        public void LaterShowsDrawOnlyAMissingEndlessPair()
        {
            db.preGame = false;
            db.ABTestType = 3;
            // -1 marks the endless pair as missing while preGame is false and ABTestType is
            // already 3. The expected first value is the first element of the pair drawn from seed
            // 0.
            db.endlessABTestType1 = -1;
            UnityEngine.Random.InitState(0);
            int pair = UnityEngine.Random.Range(0, 5);
            UnityEngine.Random.InitState(0);
            HomeScene home = Script<HomeScene>(s => s.m_canvas = new GameObject("Canvas"));
            home.SetViewActive(true);
            Assert.Equal((3, new[] { 0, 1, 1, 1, 2 }[pair]), (db.ABTestType, db.endlessABTestType1));
            // With both endless fields filled, a second show is expected to change none of the
            // three values.
            db.endlessABTestType1 = 2;
            db.endlessABTestType2 = 2;
            home.SetViewActive(true);
            Assert.Equal((3, 2, 2), (db.ABTestType, db.endlessABTestType1, db.endlessABTestType2));
        }

        [Theory]
        [InlineData(15, 0, new[] { 2 })]
        [InlineData(16, 0, new[] { 2, 3 })]
        [InlineData(45, 0, new[] { 2, 3, 4 })]
        [InlineData(90, 0, new[] { 2, 3, 4, 5, 6, 7 })]
        [InlineData(106, 0, new[] { 2, 3, 4, 5, 6, 7, 8 })]
        [InlineData(10, 30, new[] { 2, 3 })]
        public void DecideLevelLetsInOneMoreTypeAtEachThreshold(int floor, int best, int[] types)
        {
            // Row 2 of LevelUpPoint: 15, 30, 45, 60, 75, 90, 105.
            db.endlessABTestType1 = 2;
            db.endlessHighestScore = best;
            // floorText is private, so it is set to an int through reflection. If the field or
            // DecideLevel were renamed, the lookup would return null and the test would fail with
            // a NullReferenceException.
            BuildInfinity build = new GameObject("Build").AddComponent<BuildInfinity>();
            typeof(BuildInfinity).GetField("floorText", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(build, floor);
            MethodInfo decide = typeof(BuildInfinity).GetMethod("DecideLevel", BindingFlags.NonPublic | BindingFlags.Instance);
            // Seed 1 and 400 draws make the set of distinct types fixed. For example, floor 15
            // yields only type 2, while floor 16 also yields type 3.
            UnityEngine.Random.InitState(1);
            int[] drawn = Enumerable.Range(0, 400).Select(_ => (int)decide.Invoke(build, null)).ToArray();
            Assert.Equal(types, drawn.Distinct().OrderBy(t => t));
            // At floor 10, a best score of 30 is expected to let in type 3. The check that 170 to
            // 230 of the 400 draws are type 3 expects roughly an even split.
            if (best > 0)
            {
                Assert.InRange(drawn.Count(t => t == 3), 170, 230);
            }
        }

        [Theory]
        [InlineData(0, 1, true)]
        [InlineData(1, 1, false)]
        [InlineData(29, 29, true)]
        public void NextShowsBelowTheUnlockedLevelAndOnceTheLastIsUnlocked(int level, int unlocked, bool shown)
        {
            // Level 0 with level 1 unlocked shows Next, level 1 with level 1 unlocked hides it,
            // and level 29 with level 29 unlocked shows it.
            GameScene scene = Script<GameScene>(s => { s.UIObjects = new GameObject("UI"); s.NextButton = new GameObject("Next"); });
            db.GameLevel = level;
            db.UnlockedLevel = unlocked;
            scene.NextBottonCheck();
            Assert.Equal(shown, scene.NextButton.activeSelf);
        }
    }
}

namespace Tests
{
    /// <summary>The rules that show only in a level built and played through the player.</summary>
    public class PlayedRuleTests
    {
        /// <summary>
        /// level is an int, so the concatenated text is valid JSON. It sets both the current and
        /// the unlocked level to level.
        /// </summary>
        private static Play AtLevel(int level) => new Play(gameDb: "{\"GameLevel\":" + level + ",\"UnlockedLevel\":" + level + "}");

        [Theory]
        [InlineData(2, "End0")]
        [InlineData(3, "End1")]
        [InlineData(12, "End2")]
        [InlineData(29, "End3")]
        public void TopGlassFollowsTheLevelsBand(int level, string glass)
        {
            using Play play = AtLevel(level);
            play.ToGame();
            // Unity names an instantiated copy with a trailing "(Clone)". The glass expected for
            // the first cup's parent changes from End0 to End3 across levels 2, 3, 12 and 29.
            Assert.Equal(glass + "(Clone)", (string)play.Static("GlassBall", "instance").CupList[0].transform.parent.gameObject.name);
        }

        [Fact]
        public void DoubleFloorsTakeTwoStepsAndSkipALabel_TheBadgeSitsOnTheFloorAboveTheFirst()
        {
            // Level 10, Jumpy Glass: floors 0 6 6 6 1.
            using Play play = AtLevel(9);
            play.ToGame();
            dynamic cups = play.Static("GlassBall", "instance").CupList;
            // Each step is one cup's height minus the height of the cup below it, rounded to three
            // places. The first step is 5.4 and the three above it are each 10.8.
            float[] steps = Enumerable.Range(0, 4).Select(i => (float)Math.Round(cups[3 - i].transform.position.y - cups[4 - i].transform.position.y, 3)).ToArray();
            Assert.Equal(new[] { 5.4f, 10.8f, 10.8f, 10.8f }, steps);
            // The labels read upward from cup 4 are 4, 3 and then 1.
            string[] labels = Enumerable.Range(0, 3).Select(i => (string)play.Get(play.Get(cups[4 - i], "PlayerCup").LevelText, "UnityEngine.UI.Text").text).ToArray();
            Assert.Equal(new[] { "4", "3", "1" }, labels);
            Assert.Same(cups[3].transform, play.Find("SpecialText").transform.parent);
            Assert.True((bool)play.Find("SpecialImage").activeSelf);
            Assert.Contains("Jumpy Glass", play.Look().Texts);
        }

        [Fact]
        public void CurtainIsPlacedAboveItsFloorInTheWorld()
        {
            // Level 25, Curtain: floors 0 8 8 8 1.
            using Play play = AtLevel(24);
            play.ToGame();
            // The floor is the parent of cup 3. Its SpecialObj is expected under the World object,
            // 1.5 above the floor, with x inside ±5.39.
            dynamic floor = play.Static("GlassBall", "instance").CupList[3].transform.parent;
            dynamic curtain = play.Get(floor.gameObject, "FloorData").SpecialObj.transform;
            Assert.Equal("World", (string)curtain.parent.gameObject.name);
            Assert.Equal(1.5f, (float)(curtain.position.y - floor.position.y), 3);
            Assert.InRange((float)curtain.position.x, -5.39f, 5.39f);
        }

        [Fact]
        public void EndlessPutsNoNarrowCupRightAboveAHighFastOrTiltedOneUpToTheLastThreshold()
        {
            // Row 0 of LevelUpPoint: narrow cups come in past 20, and the rule holds up to 35.
            using Play play = new Play(endless: true, seed: 2, gameDb: "{\"preGame\":false,\"endlessABTestType1\":0,\"endlessABTestType2\":0,\"levelList\":[{}]}");
            play.ToGame();
            dynamic build = play.Static("BuildInfinity", "instance");
            // BuildOtherFloor is started by hand and given 0.1 seconds before the sixteen floors
            // are read. FloorCupList is read in reverse, so floors[0] holds entry 15.
            build.StartCoroutine(build.BuildOtherFloor());
            play.Do("wait 0.1");
            dynamic[] floors = Enumerable.Range(0, 16).Select(i => play.Get(build.FloorCupList[15 - i].transform.parent.gameObject, "FloorData")).ToArray();
            int[] types = floors.Select(f => (int)f.cupType).ToArray();
            int[] labels = floors.Select(f => int.Parse((string)play.Get(f.FloorText, "UnityEngine.UI.Text").text)).ToArray();
            // Requiring at least one type 6 means the seed actually tests the rule. The failure
            // message lists all sixteen types.
            Assert.Contains(6, types);
            for (int i = 1; i < 16; i++)
            {
                Assert.False(types[i] == 6 && labels[i] <= 35 && types[i - 1] >= 3 && types[i - 1] <= 5, string.Join(" ", types));
            }
        }

        [Theory]
        [InlineData(0, 46f, 0f)]
        [InlineData(3, 44f, 0f)]
        [InlineData(9, 58f, 0f)]
        [InlineData(19, 46f, 7.667f)]
        public void PunchFollowsTheCupItLeaves(int level, float up, float side)
        {
            // The first floor above the first is of the level's new type: narrow, high or tilted.
            using Play play = AtLevel(level);
            play.ToGame();
            if (level > 0)
            {
                // TapWhen(true) is set only for levels above 0.
                play.TapWhen(true);
            }
            dynamic body = play.Get(play.Static("GlassBall", "instance").gameObject, "UnityEngine.Rigidbody2D");
            play.Do("tap");
            float vy = 0f, vx = 0f;
            // Samples the ball's velocity over 20 frames of about 1/60 second each. It keeps the
            // pair from the frame with the highest upward speed, compares that peak, and compares
            // the sideways speed without its sign.
            for (int i = 0; i < 20; i++)
            {
                play.Do("wait 0.0167");
                if (body.velocity.y > vy)
                {
                    (vx, vy) = ((float)body.velocity.x, (float)body.velocity.y);
                }
            }
            Assert.Equal(up, vy, 3);
            Assert.Equal(side, Math.Abs(vx), 3);
        }
    }
}
