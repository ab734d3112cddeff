/*
 * Adapts one StoragesModule storage to IInventoryStorage. Reads go straight to the module's stacks
 * for StorageId, and the module's change event, filtered to this id, is raised again as OnUpdate.
 * The constructor subscribes and Detach unsubscribes, so each instance must be detached when it is
 * replaced, or the module keeps invoking it.
 */
using System;
using System.Collections.Generic;
using SharedLogic.ConcreteSharedLogic.Items;
using SharedLogic.ConcreteSharedLogic.src.Modules;

namespace SimpleUI.Inventory
{
    public class ModuleInventoryStorage : IInventoryStorage
    {
        private readonly StoragesModule _storages;

        public event Action OnUpdate;

        public int StorageId { get; private set; }

        public int ElementsOffset
        {
            get { return 0; }
        }

        public ModuleInventoryStorage(StoragesModule storages, int storageId)
        {
            _storages = storages;
            StorageId = storageId;
            _storages.OnStorageChanged += OnStorageChanged;
        }

        public int GetStorageStacksCount()
        {
            return _storages.GetStacks(StorageId).Count;
        }

        public IList<GameItemsStack> GetAllStorageStacksItems()
        {
            return _storages.GetStacks(StorageId);
        }

        public void Swap(IInventoryStorage from, int fromIndex, IInventoryStorage to, int toIndex)
        {
            // The module's Swap takes both storage ids first and then both indices, which is a
            // different order from this interface.
            _storages.Swap(from.StorageId, to.StorageId, fromIndex, toIndex);
        }

        public void Detach()
        {
            _storages.OnStorageChanged -= OnStorageChanged;
        }

        private void OnStorageChanged(int storageId)
        {
            if (storageId == StorageId && OnUpdate != null)
            {
                OnUpdate();
            }
        }
    }
}
