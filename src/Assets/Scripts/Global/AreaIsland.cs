/*
 * Places an island marker on the global map. SetIsland either shows the island's map icon and
 * keeps it current on region update events, or hides the island model and drops the subscription.
 * An icon is created only when the island's region is active and its model is active. OnEnable
 * fills two static maps between island ids and scene names, once for all instances.
 */
using System.Collections.Generic;
using ConcreteSharedLogic.Modules;
using ConcreteSharedLogic.src;
using ConcreteSharedLogic.src.Items;
using SharedLogic.ConcreteSharedLogic.src.Items;
using SharedLogic.ConcreteSharedLogic.src.Modules;
using UnityEngine;

#region Global

public class AreaIsland : MonoBehaviour
{
    [SerializeField] private Vector3 _onIslandIconOffsetPos = Vector3.zero;
    [SerializeField] private GlobalMapRegionModule.Areas _region;

    [SerializeField] private GameObject _onIslandIcon;
    [SerializeField] private Transform _swimToPoint;
    public string nameKey;
    public bool IsRandomIsland;
    public GameObject _islandModel;

    public Vector3 _onIslandIconOffset = new Vector3(0, 5, 0);

    private GlobalMapRegionModule _globalMapRegionModule;
    private GameObject _currentOnIslandIcon;

    private IslandObjectsModule _islandObjectsModule;
    public static Dictionary<string, string> SceneNamesToIslandMap;
    public static Dictionary<string, string> IslandNamesToSceneMap;

    /// <summary>
    /// Falls back to the island's own position when no swim-to point is set.
    /// </summary>
    public Vector3 GetSwimToPoint()
    {
        return _swimToPoint != null ? _swimToPoint.position : transform.position;
    }

    /// <summary>
    /// Must run before CanTravel, which uses the region module fetched here. The handler is removed
    /// before it is added, so a repeated call leaves it registered once.
    /// </summary>
    public void SetIsland(bool active)
    {
        _globalMapRegionModule = UnitySharedLogic.Instance.SharedLogic.Get<GlobalMapRegionModule>();
        UnitySharedLogic.Instance.SharedLogic.EventManager.UnSubscribeTo<RegionUpdateEvent>(RegionUpdateHandler);
        UnitySharedLogic.Instance.SharedLogic.EventManager.SubscribeTo<RegionUpdateEvent>(RegionUpdateHandler);

        if (active == true)
        {
            SetIslandIcon();
        }
        else
        {
            DisableIsland();
        }
    }

    private void DisableIsland()
    {
        UnitySharedLogic.Instance.SharedLogic.EventManager.UnSubscribeTo<RegionUpdateEvent>(RegionUpdateHandler);
        _islandModel.SetActive(false);
    }

    public bool CanTravel()
    {
        // True only when the global map region module reports this island's region as active and
        // the island model is active in the hierarchy.
        return _globalMapRegionModule.IsRegionActive(_region.ToString()) == true && _islandModel.activeInHierarchy == true;
    }

    /// <summary>
    /// Like SetIslandIcon but without the travel check, and the icon is flagged as a timer. Any
    /// previous icon is destroyed first, so the island keeps at most one.
    /// </summary>
    public void SetTimerIcon()
    {
        if (_currentOnIslandIcon != null)
        {
            Destroy(_currentOnIslandIcon);
        }

        _currentOnIslandIcon = Instantiate(_onIslandIcon, GlobalMapUI.Instance.GetOnMapUiTransform(), false);
        // Placing the icon first among its siblings draws it beneath the other map UI elements.
        _currentOnIslandIcon.transform.SetAsFirstSibling();
        _currentOnIslandIcon.GetComponent<IIslandIcon>().SetIslandIcon(transform,
            TravelManager.instance.GetIslandConfig(nameKey).Difficult, isTimer: true, this, _onIslandIconOffsetPos,
            null);
    }

    /// <summary>
    /// Each region update rebuilds the icon, which also removes it from view only through
    /// replacement.
    /// </summary>
    private void RegionUpdateHandler(RegionUpdateEvent eventData)
    {
        SetIslandIcon();
    }

    private void SetIslandIcon()
    {
        if (CanTravel() == false)
        {
            return;
        }

        if (_currentOnIslandIcon != null)
        {
            Destroy(_currentOnIslandIcon);
        }

        _currentOnIslandIcon = Instantiate(_onIslandIcon, GlobalMapUI.Instance.GetOnMapUiTransform(), false);
        _currentOnIslandIcon.transform.SetAsFirstSibling();
        _currentOnIslandIcon.GetComponent<IIslandIcon>().SetIslandIcon(transform,
            TravelManager.instance.GetIslandConfig(nameKey).Difficult, isTimer: false, this, _onIslandIconOffsetPos,
            null);
    }

    private void OnEnable()
    {
        // The maps are static and built once; later enables skip this block.
        if (SceneNamesToIslandMap == null || IslandNamesToSceneMap == null)
        {
            SceneNamesToIslandMap = new Dictionary<string, string>();
            IslandNamesToSceneMap = new Dictionary<string, string>();
            var islands = Definitions.GetAll<Island>();
            foreach (var island in islands)
            {
                // Islands whose scene is "UnderConstr" are left out of both maps.
                if (island.SceneName == "UnderConstr")
                {
                    continue;
                }
                // Keyed by island Id with the scene name as value; IslandNamesToSceneMap holds the
                // reverse. Add throws on a duplicate id or scene name.
                SceneNamesToIslandMap.Add(island.Id, island.SceneName);
                IslandNamesToSceneMap.Add(island.SceneName, island.Id);
            }
        }
    }
    
    
    
    private void OnDestroy()
    {
        // The shared logic instance may already be gone when objects are torn down, so the null
        // check comes before unsubscribing.
        if (UnitySharedLogic.Instance != null)
            UnitySharedLogic.Instance.SharedLogic.EventManager.UnSubscribeTo<RegionUpdateEvent>(RegionUpdateHandler);
    }

    /// <summary>
    /// Editor tool. It moves this object under a new root that carries the AreaIsland and a 5 by 2
    /// by 5 box collider, points the new component's model at this object, renames this object with
    /// "_model", and finally removes its own collider and AreaIsland. It does nothing when nameKey
    /// is empty.
    /// </summary>
    [ContextMenu("BLAH")]
    void WrapModelInNewRoot()
    {
        if (nameKey == string.Empty)
        {
            return;
        }
        GameObject newGO = new GameObject
        {
            name = name
        };
        newGO.tag = tag;
        newGO.transform.position = transform.position;
        newGO.AddComponent<AreaIsland>();
        newGO.AddComponent<BoxCollider>().size = new Vector3(5, 2, 5);
        newGO.GetComponent<AreaIsland>().nameKey = nameKey;
        newGO.GetComponent<AreaIsland>()._islandModel = gameObject;

        name = name + "_model";

        transform.SetParent(newGO.transform);
        DestroyImmediate(GetComponent<Collider>());
        DestroyImmediate(GetComponent<AreaIsland>());
    }
}

#endregion
