/*
 * Equips items by swapping a storage slot's stack with the matching slot in one EquipInfo, then
 * notifies the storage and OnEquipChanged. Unequipping is the same swap with an empty stack.
 */
using System;
using ConcreteSharedLogic.src.Items;
using SharedLogic.ConcreteSharedLogic.Items;

namespace SharedLogic.ConcreteSharedLogic.src.Modules
{
    public class EquipmentModule
    {
        private readonly StoragesModule _storages;
        private readonly EquipInfo _info = new EquipInfo();

        public event Action OnEquipChanged;

        public EquipmentModule(StoragesModule storages)
        {
            _storages = storages;
        }

        public EquipInfo GetInfo()
        {
            return _info;
        }

        public void EquipWeapon(int storageId, int index)
        {
            Equip(storageId, index, EquipType.weapon);
        }

        public void SwapFastUsageSlot(int storageId, int index)
        {
            Equip(storageId, index, EquipType.fastslot);
        }

        public void EquipBag(int storageId, int index)
        {
            Equip(storageId, index, EquipType.bag);
        }

        public void EquipArmor(int storageId, int index, EquipType type)
        {
            Equip(storageId, index, type);
        }

        /// <summary>
        /// Silently does nothing for an out-of-range slot, an item of the wrong equip type, or a
        /// bag stack that already sits in the bag storage.
        /// </summary>
        private void Equip(int storageId, int index, EquipType type)
        {
            var stack = _storages.GetStack(storageId, index);
            if (stack == null || !CanEquip(stack, type) || (type == EquipType.bag && _storages.GetStacks(StoragesModule.BagId).Contains(stack)))
            {
                return;
            }
            // After the swap, the equip slot holds the former storage stack and the storage slot
            // holds what was equipped.
            stack.SwapWith(_info.GetEquip(type));
            _storages.NotifyChanged(storageId);
            if (type == EquipType.bag)
            {
                // The bag storage is opened exactly when a non-empty bag is equipped, which
                // changes what storage 0 shows.
                _storages.SetBagOpen(!_info.GetEquip(type).IsEmpty());
            }
            if (OnEquipChanged != null)
            {
                OnEquipChanged();
            }
        }

        /// <summary>
        /// Empty stacks always pass so that unequipping works. Fast slots accept any item. Other
        /// types need a known item whose EquipType matches.
        /// </summary>
        private static bool CanEquip(GameItemsStack stack, EquipType type)
        {
            if (stack.IsEmpty() || type == EquipType.fastslot)
            {
                return true;
            }
            var item = Definitions.Get<GameItem>(stack.ItemId);
            return item != null && item.EquipType == type;
        }
    }
}
