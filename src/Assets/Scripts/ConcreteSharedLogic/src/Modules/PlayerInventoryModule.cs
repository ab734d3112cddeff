using System.Collections.Generic;
using SharedLogic.ConcreteSharedLogic.Items;
using SharedLogic.ConcreteSharedLogic.src.Modules;

namespace ConcreteSharedLogic.src.Modules
{
    public class PlayerInventoryModule
    {
        private const int InventoryId = 0;
        private const int BagId = 1;

        private readonly StoragesModule _storages;

        public PlayerInventoryModule(StoragesModule storages)
        {
            _storages = storages;
        }

        public int Count(string itemId)
        {
            return _storages.Count(InventoryId, itemId);
        }

        public void Add(string itemId, int count)
        {
            if (count > 0)
            {
                _storages.Add(InventoryId, itemId, count, 0, 1f);
            }
            else if (count < 0)
            {
                _storages.Remove(InventoryId, itemId, -count);
            }
        }

        public IList<GameItemsStack> GetBagElements()
        {
            return _storages.GetStacks(BagId);
        }
    }
}
