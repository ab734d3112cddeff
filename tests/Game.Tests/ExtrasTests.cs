using System.IO;
using System.Linq;
using ConcreteSharedLogic.Modules;
using ConcreteSharedLogic.src;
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
    public class ExtrasTests
    {
        private readonly StringWriter _out = new StringWriter();

        private Runner Open(bool completed, params string[] items)
        {
            var runner = new Runner("island", _out);
            Get<TutorialModule>().SetStep(completed ? TutorialStep.Completed : Get<TutorialModule>().GetStep());
            runner.Run("frames 2");
            foreach (var item in items)
            {
                Get<StoragesModule>().Add(0, item.Split(':')[0], 1, 0, item.Contains(':') ? float.Parse(item.Split(':')[1]) : 1f);
            }
            return runner;
        }

        private static T Get<T>() where T : class => UnitySharedLogic.Instance.SharedLogic.Get<T>();
        private static T C<T>(string name) where T : Component => Runner.Find(name).GetComponent<T>();
        private static string Item(int storage, int index) => Get<StoragesModule>().GetStacks(storage)[index].ItemId;
        private static int Count(string name) => PlayerLoop.SceneObjects.Count(g => g.name == name && g.activeInHierarchy);

        [Fact]
        public void GridShowsStacksSwapsAndEquips()
        {
            var runner = Open(true, "weapon_sword_pirate", "res_wood", "armor_head_leather");
            runner.Run("tap Inventory");
            Assert.Equal(30, Enumerable.Range(0, 31).Sum(i => Count("Slot_0_" + i)));
            runner.Run("drag Slot_0_1 Slot_0_5");
            Assert.Equal("res_wood", Item(0, 5));
            runner.RunScript(new StringReader("drag Slot_0_0 Equip_weapon\ndrag Slot_0_2 Equip_head"));
            Assert.Equal("armor_head_leather", Get<EquipmentModule>().GetInfo().GetEquip(EquipType.head).ItemId);
            runner.Run("drag Equip_weapon Slot_0_9");
            Assert.Equal("weapon_sword_pirate", Item(0, 9));
            runner.Run("click Slot_0_9");
            Assert.True(Runner.Find("Slot_0_9").transform.Find("Selected").GetComponent<Image>().enabled);
            runner.Run("doubleclick Slot_0_9");
            Assert.Equal("weapon_sword_pirate", Get<EquipmentModule>().GetInfo().GetEquip(EquipType.weapon).ItemId);
        }

        [Fact]
        public void BagOnlyWhileEmptyAndGridGrowsWithIt()
        {
            var runner = Open(true, "equip_bag_leather", "res_wood");
            runner.Run("tap Inventory");
            Assert.Equal(10, Count("Locked(Clone)"));
            runner.Run("drag Slot_0_0 Equip_bag");
            Assert.Equal(1, Count("Slot_0_39"));
            Assert.Equal(0, Count("Locked(Clone)"));
            runner.RunScript(new StringReader("drag Slot_0_1 Slot_0_35\ndrag Equip_bag Slot_0_3"));
            Assert.Equal("equip_bag_leather", Get<EquipmentModule>().GetInfo().GetEquip(EquipType.bag).ItemId);
            runner.RunScript(new StringReader("drag Slot_0_35 Slot_0_1\ndrag Equip_bag Slot_0_3"));
            Assert.Equal("equip_bag_leather", Item(0, 3));
            runner.Run("frames 1");
            Assert.Equal(0, Count("Slot_0_39"));
            Assert.Equal(10, Count("Locked(Clone)"));
        }

        [Fact]
        public void FabriqueSwapsOnlyOntoEmptyOrSameItem()
        {
            var runner = Open(true, "res_wood", "res_stone");
            runner.RunScript(new StringReader("tap Inventory\ndrag Slot_0_0 FabriqueSlot"));
            Assert.Equal("res_wood", C<FabriqueSlot>("FabriqueSlot").ItemId);
            runner.Run("drag FabriqueSlot Slot_0_1");
            Assert.Equal("res_wood", C<FabriqueSlot>("FabriqueSlot").ItemId);
            runner.Run("drag FabriqueSlot Slot_0_4");
            Assert.Null(C<FabriqueSlot>("FabriqueSlot").ItemId);
            Assert.Equal("res_wood", Item(0, 4));
        }

        [Fact]
        public void DurabilityColours()
        {
            var runner = Open(true, "tool_axe_stone:1", "tool_axe_stone:0.5", "tool_axe_stone:0.25", "tool_axe_stone:0.24");
            runner.Run("tap Inventory");
            var colours = Enumerable.Range(0, 4).Select(i => C<InventoryElement>("Slot_0_" + i).transform.Find("Active/Durability/Fill").GetComponent<Image>().color).ToArray();
            Assert.Equal(new[] { RaftColors.Green, RaftColors.Yellow, RaftColors.Yellow, RaftColors.Red }, colours);
        }

        [Fact]
        public void NameFieldSavesAndLabelsFollow()
        {
            var runner = Open(false);
            runner.RunScript(new StringReader("tap Settings\ntype NameField Captain"));
            Assert.Equal("Captain", Get<PlayerStatsModule>().GetName());
            runner.Run("screen");
            Assert.Contains("text PlayerName: Captain", _out.ToString());
            Assert.Contains("text NameLabel: Captain", _out.ToString());
        }

        [Fact]
        public void AimingLocksCrosshairWhileHeld()
        {
            var runner = Open(true);
            var top = C<RectTransform>("CrossTop");
            Runner.Find("Aiming").SendMessage("OnPointerDown", new UnityEngine.EventSystems.PointerEventData(null));
            runner.Run("frames 30");
            Assert.True(top.anchoredPosition.y < 11f);
            Assert.Equal(0.5f, C<Image>("CrossTop").color.a);
            runner.Run("tap Aiming");
            Assert.Equal(new Vector2(0, 40), top.anchoredPosition);
            Assert.Equal(Color.white, C<Image>("CrossTop").color);
        }

        [Fact]
        public void SitSwitchesRunAndCrouch()
        {
            var runner = Open(false);
            runner.Run("tap Sit");
            Assert.Equal(FirstPersonControl.MoveStyle.Run, C<FirstPersonControl>("Player").CurrentMoveStyle);
            Assert.True(Runner.Find("SitImage").activeSelf && !Runner.Find("StandImage").activeSelf);
            runner.Run("tap Sit");
            Assert.Equal(FirstPersonControl.MoveStyle.Crouch, C<FirstPersonControl>("Player").CurrentMoveStyle);
            Assert.True(Runner.Find("StandImage").activeSelf);
        }

        [Fact]
        public void DropdownScrollsToValueAndRestartReloads()
        {
            var runner = Open(false);
            runner.RunScript(new StringReader("tap Settings\nclick Quality\nframes 2"));
            Assert.Equal(0.5f, C<ScrollRect>("DropdownList").verticalNormalizedPosition);
            runner.RunScript(new StringReader("type NameField Captain\ntap Restart\nframes 1"));
            Assert.Equal("Player", Get<PlayerStatsModule>().GetName());
            Assert.False(Runner.Find("SettingsView").activeSelf);
        }

        [Fact]
        public void BoatMovesWithAxesAndDrivesSailors()
        {
            var runner = Open(false);
            runner.RunScript(new StringReader("axis Horizontal 1\nframes 5\naxis Horizontal 0"));
            Assert.Equal(31.5f, Runner.Find("Boat").transform.position.x, 2);
            Assert.Equal(1f, C<Animator>("Sailor_0").GetFloat("Hor"), 3);
            Assert.Equal(3f, C<Animator>("Sailor_1").GetFloat("MoveSpeed"));
        }

        [Fact]
        public void HandsStatesRandomizeAndTurnOff()
        {
            var runner = Open(false);
            var animator = C<Animator>("Hands");
            animator.SetBool("isAttack", true);
            runner.RunScript(new StringReader("state Hands exit\nstate Hands update"));
            var id = animator.GetFloat("IdleID");
            Assert.True(id >= 0 && id <= 3 && id == Mathf.Round(id));
            Assert.False(animator.GetBool("isAttack"));
        }

        [Fact]
        public void GeneratedPirateWorks()
        {
            var runner = Open(false);
            runner.RunScript(new StringReader("menu PirateModel Generate\nframes 3"));
            Assert.NotNull(C<Core.Environments.IslandMob>("PirateModel"));
            Assert.DoesNotContain("exception", _out.ToString());
        }
    }
}
