// Stand-in for the Unity engine (UnityEngine): application state; LoadLevel rebuilds the remembered scene at the end of the frame.
namespace UnityEngine
{
    public static class Application
    {
        public static bool isPlaying => true;
        public static int loadedLevel => 0;
        public static string loadedLevelName => PlayerLoop.SceneName;
        public static int targetFrameRate { get; set; } = -1;

        public static void LoadLevel(int index) => PlayerLoop.RequestReload();
        public static void LoadLevel(string name) => PlayerLoop.RequestReload();

        public static void Quit()
        {
        }
    }
}
