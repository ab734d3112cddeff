/*
 * A storage box that opens the inventory view for its storage Id when interacted with.
 */
using ConcreteSharedLogic.Modules;
using ConcreteSharedLogic.src;
using SharedLogic.ConcreteSharedLogic.src.Items;
using SharedLogic.ConcreteSharedLogic.src.Modules;
using SimpleUI.Inventory;
using UnityEngine;

namespace Core.Interactions.Concrete
{
    public class BoxInteraction : AbstractInteraction
    {
        public FurnitureType FurnitureType;
        public int Id;
        public string _boxNameKey;

        [SerializeField] private string _dropId;
        [SerializeField] private int _slots = 10;

        private void Start()
        {
            // Setup is skipped when there is no drop id or when Id is already nonzero, so a
            // preassigned storage is neither registered again nor refilled.
            if (string.IsNullOrEmpty(_dropId) || Id != 0)
            {
                return;
            }

            var storageModule = UnitySharedLogic.Instance.SharedLogic.Get<StoragesModule>();
            // Registers a new storage of _slots slots and fills it with the drop's items. Each
            // float Count is truncated to an int, so 2.7 becomes 2.
            Id = storageModule.RegisterStorage(_slots);
            foreach (var itm in UnitySharedLogic.Instance.SharedLogic.Get<DropModule>().GetDrop(_dropId).Items)
            {
                storageModule.Add(Id, itm.ID, (int) itm.Count, 0, itm.DurabilityMult);
            }
        }

        public override void Interact()
        {
            global::SimpleUI.SimpleUI.Instance.GetOrCreate<InventoryView>().ShowWithStorage(Id);
        }
    }
}
