// Stand-in for Unity (UnityEngine): the device and the player around the game. No browser, no
// screen: links and screenshots are logged or written as blank files; saved values live in a file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { None = 0, Escape = 27, K = 107 }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> pending = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();

        /// <summary>True in the frame the host pressed the key.</summary>
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    }

    public static class Application
    {
        public static int loadedLevel => Engine.loadedLevel;

        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);

        /// <summary>Ends the host's loop.</summary>
        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Engine.quit = true;
        }

        /// <summary>No renderer: writes a blank 1x1 placeholder PNG.</summary>
        public static void CaptureScreenshot(string filename, int superSize)
        {
            File.WriteAllBytes(filename, Convert.FromBase64String(
                "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg=="));
            Debug.Log("Screenshot " + filename);
        }
    }

    public static class Screen
    {
        public static int width = 1024, height = 576;
        public static bool fullScreen;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class Resources
    {
        public static void UnloadUnusedAssets() { }
    }

    /// <summary>Kept in PlayerPrefs.txt in the working folder, across runs.</summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values => values ??= File.Exists(FileName)
            ? File.ReadAllLines(FileName).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        static void Save() => File.WriteAllLines(FileName, Values.Select(p => p.Key + "=" + p.Value));

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out int v) ? v : defaultValue;

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            string text = message?.ToString() ?? "Null";
            UnityHost.Log.Add(text);
            Console.WriteLine(text);
        }

        public static void LogWarning(object message) => Log("Warning: " + message);

        public static void LogError(object message)
        {
            UnityHost.Errors.Add(message.ToString());
            Log("Error: " + message);
        }

        public static void LogException(Exception exception) => LogError(exception);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;
    }
}

namespace UnityEngine.Advertisements
{
    /// <summary>Unity Ads: the game imports the namespace and calls nothing in it.</summary>
    public static class Advertisement { }
}
