/*
 * Singleton map UI that exposes its serialized _onMapUiTransform through a getter.
 */
using UnityEngine;

public class GlobalMapUI : SingletonMonoBehaviour<GlobalMapUI>
{
    [SerializeField] private Transform _onMapUiTransform;

    public Transform GetOnMapUiTransform()
    {
        return _onMapUiTransform;
    }
}
