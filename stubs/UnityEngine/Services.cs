// Stand-in for the engine: logging, application, screen, saved preferences and the sign-in service.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    /// <summary>There are no scene files or browser here: loads and URLs are recorded in the order asked.</summary>
    public static class Application
    {
        public static readonly List<string> requestedLevels = new List<string>();
        public static readonly List<string> openedURLs = new List<string>();
        public static int loadedLevel { get; private set; }
        public static string loadedLevelName { get; internal set; }

        public static void LoadLevel(int index)
        {
            requestedLevels.Add(index.ToString());
            loadedLevel = index;
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            requestedLevels.Add(name);
            AsyncOperation op = new AsyncOperation { sceneName = name };
            Engine.operations.Add(op);
            return op;
        }

        public static void OpenURL(string url) { openedURLs.Add(url); }

        internal static void Restart()
        {
            requestedLevels.Clear();
            openedURLs.Clear();
            loadedLevel = 0;
            loadedLevelName = null;
            Screen.width = 1280;
            Screen.height = 720;
        }
    }

    public static class Resources
    {
        /// <summary>Nothing is loaded from asset files here, so there is nothing to unload.</summary>
        public static void UnloadUnusedAssets() { }
    }

    /// <summary>The device's screen, in pixels; landscape unless set otherwise.</summary>
    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }

    /// <summary>Keeps the saved values for the life of the process.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void DeleteAll() { values.Clear(); }
        public static void Save() { }
    }

    /// <summary>
    /// The sign-in, achievements and leaderboard service: nobody is signed in here, so sign-in is
    /// refused and nothing is reported or shown.
    /// </summary>
    public static class Social
    {
        public static readonly LocalUser localUser = new LocalUser();

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { callback(false); }
        public static void ShowAchievementsUI() { Debug.Log("Social: nobody is signed in, no achievements to show"); }
        public static void ShowLeaderboardUI() { Debug.Log("Social: nobody is signed in, no leaderboard to show"); }

        public class LocalUser
        {
            public int signInRequests;
            public bool authenticated { get { return false; } }

            public void Authenticate(Action<bool> callback)
            {
                signInRequests++;
                callback(false);
            }
        }
    }
}
