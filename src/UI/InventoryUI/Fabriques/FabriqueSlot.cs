using ConcreteSharedLogic.src;
using SharedLogic.ConcreteSharedLogic.src.Modules;
using UnityEngine;

namespace SimpleUI.Inventory.Fabriques
{
    public class FabriqueSlot : MonoBehaviour, IGameItemReciever, IStoragableSlot
    {
        [SerializeField] private int _storageIndex;
        [SerializeField] private int _indexOfStack;

        public int StorageIndex
        {
            get { return _storageIndex; }
        }

        public int IndexOfStack
        {
            get { return _indexOfStack; }
        }

        public string ItemId
        {
            get
            {
                var stacks = UnitySharedLogic.Instance.SharedLogic.Get<StoragesModule>().GetStacks(_storageIndex);
                return _indexOfStack < stacks.Count && !stacks[_indexOfStack].IsEmpty() ? stacks[_indexOfStack].ItemId : null;
            }
        }

        public bool CanRecieve(IGameItemReciever sender)
        {
            var element = sender as InventoryElement;
            return element != null && !element.IsEmpty && (ItemId == null || ItemId == element.StorageStack.ItemId);
        }

        public void RecieveGameItem(IGameItemReciever sender)
        {
            var element = sender as InventoryElement;
            if (element != null)
            {
                element.RecieveGameItem(this);
            }
        }
    }
}
