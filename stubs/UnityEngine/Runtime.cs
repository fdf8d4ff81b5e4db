// Stand-in for Unity (UnityEngine): time, screen, random numbers, logging, the application,
// resources, camera, canvas and sound. Time.timeScale scales game time; Random.Range's upper bound
// is left out.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        private static double now;

        public static float time => (float)now;
        public static float deltaTime { get; private set; }
        public static float timeScale { get; set; } = 1f;

        internal static void Advance(float seconds)
        {
            deltaTime = seconds * timeScale;
            now += deltaTime;
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;

        /// <summary>
        /// The fullscreen argument is ignored in this stub, while Unity also switches the window
        /// mode.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Random
    {
        private static System.Random generator = new System.Random();

        public static void InitState(int seed) => generator = new System.Random(seed);

        public static int Range(int minInclusive, int maxExclusive) => maxExclusive <= minInclusive ? minInclusive : generator.Next(minInclusive, maxExclusive);
    }

    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception
    }

    public static class Debug
    {
        public static void Log(object message) => Application.Write(message == null ? "Null" : message.ToString(), LogType.Log);

        public static void LogException(Exception exception) => Application.Write(exception.GetType().Name + ": " + exception.Message, LogType.Exception, exception.StackTrace);
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        /// <summary>Each log line; with no listener the line goes to the console.</summary>
        public static event LogCallback logMessageReceived;
        public static event Action quitting;

        /// <summary>
        /// Quit only raises quitting here, unlike Unity, where it also ends the player.
        /// </summary>
        public static void Quit() => quitting?.Invoke();

        internal static void Write(string line, LogType type, string stackTrace = "")
        {
            if (logMessageReceived == null)
            {
                Console.WriteLine(line);
            }
            else
            {
                logMessageReceived(line, stackTrace ?? string.Empty, type);
            }
        }
    }

    public static class Resources
    {
        public static Object Load(string path) => Engine.resources.TryGetValue(path, out Object asset) ? asset : null;
    }

    public class Camera : Behaviour
    {
        public static Camera main => Engine.Live<Camera>().Find(c => c.enabled && c.tag == "MainCamera");
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public sealed class AudioClip : Object
    {
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            // Only the name is kept, unlike Unity, which also gives the clip the length, channels
            // and frequency passed in.
            return new AudioClip { name = name };
        }
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) => Engine.PlaySound(clip);
    }
}
