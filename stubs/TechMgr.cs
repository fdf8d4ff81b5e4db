// Replacement for TechMgr, the maker's own framework, which can't be had: Datastore, Stats and
// Backdoor, written from the game's calls. The data folder is the GAME_DATA_DIR environment
// variable, else ~/.cup-tower.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace TechMgr
{
    public static class Datastore
    {
        internal static readonly JsonSerializerOptions Json = new JsonSerializerOptions { IncludeFields = true };
        private static GameDb gameDb;

        internal static string Folder
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                return string.IsNullOrEmpty(folder) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".cup-tower") : folder;
            }
        }

        private static string FilePath => Path.Combine(Folder, "GameDb.json");

        /// <summary>Read from the data folder on first use (new when there is none), written back when the application quits.</summary>
        public static GameDb GameDb
        {
            get
            {
                if (gameDb == null)
                {
                    gameDb = File.Exists(FilePath) ? JsonSerializer.Deserialize<GameDb>(File.ReadAllText(FilePath), Json) : new GameDb();
                    Application.quitting += Save;
                }
                return gameDb;
            }
        }

        private static void Save()
        {
            Directory.CreateDirectory(Folder);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(gameDb, Json));
        }
    }

    public static class Stats
    {
        public static readonly StatsDb db = new StatsDb();
    }

    public class StatsDb
    {
        /// <summary>How long the app has been running.</summary>
        public double appTimeInSeconds => (DateTime.Now - Process.GetCurrentProcess().StartTime).TotalSeconds;
    }

    /// <summary>
    /// The debug menu. Authorizing it is an access check that stays in force: nothing here raises
    /// onBackdoorAuthorizedDelegate.
    /// </summary>
    public static class Backdoor
    {
        public static Action onBackdoorAuthorizedDelegate;
        private static readonly List<KeyValuePair<string, Action>> menu = new List<KeyValuePair<string, Action>>();

        public static bool KnobEnabled { get; private set; }

        /// <summary>The titles (with no action) and buttons added, in order.</summary>
        public static IReadOnlyList<KeyValuePair<string, Action>> Menu => menu;

        public static void EnableKnob() => KnobEnabled = true;

        public static void AddTitle(string title) => menu.Add(new KeyValuePair<string, Action>(title, null));

        public static void AddButton(string label, Action onPressed) => menu.Add(new KeyValuePair<string, Action>(label, onPressed));

        public static void Press(string label) => menu.Find(item => item.Key == label && item.Value != null).Value?.Invoke();
    }
}
