/*
 * Player inventory over the shared storages module. Counts and changes go to the player inventory
 * storage, while GetBagElements reads the separate bag storage.
 */
using System.Collections.Generic;
using SharedLogic.ConcreteSharedLogic.Items;
using SharedLogic.ConcreteSharedLogic.src.Modules;

namespace ConcreteSharedLogic.src.Modules
{
    public class PlayerInventoryModule
    {
        private readonly StoragesModule _storages;

        public PlayerInventoryModule(StoragesModule storages)
        {
            _storages = storages;
        }

        public int Count(string itemId)
        {
            return _storages.Count(StoragesModule.PlayerInventoryId, itemId);
        }

        /// <summary>
        /// The count is signed: a positive value adds, a negative value removes its absolute
        /// amount, and zero does nothing.
        /// </summary>
        public void Add(string itemId, int count)
        {
            if (count > 0)
            {
                _storages.Add(StoragesModule.PlayerInventoryId, itemId, count, 0, 1f);
            }
            else if (count < 0)
            {
                _storages.Remove(StoragesModule.PlayerInventoryId, itemId, -count);
            }
        }

        /// <summary>
        /// All or nothing: every count is checked first, so a shortfall in any entry returns false
        /// with nothing removed. For example, needing 3 wood with only 2 owned removes no wood and
        /// no other item.
        /// </summary>
        public bool TryRemove(Dictionary<string, int> items)
        {
            foreach (var item in items)
            {
                if (Count(item.Key) < item.Value)
                {
                    return false;
                }
            }
            foreach (var item in items)
            {
                Add(item.Key, -item.Value);
            }
            return true;
        }

        public IList<GameItemsStack> GetBagElements()
        {
            return _storages.GetStacks(StoragesModule.BagId);
        }
    }
}
