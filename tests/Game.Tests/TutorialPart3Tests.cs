/*
 * Covers the tutorial's last part in the scene: walking to the site and building four foundations,
 * crafting and placing a wooden box, and auto-harvesting until completion. Side checks cover build
 * costs, the start gift and dialog, per-step counters, and mobs that stay idle until the tutorial
 * completes. Tests start at a TutorialStep, often moving the player onto BuildingPlace_0 first,
 * and pass newline-separated script text to Run. Results are read from TutorialModule counters,
 * the parent names of placed units, inventory counts, and private fields through Build.Get.
 */
using System.Collections;
using System.Linq;
using ConcreteSharedLogic.Modules;
using ConcreteSharedLogic.src.Modules;
using Core.Building;
using Core.Character.AI;
using Core.Character.InputSpace;
using Core.Interactions.Concrete;
using CustomInput;
using Host;
using SharedLogic.ConcreteSharedLogic.src.Modules;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class TutorialPart3Tests : SceneTest
    {
        /// <summary>
        /// Opens the building menu and picks the wood floor. It then confirms four times with a
        /// frame after each confirm, which places four foundations, and closes the menu.
        /// </summary>
        private const string Builds = "tap Build\ntap building_floor_wood\nframes 1\ntap AccessBuild\nframes 1\ntap AccessBuild\nframes 1\ntap AccessBuild\nframes 1\ntap AccessBuild\nframes 1\ntap CloseBuild\nframes 1";
        /// <summary>
        /// Crafts furniture_box_wood, then places it from the furniture tab with a single confirm
        /// before closing the menu.
        /// </summary>
        private const string BoxScript = "tap Craft\nclick furniture_box_wood\ntap CraftButton\ntap CraftClose\ntap Build\ntap FurnTab\ntap furniture_box_wood\nframes 1\ntap AccessBuild\nframes 1\ntap CloseBuild\nframes 1";

        /// <summary>
        /// Returns the number of actions TutorialModule has recorded for the given step.
        /// </summary>
        private static int Counter(TutorialStep step) => Get<TutorialModule>().GetTutorialStepCounter(step);
        private static PlayerAutoHarvester Harvester => Find<PlayerAutoHarvester>("AutoHarvester");
        /// <summary>
        /// Lists the parent object name of every T in the scene, in the order FindObjectsOfType
        /// returns them. The assertions compare this order exactly, so it names where each unit was
        /// placed.
        /// </summary>
        private static string[] Places<T>() where T : Component => Object.FindObjectsOfType<T>().Select(u => u.transform.parent.name).ToArray();

        private void StartAtSite(TutorialStep step)
        {
            Start(step);
            // Teleporting onto BuildingPlace_0 skips the walk that the first test performs.
            Runner.Find("Player").transform.position = Runner.Find("BuildingPlace_0").transform.position;
        }

        [Fact]
        public void WalkingToTheSiteAndBuildingFourFoundationsReachTheBoxCraft()
        {
            Start(TutorialStep.Build);
            // Holding Vertical at 1 for 36 frames walks the player to the site before the build
            // script runs.
            Run("frames 20\naxis Vertical 1\nframes 36\naxis Vertical 0\nframes 1\n" + Builds);

            Assert.Equal(TutorialStep.OpenCraftForBox, Step);
            Assert.Equal(4, Counter(TutorialStep.Build));
            Assert.Equal(new[] { "BuildingPlace_1", "BuildingPlace_4", "BuildingPlace_3", "BuildingPlace_2" }, Places<BuildUnit>());
            Assert.False(Runner.Find("BuildingUI").activeSelf);
        }

        [Fact]
        public void ClosingTheBuildingMenuAfterThreeFoundationsStaysAtTheBuildStep()
        {
            StartAtSite(TutorialStep.Build);
            // Replace merges the last confirm and close into a single close, so only three
            // foundations are placed. The counter stays at 3 and the step stays at Build.
            Run("frames 1\n" + Builds.Replace("tap AccessBuild\nframes 1\ntap CloseBuild", "tap CloseBuild") + "\nframes 2");

            Assert.Equal(TutorialStep.Build, Step);
            Assert.Equal(3, Counter(TutorialStep.Build));
        }

        [Fact]
        public void CraftingAndPlacingTheBoxReachAutoHarvest()
        {
            StartAtSite(TutorialStep.OpenCraftForBox);
            Run(BoxScript);

            Assert.Equal(TutorialStep.AutoHarvest, Step);
            Assert.Equal(new[] { "BuildingPlace_Chest" }, Places<FurnUnit>());
            Assert.Equal(0, Count("furniture_box_wood"));
            Assert.Equal(1, Counter(TutorialStep.BuildChest));
        }

        [Fact]
        public void AutoHarvestGathersThreeThingsAndCompletesTheTutorial()
        {
            StartAtSite(TutorialStep.AutoHarvest);
            var shopInvoked = false;
            // The listener records the shop toggle turning on, and the Quest button is disabled
            // first. Completion must therefore visibly open the shop and re-enable Quest.
            Find<Toggle>("ShopToggle").onValueChanged.AddListener(on => shopInvoked = on);
            CustomButton.AllButtons["Quest"].enabled = false;
            Run("frames 1\ntap AutoHarvest\nframes 1");
            Assert.True(Harvester.enabled);
            // 30 frames of harvesting gather 3 fiber, which finishes the tutorial and switches the
            // harvester off.
            Run("frames 30");

            Assert.True(Get<TutorialModule>().IsTutorialCompleted());
            Assert.Equal(3, Count("res_fiber"));
            Assert.False(Harvester.enabled);
            Assert.True(CustomButton.AllButtons["Quest"].enabled);
            Assert.Null(Runner.Find("Tutorial"));
            // Completion must leave exactly one entry in the private _takenQuests list.
            Assert.Single((IList)Build.Get(Get<QuestModule>(), "_takenQuests"));
            Assert.True(shopInvoked);
            Assert.False(Runner.Find("YesNoDialog").activeSelf);
        }

        [Fact]
        public void StartGiftAndDialogWorkWhenCalled()
        {
            Start(TutorialStep.Completed);
            Run("frames 1");
            // The gift can be claimed only once: the second call returns false, and the total wood
            // stays at 20.
            Assert.True(Get<ProVersionModule>().GetStartGift());
            Assert.False(Get<ProVersionModule>().GetStartGift());
            Assert.Equal(20, Count("res_wood"));
            SimpleUI.YesNoDialog.YesNoDialog.Show("Gift", "For you", "OK");
            Run("frames 1");
            Assert.Equal("For you", Find<Text>("Text").text);
            Run("tap OkButton");
            Assert.False(Runner.Find("YesNoDialog").activeSelf);
        }

        [Fact]
        public void NothingIsBuiltWithoutItsCost()
        {
            StartAtSite(TutorialStep.Completed);
            // The first confirm has no resources at all. After 3 wood and 1 stone, the next
            // confirm still builds nothing. A second stone lets it build, and zero wood and stone
            // remain, so exactly the 3 wood and 2 stone added were spent.
            Run("frames 1\ntap Build\ntap building_campfire\ntap AccessBuild");
            Get<PlayerInventoryModule>().Add("res_wood", 3);
            Get<PlayerInventoryModule>().Add("res_stone", 1);
            Run("tap AccessBuild\nframes 1");
            Assert.Empty(Places<BuildUnit>());

            Get<PlayerInventoryModule>().Add("res_stone", 1);
            Run("tap AccessBuild\nframes 1");
            Assert.Equal(new[] { "BuildingPlace_1" }, Places<BuildUnit>());
            Assert.Equal(0, Count("res_wood") + Count("res_stone"));
        }

        [Fact]
        public void StepCountersCountTheirOwnHooksAndTheButtonAgainEndsAutoHarvest()
        {
            Start(TutorialStep.AutoHarvest);
            Run("frames 1\ntap AutoHarvest\nframes 5");
            // Both the chop and pickup hooks add to the AutoHarvest counter, giving 2, while Build
            // stays at 0 and the build hook is null at this step.
            ChopInteraction.OnTutorChop();
            PickupInteraction.OnTutorPickup();
            Assert.Null(BuildUnit.OnTutorBuild);
            Assert.Equal((2, 0), (Counter(TutorialStep.AutoHarvest), Counter(TutorialStep.Build)));

            // A second tap ends auto-harvest early. The pickup after it completes the tutorial,
            // but the AutoHarvest counter stays at 2.
            Run("tap AutoHarvest");
            PickupInteraction.OnTutorPickup();
            Assert.Equal(TutorialStep.Completed, Step);
            Assert.Equal(2, Counter(TutorialStep.AutoHarvest));
            Assert.False(Harvester.enabled);
        }

        [Fact]
        public void MobsStartOnlyOnceTheTutorialIsCompleted()
        {
            Start(TutorialStep.AutoHarvest);
            var boar = Runner.Find("Boar");
            var start = boar.transform.position;
            Run("frames 30");
            // Before completion, neither the boar nor the pirate has an FSM, and the boar does not
            // move over 30 frames. After SetStep(Completed) and 20 frames, both must have one.
            Assert.Null(Build.Get(boar.GetComponent<SafetyInput>(), "FSM"));
            Assert.Null(Build.Get(Find<HumanoidInput>("Pirate"), "FSM"));
            Assert.Equal(start, boar.transform.position);

            Get<TutorialModule>().SetStep(TutorialStep.Completed);
            Run("frames 20");
            Assert.NotNull(Build.Get(boar.GetComponent<SafetyInput>(), "FSM"));
            Assert.NotNull(Build.Get(Find<HumanoidInput>("Pirate"), "FSM"));
        }
    }
}
