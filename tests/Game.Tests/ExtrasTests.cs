using System.Linq;
using ConcreteSharedLogic.Modules;
using Core.Character.FirstPersonHands;
using Host;
using SharedLogic.ConcreteSharedLogic.src.Modules;
using SimpleUI.Inventory;
using SimpleUI.Inventory.Fabriques;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class ExtrasTests : SceneTest
    {
        /// <summary>
        /// Starts the scene with the tutorial either completed or not, and runs two frames before
        /// any item is added. Each item is "id" or "id:durability", and durability defaults to 1.
        /// For example, "tool_axe_stone:0.5" adds one axe at 0.5.
        /// </summary>
        private void Open(bool completed, params string[] items)
        {
            Start(completed ? TutorialStep.Completed : null);
            Run("frames 2");
            foreach (var item in items)
            {
                Get<StoragesModule>().Add(StoragesModule.PlayerInventoryId, item.Split(':')[0], 1, 0, item.Contains(':') ? float.Parse(item.Split(':')[1]) : 1f);
            }
        }

        private static string Item(int storage, int index) => Get<StoragesModule>().GetStacks(storage)[index].ItemId;
        /// <summary>
        /// Slot names count 1 when the object exists at all. Any other name counts every active
        /// scene object with that exact name.
        /// </summary>
        private static int Shown(string name) => name.StartsWith("Slot_") ? (Runner.Find(name) != null ? 1 : 0) : PlayerLoop.SceneObjects.Count(g => g.name == name && g.activeInHierarchy);

        [Fact]
        public void GridShowsStacksSwapsAndEquips()
        {
            Open(true, "weapon_sword_pirate", "res_wood", "armor_head_leather");
            Run("tap Inventory");
            // Slot_0_0 to Slot_0_30 is 31 names, so a sum of 30 means the grid has exactly 30
            // slots and no Slot_0_30.
            Assert.Equal(30, Enumerable.Range(0, 31).Sum(i => Shown("Slot_0_" + i)));
            Run("drag Slot_0_1 Slot_0_5");
            Assert.Equal("res_wood", Item(0, 5));
            Run("drag Slot_0_0 Equip_weapon\ndrag Slot_0_2 Equip_head");
            Assert.Equal("armor_head_leather", Get<EquipmentModule>().GetInfo().GetEquip(EquipType.head).ItemId);
            Run("drag Equip_weapon Slot_0_9");
            Assert.Equal("weapon_sword_pirate", Item(0, 9));
            Run("click Slot_0_9");
            Assert.True(((Image)Build.Get(Find<InventoryElement>("Slot_0_9"), "_setSelectedImage")).enabled);
            Run("doubleclick Slot_0_9");
            Assert.Equal("weapon_sword_pirate", Get<EquipmentModule>().GetInfo().GetEquip(EquipType.weapon).ItemId);
        }

        [Fact]
        public void BagOnlyWhileEmptyAndGridGrowsWithIt()
        {
            Open(true, "equip_bag_leather", "res_wood");
            Run("tap Inventory");
            // Without a bag, the ten cells after the 30 slots show as Locked placeholders. With
            // the bag, the grid runs to Slot_0_39.
            Assert.Equal(10, Shown("Locked(Clone)"));
            Run("drag Slot_0_0 Equip_bag");
            Assert.Equal(1, Shown("Slot_0_39"));
            Assert.Equal(0, Shown("Locked(Clone)"));
            // Slot 35 lies in the bag's extra cells. While it holds an item, unequipping the bag
            // must be refused.
            Run("drag Slot_0_1 Slot_0_35\ndrag Equip_bag Slot_0_3");
            Assert.Equal("equip_bag_leather", Get<EquipmentModule>().GetInfo().GetEquip(EquipType.bag).ItemId);
            Run("drag Slot_0_35 Slot_0_1\ndrag Equip_bag Slot_0_3");
            Assert.Equal("equip_bag_leather", Item(0, 3));
            // The grid shrinks one frame after the bag is removed, not within the same drag.
            Run("frames 1");
            Assert.Equal(0, Shown("Slot_0_39"));
            Assert.Equal(10, Shown("Locked(Clone)"));
        }

        [Fact]
        public void FabriqueSwapsOnlyOntoEmptyOrSameItem()
        {
            Open(true, "res_wood", "res_stone");
            Run("tap Inventory\ndrag Slot_0_0 FabriqueSlot");
            Assert.Equal("res_wood", Find<FabriqueSlot>("FabriqueSlot").ItemId);
            // Slot 1 holds res_stone, so dragging the fabrique's wood onto it must leave the wood
            // in place. Empty slot 4 then takes it.
            Run("drag FabriqueSlot Slot_0_1");
            Assert.Equal("res_wood", Find<FabriqueSlot>("FabriqueSlot").ItemId);
            Run("drag FabriqueSlot Slot_0_4");
            Assert.Null(Find<FabriqueSlot>("FabriqueSlot").ItemId);
            Assert.Equal("res_wood", Item(0, 4));
        }

        [Fact]
        public void DurabilityColours()
        {
            Open(true, "tool_axe_stone:1", "tool_axe_stone:0.5", "tool_axe_stone:0.25", "tool_axe_stone:0.24");
            Run("tap Inventory");
            var colours = Enumerable.Range(0, 4).Select(i => ((Image)Build.Get(Find<InventoryElement>("Slot_0_" + i), "_durabilityImage")).color).ToArray();
            // This pins the boundaries: 0.5 and 0.25 are both yellow, and 0.24 is already red.
            Assert.Equal(new[] { RaftColors.Green, RaftColors.Yellow, RaftColors.Yellow, RaftColors.Red }, colours);
        }

        [Fact]
        public void TakeAllFliesIconIntoPlayerGrid()
        {
            Open(true);
            var chest = Find<Core.Interactions.Concrete.BoxInteraction>("StartChest").Id;
            SimpleUI.SimpleUI.Instance.Get<InventoryView>().ShowWithStorage(chest);
            Run("tap TakeAll");
            Assert.True(Get<StoragesModule>().IsEmpty(chest));
            Assert.Equal(new[] { "weapon_sword_pirate", "res_wood", "res_fiber" }, Get<StoragesModule>().GetStacks(StoragesModule.PlayerInventoryId).Where(s => !s.IsEmpty()).Select(s => s.ItemId));
            // The flying icon is parented under SimpleUI. It must be partway along after 6 frames
            // and destroyed by frame 16.
            var icon = Runner.Find("Icon(Clone)");
            Assert.Equal("SimpleUI", icon.transform.parent.name);
            Run("frames 6");
            Assert.InRange(icon.transform.position.x, 150f, 250f);
            Run("frames 10");
            Assert.Null(Runner.Find("Icon(Clone)"));
        }

        [Fact]
        public void NameFieldSavesAndLabelsFollow()
        {
            Open(false);
            Run("tap Settings\ntype NameField Captain");
            Assert.Equal("Captain", Get<PlayerStatsModule>().GetName());
            Run("screen");
            Assert.Contains("text PlayerName: Captain", _out.ToString());
            Assert.Contains("text NameLabel: Captain", _out.ToString());
        }

        [Fact]
        public void AimingLocksCrosshairWhileHeld()
        {
            Open(true);
            var top = Find<RectTransform>("CrossTop");
            // Sending only OnPointerDown keeps the press held across the 30 frames. The later tap
            // releases it and restores the rest position and colour.
            Runner.Find("Aiming").SendMessage("OnPointerDown", new UnityEngine.EventSystems.PointerEventData(null));
            Run("frames 30");
            Assert.True(top.anchoredPosition.y < 11f);
            Assert.Equal(0.5f, Find<Image>("CrossTop").color.a);
            Run("tap Aiming");
            Assert.Equal(new Vector2(0, 40), top.anchoredPosition);
            Assert.Equal(Color.white, Find<Image>("CrossTop").color);
        }

        [Fact]
        public void SitSwitchesRunAndCrouch()
        {
            Open(false);
            Run("tap Sit");
            Assert.Equal(FirstPersonControl.MoveStyle.Run, Find<FirstPersonControl>("Player").CurrentMoveStyle);
            Assert.True(Runner.Find("SitImage").activeSelf && !Runner.Find("StandImage").activeSelf);
            Run("tap Sit");
            Assert.Equal(FirstPersonControl.MoveStyle.Crouch, Find<FirstPersonControl>("Player").CurrentMoveStyle);
            Assert.True(Runner.Find("StandImage").activeSelf);
        }

        [Fact]
        public void DropdownScrollsToValueAndRestartReloads()
        {
            Open(false);
            Run("tap Settings\nclick Quality\nframes 2");
            Assert.Equal(0.5f, Find<ScrollRect>("DropdownList").verticalNormalizedPosition);
            // Restart must drop the typed name back to "Player" and close the settings view.
            Run("type NameField Captain\ntap Restart\nframes 1");
            Assert.Equal("Player", Get<PlayerStatsModule>().GetName());
            Assert.False(Runner.Find("SettingsView").activeSelf);
        }

        [Fact]
        public void BoatMovesWithAxesAndDrivesSailors()
        {
            Open(false);
            Run("axis Horizontal 1\nframes 5\naxis Horizontal 0");
            // Five frames at full Horizontal axis must put the boat at x 31.5, to two decimal
            // places.
            Assert.Equal(31.5f, Runner.Find("Boat").transform.position.x, 2);
            Assert.Equal(1f, Find<Animator>("Sailor_0").GetFloat("Hor"), 3);
            Assert.Equal(3f, Find<Animator>("Sailor_1").GetFloat("MoveSpeed"));
        }

        [Fact]
        public void HandsStatesRandomizeAndTurnOff()
        {
            Open(false);
            var animator = Find<Animator>("Hands");
            animator.SetBool("isAttack", true);
            animator.SetFloat("IdleID", 0.5f);
            // Exit must clear isAttack. Update must replace IdleID 0.5 with a whole number from 0
            // to 3.
            Run("state Hands exit\nstate Hands update");
            var id = animator.GetFloat("IdleID");
            Assert.True(id >= 0 && id <= 3 && id == System.Math.Round(id));
            Assert.False(animator.GetBool("isAttack"));
        }

        [Fact]
        public void GeneratedPirateWorks()
        {
            Start(TutorialStep.Completed, new Vector3(-30, 0, 48));
            Run("menu PirateModel Generate\nframes 3");
            var mob = Find<Core.Environments.IslandMob>("PirateModel");
            var start = mob.transform.position;
            Run("frames 50");
            Assert.True(mob.GetIsAlive() && mob.Health == 120 && mob.transform.position != start);
            mob.Damage(1000, Runner.Find("Player"));
            Assert.True(mob.IsDead);
            // Fails if anything logged during generation, walking or death left "[exception]" in
            // the captured output.
            Assert.DoesNotContain("[exception]", _out.ToString());
        }
    }
}
