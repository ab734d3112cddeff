/*
 * Returns the active scene's name from SceneManager, read again on each access.
 */
using UnityEngine.SceneManagement;

public static class SceneNames
{
    public static string CurrentScene
    {
        get
        {
            return SceneManager.GetActiveScene().name;
        }
    }
}
