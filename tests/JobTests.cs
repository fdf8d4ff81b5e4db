// One test for each job of the game, started and played as a user does, through the player.
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
    public class JobTests
    {
        /// <summary>
        /// This is the saved GameDb the endless tests start from. It sets preGame to false and a
        /// best score of 7, which the score bar shows as "BEST: 7". It fixes the two endless A/B
        /// types at 2 and 0, the first at the top of the 0..2 range the home-screen test accepts,
        /// and holds a single empty level entry.
        /// </summary>
        private const string Endless = "{\"preGame\":false,\"endlessABTestType1\":2,\"endlessABTestType2\":0,\"endlessHighestScore\":7,\"levelList\":[{}]}";

        /// <summary>
        /// Building Play runs the game's start with no command, so the home scene's line must
        /// already be in the log and the backdoor's knob switched on.
        /// </summary>
        [Fact]
        public void StartOpensHomeSceneAndArmsTheBackdoorKnob()
        {
            using Play play = new Play();
            Assert.Contains("[screen] HomeScene", play.Log);
            Assert.True(play.Static("TechMgr.Backdoor", "KnobEnabled"));
        }

        [Fact]
        public void HomeScreenDrawsTheGroupsAnimatesAndDropsTheBallInTheCup()
        {
            using Play play = new Play();
            // Two and a quarter seconds pass before the positions below are read.
            play.Do("wait 2.25");
            dynamic db = play.Static("TechMgr.Datastore", "GameDb");
            // With no saved GameDb the start has built one. The rubber-banding type the tuner uses
            // must equal its ABTestType, and each endless A/B type lies in 0..2.
            Assert.False(db.preGame);
            Assert.Equal((int)db.ABTestType, (int)play.Static("Tuner", "rubberBandingType"));
            Assert.InRange((int)db.endlessABTestType1, 0, 2);
            Assert.InRange((int)db.endlessABTestType2, 0, 2);
            // TitleText has reached y 2, to three decimals, while ColorObj may be anywhere in its
            // x range and TapText is scaled above 1.
            Assert.Equal(2f, (float)play.Find("TitleText").transform.position.y, 3);
            Assert.InRange((float)play.Find("ColorObj").transform.position.x, -30.55f, -1f);
            Assert.True(play.Find("TapText").transform.localScale.x > 1f);
            Look look = play.Look();
            Assert.Contains("Tap", look.Texts);
            // Assert.Equal on float arrays is exact, so the ball must rest at exactly x 0.35, y
            // -5.3.
            Assert.Equal(new[] { 0.35f, -5.3f }, look.Ball);
        }

        [Fact]
        public void HomeTapPlaysTheBeerWithItsSoundsThenOpensGameScene()
        {
            using Play play = new Play();
            // Three and a half seconds after the tap, the liqueur image is full and the item is
            // back at scale 1. The further second and a half then lets GameScene open.
            play.Do("wait 2", "tap", "wait 3.5");
            Assert.Equal(1f, (float)play.Get(play.Find("Liqueur"), "UnityEngine.UI.Image").fillAmount);
            Assert.Equal(1f, (float)play.Find("Item").transform.localScale.x);
            play.Do("wait 1.5");
            // Only sound lines and the GameScene line are kept, each trimmed. The first five must
            // come in this order, so all four sounds play before the scene opens, and later sounds
            // are not compared.
            Assert.Equal(new[] { "[sound] Ice5", "[sound] Punch", "[sound] Ice6", "[sound] Pass", "[screen] GameScene" },
                play.Log.Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith("[sound]") || l == "[screen] GameScene").Take(5));
        }

        [Fact]
        public void GameSceneBuildsTheLevelWithItsBannerAndLabels()
        {
            using Play play = new Play();
            // Until polls a tenth of a second at a time, up to 20 seconds, so the half-second wait
            // below counts from about the moment GameScene opened.
            play.Do("wait 2", "tap");
            play.Until("[screen] GameScene");
            play.Do("wait 0.5");
            Look look = play.Look();
            // Look splits the printed texts on " | " in screen order. "LEVEL 1" is the banner,
            // which the next check finds gone three seconds after the scene opened.
            Assert.Equal(new[] { "Level : 1", "Try : 0", "Option", "1", "LEVEL 1" }, look.Texts);
            play.Do("wait 2.5");
            Assert.DoesNotContain("LEVEL 1", play.Look().Texts);
            dynamic cups = play.Static("GlassBall", "instance").CupList;
            // Level one has two cups, and cups[0] sits 5.4 above cups[1], to three decimals.
            Assert.Equal(2, cups.Length);
            Assert.Equal(5.4f, (float)(cups[0].transform.position.y - cups[1].transform.position.y), 3);
            // CupColor gives the two cups the palette's last two colours; CupSpeed the level's speed.
            dynamic bottom = play.Get(play.Get(cups[1].transform.parent.gameObject, "FloorData").CupImage, "UnityEngine.UI.Image").color;
            // The bottom cup's colour is compared exactly, component by component, and alpha is
            // not checked.
            Assert.Equal((1f, 0.44313726f, 0.2509804f), ((float)bottom.r, (float)bottom.g, (float)bottom.b));
            Assert.Equal(1.5f, (float)play.Static("Tuner", "PlayerCupTime"));
        }

        [Fact]
        public void LinedUpTapLandsInTheCupAboveAndScrollsTheWorld()
        {
            using Play play = new Play(gameDb: "{\"GameLevel\":1}");
            play.ToGame();
            // The cup is taken before the tap, so Assert.Same proves the ball ended in that very
            // cup object.
            object above = play.Static("GlassBall", "instance").CupList[1];
            play.TapWhen(true);
            Assert.Same(above, play.Static("GlassBall", "instance").TheCup);
            Look look = play.Look();
            // After landing, the world has scrolled so the new cup sits at y -8.7, to two
            // decimals, and the ball rests 0.7 above the cup's centre at the same x.
            Assert.Equal(-8.7f, look.Cup[1], 2);
            Assert.Equal(new[] { look.Cup[0], look.Cup[1] + 0.7f }, look.Ball);
            Assert.Equal(1, (int)play.Static("GlassBall", "nowCupNumber"));
            // A landing does not count as a try.
            Assert.Contains("Try : 0", look.Texts);
        }

        [Fact]
        public void TopCupWinsSavesAndPostsTheWinAndBuildsTheNextLevel()
        {
            using Play play = new Play();
            play.ToGame();
            play.TapWhen(true);
            Assert.Contains("Level : 2", play.Look().Texts);
            dynamic db = play.Static("TechMgr.Datastore", "GameDb");
            // The win is already saved here: the level's pass count, the unlocked level and the
            // session's result. The last line of analytics.jsonl in the data folder is the win's
            // post.
            Assert.Equal(1, (int)db.levelList[0].passedCount);
            Assert.Equal(1, (int)db.UnlockedLevel);
            Assert.Equal("WIN", (string)db.retrySessionList[0].reachCupTop);
            string post = File.ReadLines(Path.Combine(play.Data, "analytics.jsonl")).Last();
            Assert.Contains("\"confirmedNotRobot\":true", post);
            Assert.Contains("\"reachCupTop\":\"WIN\"", post);
        }

        [Fact]
        public void MissedTapLosesSavesTheTryAndRebuildsTheLevelEasier()
        {
            using Play play = new Play();
            play.ToGame();
            object ball = play.Static("GlassBall", "instance");
            string shown = play.TapWhen(false);
            Assert.Contains("[sound] TouchFloor", shown);
            Assert.Contains("Try : 1", play.Look().Texts);
            dynamic db = play.Static("TechMgr.Datastore", "GameDb");
            Assert.Equal(1, (int)db.levelList[0].retryFirstPass);
            Assert.True((bool)db.retrySessionList[0].isFail);
            Assert.Equal("End", (string)db.retrySessionList[0].reachCupTop);
            Assert.Contains("\"isFail\":true", File.ReadLines(Path.Combine(play.Data, "analytics.jsonl")).Last());
            // Two seconds later the level has been rebuilt with a new ball and a Retry label, and
            // the try count of 1 stays.
            play.Do("wait 2");
            Assert.NotSame(ball, play.Static("GlassBall", "instance"));
            Look look = play.Look();
            Assert.Contains("Retry", look.Texts);
            Assert.Contains("Try : 1", look.Texts);
            int type = play.Static("Tuner", "rubberBandingType");
            // After one failed try the extra time is a single step: the type's maximum extra time
            // divided by its maximum tries, so a maximum of 1 over 4 tries gives 0.25. Type 0 is
            // ruled out, so this run must use a nonzero type, and the ball's new cup is scaled up
            // by the extra size.
            float extra = play.Static("Tuner", "rubberBandingExtraTimeMax")[type] / play.Static("Tuner", "rubberBandingMaxTry")[type];
            Assert.NotEqual(0, type);
            Assert.Equal(extra, (float)play.Static("GameScene", "rubberBandingExtraTime"), 4);
            Assert.Equal(1f + (float)play.Static("GameScene", "rubberBandingExtraSize"), (float)play.Static("GlassBall", "instance").TheCup.transform.localScale.x, 4);
        }
    
        [Fact]
        public void OptionBoardMovesBetweenLevelsRetriesAndGoesHome()
        {
            using Play play = new Play(gameDb: "{\"UnlockedLevel\":2}");
            play.ToGame();
            play.Do("option", "wait 0.5");
            Assert.Equal(new[] { "Level : 1", "Try : 0", "Close", "1", "Next", "Prev", "Retry", "Home" }, play.Look().Texts.Take(8));
            play.Do("next", "wait 0.5");
            Assert.Equal(new[] { "Level : 2", "Try : 0", "Close", "2", "Next" }, play.Look().Texts.Take(5));
            play.Do("prev", "wait 0.5", "prev", "wait 0.5");
            Assert.Equal(new[] { "Level : 3", "Try : 0", "Close", "3", "Prev" }, play.Look().Texts.Take(5));
            object ball = play.Static("GlassBall", "instance");
            // Retry rebuilds the level with a new ball instance.
            play.Do("retry", "wait 0.5");
            Assert.NotSame(ball, play.Static("GlassBall", "instance"));
            play.Do("close", "wait 0.5");
            // After Close the board's Home button is gone, and the home command only prints that
            // no button is there. Do would fail on an "[error]" line, so this is a plain report.
            Assert.DoesNotContain("Home", play.Look().Texts);
            Assert.Contains("no HomeButton on the screen", play.Do("home"));
            // Reopening the board brings Home back, and a second and a half after pressing it
            // HomeScene opens.
            Assert.Contains("[screen] HomeScene", play.Do("option", "wait 0.5", "home", "wait 1.5"));
        }

        [Fact]
        public void EndlessScoresEachFloorAndBuildsTheNextBatchOfFloors()
        {
            // The slowest unlocking keeps tilted and sliding cups, which a straight punch misses, out of these floors.
            using Play play = new Play(endless: true, gameDb: Endless);
            // The saved best of 7 is shown next to a fresh score of 0.
            play.ToGame();
            Assert.Equal(new[] { "SCORE: 0", "BEST: 7" }, play.Look().Texts.Take(2));
            object firstBatch = play.Static("BuildInfinity", "instance").FloorCupList;
            // The floor holding the first batch's cup at index 15 is kept, to check after 24
            // landings that it has been removed.
            dynamic firstFloor = play.Static("BuildInfinity", "instance").FloorCupList[15].transform.parent.gameObject;
            for (int landed = 1; landed <= 24; landed++)
            {
                // Past its cup's first full sweep the combo is lost, so no fly comes in between.
                play.Do("wait 3.5");
                // A cup marked high is worth two points and any other cup one. Both the score
                // field and the SCORE text must grow by that amount.
                bool high = play.Get(play.Static("GlassBallInfinity", "instance").TheCup, "PlayerCup").ifHigh;
                int score = play.Static("GlassBallInfinity", "gamePoint");
                play.TapWhen(true);
                Assert.Equal(score + (high ? 2 : 1), (int)play.Static("GlassBallInfinity", "gamePoint"));
                Assert.Contains("SCORE: " + (score + (high ? 2 : 1)), play.Look().Texts);
                // The eighth landing builds the next batch, so landings 1 to 7 still see the first
                // list object and landings 8 to 24 see a new one.
                Assert.Equal(landed < 8, firstBatch == play.Static("BuildInfinity", "instance").FloorCupList);
            }
            // By the 24th landing the first batch's floor compares equal to null.
            Assert.True(firstFloor == null);
        }
    
        [Fact]
        public void QuickLandingsBuildACombo_ReadyPutsTheStarAbove_ThenTheBallFlies()
        {
            using Play play = new Play(endless: true, gameDb: Endless);
            play.ToGame();
            // With no wait between taps the landings come quickly enough to build the combo, and
            // up to 40 landings are tried before the test fails.
            for (int landed = 0; landed < 40; landed++)
            {
                string shown = play.TapWhen(true);
                dynamic ball = play.Static("GlassBallInfinity", "instance");
                if ((int)play.Static("GlassBallInfinity", "comboCount") == 5)
                {
                    int next = (int)play.Static("GlassBallInfinity", "nowCupNumber") - 1;
                    // When nowCupNumber is 0, next is -1 and the cup above comes from the built
                    // batch: FloorCupList[16 + next], which is index 15.
                    object above = next >= 0 ? ball.CupList[next] : play.Static("BuildInfinity", "instance").FloorCupList[16 + next];
                    Assert.Same(above, ball.TheComboStar.transform.parent.gameObject);
                    // At READY the star sits on that cup, and its image is at scale 2, to one
                    // decimal.
                    Assert.Equal(2f, (float)ball.TheComboStarImage.transform.localScale.x, 1);
                    int score = play.Static("GlassBallInfinity", "gamePoint");
                    shown = play.TapWhen(true);
                    Assert.Contains("[sound] Score", shown);
                    Assert.Equal(0, (int)play.Static("GlassBallInfinity", "comboCount"));
                    // The next landing plays Score, clears the combo and adds at least flyFloor to
                    // the score.
                    Assert.True((int)play.Static("GlassBallInfinity", "gamePoint") >= score + (int)play.Static("Tuner", "flyFloor"));
                    return;
                }
            }
            Assert.Fail("no combo reached READY");
        }

        [Fact]
        public void EndlessGameOverSavesAndPostsTheRunShowsTheScoreAndGoesOnFromZero()
        {
            using Play play = new Play(endless: true);
            play.ToGame();
            play.TapWhen(true);
            play.Do("option", "wait 0.5", "prev", "wait 2.5");
            play.TapWhen(true);
            play.TapWhen(false);
            Look look = play.Look();
            // The last four texts are the game-over panel: title, final score, best and the GoOn
            // label.
            Assert.Equal(new[] { "GAME OVER", "1", "BEST: 1", "GoOn" }, look.Texts.Skip(look.Texts.Length - 4));
            dynamic db = play.Static("TechMgr.Datastore", "GameDb");
            Assert.Equal(1, (int)db.endlessHighestScore);
            Assert.True((bool)db.endlessRetrySessionList[0].newHigh);
            string post = File.ReadLines(Path.Combine(play.Data, "analytics.jsonl")).Last();
            // Unlike the level win's post, this one carries confirmedNotRobot false.
            Assert.Contains("\"confirmedNotRobot\":false", post);
            Assert.Contains("\"score\":1,\"newHigh\":true", post);
            // GoOn starts a new run at score 0 and keeps the best of 1.
            play.Do("goon", "wait 2.5");
            Assert.Equal(new[] { "SCORE: 0", "BEST: 1" }, play.Look().Texts.Take(2));
        }

        [Fact]
        public void ScenesPopUpShowHideCloseAndRestartScreens()
        {
            using Play play = new Play();
            play.Do("wait 0.5");
            Type scenesType = play.Type("Scenes");
            // The game's types live in this Play's own load context. So Scenes is reached by
            // reflection through GameMgr's singleton, and each generic scene method is closed over
            // the scene type loaded there.
            object scenes = ((dynamic)play.Type("Singleton`1").MakeGenericType(play.Type("GameMgr")).GetProperty("Instance").GetValue(null)).Scenes;
            void Call(string method, string scene) => scenesType.GetMethod(method).MakeGenericMethod(play.Type(scene)).Invoke(scenes, null);
            dynamic Live(string scene) => play.Type("UnityEngine.Object").GetMethod("FindObjectOfType").MakeGenericMethod(play.Type(scene)).Invoke(null, null);
            // A hidden popup loads GameScene with its canvas off and prints no screen line.
            // Showing it then prints one, while HomeScene stays alive beneath.
            Call("PopupAndHideScene", "GameScene");
            Assert.DoesNotContain("[screen] GameScene", play.Do("wait 0.1"));
            Assert.False(Live("GameScene").m_canvas.activeSelf);
            Call("PopupAndShowScene", "GameScene");
            Assert.Contains("[screen] GameScene", play.Do("wait 0.1"));
            Assert.NotNull(Live("HomeScene"));
            // The close takes effect by the next wait, after which no HomeScene object is found.
            Call("CloseScene", "HomeScene");
            play.Do("wait 0.1");
            Assert.Null(Live("HomeScene"));
            // RestartScenes opens HomeScene again and leaves no GameScene.
            scenesType.GetMethod("RestartScenes").Invoke(scenes, null);
            Assert.Contains("[screen] HomeScene", play.Do("wait 0.1"));
            Assert.Null(Live("GameScene"));
        }

        [Fact]
        public void BackdoorMenuShowsOnlyAfterTheTestsOwnAuthorization()
        {
            using Play play = new Play();
            play.ToGame();
            Type backdoor = play.Type("TechMgr.Backdoor");
            // Before authorization the menu is empty.
            Assert.Empty(play.Static("TechMgr.Backdoor", "Menu"));
            // The access check itself can't pass here; the test raises the authorized event on its own.
            ((Action)play.Static("TechMgr.Backdoor", "onBackdoorAuthorizedDelegate"))();
            // Once authorized, the menu lists exactly these two keys in this order.
            Assert.Equal(new[] { "[ GameMgr ]", "Test" }, ((System.Collections.IEnumerable)play.Static("TechMgr.Backdoor", "Menu")).Cast<dynamic>().Select(item => (string)item.Key));
            // The log length marks where Press's output starts, so only the Test item's output is
            // compared, and it must be exactly one log line.
            int from = play.Log.Length;
            backdoor.GetMethod("Press").Invoke(null, new object[] { "Test" });
            Assert.Equal("[log] Test", play.Log.Substring(from).Trim());
        }

        [Fact]
        public void ProgressIsSavedOnQuitAndLoadedOnTheNextStart()
        {
            // The first run wins level one, then misses on level two after two and a half seconds.
            // Disposing it sends quit before GameDb.json is read, and its data folder is reused.
            string data;
            using (Play first = new Play(gameDb: "{\"endlessHighestScore\":5}"))
            {
                first.ToGame();
                first.TapWhen(true);
                first.Do("wait 2.5");
                first.TapWhen(false);
                data = first.Data;
            }
            System.Text.Json.JsonElement saved = System.Text.Json.JsonDocument.Parse(File.ReadAllText(Path.Combine(data, "GameDb.json"))).RootElement;
            using Play second = new Play(data: data, seed: 2);
            second.ToGame();
            Assert.Contains("Level : 2", second.Look().Texts);
            dynamic db = second.Static("TechMgr.Datastore", "GameDb");
            Assert.Equal(1, saved.GetProperty("UnlockedLevel").GetInt32());
            foreach (string field in new[] { "GameLevel", "UnlockedLevel", "endlessHighestScore", "ABTestType", "endlessABTestType1", "endlessABTestType2" })
            {
                // GameDb is looked up in the second start's context, and each listed field must
                // equal the file's number.
                Assert.Equal(saved.GetProperty(field).GetInt32(), (int)second.Type("GameDb").GetField(field).GetValue(db));
            }
            Assert.Equal(1, (int)db.levelList[0].passedCount);
            Assert.Equal(1, (int)db.levelList[1].retryFirstPass);
            // Two sessions are kept, one for the win and one for the miss.
            Assert.Equal(2, (int)db.retrySessionList.Count);
        }

        /// <summary>
        /// With fr-FR the region's code is logged. An empty name gives the invariant culture, which
        /// prints no Country Code line, so FirstOrDefault gives null.
        /// </summary>
        [Theory]
        [InlineData("fr-FR", "[log] Country Code FR")]
        [InlineData("", null)]
        public void CountryIsLoggedWhereTheMachineHasARegion(string culture, string logged)
        {
            using Play play = new Play(culture: culture);
            Assert.Equal(logged, play.Log.Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l.Contains("Country Code")));
        }
    }
}
