/*
 * Shows and accepts items for one fixed stack, addressed by a storage index and a stack index
 * inside StoragesModule. ItemId is read from the module on every access, so the slot keeps no item
 * state of its own. While the slot is enabled it listens for storage changes and redraws itself.
 * Drops come only from InventoryElement senders, and the element carries out the transfer with
 * this slot as the target.
 */
using ConcreteSharedLogic.src;
using ConcreteSharedLogic.src.Items;
using SharedLogic.ConcreteSharedLogic.src.Modules;
using UnityEngine;
using UnityEngine.UI;

namespace SimpleUI.Inventory.Fabriques
{
    public class FabriqueSlot : MonoBehaviour, IGameItemReciever, IStoragableSlot
    {
        [SerializeField] private int _storageIndex;
        [SerializeField] private int _indexOfStack;
        [SerializeField] private Image _icon;
        [SerializeField] private UIGameItemTouchHandler _touchHandler;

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
                var stack = UnitySharedLogic.Instance.SharedLogic.Get<StoragesModule>().GetStack(_storageIndex, _indexOfStack);
                // A missing stack and an empty stack both read as null, which the rest of the
                // class treats as an empty slot.
                return stack != null && !stack.IsEmpty() ? stack.ItemId : null;
            }
        }

        private void OnEnable()
        {
            UnitySharedLogic.Instance.SharedLogic.Get<StoragesModule>().OnStorageChanged += OnStorageChanged;
            Refresh();
        }

        private void OnDisable()
        {
            UnitySharedLogic.Instance.SharedLogic.Get<StoragesModule>().OnStorageChanged -= OnStorageChanged;
        }

        private void OnStorageChanged(int storageId)
        {
            // Any change to this storage triggers a redraw, even one that touches a different
            // stack index.
            if (storageId == _storageIndex)
            {
                Refresh();
            }
        }

        private void Refresh()
        {
            var item = ItemId == null ? null : Definitions.Get<GameItem>(ItemId);
            _icon.enabled = item != null;
            _icon.sprite = item == null ? null : item.LoadIcon();
            _touchHandler.ConfigureSlot(this, item);
        }

        public bool CanRecieve(IGameItemReciever sender)
        {
            var element = sender as InventoryElement;
            // An empty slot takes any non-empty element, and an occupied slot takes only an
            // element holding the same item id.
            return element != null && !element.IsEmpty && (ItemId == null || ItemId == element.StorageStack.ItemId);
        }

        public void RecieveGameItem(IGameItemReciever sender)
        {
            (sender as InventoryElement)?.RecieveGameItem(this);
        }
    }
}
