/*
 * Tracks known islands and which of them are active. An island must be registered with SetIsland
 * before ActivateIsland will accept it. IslandShowEvent and IslandDeactivateEvent are raised only
 * when the active set actually changes, so repeated calls stay silent. Registered islands are
 * never removed.
 */
using System.Collections.Generic;
using ConcreteSharedLogic.src;

namespace ConcreteSharedLogic.Modules
{
    public class RandomIslandsGeneratorModule
    {
        private readonly EventManager _eventManager;
        private readonly HashSet<string> _islands = new HashSet<string>();
        private readonly HashSet<string> _activeIslands = new HashSet<string>();

        public RandomIslandsGeneratorModule(EventManager eventManager)
        {
            _eventManager = eventManager;
        }

        public void SetIsland(string islandName)
        {
            _islands.Add(islandName);
        }

        public bool GetIslandActive(string islandName)
        {
            return _activeIslands.Contains(islandName);
        }

        public void ActivateIsland(string islandName)
        {
            if (_islands.Contains(islandName) && _activeIslands.Add(islandName))
            {
                _eventManager.Raise(new IslandShowEvent { IslandName = islandName });
            }
        }

        public void DeactivateIsland(string islandName)
        {
            if (_activeIslands.Remove(islandName))
            {
                _eventManager.Raise(new IslandDeactivateEvent { IslandName = islandName });
            }
        }
    }
}
