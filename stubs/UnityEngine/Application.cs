// Stand-in for the Unity engine (UnityEngine): application, scenes, time, input, screen, log and random.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Application
    {
        public static int loadedLevel => 0;
        public static string loadedLevelName => PlayerLoop.SceneName;

        /// <summary>
        /// The index is not passed on, while Unity loads the scene with that build index.
        /// </summary>
        public static void LoadLevel(int index) => PlayerLoop.RequestReload();
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.1 seconds per frame, whereas Unity measures the real time since the last
        /// frame.
        /// </summary>
        public static float deltaTime => 0.1f;
        public static float time { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Reset()
        {
            time = 0f;
            frameCount = 0;
        }

        internal static void Advance()
        {
            frameCount++;
            time += deltaTime;
        }
    }

    public static class Input
    {
        private static readonly Dictionary<string, float> _axes = new Dictionary<string, float>();

        public static int touchCount { get; private set; }
        public static bool anyKey { get; private set; }

        public static float GetAxis(string axisName) => _axes.TryGetValue(axisName, out float v) ? v : 0f;
        public static void SetAxis(string axisName, float value) => _axes[axisName] = value;
        public static void SetTouchCount(int count) => touchCount = count;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed size; Unity reports the actual screen or window size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Out.WriteLine("[log] " + message);
        public static void LogError(object message) => Console.Out.WriteLine("[error] " + message);
        public static void LogException(Exception exception) => Console.Out.WriteLine("[exception] " + exception);
    }

    public static class Random
    {
        private static System.Random _random = new System.Random(1);

        public static float value => (float)_random.NextDouble();

        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                return v.sqrMagnitude > 1f ? insideUnitSphere : v;
            }
        }

        public static void InitState(int seed) => _random = new System.Random(seed);
        public static float Range(float min, float max) => min + (max - min) * value;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Application.loadedLevelName };
    }
}
