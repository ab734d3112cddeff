/*
 * Plays the opening tutorial in the island scene with scripted input and the default tutorial
 * state, checking the tutorial step, the selected interaction, on-screen text and inventory
 * contents. LookAndMove turns the view and walks forward until the start chest is selected, and
 * ChestAndEquip then loots the chest and drags the first inventory slot onto the weapon equip
 * slot.
 */
using Core.Interactions;
using Core.Interactions.Concrete;
using CustomInput;
using SharedLogic.ConcreteSharedLogic.src.Modules;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class TutorialPart1Tests : SceneTest
    {
        /// <summary>
        /// The mouse axes are held for 3 frames and forward for 24, followed by 20 idle frames
        /// before the step is checked.
        /// </summary>
        private const string LookAndMove = "frames 1\naxis Mouse X 4\naxis Mouse Y 2\nframes 3\naxis Mouse X 0\naxis Mouse Y 0\naxis Vertical 1\nframes 24\naxis Vertical 0\nframes 20";
        private const string ChestAndEquip = "tap Interaction\nframes 1\ntap TakeAll\ntap Inventory\ndrag Slot_0_0 Equip_weapon\nframes 1\ntap InventoryClose\nframes 1";

        private void Play(string script)
        {
            Start();
            Run(script);
        }

        [Fact]
        public void LookingAroundAndWalkingReachTheChestWhoseItemsGoToTheInventoryAndTheSwordIsEquipped()
        {
            Play(LookAndMove);
            Assert.Equal(TutorialStep.OpenContainer, Step);
            Assert.Same(PlayerLoop.Find("StartChest").GetComponent<BoxInteraction>(), AbstractInteraction.CurrentSelected);

            Run(ChestAndEquip);
            Assert.Equal(TutorialStep.ResourceCollection, Step);
            Run("screen");
            Assert.Contains("text TutText: Collect the resources around you", _out.ToString());
            Assert.Equal("weapon_sword_pirate", Get<EquipmentModule>().GetInfo().GetEquip(EquipType.weapon).ItemId);
            Assert.Equal(3, Count("res_wood"));
            Assert.Equal(5, Count("res_fiber"));
            // Once equipped, the sword no longer counts as held in the inventory, so the count is
            // 0.
            Assert.Equal(0, Count("weapon_sword_pirate"));
        }

        [Fact]
        public void DisabledButtonDoesNotFire()
        {
            Play("frames 1");
            var button = CustomButton.AllButtons["Interaction"];
            Assert.False(button.enabled);

            // Neither the scripted tap nor direct pointer calls on the disabled button may
            // register; a frame runs after each pointer call so the button can process it.
            Run("tap Interaction");
            button.OnPointerDown(null);
            PlayerLoop.RunFrame();
            button.OnPointerUp(null);
            PlayerLoop.RunFrame();

            Assert.Contains("not hit: Interaction is disabled", _out.ToString());
            Assert.False(button.GetButton() || button.GetButtonUp());
        }

        [Fact]
        public void TargetFinderPicksTheNearestInteractionInFront()
        {
            Play("frames 1");
            var player = PlayerLoop.Find("Player").transform;

            // Places and turns the player, runs one frame, and returns what the target finder
            // selected.
            AbstractInteraction Selected(Vector3 position, float yaw)
            {
                player.position = position;
                player.rotation = Quaternion.Euler(0, yaw, 0);
                PlayerLoop.RunFrame();
                return AbstractInteraction.CurrentSelected;
            }

            Assert.Null(Selected(Vector3.zero, 0));
            Assert.Equal("StartChest", Selected(new Vector3(0, 0, 7), 0).name);
            // From the same spot turned 180 degrees nothing is selected, so only interactions in
            // front of the player count.
            Assert.Null(Selected(new Vector3(0, 0, 7), 180));
            Assert.Equal("Stone_0", Selected(new Vector3(5, 0, 12), 0).name);
        }
    }
}
