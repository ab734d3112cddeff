/*
 * Reloads the currently loaded scene by its index when RestartScene is called.
 */
using UnityEngine;

public class Restarter : MonoBehaviour
{
	public void RestartScene()
	{
		Application.LoadLevel(Application.loadedLevel);
	}
}
