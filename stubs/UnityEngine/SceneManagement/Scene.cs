// Stand-in for the Unity engine (UnityEngine.SceneManagement): the loaded scene.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
        public bool isLoaded => true;
    }
}
