/*
 * Abstracts one storage as a list of item stacks, with an id, an element offset, an update event
 * and a swap between two storages.
 */
using System;
using System.Collections.Generic;
using SharedLogic.ConcreteSharedLogic.Items;

namespace SimpleUI.Inventory
{
    public interface IInventoryStorage
    {
        event Action OnUpdate;

        int StorageId { get; }

        int ElementsOffset { get; }

        int GetStorageStacksCount();

        IList<GameItemsStack> GetAllStorageStacksItems();

        void Swap(IInventoryStorage from, int fromIndex, IInventoryStorage to, int toIndex);
    }
}
