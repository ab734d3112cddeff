/*
 * Tracks which map regions are open, starting with only the home area. When a region opens for the
 * first time, it raises a RegionUpdateEvent through the shared event manager. Regions are stored
 * by their enum name, so IsRegionActive expects that same string.
 */
using System.Collections.Generic;
using ConcreteSharedLogic.src;

namespace ConcreteSharedLogic.Modules
{
    public class GlobalMapRegionModule
    {
        public enum Areas
        {
            HomeArea,
            PirateArea,
            NorthArea
        }

        private readonly EventManager _eventManager;
        private readonly HashSet<string> _activeRegions = new HashSet<string>();

        public GlobalMapRegionModule(EventManager eventManager)
        {
            _eventManager = eventManager;
            _activeRegions.Add(Areas.HomeArea.ToString());
        }

        public bool IsRegionActive(string region)
        {
            return _activeRegions.Contains(region);
        }

        public void OpenRegion(Areas region)
        {
            if (_activeRegions.Add(region.ToString()))
            {
                _eventManager.Raise(new RegionUpdateEvent());
            }
        }
    }
}
