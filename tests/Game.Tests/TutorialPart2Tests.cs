/*
 * Drives the middle of the tutorial through the live scene: picking up a stone, crafting the stone
 * axe, chopping a tree, fighting the tutorial pirate and looting it. Each test starts the scene at
 * a TutorialStep and player position, feeds Run script commands such as "frames N", "tap Name" and
 * "click id", then checks the reached step, inventory counts, scene objects and player stats. The
 * last three tests cover edge cases: crafting without enough ingredients, the pirate's delayed
 * player lookup, and damage after death.
 */
using ConcreteSharedLogic.src.Modules;
using Core.Environments;
using Core.Interactions.Concrete;
using Host;
using SharedLogic.ConcreteSharedLogic.src.Modules;
using SimpleUI.Craft;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class TutorialPart2Tests : SceneTest
    {
        [Fact]
        public void PickingUpAStoneAndCraftingTheAxeReachTheChopStep()
        {
            // The later asserts depend on this position: a single Interaction tap must pick up
            // Stone_1 and advance to OpenCraftForAxe.
            Start(TutorialStep.ResourceCollection, new Vector3(-7, 0, 9));

            Run("frames 1", "tap Interaction", "frames 1");
            Assert.Equal(TutorialStep.OpenCraftForAxe, Step);
            Assert.Null(Runner.Find("Stone_1"));
            Assert.Equal(1, Count("res_stone"));

            // The step only reaches Chop after CraftClose. The zero stone-plus-wood check shows
            // the axe craft used up everything held.
            Run("tap Craft", "frames 1", "click tool_axe_stone", "tap CraftButton", "frames 1", "tap CraftClose", "frames 1");
            Assert.Equal(TutorialStep.Chop, Step);
            Assert.Equal(1, Count("tool_axe_stone"));
            Assert.Equal(0, Count("res_stone") + Count("res_wood"));
            Assert.False(Runner.Find("CraftView").activeSelf);
        }

        [Fact]
        public void ChoppingTheTreeOnceCallsThePirate()
        {
            Start(TutorialStep.Chop, new Vector3(-10, 0, 17));

            Run("frames 1", "tap Interaction", "frames 1");

            Assert.Equal(TutorialStep.War, Step);
            // One tap already moves to War while the tree still has 2 chops left, so the pirate is
            // called before the tree is felled.
            Assert.Equal(2, Find<InteractableIslandObject>("Tree_0").GetRemainingChopCount());
            Assert.NotNull(Runner.Find("Pirate_Tutor(Clone)"));
        }

        [Fact]
        public void ThePirateRunsInAttacksDiesAndIsLooted()
        {
            Start(TutorialStep.War, new Vector3(0, 0, 25));
            // The sword is given and equipped before any frames run, so the seven Attack taps
            // below are made with it.
            Get<PlayerInventoryModule>().Add("weapon_sword_pirate", 1);
            Get<EquipmentModule>().EquipWeapon(0, 0);

            // The 45 frames let the pirate approach to within 1.6 units of the player's start. The
            // event is sent directly to land its hit, after which health is expected to be 92.
            Run("frames 45", "send Pirate_Tutor(Clone) MobAttackEvent");
            var pirate = Runner.Find("Pirate_Tutor(Clone)");
            Assert.True(Vector3.Distance(pirate.transform.position, new Vector3(0, 0, 25)) < 1.6f);
            Assert.True(pirate.GetComponent<Animator>().GetBool("isAttack"));
            Assert.Equal(92f, Health);

            // Seven taps must kill the pirate, which moves the tutorial to OpenPirateContainer and
            // grants 50 XP.
            for (var i = 0; i < 7; i++)
            {
                Run("tap Attack");
            }
            Run("frames 1");
            Assert.Equal(TutorialStep.OpenPirateContainer, Step);
            Assert.Equal(50, XP);
            // The storage id is kept before looting, so the test can confirm afterwards that
            // StoragesModule dropped it once the pirate was removed.
            var storage = pirate.GetComponent<BoxInteraction>().Id;

            Run("tap Interaction", "frames 1", "tap TakeAll", "frames 1");
            Assert.Equal(TutorialStep.Build, Step);
            Assert.Equal(4, Count("res_wood"));
            Assert.Equal(2, Count("res_stone"));
            Assert.Null(Runner.Find("Pirate_Tutor(Clone)"));
            Assert.False(Get<StoragesModule>().Contains(storage));
        }

        [Fact]
        public void CraftingWithoutAllRequirementsDoesNothing()
        {
            Start(TutorialStep.Completed, Vector3.zero);
            Run("frames 1");
            // The view is opened directly and only 2 wood is given. The recipe can still be
            // selected, but CraftButton must change no counts.
            SimpleUI.SimpleUI.Instance.Show<CraftView>();
            Get<PlayerInventoryModule>().Add("res_wood", 2);

            Run("click tool_axe_stone", "tap CraftButton");

            Assert.Equal("tool_axe_stone", SimpleUI.SimpleUI.Instance.Get<CraftView>().CurrentSelected);
            Assert.Equal(0, Count("tool_axe_stone"));
            Assert.Equal(2, Count("res_wood"));
        }

        [Fact]
        public void TheTutorialPirateWaitsForThePlayerToAppear()
        {
            Start(TutorialStep.Completed, Vector3.zero);
            var player = Runner.Find("Player");
            // Untagging the player leaves nothing for the pirate to find during the first frames.
            // Restoring the tag afterwards shows that the lookup keeps trying instead of failing
            // once.
            player.tag = "Untagged";
            var mob = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Mobs/Pirate_Tutor")).GetComponent<Core.Character.AI.HumanoidTutorInput>();
            Run("frames 3");
            player.tag = "Player";
            Run("frames 3");
            Assert.Equal(player.transform, mob.GetPlayerTrans());
        }

        [Fact]
        public void ADeadTutorialPirateTakesNoMoreDamage()
        {
            Start(TutorialStep.Completed, Vector3.zero);
            var mob = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Mobs/Pirate_Tutor")).GetComponent<TutorIslandMob>();
            Run("frames 1");

            // The first 100-damage hit kills the pirate. The second 30-damage hit must change
            // nothing: health stays 0, only the first 50 XP is granted, and a single
            // BoxInteraction keeps the same id.
            mob.Damage(100, null);
            var storage = mob.GetComponent<BoxInteraction>().Id;
            mob.Damage(30, null);

            Assert.Equal(0f, mob.Health);
            Assert.Equal(50, XP);
            Assert.Single(mob.GetComponents<BoxInteraction>());
            Assert.Equal(storage, mob.GetComponent<BoxInteraction>().Id);
        }
    }
}
