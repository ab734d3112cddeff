/*
 * Holds the scene's island list and the current island key. The static instance is whichever
 * TravelManager awoke last. In Start, non-random islands and the current island are always
 * activated, and other random islands follow the RandomIslandsGeneratorModule's flag. This needs
 * UnitySharedLogic.Instance ready by then. Lookups match nameKey, returning null when nothing
 * matches.
 */
using System.Linq;
using ConcreteSharedLogic.Modules;
using ConcreteSharedLogic.src;
using ConcreteSharedLogic.src.Items;
using SharedLogic.ConcreteSharedLogic.src.Items;
using UnityEngine;

public class TravelManager : MonoBehaviour
{
    public static TravelManager instance;

    [SerializeField] private AreaIsland[] _islands;
    [SerializeField] private string _currentIslandKey;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        var randomIslands = UnitySharedLogic.Instance.SharedLogic.Get<RandomIslandsGeneratorModule>();
        foreach (var island in _islands)
        {
            island.SetIsland(island.IsRandomIsland == false || island.nameKey == _currentIslandKey ||
                             randomIslands.GetIslandActive(island.nameKey));
        }
    }

    public AreaIsland GetCurrentIsland()
    {
        return _islands.FirstOrDefault(c => c.nameKey == _currentIslandKey);
    }

    public Island GetIslandConfig(string nameKey)
    {
        return Definitions.GetAll<Island>().FirstOrDefault(c => c.NameKey == nameKey);
    }
}
