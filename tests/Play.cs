// Starts the game as the player program does, in a load context of its own, so that each start
// has the game's static state new, as a new process would. The data folder is a new temporary one
// unless given; gameDb, when given, is the saved GameDb the start finds there.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Text.RegularExpressions;
using System.Threading;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public sealed class Look
    {
        public string[] Texts;
        public float[] Ball, Cup, Above;
    }

    public sealed class Play : IDisposable
    {
        private sealed class Context : AssemblyLoadContext
        {
            public Context() : base(true) { }

            protected override Assembly Load(AssemblyName name)
            {
                string path = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
                return name.Name == "Game" || name.Name == "UnityEngine" ? LoadFromAssemblyPath(path) : null;
            }
        }

        private readonly Context context = new Context();
        private readonly StringWriter output = new StringWriter();
        private readonly object session;
        private readonly MethodInfo execute;
        public readonly string Data;

        public Play(bool endless = false, string data = null, int seed = 1, string culture = "en-US", string gameDb = null)
        {
            Data = data ?? Directory.CreateTempSubdirectory("game").FullName;
            if (gameDb != null)
            {
                File.WriteAllText(Path.Combine(Data, "GameDb.json"), gameDb);
            }
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", Data);
            Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
            Type type = context.LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, "player.dll")).GetType("Player.Session");
            session = Activator.CreateInstance(type, output, endless, (int?)seed);
            execute = type.GetMethod("Execute");
        }

        /// <summary>All the game has printed so far.</summary>
        public string Log => output.ToString();

        /// <summary>Runs the commands, one a line, and returns what they printed; a script's exception fails the test.</summary>
        public string Do(params string[] commands)
        {
            int from = output.GetStringBuilder().Length;
            foreach (string command in commands)
            {
                execute.Invoke(session, new object[] { command });
            }
            string printed = output.ToString().Substring(from);
            Xunit.Assert.DoesNotContain("[error]", printed);
            return printed;
        }

        public Look Look()
        {
            string seen = Do("look");
            float[] At(string what)
            {
                Match m = Regex.Match(seen, what + @": x (\S+) y (\S+)");
                return m.Success ? new[] { float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture), float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture) } : null;
            }
            string texts = Regex.Match(seen, "texts: (.*)").Groups[1].Value.TrimEnd();
            return new Look { Texts = texts.Split(" | "), Ball = At("ball"), Cup = At("cup"), Above = At("above") };
        }

        /// <summary>A type of the game or of the engine, as this start loaded it.</summary>
        public Type Type(string name) => context.Assemblies.Select(a => a.GetType(name)).First(t => t != null);

        /// <summary>A static field or property of the game's or engine's type.</summary>
        public dynamic Static(string type, string member)
        {
            Type t = Type(type);
            FieldInfo field = t.GetField(member);
            return field != null ? field.GetValue(null) : t.GetProperty(member).GetValue(null);
        }

        public dynamic Find(string name) => Type("UnityEngine.GameObject").GetMethod("Find").Invoke(null, new object[] { name });

        /// <summary>The object's component of the named type.</summary>
        public dynamic Get(object gameObject, string type) => gameObject.GetType().GetMethod("GetComponent").MakeGenericMethod(Type(type)).Invoke(gameObject, null);

        /// <summary>Plays the home screen's throw through to GameScene, then waits for the ball to land in its first cup.</summary>
        public void ToGame()
        {
            Do("wait 2", "tap");
            Until("[screen] GameScene");
            Do("wait 2.5");
        }

        /// <summary>Waits a tenth of a second at a time, up to 20 seconds, until the game prints the text.</summary>
        public void Until(string text)
        {
            for (int i = 0; i < 200 && !Log.Contains(text); i++)
            {
                Do("wait 0.1");
            }
            Xunit.Assert.Contains(text, Log);
        }

        /// <summary>
        /// Taps, as a user would, when the ball's cup is about to pass under the cup above (lined
        /// up) or far from it; the ball leaves the cup about four frames after the tap.
        /// </summary>
        public string TapWhen(bool lined)
        {
            Look before = Look();
            for (int i = 0; i < 600; i++)
            {
                Do("wait 0.0167");
                Look now = Look();
                float at = now.Cup[0] + (now.Cup[0] - before.Cup[0]) * 4f;
                if (lined ? Math.Abs(at - now.Above[0]) < 0.15f : Math.Abs(at - now.Above[0]) > 2f)
                {
                    return Do("tap", "wait 1.5");
                }
                before = now;
            }
            throw new InvalidOperationException("the cups never lined up");
        }

        public void Dispose()
        {
            Do("quit");
            context.Unload();
        }
    }
}
