/*
 * Builds the global map scene from code. It adds shared logic, a HUD map with an icon container,
 * and one island icon prefab shared by every island. It creates three travel islands listed in
 * TravelManager with island_home as current. It also adds a NorthRock island that is not in that
 * list, and a HomeArea with paths to the pirate bay (time 30) and the random island (time 12).
 */
using ConcreteSharedLogic.Modules;
using ConcreteSharedLogic.src;
using UnityEngine;
using static Host.Build;

namespace Host
{
    public static class MapScene
    {
        [Scene("map")]
        private static void Map()
        {
            Add<UnitySharedLogic>(Obj("SharedLogic"));
            var map = Rect("GlobalMap", Obj("HUD").transform);
            Add<GlobalMapUI>(map.gameObject, ("_onMapUiTransform", Rect("MapIcons", map)));
            var icon = Prefab("UI/IslandIcon");
            icon.AddComponent<IslandIcon>();
            Txt("Difficulty", icon.transform);
            var home = Island<AreaIsland>("HomeIsland", "island_home", GlobalMapRegionModule.Areas.HomeArea, new Vector3(0, 0, 0), icon);
            var pirate = Island<AreaIsland>("PirateBay", "island_pirate_bay", GlobalMapRegionModule.Areas.PirateArea, new Vector3(40, 0, 30), icon);
            var random = Island<AreaIslandRandom>("RandomIsland", "island_random", GlobalMapRegionModule.Areas.HomeArea, new Vector3(-25, 0, 20), icon);
            // Moves only the random island's model, three units forward of its root.
            random._islandModel.transform.localPosition = new Vector3(0, 0, 3);
            Add<TravelManager>(Obj("TravelManager"), ("_islands", new[] { home, pirate, random }), ("_currentIslandKey", "island_home"));
            var rock = Obj("NorthRock", null, new Vector3(10, 0, 80));
            rock.AddComponent<BoxCollider>();
            Add<AreaIsland>(rock, ("nameKey", "island_north_rock"), ("_region", GlobalMapRegionModule.Areas.NorthArea), ("_onIslandIcon", icon));
            Add<Area>(Obj("HomeArea"), ("_islandPaths", new[]
            {
                New(typeof(Area.IslandPath), ("NameKey", "island_pirate_bay"), ("Time", 30f)),
                New(typeof(Area.IslandPath), ("NameKey", "island_random"), ("Time", 12f))
            }));
        }

        /// <summary>
        /// Creates a root object at pos with a model child, a swim point six units behind it, and
        /// the shared icon shown five units above. It returns the component typed as AreaIsland
        /// even when T is a subclass.
        /// </summary>
        private static AreaIsland Island<T>(string name, string key, GlobalMapRegionModule.Areas region, Vector3 pos, GameObject icon) where T : AreaIsland
        {
            var go = Obj(name, null, pos);
            return Add<T>(go, ("nameKey", key), ("_region", region), ("_islandModel", Obj(name + "_model", go.transform)),
                ("_swimToPoint", Obj(name + "_swim", go.transform, new Vector3(0, 0, -6)).transform), ("_onIslandIcon", icon),
                ("_onIslandIconOffsetPos", new Vector3(0, 5, 0)));
        }
    }
}
