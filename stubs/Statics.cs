// Stand-in for the Unity engine: time, random numbers, keys, saved prefs and quitting.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float fixedTime { get; internal set; }
        public static float deltaTime => 0.02f;
        public static float timeScale = 1f;
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed) => generator = new System.Random(seed);

        /// <summary>
        /// The maximum is left out.
        /// </summary>
        public static int Range(int min, int max) => generator.Next(min, max);
    }

    public enum KeyCode { A, D, W, S, Space, Escape }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.Held.Contains(key);

        /// <summary>
        /// True only in the first frame of a hold.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => Engine.Pressed.Contains(key);
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    public static class Application
    {
        public static void Quit() => Engine.Stopped = "Application.Quit";
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.Next = sceneBuildIndex;
    }
}
