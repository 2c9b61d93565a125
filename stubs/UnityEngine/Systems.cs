// Stand-in of the Unity engine: time, logging, saved settings, display, sound, cursor, application and scenes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
        public static float time;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>Saved settings; Save writes them to the file at path, which the next start reads back.</summary>
    public static class PlayerPrefs
    {
        private class Values
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        public static string path = "PlayerPrefs.json";
        private static Values values;

        private static Values Saved
        {
            get { return values ??= File.Exists(path) ? JsonSerializer.Deserialize<Values>(File.ReadAllText(path)) : new Values(); }
        }

        public static void DeleteAll() => values = new Values();
        public static void Save() => File.WriteAllText(path, JsonSerializer.Serialize(Saved));
        /// <summary>
        /// Each value type keeps its own dictionary, so one key can hold an int, a float and a
        /// string at once. In Unity, a key holds a single value.
        /// </summary>
        public static bool HasKey(string key) => Saved.ints.ContainsKey(key) || Saved.floats.ContainsKey(key) || Saved.strings.ContainsKey(key);
        public static void SetInt(string key, int value) => Saved.ints[key] = value;
        public static void SetFloat(string key, float value) => Saved.floats[key] = value;
        public static void SetString(string key, string value) => Saved.strings[key] = value;
        public static int GetInt(string key) => Saved.ints.GetValueOrDefault(key);
        public static float GetFloat(string key) => Saved.floats.GetValueOrDefault(key);
        public static string GetString(string key) => Saved.strings.GetValueOrDefault(key, "");
    }

    public struct Resolution
    {
        public int width;
        public int height;
    }

    public enum FullScreenMode
    {
        ExclusiveFullScreen,
        FullScreenWindow,
        MaximizedWindow,
        Windowed
    }

    /// <summary>The stand-in display and its fixed modes.</summary>
    public static class Screen
    {
        public static Resolution currentResolution = new Resolution { width = 1920, height = 1080 };
        public static FullScreenMode fullScreenMode = FullScreenMode.FullScreenWindow;

        public static Resolution[] resolutions
        {
            get { return new[] { new Resolution { width = 1280, height = 720 }, new Resolution { width = 1600, height = 900 }, new Resolution { width = 1920, height = 1080 } }; }
        }

        public static void SetResolution(int width, int height, FullScreenMode fullscreenMode)
        {
            currentResolution = new Resolution { width = width, height = height };
            fullScreenMode = fullscreenMode;
        }
    }

    public static class QualitySettings
    {
        private static int level = 2;

        public static void SetQualityLevel(int index) => level = index;
        public static int GetQualityLevel() => level;
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public enum CursorLockMode
    {
        None,
        Locked,
        Confined
    }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public static class Application
    {
        /// <summary>Sends OnApplicationQuit to every behaviour.</summary>
        public static void Quit()
        {
            // Only the message is sent, and the process keeps running afterwards, unlike Unity's
            // Quit, which closes a built player.
            Engine.Each(b => b.Call("OnApplicationQuit"), false, false);
        }
    }

    /// <summary>Editor drawing: nothing is drawn here.</summary>
    public static class Gizmos
    {
        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        private static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();

        /// <summary>Stand-in only: the host builds each scene in code under its build index.</summary>
        public static void Register(int sceneBuildIndex, Action build)
        {
            scenes[sceneBuildIndex] = build;
        }

        /// <summary>
        /// The scene is cleared and rebuilt before LoadScene returns, whereas Unity's LoadScene
        /// finishes loading in the next frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            GameObject.scene.Clear();
            scenes[sceneBuildIndex]();
        }
    }
}

namespace UnityEngine.Audio
{
    /// <summary>A mixer asset and its exposed values.</summary>
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> exposed = new Dictionary<string, float>();

        /// <summary>
        /// Any name is stored and reported as set here, while Unity returns false for a name the
        /// mixer does not expose.
        /// </summary>
        public bool SetFloat(string name, float value)
        {
            exposed[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value)
        {
            return exposed.TryGetValue(name, out value);
        }
    }
}
