/*
 * Declares how an island icon is positioned and labelled for an island.
 */
using UnityEngine;

public interface IIslandIcon
{
    void SetIslandIcon(Transform target, int difficulty, bool isTimer, AreaIsland island, Vector3 offset, string timerText);
}
