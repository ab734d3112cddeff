// Stand-in for the Unity engine (UnityEngine.SceneManagement): the one remembered scene, reloaded by LoadScene.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Application.loadedLevelName, buildIndex = 0 };
        public static void LoadScene(int sceneBuildIndex) => Application.LoadLevel(sceneBuildIndex);
        public static void LoadScene(string sceneName) => Application.LoadLevel(sceneName);
    }
}
