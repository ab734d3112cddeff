/*
 * Moves the icon to the target position plus an offset. It writes either the timer text (empty
 * when null) or the difficulty number into the first child Text, inactive ones included.
 */
using UnityEngine;
using UnityEngine.UI;

public class IslandIcon : MonoBehaviour, IIslandIcon
{
    public void SetIslandIcon(Transform target, int difficulty, bool isTimer, AreaIsland island, Vector3 offset, string timerText)
    {
        transform.position = target.position + offset;
        var text = GetComponentInChildren<Text>(true);
        if (text != null)
        {
            text.text = isTimer ? timerText ?? string.Empty : difficulty.ToString();
        }
    }
}
