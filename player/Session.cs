// One run of the game with Unity's part played here: frames at 60 per second of game time on a
// 1080x1920 screen; it prints each screen shown, each log line and each sound, and carries out the
// typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    /// <summary>
    /// Holds the output writer, the mode and the set of screens already reported. The constructor
    /// hooks the log and sound events, builds the prefabs, then runs frames until a screen shows.
    /// Execute then handles one typed command at a time.
    /// </summary>
    public sealed class Session
    {
        /// <summary>
        /// One frame is 1/60 of a second of game time. Wait and the constructor advance time only
        /// in whole frames.
        /// </summary>
        private const float Frame = 1f / 60f;
        private readonly TextWriter output;
        private readonly bool endless;
        /// <summary>
        /// Each scene is printed once: HashSet.Add returns false for a scene already seen.
        /// </summary>
        private readonly HashSet<BaseScene> shown = new HashSet<BaseScene>();

        public Session(TextWriter output, bool endless, int? seed)
        {
            this.output = output;
            this.endless = endless;
            Screen.SetResolution(1080, 1920, true);
            if (seed.HasValue)
            {
                // Without a seed, Random is left in its default state.
                UnityEngine.Random.InitState(seed.Value);
            }
            // Only LogType.Log prints as "[log]". Warnings, errors, asserts and exceptions all
            // print as "[error]".
            Application.logMessageReceived += (line, stackTrace, type) => output.WriteLine((type == LogType.Log ? "[log] " : "[error] ") + line);
            Engine.SoundPlayed += clip => output.WriteLine("[sound] " + clip);
            Prefabs.Build(endless);
            // Runs at most 60 frames, one second, and stops as soon as any screen has been
            // reported.
            for (int i = 0; i < 60 && shown.Count == 0; i++)
            {
                Step();
            }
        }

        /// <summary>Carries out one command; false once the game has quit.</summary>
        public bool Execute(string line)
        {
            // Removing empty entries lets repeated spaces pass. A blank line yields no words and
            // falls to the "" case.
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            switch (words.Length == 0 ? string.Empty : words[0])
            {
                case "":
                    break;
                case "tap":
                    Tap();
                    break;
                case "wait":
                    // The invariant culture makes "0.5" parse the same under any locale. A missing
                    // or bad number only prints the hint.
                    if (words.Length < 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
                    {
                        output.WriteLine("wait takes the seconds to wait");
                        break;
                    }
                    // The seconds are rounded to whole frames: wait 1 runs 60 steps and wait 0.01
                    // runs 1. A zero or negative wait runs none.
                    for (int i = (int)Math.Round(seconds / Frame); i > 0; i--)
                    {
                        Step();
                    }
                    break;
                case "option":
                    Press("OptionButton", () => GameScene.instance.OpenOption());
                    break;
                case "close":
                    Press("CloseOptionButton", () => GameScene.instance.CloseOption());
                    break;
                case "next":
                    Press("NextButton", () => { if (endless) CreateLevelInfinity.instance.fastCreateLevel(); else CreateLevel.instance.fastCreateLevel(); });
                    break;
                case "prev":
                    Press("PrevButton", () => { if (endless) CreateLevelInfinity.instance.fastPrevLevel(); else CreateLevel.instance.fastPrevLevel(); });
                    break;
                case "retry":
                    // The retry button under the canvas is used when it is on view. Otherwise the
                    // one on the option board is used.
                    Press(OnView("RetryButton") ? "RetryButton" : "BoardRetryButton", () => { if (endless) CreateLevelInfinity.instance.RestartLevel(); else CreateLevel.instance.RestartLevel(); });
                    break;
                case "home":
                    Press("HomeButton", () => GameScene.instance.GoHome());
                    break;
                case "goon":
                    // Only the endless mode builds a GoOnButton, so in the level mode Press
                    // reports it missing.
                    Press("GoOnButton", () => CreateLevelInfinity.instance.GoOn());
                    break;
                case "look":
                    Look();
                    break;
                case "quit":
                    Application.Quit();
                    // Returning false ends the read loop in Program.Main.
                    return false;
                default:
                    output.WriteLine("unknown command: " + words[0]);
                    break;
            }
            return true;
        }

        private void Step()
        {
            Engine.Step(Frame);
            foreach (BaseScene scene in UnityEngine.Object.FindObjectsOfType<BaseScene>())
            {
                // activeSelf reads the canvas's own flag, not whether its parents are active.
                if (scene.m_canvas.activeSelf && shown.Add(scene))
                {
                    output.WriteLine("[screen] " + scene.name);
                }
            }
        }

        /// <summary>The screen tap goes to the live ball.</summary>
        private void Tap()
        {
            // The endless ball is tried first, then the level ball, then the home ball. A tap with
            // none of them does nothing.
            if (GlassBallInfinity.instance != null)
            {
                GlassBallInfinity.instance.ShootBallBasic();
            }
            else if (GlassBall.instance != null)
            {
                GlassBall.instance.ShootBallBasic();
            }
            else if (HomeBall.instance != null)
            {
                HomeBall.instance.ShootBallBasic();
            }
        }

        private static bool OnView(string name)
        {
            // GameObject.Find returns only active objects, so an inactive button counts as off the
            // screen.
            GameObject button = GameObject.Find(name);
            return button != null && Visible(button.transform);
        }

        private static bool Visible(Transform t)
        {
            Vector3 at = t.position, scale = t.lossyScale;
            // The half-width in world units is Screen.width / (Screen.height / 2272) / 200. At
            // 1080x1920 that is 1278 / 200 = 6.39. The half-height is 2272 / 200 = 11.36. A zero
            // scale on either axis counts as hidden.
            return Math.Abs(at.x) <= Screen.width / (Screen.height / 2272f) / 200f && Math.Abs(at.y) <= 11.36f && scale.x != 0f && scale.y != 0f;
        }

        /// <summary>A button works only while it is on the screen, as for a user.</summary>
        private void Press(string name, Action onClick)
        {
            if (OnView(name))
            {
                onClick();
            }
            else
            {
                output.WriteLine("no " + name + " on the screen");
            }
        }

        /// <summary>Prints the texts on view, then where the ball, its cup and the cup above are.</summary>
        private void Look()
        {
            List<string> texts = new List<string>();
            foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
            {
                // Rich-text tags are removed, so only the shown words are compared and printed.
                string shownText = Regex.Replace(text.text, "<[^>]*>", string.Empty);
                if (text.enabled && shownText != string.Empty && text.color.a > 0f && Visible(text.transform))
                {
                    texts.Add(shownText);
                }
            }
            output.WriteLine("texts: " + string.Join(" | ", texts));
            GameObject ball = null, cup = null, above = null;
            if (GlassBallInfinity.instance != null)
            {
                ball = GlassBallInfinity.instance.gameObject;
                cup = GlassBallInfinity.instance.TheCup;
                // A negative index means the cup above comes from the builder's list instead. For
                // example, nowCupNumber 0 gives next -1, which reads FloorCupList[15].
                int next = GlassBallInfinity.nowCupNumber - 1;
                above = next >= 0 ? At(GlassBallInfinity.instance.CupList, next) : At(BuildInfinity.instance.FloorCupList, 16 + next);
            }
            else if (GlassBall.instance != null)
            {
                ball = GlassBall.instance.gameObject;
                cup = GlassBall.instance.TheCup;
                above = At(GlassBall.instance.CupList, GlassBall.nowCupNumber - 1);
            }
            else if (HomeBall.instance != null)
            {
                ball = HomeBall.instance.gameObject;
                cup = HomeBall.instance.TheCup;
            }
            output.WriteLine("ball: " + Where(ball));
            output.WriteLine("cup: " + Where(cup));
            output.WriteLine("above: " + Where(above));
        }

        /// <summary>
        /// A null list or an out-of-range index gives null, which Where prints as "none".
        /// </summary>
        private static GameObject At(GameObject[] list, int index) => list != null && index >= 0 && index < list.Length ? list[index] : null;

        private static string Where(GameObject go)
        {
            // World position with two decimals, in the invariant culture so the decimal point is
            // always ".".
            return go == null ? "none" : string.Format(CultureInfo.InvariantCulture, "x {0:F2} y {1:F2}", go.transform.position.x, go.transform.position.y);
        }
    }
}
