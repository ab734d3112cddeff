/*
 * Exercises the map scene through the script runner: the constructor loads "map", tests advance
 * frames with "frames N" scripts, and then they check the icons under MapIcons, the travel state
 * of AreaIsland components and the lookup tables AreaIsland exposes. Icons() is read again after
 * every change because the set of icon transforms is expected to change when a region opens, an
 * island is destroyed or a timer icon is set. The random-island tests raise
 * RandomIslandsGeneratorModule events and watch the model's active flag and local position across
 * frames.
 */
using System.Linq;
using ConcreteSharedLogic.Modules;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class MapTests : SceneTest
    {
        public MapTests()
        {
            Load("map");
        }

        /// <summary>
        /// Takes the current children of MapIcons as an array, so each call is a fresh snapshot and
        /// an earlier array does not follow later icon changes.
        /// </summary>
        private static Transform[] Icons() => Runner.Children(Runner.Find("MapIcons").transform).ToArray();

        [Fact]
        public void AreaIslandShowsIconAndRefreshesWhenRegionOpens()
        {
            // One frame runs first so scene start-up has built the initial home icon before
            // anything is checked.
            Run("frames 1");
            var home = Assert.Single(Icons());
            Assert.Equal(new Vector3(0, 5, 0), home.position);
            Assert.Equal("0", home.GetComponentInChildren<Text>().text);
            Assert.False(Find<AreaIsland>("PirateBay").CanTravel());
            // The pirate icon must be absent before the region opens, so the later Single lookup
            // shows that OpenRegion added it rather than scene load.
            Assert.DoesNotContain(Icons(), i => i.position == new Vector3(40, 5, 30));
            Get<GlobalMapRegionModule>().OpenRegion(GlobalMapRegionModule.Areas.PirateArea);
            Assert.True(Find<AreaIsland>("PirateBay").CanTravel());
            var pirate = Icons().Single(i => i.position == new Vector3(40, 5, 30));
            Assert.Equal("2", pirate.GetComponentInChildren<Text>().text);
            Assert.Equal(new Vector3(40, 0, 24), Find<AreaIsland>("PirateBay").GetSwimToPoint());
            // Hiding the island model alone is expected to turn CanTravel false again, even though
            // the region stays open.
            Find<AreaIsland>("PirateBay")._islandModel.SetActive(false);
            Assert.False(Find<AreaIsland>("PirateBay").CanTravel());
        }

        [Fact]
        public void ADestroyedIslandGetsNoIconWhenItsRegionOpens()
        {
            Run("frames 1");
            // Unity applies Destroy at the end of a frame, so a frame runs before the region opens
            // to make sure the island object is gone.
            Object.Destroy(Runner.Find("PirateBay"));
            Run("frames 1");
            Get<GlobalMapRegionModule>().OpenRegion(GlobalMapRegionModule.Areas.PirateArea);
            Assert.DoesNotContain(Icons(), i => i.position == new Vector3(40, 5, 30));
        }

        [Fact]
        public void SetTimerIconReplacesTheIcon()
        {
            Run("frames 1");
            Find<AreaIsland>("HomeIsland").SetTimerIcon();
            Run("frames 1");
            // After the timer icon swap there is still exactly one icon, and its text is expected
            // to be empty instead of "0".
            Assert.Equal("", Assert.Single(Icons()).GetComponentInChildren<Text>().text);
        }

        [Fact]
        public void SceneNameMapsSkipUnderConstruction()
        {
            Assert.Equal("island", AreaIsland.SceneNamesToIslandMap["home_island"]);
            Assert.Equal("home_island", AreaIsland.IslandNamesToSceneMap["island"]);
            // north_rock must be missing from the scene-name map, which the test name ties to
            // islands under construction.
            Assert.DoesNotContain("north_rock", AreaIsland.SceneNamesToIslandMap.Keys);
        }

        [Fact]
        public void MenuBlahWrapsABareModel()
        {
            // The "menu NorthRock BLAH" script command is expected to leave an AreaIsland on
            // NorthRock, with the bare model moved under it as a child named NorthRock_model that
            // carries no AreaIsland of its own.
            Run("menu NorthRock BLAH");
            var island = Find<AreaIsland>("NorthRock");
            Assert.Equal("island_north_rock", island.nameKey);
            Assert.Equal("NorthRock_model", island._islandModel.name);
            Assert.Equal(island.transform, island._islandModel.transform.parent);
            Assert.Null(island._islandModel.GetComponent<AreaIsland>());
        }

        [Fact]
        public void RandomIslandShowsAndSinksOnEvents()
        {
            // Two frames let the random island settle hidden before any activation event.
            Run("frames 2");
            var model = Runner.Find("RandomIsland_model");
            Assert.False(model.activeSelf);
            Get<RandomIslandsGeneratorModule>().ActivateIsland("island_random");
            Assert.True(model.activeSelf);
            Get<RandomIslandsGeneratorModule>().DeactivateIsland("island_random");
            // Five frames after deactivation the model is still active, but its local z has
            // dropped below 2.7 from its resting 3, so it is sinking; after 60 more frames it is
            // hidden.
            Run("frames 5");
            Assert.True(model.activeSelf);
            Assert.True(model.transform.localPosition.z < 2.7f);
            Run("frames 60");
            Assert.False(model.activeSelf);
            // Activating again while a sink is under way must cancel it, so after 60 frames the
            // model is active and back at (0, 0, 3).
            Get<RandomIslandsGeneratorModule>().ActivateIsland("island_random");
            Get<RandomIslandsGeneratorModule>().DeactivateIsland("island_random");
            Run("frames 5");
            Get<RandomIslandsGeneratorModule>().ActivateIsland("island_random");
            Run("frames 60");
            Assert.True(model.activeSelf && model.transform.localPosition == new Vector3(0, 0, 3));
        }

        [Fact]
        public void CurrentRandomIslandIsNotHidden()
        {
            // The private _currentIslandKey is set through reflection before any frame, so the
            // player counts as being on the random island and deactivation must leave its model
            // visible.
            Build.Set(TravelManager.instance, "_currentIslandKey", "island_random");
            Run("frames 2");
            var model = Runner.Find("RandomIsland_model");
            Assert.True(model.activeSelf);
            Get<RandomIslandsGeneratorModule>().ActivateIsland("island_random");
            Get<RandomIslandsGeneratorModule>().DeactivateIsland("island_random");
            Run("frames 30");
            Assert.True(model.activeSelf);
        }

        [Fact]
        public void AreaGivesPathTimesAndZeroForUnknown()
        {
            Run("frames 1");
            // HomeArea returns 30 for the path to island_pirate_bay and 0 for an unknown key, with
            // no failure.
            Assert.Equal(30f, Find<Area>("HomeArea").GetTime("island_pirate_bay"));
            Assert.Equal(0f, Find<Area>("HomeArea").GetTime("island_nowhere"));
        }
    }
}
