/*
 * Item slot holding an id, a count and a durability. A null id or a non-positive count always
 * collapses the slot to the cleared state.
 */
namespace SharedLogic.ConcreteSharedLogic.Items
{
    public class GameItemsStack
    {
        public string ItemId { get; private set; }
        public int Count { get; private set; }
        public float Durability { get; private set; }

        public bool IsEmpty()
        {
            return ItemId == null || Count <= 0;
        }

        /// <summary>
        /// Set(null, 5, 1) and Set("x", 0, 1) both clear all three fields, so durability never
        /// survives on an empty stack.
        /// </summary>
        internal void Set(string itemId, int count, float durability)
        {
            if (itemId == null || count <= 0)
            {
                Clear();
                return;
            }
            ItemId = itemId;
            Count = count;
            Durability = durability;
        }

        internal void Clear()
        {
            ItemId = null;
            Count = 0;
            Durability = 0f;
        }

        internal void SwapWith(GameItemsStack other)
        {
            // This stack's values are saved before Set overwrites them, so each side ends up with
            // the other's previous contents.
            var itemId = ItemId;
            var count = Count;
            var durability = Durability;
            Set(other.ItemId, other.Count, other.Durability);
            other.Set(itemId, count, durability);
        }
    }
}
