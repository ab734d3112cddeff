/*
 * Tests the shared game logic without a scene: each test gets a new SharedLogicContainer and works
 * through its storage, inventory, equipment, experience, island and event modules. The asserts fix
 * the numbers the modules must give, such as a res_wood stack of 50, 30 player inventory slots, 10
 * bag slots and new storage ids starting at 2.
 */
using System.Linq;
using ConcreteSharedLogic.Modules;
using ConcreteSharedLogic.src;
using ConcreteSharedLogic.src.Items;
using ConcreteSharedLogic.src.Modules;
using SharedLogic.ConcreteSharedLogic.src.Modules;
using Xunit;

namespace Game.Tests
{
    public class SharedLogicTests
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so every test has its own container.
        /// </summary>
        private readonly SharedLogicContainer _logic = new SharedLogicContainer();

        private StoragesModule Storages => _logic.Get<StoragesModule>();

        private PlayerInventoryModule Inventory => _logic.Get<PlayerInventoryModule>();

        [Fact]
        public void StorageAddFillsStacksUpToStackSizeAndDropsWhatDoesNotFit()
        {
            var box = Storages.RegisterStorage(4);
            Storages.Add(box, "res_wood", 120, 0, 1f);
            // 120 + 100 = 220 wood go into four slots: four stacks of 50 hold 200, and the other
            // 20 are dropped.
            Storages.Add(box, "res_wood", 100, 0, 1f);

            Assert.Equal(new[] { 50, 50, 50, 50 }, Storages.GetStacks(box).Select(s => s.Count).ToArray());
            Assert.All(Storages.GetStacks(box), s => Assert.Equal("res_wood", s.ItemId));
        }

        [Fact]
        public void StorageAddsDurableItemsOnePerSlotWithScaledDurability()
        {
            var box = Storages.RegisterStorage(3);
            // Durable items take one slot each, and a durability factor of 0.5 gives 75, so this
            // sword's full durability is 150.
            Storages.Add(box, "weapon_sword_pirate", 2, 0, 0.5f);

            var stacks = Storages.GetStacks(box);
            Assert.Equal(1, stacks[0].Count);
            Assert.Equal(1, stacks[1].Count);
            Assert.Equal(75f, stacks[0].Durability);
            Assert.True(stacks[2].IsEmpty());
        }

        [Fact]
        public void SwapMovesStacksAcrossStoragesAndMergesSameItems()
        {
            var box = Storages.RegisterStorage(2);
            Storages.Add(box, "res_wood", 30, 0, 1f);
            Storages.Add(box, "res_stone", 5, 1, 1f);
            Inventory.Add("res_wood", 40);

            // Swapping box slot 1 (stone) with inventory slot 3 moves the stone across and leaves
            // the box slot empty.
            Storages.Swap(box, StoragesModule.PlayerInventoryId, 1, 3);
            Assert.Equal("res_stone", Storages.GetStacks(StoragesModule.PlayerInventoryId)[3].ItemId);
            Assert.True(Storages.GetStacks(box)[1].IsEmpty());

            // With wood on both sides, the swap merges them: the inventory stack fills to 50 (40 +
            // 10) and 20 of the box's 30 remain.
            Storages.Swap(box, StoragesModule.PlayerInventoryId, 0, 0);
            Assert.Equal(50, Storages.GetStacks(StoragesModule.PlayerInventoryId)[0].Count);
            Assert.Equal(20, Storages.GetStacks(box)[0].Count);
        }

        [Fact]
        public void AnOpenBagKeepsItsStacksOnMoveAllAndTakesWhatThePlayerGridCannot()
        {
            Inventory.Add("equip_bag_leather", 1);
            _logic.Get<EquipmentModule>().EquipBag(StoragesModule.PlayerInventoryId, 0);
            Storages.Add(StoragesModule.BagId, "res_stone", 5, 0, 1f);
            // The bag's five stones stay where they are after MoveAll, and the inventory count
            // includes them.
            Storages.MoveAll(StoragesModule.PlayerInventoryId, StoragesModule.BagId);
            Assert.Equal(5, Inventory.Count("res_stone"));

            // 1520 wood is 30 full stacks of 50 plus 20, more than the 30-slot grid holds, so the
            // full count of 1520 shows the bag takes the rest.
            Inventory.Add("res_wood", 50 * 30 + 20);
            Assert.Equal(50 * 30 + 20, Inventory.Count("res_wood"));
        }

        [Fact]
        public void RegisterAndUnregisterStorages()
        {
            var first = Storages.RegisterStorage(10);
            var second = Storages.RegisterStorage(10);
            // The first registered storage gets id 2 and the next one gets 3.
            Assert.Equal(2, first);
            Assert.Equal(3, second);
            Assert.True(Storages.Contains(first));
            Assert.True(Storages.IsEmpty(first));

            Storages.UnRegisterStorage(first);
            // Unregistering -1 or the player inventory is ignored: the inventory keeps its 30
            // slots, and an unknown id counts as empty.
            Storages.UnRegisterStorage(-1);
            Storages.UnRegisterStorage(StoragesModule.PlayerInventoryId);

            Assert.False(Storages.Contains(first));
            Assert.True(Storages.Contains(second));
            Assert.True(Storages.Contains(StoragesModule.PlayerInventoryId));
            Assert.False(Storages.Contains(-1));
            Assert.True(Storages.IsEmpty(-1));
            Assert.Equal(30, Storages.GetStacks(StoragesModule.PlayerInventoryId).Count);
            Assert.Equal(10, Storages.GetStacks(StoragesModule.BagId).Count);
        }

        [Fact]
        public void PlayerInventoryCountsAddsAndRemoves()
        {
            Inventory.Add("res_wood", 2);
            Inventory.Add("res_wood", 60);
            Assert.Equal(62, Inventory.Count("res_wood"));
            Assert.False(Storages.IsEmpty(StoragesModule.PlayerInventoryId));

            // A negative amount removes items: 62 - 12 = 50. Removing 51 when only 50 are held
            // changes nothing, so the removal is all or nothing.
            Inventory.Add("res_wood", -12);
            Assert.Equal(50, Inventory.Count("res_wood"));

            Inventory.Add("res_wood", -51);
            Assert.Equal(50, Inventory.Count("res_wood"));
            Assert.Equal(0, Inventory.Count("res_stone"));
            Assert.All(Inventory.GetBagElements(), s => Assert.True(s.IsEmpty()));
        }

        [Fact]
        public void ASlotRefusesAnItemOfAnotherType()
        {
            var equipment = _logic.Get<EquipmentModule>();
            Inventory.Add("res_wood", 1);

            // Putting wood from slot 0 into the weapon slot is refused: the weapon slot stays
            // empty and the wood stays in the inventory.
            equipment.EquipWeapon(0, 0);
            Assert.True(equipment.GetInfo().GetEquip(EquipType.weapon).IsEmpty());
            Assert.Equal(1, Inventory.Count("res_wood"));
        }

        [Fact]
        public void UnknownIdsFallBack()
        {
            // Unknown ids fall back to no item, to the key itself as its localized text, and to a
            // drop with no items.
            Assert.Null(Definitions.Get<GameItem>("no_such_item"));
            Assert.Equal("no_such_key", GameLocalization.Localize("no_such_key"));
            Assert.Empty(_logic.Get<DropModule>().GetDrop("no_such_drop").Items);
        }

        [Fact]
        public void ExperienceRaisesTheLevel()
        {
            var experience = _logic.Get<ExperienceModule>();
            Assert.Equal(1, experience.GetLvl());
            // Two grants of 50 XP raise the level from 1 to 2.
            experience.AddXPByReason(50);
            experience.AddXPByReason(50);
            Assert.Equal(2, experience.GetLvl());
        }

        [Fact]
        public void EventsReachOnlyTheirSubscribersAndAnIslandActivatesOnlyOnceSet()
        {
            var names = 0;
            var shown = string.Empty;
            System.Action<PlayerStatsNameChangedEvent> onName = e => names++;
            _logic.EventManager.SubscribeTo(onName);
            _logic.EventManager.SubscribeTo<IslandShowEvent>(e => shown = e.IslandName);

            var stats = _logic.Get<PlayerStatsModule>();
            stats.ChangeName("Jack");
            // The handler is kept in onName so the same delegate instance can be unsubscribed; the
            // second name change then goes uncounted and names ends at 1.
            _logic.EventManager.UnSubscribeTo(onName);
            stats.ChangeName("Anne");
            Assert.Equal(1, names);

            var islands = _logic.Get<RandomIslandsGeneratorModule>();
            // ActivateIsland does nothing until SetIsland has named the island; after that it
            // activates the island and raises IslandShowEvent with its name.
            islands.ActivateIsland("island_random");
            Assert.False(islands.GetIslandActive("island_random"));
            islands.SetIsland("island_random");
            islands.ActivateIsland("island_random");
            Assert.True(islands.GetIslandActive("island_random"));
            Assert.Equal("island_random", shown);
        }
    }
}
