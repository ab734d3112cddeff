// Stand-in for the Unity engine (UnityEngine): frame time; the player loop advances it by 0.1 s a frame.
namespace UnityEngine
{
    public static class Time
    {
        private const float Step = 0.1f;

        public static float timeScale { get; set; } = 1f;
        public static float deltaTime => Step * timeScale;
        public static float unscaledDeltaTime => Step;
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float realtimeSinceStartup => unscaledTime;
        public static float timeSinceLevelLoad => time;
        public static int frameCount { get; private set; }

        internal static void Reset()
        {
            time = 0f;
            unscaledTime = 0f;
            frameCount = 0;
            timeScale = 1f;
        }

        internal static void Advance()
        {
            frameCount++;
            time += deltaTime;
            unscaledTime += Step;
        }
    }
}
