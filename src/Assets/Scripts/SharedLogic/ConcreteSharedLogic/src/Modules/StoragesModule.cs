/*
 * Keeps numbered storages, each a fixed-length list of GameItemsStack slots. Id 0 is the 30-slot
 * player inventory, id 1 is the 10-slot bag, and others are registered from id 2 upward. While the
 * bag is open, storage 0 is viewed as inventory followed by bag, 40 slots, so index 30 is the
 * bag's first slot. Changes edit the stack objects in place and then raise OnStorageChanged with
 * the affected id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ConcreteSharedLogic.src.Items;
using SharedLogic.ConcreteSharedLogic.Items;
using UnityEngine;

namespace SharedLogic.ConcreteSharedLogic.src.Modules
{
    public class StoragesModule
    {
        public const int PlayerInventoryId = 0;
        public const int BagId = 1;
        private const int PlayerInventorySlots = 30;
        private const int BagSlots = 10;

        private readonly Dictionary<int, List<GameItemsStack>> _storages = new Dictionary<int, List<GameItemsStack>>();
        /// <summary>
        /// Registered ids start at 2 and are never reused after removal.
        /// </summary>
        private int _nextId = BagId + 1;
        private bool _isBagOpen;

        public event Action<int> OnStorageChanged;

        public StoragesModule()
        {
            _storages[PlayerInventoryId] = CreateStacks(PlayerInventorySlots);
            _storages[BagId] = CreateStacks(BagSlots);
        }

        public int RegisterStorage(int slots)
        {
            var id = _nextId++;
            _storages[id] = CreateStacks(slots);
            return id;
        }

        /// <summary>
        /// Ids 0 and 1 cannot be removed. A notification is raised only when a storage was actually
        /// removed.
        /// </summary>
        public void UnRegisterStorage(int storageId)
        {
            if (storageId > BagId && _storages.Remove(storageId))
            {
                NotifyChanged(storageId);
            }
        }

        public bool Contains(int storageId)
        {
            return _storages.ContainsKey(storageId);
        }

        public bool IsEmpty(int storageId)
        {
            foreach (var stack in GetStacks(storageId))
            {
                if (!stack.IsEmpty())
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Callers get read-only views of the same stack objects, so edits through them change the
        /// storage. The merged open-bag view is a new list each call. An unknown id gives an empty
        /// array.
        /// </summary>
        public IList<GameItemsStack> GetStacks(int storageId)
        {
            List<GameItemsStack> stacks;
            if (storageId == PlayerInventoryId && _isBagOpen)
            {
                return _storages[PlayerInventoryId].Concat(_storages[BagId]).ToList().AsReadOnly();
            }
            if (_storages.TryGetValue(storageId, out stacks))
            {
                return stacks.AsReadOnly();
            }
            return Array.Empty<GameItemsStack>();
        }

        /// <summary>
        /// Ignores non-positive counts and unknown storages. Unknown items are logged. Durability
        /// is the item's durability times the multiplier, or 0 for items without one.
        /// </summary>
        public void Add(int storageId, string itemId, int count, int startIndex, float durabilityMult)
        {
            if (count <= 0 || !_storages.ContainsKey(storageId))
            {
                return;
            }
            var item = Definitions.Get<GameItem>(itemId);
            if (item == null)
            {
                Debug.LogError("Unknown item " + itemId);
                return;
            }
            var durable = item as IDurabityble;
            var durability = durable == null ? 0f : durable.GetDurability() * durabilityMult;
            // Put works on a copy of the view but changes the shared stack objects. With the bag
            // open, adding to 0 can therefore fill bag slots.
            var left = Put(GetStacks(storageId).ToList(), itemId, count, durability, startIndex);
            // Items that do not fit are logged and dropped, but the change is still announced.
            if (left > 0)
            {
                Debug.LogError("No room for " + left + " " + itemId);
            }
            NotifyChanged(storageId);
        }

        /// <summary>
        /// All or nothing: it returns false and changes nothing unless the view holds at least
        /// count of the item.
        /// </summary>
        public bool Remove(int storageId, string itemId, int count)
        {
            if (count <= 0 || Count(storageId, itemId) < count)
            {
                return false;
            }
            var stacks = GetStacks(storageId);
            // Takes from the last slots first. For example, with 5 in slot 0 and 3 in slot 7,
            // removing 4 empties slot 7 and leaves 4 in slot 0.
            for (var i = stacks.Count - 1; i >= 0 && count > 0; i--)
            {
                var stack = stacks[i];
                if (stack.IsEmpty() || stack.ItemId != itemId)
                {
                    continue;
                }
                var taken = Math.Min(count, stack.Count);
                stack.Set(itemId, stack.Count - taken, stack.Durability);
                count -= taken;
            }
            NotifyChanged(storageId);
            return true;
        }

        /// <summary>
        /// Missing slots or the same slot twice do nothing. Each affected storage is notified once.
        /// </summary>
        public void Swap(int fromStorage, int toStorage, int fromIndex, int toIndex)
        {
            var from = GetStack(fromStorage, fromIndex);
            var to = GetStack(toStorage, toIndex);
            if (from == null || to == null || from == to)
            {
                return;
            }
            // Free is the room left in the destination. With a stack size of 20, 15 at the
            // destination and 8 at the source, 5 move and 3 stay.
            var free = GetStackSize(from.ItemId) - to.Count;
            if (!from.IsEmpty() && from.ItemId == to.ItemId && free > 0)
            {
                var moved = Math.Min(free, from.Count);
                to.Set(to.ItemId, to.Count + moved, to.Durability);
                from.Set(from.ItemId, from.Count - moved, from.Durability);
            }
            else
            {
                // Different items, an empty source, or a full destination swap the two slots'
                // contents.
                from.SwapWith(to);
            }
            NotifyChanged(fromStorage);
            if (toStorage != fromStorage)
            {
                NotifyChanged(toStorage);
            }
        }

        /// <summary>
        /// Moves every stack of the source view into the target's own slots, from slot 0. Whatever
        /// does not fit stays in the source.
        /// </summary>
        public void MoveAll(int fromStorage, int toStorage)
        {
            List<GameItemsStack> target;
            if (fromStorage == toStorage || !_storages.TryGetValue(toStorage, out target))
            {
                return;
            }
            foreach (var stack in GetStacks(fromStorage))
            {
                // Skips stacks already in the target list. This happens when moving from 0 to the
                // bag while it is open, because the view of 0 includes the bag.
                if (!stack.IsEmpty() && !target.Contains(stack))
                {
                    var left = Put(target, stack.ItemId, stack.Count, stack.Durability, 0);
                    stack.Set(stack.ItemId, left, stack.Durability);
                }
            }
            NotifyChanged(fromStorage);
            NotifyChanged(toStorage);
        }

        internal int Count(int storageId, string itemId)
        {
            var count = 0;
            foreach (var stack in GetStacks(storageId))
            {
                if (!stack.IsEmpty() && stack.ItemId == itemId)
                {
                    count += stack.Count;
                }
            }
            return count;
        }

        /// <summary>
        /// Storage 0 is notified because its view length and contents change.
        /// </summary>
        internal void SetBagOpen(bool isOpen)
        {
            _isBagOpen = isOpen;
            NotifyChanged(PlayerInventoryId);
        }

        /// <summary>
        /// Out-of-range indices return null rather than throwing.
        /// </summary>
        internal GameItemsStack GetStack(int storageId, int index)
        {
            var stacks = GetStacks(storageId);
            return index >= 0 && index < stacks.Count ? stacks[index] : null;
        }

        internal void NotifyChanged(int storageId)
        {
            if (OnStorageChanged != null)
            {
                OnStorageChanged(storageId);
            }
        }

        private static List<GameItemsStack> CreateStacks(int slots)
        {
            var stacks = new List<GameItemsStack>();
            for (var i = 0; i < slots; i++)
            {
                stacks.Add(new GameItemsStack());
            }
            return stacks;
        }

        /// <summary>
        /// Unknown items stack to 1, and any stack size below 1 is raised to 1.
        /// </summary>
        private static int GetStackSize(string itemId)
        {
            var item = Definitions.Get<GameItem>(itemId);
            return item == null ? 1 : Math.Max(1, item.StackSize);
        }

        /// <summary>
        /// Fills slots from startIndex, with a negative start treated as 0, and returns the count
        /// that did not fit. Slots before the start are never touched.
        /// </summary>
        private static int Put(List<GameItemsStack> stacks, string itemId, int count, float durability, int startIndex)
        {
            var stackSize = GetStackSize(itemId);
            var first = Math.Max(0, startIndex);
            // The first pass tops up non-full stacks of the same item and keeps their existing
            // durability.
            for (var i = first; i < stacks.Count && count > 0; i++)
            {
                var stack = stacks[i];
                if (!stack.IsEmpty() && stack.ItemId == itemId && stack.Count < stackSize)
                {
                    var added = Math.Min(count, stackSize - stack.Count);
                    stack.Set(itemId, stack.Count + added, stack.Durability);
                    count -= added;
                }
            }
            // The second pass fills empty slots with the new durability. For example, with a stack
            // size of 10, slots [7 of X, empty, empty] and 15 to put, the slots end as 10, 10, 2
            // and 0 is returned.
            for (var i = first; i < stacks.Count && count > 0; i++)
            {
                var stack = stacks[i];
                if (stack.IsEmpty())
                {
                    var added = Math.Min(count, stackSize);
                    stack.Set(itemId, added, durability);
                    count -= added;
                }
            }
            return count;
        }
    }
}
