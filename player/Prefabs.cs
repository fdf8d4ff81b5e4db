// The part the Unity editor plays for the game: the boot scene and every prefab the scripts name,
// built in code with blank art (plain colours, blank sound clips). Prefabs are kept under an
// inactive object, so they stay out of the scene as Unity's assets do. Positions are in canvas
// units, 1/100 of a world unit; floors are 5.4 world units apart.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    /// <summary>
    /// Builds every object the game scripts expect, in code. Build runs once and must run first,
    /// because it fills the static fields below, and the helpers read them: Floor reads redBar,
    /// Hand reads smoke, Ball reads ballMaterial, and InfinityLevel reads star and lucky. Prefabs
    /// go under store. The camera and the GameMgr boot object are made at the scene root and stay
    /// live.
    /// </summary>
    internal static class Prefabs
    {
        /// <summary>
        /// Plain colour shared by floor plates, cups, colour strips, boards and blocks.
        /// </summary>
        private static readonly Color Grey = new Color(0.6f, 0.6f, 0.6f);
        /// <summary>
        /// Parent of every prefab. It is deactivated before anything is put under it, so each
        /// object made under it starts inactive in the hierarchy.
        /// </summary>
        private static Transform store;
        /// <summary>
        /// One bouncy material shared by every glass ball that Ball makes, and also handed to
        /// GameScene.
        /// </summary>
        private static PhysicsMaterial2D ballMaterial;
        /// <summary>
        /// Each of these is built once in Build and shared by reference. For example, every floor's
        /// Floor component points at the same redBar.
        /// </summary>
        private static GameObject redBar, smoke, star, lucky;

        /// <summary>
        /// The order of steps matters: the store comes first because Make parents prefabs under it,
        /// then the shared parts, then the floors, which read redBar. The screens come after that,
        /// since they take the floor arrays. The endless flag picks both the floor order and which
        /// level object GameScreen builds.
        /// </summary>
        internal static void Build(bool endless)
        {
            // A null parent puts the object at the scene root.
            store = Make("Prefabs", null, 0f, 0f).transform;
            store.gameObject.SetActive(false);
            ballMaterial = new PhysicsMaterial2D { name = "BallMaterial", bounciness = 0.5f };
            // A red bar 1400 canvas units wide and 20 high, the same width as a floor plate.
            redBar = Picture(Make("RedBar", store, 0f, 0f), new Color(1f, 0.2f, 0.2f));
            Size(redBar, 1400f, 20f);
            // With x scale 0 the bar starts with no width, so nothing of it shows until its x
            // scale is raised.
            redBar.transform.localScale = new Vector3(0f, 1f, 1f);
            smoke = Picture(Make("SmokePartical", store, 0f, 0f), Color.white);
            star = Picture(Make("StarPartical", store, 0f, 0f), Color.white);
            lucky = Label("LuckyText", store, 0f, 200f, "LUCKY");
            // Zero scale hides the text. Session.Visible also treats a zero scale as off the
            // screen.
            lucky.transform.localScale = Vector3.zero;

            // The index of each name is the FloorType number that Floor receives. Floor tests 0
            // for the first cup's bottom tag, 3 for narrow, 4 for fast, 5 for moving, 6 for high,
            // 7 for tilt and 8 for the curtain. For example, "DoubleFloor" is index 6 and gets a
            // high cup.
            string[] names = { "First", "End", "Basic", "Champagne", "FastWheel", "DoubleMoving", "DoubleFloor", "Tilt", "Curtain" };
            GameObject[] floors = new GameObject[names.Length];
            for (int type = 0; type < names.Length; type++)
            {
                floors[type] = Floor(names[type], type);
            }
            // The four cocktail floors are built as type 1, so each has a plain cup tagged
            // "CupButtom" and no special object.
            GameObject[] cocktails = { Floor("End0", 1), Floor("End1", 1), Floor("End2", 1), Floor("End3", 1) };
            // The endless mode numbers the same floors in its own order.
            GameObject[] endlessFloors = { floors[0], floors[1], floors[2], floors[6], floors[4], floors[7], floors[3], floors[5], floors[8] };

            // Registered under resource paths, so the game's scripts can look the screens up by
            // path.
            Engine.AddResource("Prefabs/Scenes/HomeScene", HomeScreen());
            // Only the endless mode gets the reordered array. The cocktail floors are the same in
            // both modes.
            Engine.AddResource("Prefabs/Scenes/GameScene", GameScreen(endless, endless ? endlessFloors : floors, cocktails));

            GameObject camera = new GameObject("Main Camera");
            // The MainCamera tag is how Unity's Camera.main finds this camera.
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            GameObject boot = new GameObject("GameMgr");
            // The AudioSource is added before Audios because Audios.Init fetches it with
            // GetComponent.
            boot.AddComponent<AudioSource>();
            Audios audios = boot.AddComponent<Audios>();
            // Seven blank clips, named Ice0 to Ice6.
            audios.Ice = new AudioClip[7];
            for (int i = 0; i < audios.Ice.Length; i++)
            {
                audios.Ice[i] = Clip("Ice" + i);
            }
            audios.Punch = Clip("Punch");
            audios.Pass = Clip("Pass");
            audios.TouchFloor = Clip("TouchFloor");
            audios.Score = Clip("Score");
            // GameMgr is added last, so the Audios and Scenes it is given already exist on the
            // same object.
            GameMgr manager = boot.AddComponent<GameMgr>();
            manager.Audios = audios;
            manager.Scenes = boot.AddComponent<Scenes>();
        }

        /// <summary>
        /// A silent clip of one sample on one channel at 44100 Hz, not streamed. Only its name
        /// matters, for the printed sound lines.
        /// </summary>
        private static AudioClip Clip(string name) => AudioClip.Create(name, 1, 1, 44100, false);

        /// <summary>A UI object placed under the parent, its scripts added while it is still asleep there.</summary>
        private static GameObject Make(string name, Transform parent, float x, float y, params Type[] components)
        {
            // The RectTransform is given at creation, so Size and Floor can cast the transform to
            // RectTransform.
            GameObject go = new GameObject(name, typeof(RectTransform));
            // Passing false keeps the local values, so the x and y set next are in the parent's
            // canvas units.
            go.transform.SetParent(parent, false);
            go.transform.localPosition = new Vector3(x, y, 0f);
            foreach (Type type in components)
            {
                // Each component type is added in the order given, after the object is already
                // placed under its parent.
                go.AddComponent(type);
            }
            return go;
        }

        /// <summary>
        /// Returns the same object, so calls can nest, as in Solid(Picture(Make(...))).
        /// </summary>
        private static GameObject Picture(GameObject go, Color color)
        {
            go.AddComponent<Image>().color = color;
            return go;
        }

        private static GameObject Label(string name, Transform parent, float x, float y, string text)
        {
            GameObject go = Make(name, parent, x, y);
            // The label has no size or font set, only its text.
            go.AddComponent<Text>().text = text;
            return go;
        }

        /// <summary>
        /// The cast holds only for objects made by Make, which all have a RectTransform.
        /// </summary>
        private static void Size(GameObject go, float width, float height) => ((RectTransform)go.transform).sizeDelta = new Vector2(width, height);

        /// <summary>
        /// The collider size is in the object's local canvas units. A trigger only reports
        /// contacts, while a non-trigger collider blocks the ball.
        /// </summary>
        private static GameObject Solid(GameObject go, string tag, float width, float height, bool trigger)
        {
            go.tag = tag;
            BoxCollider2D box = go.AddComponent<BoxCollider2D>();
            box.size = new Vector2(width, height);
            box.isTrigger = trigger;
            return go;
        }

        /// <summary>
        /// Returns the object itself, not the collider, so callers that need the collider fetch it
        /// with GetComponent.
        /// </summary>
        private static GameObject Round(GameObject go, string tag, float radius, bool trigger)
        {
            go.tag = tag;
            CircleCollider2D circle = go.AddComponent<CircleCollider2D>();
            circle.radius = radius;
            circle.isTrigger = trigger;
            return go;
        }

        /// <summary>A canvas is 100 canvas units to the world unit, its screen 2272 units high.</summary>
        private static GameObject Canvas(Transform parent)
        {
            // Scaling by 0.01 gives 100 canvas units per world unit. For example, a local y of 540
            // under it lies 5.4 world units up, which is one floor's spacing.
            GameObject canvas = Make("Canvas", parent, 0f, 0f, typeof(Canvas));
            canvas.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
            return canvas;
        }

        private static GameObject Ball(Transform parent, float x, float y)
        {
            // Plain white placeholder art.
            GameObject ball = Picture(Make("GlassBall", parent, x, y), Color.white);
            // The ball starts at zero scale, so it is hidden and Session.Visible counts it as off
            // the screen.
            ball.transform.localScale = Vector3.zero;
            // With zero gravity the ball does not fall by itself. It moves only when pushed or
            // when a script changes this.
            ball.AddComponent<Rigidbody2D>().gravityScale = 0f;
            // A radius of 35 gives a ball 70 canvas units across. The shared material gives it
            // bounciness 0.5 against the cup colliders.
            Round(ball, "GlassBall", 35f, false).GetComponent<CircleCollider2D>().sharedMaterial = ballMaterial;
            return ball;
        }

        /// <summary>The punching hand, resting at -90 degrees, with the spot its smoke comes from.</summary>
        private static GameObject Hand(Transform parent)
        {
            // Placed 300 right of and 500 below its parent's origin.
            GameObject hand = Picture(Make("Hand", parent, 300f, -500f), Color.white);
            hand.transform.eulerAngles = new Vector3(0f, 0f, -90f);
            HandSmoke handSmoke = hand.AddComponent<HandSmoke>();
            // The smoke spot is a child at the hand's own origin, so it turns and moves with the
            // hand.
            handSmoke.ParticalSpot = Make("ParticalSpot", hand.transform, 0f, 0f);
            // The shared smoke prefab, not a copy per hand.
            handSmoke.SmokePartical = smoke;
            return hand;
        }

        private static void Walls(Transform parent)
        {
            // Centred at x ±689 and 100 wide, each wall's inner face is at ±639. That is the
            // half-width of the 1278-unit screen. They are triggers, so they report the ball
            // rather than stop it.
            Solid(Make("Wall", parent, -689f, 0f), "Wall", 100f, 10000f, true);
            Solid(Make("Wall", parent, 689f, 0f), "Wall", 100f, 10000f, true);
        }

        /// <summary>
        /// A cup 200 wide and 120 high (narrow: 130 by 240; high: 200 by 160) with its pivot at its
        /// foot; the ball rests in it 70 above the foot (narrow 170, high 130).
        /// </summary>
        private static GameObject Cup(Transform parent, float y, string bottomTag, bool narrow, bool high, out GameObject[] boxes, out GameObject[] circles)
        {
            // Narrow is tested before high, so a cup that is both gets the narrow sizes. Traced:
            // narrow gives 130, 240 and 170; high gives 200, 160 and 130; otherwise 200, 120 and
            // 70.
            float width = narrow ? 130f : 200f, height = narrow ? 240f : high ? 160f : 120f, rest = narrow ? 170f : high ? 130f : 70f;
            // The cup object is placed at height y under its parent. Its children are laid out
            // upward from this point.
            GameObject cup = Picture(Make("Cup", parent, 0f, y), Grey);
            Size(cup, width, height);
            // CupImage must stay the cup's first child, because Floor and HomeScreen fetch it with
            // GetChild(0). Centred at height/2, it runs from the foot to the cup's top.
            Size(Picture(Make("CupImage", cup.transform, 0f, height / 2f), Color.white), width, height);
            // For the default cup, the bottom collider sits at 70 - 45 = 25 and is 180 wide. The
            // two side edges stand at x ±100, centred at 55 and 110 high, so they span 0 to 110.
            boxes = new[]
            {
                Solid(Make("Buttom", cup.transform, 0f, rest - 45f), bottomTag, width - 20f, 20f, false),
                Solid(Make("Edge", cup.transform, -width / 2f, (height - 10f) / 2f), "CupEdge", 20f, height - 10f, false),
                Solid(Make("Edge", cup.transform, width / 2f, (height - 10f) / 2f), "CupEdge", 20f, height - 10f, false)
            };
            // A rim circle of radius 10 caps the top of each edge, at height - 10, so the ball
            // rolls off the corner instead of catching on it.
            circles = new[]
            {
                Round(Make("Rim", cup.transform, -width / 2f, height - 10f), "CupEdge", 10f, false),
                Round(Make("Rim", cup.transform, width / 2f, height - 10f), "CupEdge", 10f, false)
            };
            return cup;
        }

        /// <summary>One floor, by the level mode's FloorType: its plate, its cup and its special object.</summary>
        private static GameObject Floor(string name, int type)
        {
            // Only type 3 is narrow and only type 6 is high. The two never both hold here.
            bool narrow = type == 3, high = type == 6;
            GameObject root = Make(name, store, 0f, 0f);
            // The plate is 1400 wide, wider than the 1278-unit screen, and a trigger, so the ball
            // passes through it while contacts are still reported.
            GameObject plate = Solid(Picture(Make("Floor", root.transform, 0f, 0f), Grey), "Floor", 1400f, 20f, true);
            // Only the "First" floor, type 0, tags its cup bottom "FirstCupButtom". The cup's foot
            // sits 10 above the plate's centre.
            GameObject cup = Cup(root.transform, 10f, type == 0 ? "FirstCupButtom" : "CupButtom", narrow, high, out GameObject[] boxes, out GameObject[] circles);
            cup.tag = "Cup";
            Floor floor = plate.AddComponent<Floor>();
            floor.RedBar = redBar;
            floor.CupCollidersBox = boxes;
            floor.CupCollidersCircle = circles;
            // The height is read back from the size Cup set. For example, a default cup gives 120.
            float height = ((RectTransform)cup.transform).sizeDelta.y;
            // The bar lies 80 above the cup's top, at 200 for a default cup. At 4000 wide it spans
            // far past the screen.
            GameObject bar = Solid(Make("EnableBar", cup.transform, 0f, height + 80f), "EnableBar", 4000f, 10f, true);
            EnableBar enableBar = bar.AddComponent<EnableBar>();
            // The Floor and EnableBar components hold the same collider arrays, not copies.
            enableBar.CupCollidersBox = boxes;
            enableBar.CupCollidersCircle = circles;
            // An empty text 50 below the cup's foot. PlayerCup and FloorData both refer to this
            // same object.
            GameObject text = Label("LevelText", cup.transform, 0f, -50f, string.Empty);

            PlayerCup playerCup = cup.AddComponent<PlayerCup>();
            // PlayerCup is added disabled.
            playerCup.enabled = false;
            playerCup.Floor = plate;
            playerCup.LevelText = text;
            playerCup.EnableBar = bar;
            playerCup.ifNarrow = narrow;
            playerCup.ifHigh = high;
            // Only one of these flags is set per type: 4 is fast and 7 is tilt.
            playerCup.ifFast = type == 4;
            playerCup.ifTilt = type == 7;
            // Two fully transparent images, one at the cup and one 760 to its right, both 60 above
            // the foot.
            playerCup.ComboObj = new[] { Picture(Make("ComboObj", cup.transform, 0f, 60f), new Color(1f, 1f, 1f, 0f)), Picture(Make("ComboObj", cup.transform, 760f, 60f), new Color(1f, 1f, 1f, 0f)) };
            if (high)
            {
                playerCup.Spring = new[] { Picture(Make("Spring", cup.transform, 0f, 20f), Color.white), Picture(Make("Spring", cup.transform, 0f, 40f), Color.white) };
                // Only the first of the two springs starts active.
                playerCup.Spring[1].SetActive(false);
            }
            if (type == 5)
            {
                // Only type 5, "DoubleMoving", gets a MovingCup.
                cup.AddComponent<MovingCup>();
            }

            FloorData data = root.AddComponent<FloorData>();
            data.Cup = cup;
            data.FloorText = text;
            // GetChild(0) relies on Cup having created CupImage first.
            data.CupImage = cup.transform.GetChild(0).gameObject;
            if (high)
            {
                // The fake cup on the floor a high cup skips.
                data.SpecialObj = Solid(Picture(Make("FakeCup", root.transform, 0f, 540f), Color.white), "Untagged", 200f, 120f, true);
                // At 540 the fake cup stands one floor (5.4 world units) above this floor's plate.
                // As a trigger 200 by 120, it does not hold the ball.
                data.SpecialObj.AddComponent<FakeCup>();
            }
            else if (type == 8)
            {
                // For type 8 a grey curtain stands 690 up, above the 540 of the next floor.
                data.SpecialObj = Picture(Make("Curtain", root.transform, 0f, 690f), Grey);
            }
            return root;
        }

        private static GameObject HomeScreen()
        {
            GameObject root = Make("HomeScene", store, 0f, 0f);
            // m_canvas is set to this canvas below. Session.Step reports the screen once the
            // canvas's own active flag is on.
            GameObject canvas = Canvas(root.transform);
            // The second strip is 3055 to the right, well beyond the 1278-wide screen.
            GameObject[] strips = { Picture(Make("ColorObj", canvas.transform, 0f, 1000f), Grey), Picture(Make("ColorObj", canvas.transform, 3055f, 1000f), Grey) };
            // The world is shifted 1278 right, one screen width.
            GameObject world = Make("World", canvas.transform, 1278f, 0f);
            // The collider arrays are discarded because nothing on the home screen reads them.
            GameObject cup = Cup(world.transform, -600f, "FirstCupButtom", false, false, out _, out _);
            GameObject[] liqueur = { Picture(Make("Liqueur", cup.transform, 0f, 50f), Color.white), Picture(Make("Liqueur", cup.transform, 0f, 70f), Color.white) };
            GameObject[] items = { Picture(Make("Item", world.transform, -300f, -500f), Color.white), Picture(Make("Item", world.transform, 300f, -300f), Color.white) };
            foreach (GameObject go in liqueur)
            {
                // Both liqueur images start empty.
                go.GetComponent<Image>().fillAmount = 0f;
            }
            foreach (GameObject go in items)
            {
                // The items start at zero scale, hidden.
                go.transform.localScale = Vector3.zero;
            }
            GameObject ball = Ball(world.transform, 35f, -200f);
            ball.name = "HomeBall";
            // The home ball drops the shared bouncy material, so its collider falls back to the
            // default physics material.
            ball.GetComponent<CircleCollider2D>().sharedMaterial = null;
            HomeBall homeBall = ball.AddComponent<HomeBall>();
            homeBall.TheCup = cup;
            // GetChild(0) is the CupImage that Cup made first.
            homeBall.TheCupImage = cup.transform.GetChild(0).gameObject;
            homeBall.Hand = Hand(world.transform);
            homeBall.World = world;
            // A trigger circle of radius 200. The Untagged tag overrides nothing that other code
            // checks here.
            GameObject title = Round(Picture(Make("TitleText", canvas.transform, 0f, 1150f), Color.white), "Untagged", 200f, true);
            title.AddComponent<TitleText>();

            HomeScene home = root.AddComponent<HomeScene>();
            home.m_canvas = canvas;
            home.ColorObj = strips;
            home.TapText = Label("TapText", canvas.transform, 0f, -900f, "Tap");
            home.TitleText = title;
            home.World = world;
            home.Liqueur = liqueur;
            home.Item = items;
            return root;
        }

        private static GameObject GameScreen(bool endless, GameObject[] floors, GameObject[] cocktails)
        {
            GameObject root = Make("GameScene", store, 0f, 0f);
            GameObject canvas = Canvas(root.transform);
            // A Tuner component is placed under the canvas.
            Make("Tuner", canvas.transform, 0f, 0f, typeof(Tuner));
            GameScene scene = root.AddComponent<GameScene>();
            scene.m_canvas = canvas;
            scene.BallMaterial = ballMaterial;
            // The UI group is shifted 1278 left, one screen width. The labels below are placed
            // relative to it.
            scene.UIObjects = Make("UIObjects", canvas.transform, -1278f, 0f);
            scene.TopLevelText = Label("TopLevelText", scene.UIObjects.transform, -300f, 1050f, string.Empty);
            scene.TopTryText = Label("TopTryText", scene.UIObjects.transform, -300f, 950f, string.Empty);
            scene.OptionButton = Label("OptionButton", scene.UIObjects.transform, 450f, 1050f, "Option");
            // Option and Close share the same spot. Close starts inactive, so GameObject.Find, and
            // so Session.Press, cannot reach it yet.
            scene.CloseOptionButton = Label("CloseOptionButton", scene.UIObjects.transform, 450f, 1050f, "Close");
            scene.CloseOptionButton.SetActive(false);
            // Off the top of the screen until OpenOption brings it 6 down.
            scene.OptionBoard = Picture(Make("OptionBoard", canvas.transform, 0f, 1600f), Grey);
            scene.LevelText = Label("LevelText", scene.OptionBoard.transform, 0f, 100f, string.Empty);
            scene.NextButton = Label("NextButton", scene.OptionBoard.transform, 300f, -100f, "Next");
            // These three option-board buttons are not stored in fields. Session reaches them only
            // by name.
            Label("PrevButton", scene.OptionBoard.transform, -300f, -100f, "Prev");
            Label("BoardRetryButton", scene.OptionBoard.transform, 0f, -100f, "Retry");
            Label("HomeButton", scene.OptionBoard.transform, 0f, -220f, "Home");
            scene.RetryButton = Label("RetryButton", canvas.transform, 0f, -300f, "Retry");
            // Starts inactive, so the retry command falls back to the board's retry button.
            scene.RetryButton.SetActive(false);
            // At 1136, half of the 2272-high screen, the image's centre sits on the screen's top
            // edge.
            scene.FadeImage = Picture(Make("FadeImage", canvas.transform, 0f, 1136f), Grey);
            scene.StartBar = Picture(Make("StartBar", canvas.transform, 0f, -1000f), Grey);
            scene.BossText = Label("BossText", canvas.transform, 0f, 300f, "Clear");
            scene.BossText.transform.localScale = Vector3.zero;
            // At 2500 this image starts above the screen.
            scene.HomeSceneBlockImage = Picture(Make("HomeSceneBlockImage", canvas.transform, 0f, 2500f), Grey);
            // White with zero alpha, invisible at first.
            GameObject white = Picture(Make("WhiteImage", canvas.transform, 0f, 0f), new Color(1f, 1f, 1f, 0f));
            GameObject levels = Make("Levels", canvas.transform, 0f, 0f);
            if (endless)
            {
                CreateLevelInfinity create = levels.AddComponent<CreateLevelInfinity>();
                create.WhiteImage = white;
                create.InfinityLevel = InfinityLevel();
                create.FloorPrefab = floors;
                create.CocktailFloorPrefab = cocktails;
                create.ResultButton = Make("ResultButton", canvas.transform, 0f, 0f);
                create.GameOverTitle = Label("GameOverTitle", create.ResultButton.transform, 0f, 500f, "GAME OVER");
                create.GameOverPoint = Label("GameOverPoint", create.ResultButton.transform, 0f, 200f, string.Empty);
                create.HighPoint = Label("HighPoint", create.ResultButton.transform, 0f, -100f, string.Empty);
                foreach (GameObject text in new[] { create.GameOverTitle, create.GameOverPoint, create.HighPoint })
                {
                    // Zero alpha keeps these result texts out of what Session.Look reports.
                    text.GetComponent<Text>().color = new Color(1f, 1f, 1f, 0f);
                }
                Label("GoOnButton", create.ResultButton.transform, 0f, -400f, "GoOn");
                // The result group, and the GoOnButton under it, start inactive and cannot be
                // pressed.
                create.ResultButton.SetActive(false);
            }
            else
            {
                // In the level mode the white image starts inactive.
                white.SetActive(false);
                CreateLevel create = levels.AddComponent<CreateLevel>();
                create.WhiteImage = white;
                create.ModelLevel = ModelLevel();
                create.FloorPrefab = floors;
                create.CocktailFloorPrefab = cocktails;
                // Placed 1080 to the right of the canvas centre.
                create.LevelBlock = Picture(Make("LevelBlock", canvas.transform, 1080f, 0f), Grey);
                create.LevelBlockText = Label("LevelBlockText", canvas.transform, 1080f, 100f, string.Empty);
                create.LevelBlockText2 = Label("LevelBlockText2", canvas.transform, 1080f, -100f, string.Empty);
            }
            return root;
        }

        /// <summary>The level mode's level: the floors are built 8.8 below the middle of the screen.</summary>
        private static GameObject ModelLevel()
        {
            GameObject root = Make("ModelLevel", store, 0f, 0f);
            GameObject world = Make("World", root.transform, 0f, 0f);
            // At -880 canvas units under a world at the origin, which is 8.8 world units down once
            // the level sits in the 0.01-scaled canvas.
            BuildFloors build = Make("BuildFloors", world.transform, 0f, -880f, typeof(BuildFloors)).GetComponent<BuildFloors>();
            build.SpecialText = Label("SpecialText", world.transform, 0f, 0f, string.Empty);
            build.SpecialImage = Picture(Make("SpecialImage", world.transform, 0f, 0f), Color.white);
            // The special image starts inactive.
            build.SpecialImage.SetActive(false);
            // The ball is a child of the level's root, not of the world, 570 below the origin.
            build.TheGlassBall = Ball(root.transform, 0f, -570f);
            GlassBall ball = build.TheGlassBall.AddComponent<GlassBall>();
            build.TheGlassBall.AddComponent<CupColor>();
            ball.World = world;
            // The hand also sits under the root, at 300 right and 500 down.
            ball.Hand = Hand(root.transform);
            ball.StarPartical = star;
            // The walls belong to the level, so only the game screen has them.
            Walls(root.transform);
            return root;
        }

        private static GameObject InfinityLevel()
        {
            GameObject root = Make("InfinityLevel", store, 0f, 0f);
            GameObject world = Make("World", root.transform, 0f, 0f);
            // The same layout as ModelLevel: the builder 880 down, the ball 570 down.
            BuildInfinity build = Make("BuildInfinity", world.transform, 0f, -880f, typeof(BuildInfinity)).GetComponent<BuildInfinity>();
            build.GlassBall = Ball(root.transform, 0f, -570f);
            GlassBallInfinity ball = build.GlassBall.AddComponent<GlassBallInfinity>();
            build.GlassBall.AddComponent<CupColorInfinity>();
            ball.World = world;
            ball.Hand = Hand(root.transform);
            ball.StarPartical = star;
            ball.LuckyText = lucky;
            ball.EffectBar = new GameObject[2];
            for (int i = 0; i < ball.EffectBar.Length; i++)
            {
                // Bars at x ±600, inside the walls' inner faces at ±639. Their centres are at y
                // -1136, the screen's bottom edge.
                ball.EffectBar[i] = Picture(Make("EffectBar", root.transform, i == 0 ? -600f : 600f, -1136f, typeof(EffectBar)), Color.white);
                // At 2272 high each bar is one screen tall.
                Size(ball.EffectBar[i], 20f, 2272f);
                // With y scale 0 the bars start with no height.
                ball.EffectBar[i].transform.localScale = new Vector3(1f, 0f, 1f);
            }
            ball.ComboTextOnBall = Label("ComboTextOnBall", root.transform, 0f, 0f, string.Empty);
            ball.ComboTextOnBall.transform.localScale = Vector3.zero;
            ball.TheComboStar = Make("TheComboStar", root.transform, 0f, 0f);
            // Both fields refer to the same object.
            ball.ComboStarGroup = ball.TheComboStar;
            // A trigger circle of radius 60 tagged "ComboStar", placed as a child of the star
            // object.
            ball.TheComboStarImage = Round(Picture(Make("ComboStar", ball.TheComboStar.transform, 0f, 0f), Color.white), "ComboStar", 60f, true);
            // The star image starts at zero scale, hidden.
            ball.TheComboStarImage.transform.localScale = Vector3.zero;
            ball.TheComboStarImage.AddComponent<ComboStar>();
            Walls(root.transform);
            return root;
        }
    }
}
