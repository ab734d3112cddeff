/*
 * Drop entry. Callers truncate the float Count, and DurabilityMult defaults to 1.
 */
namespace SharedLogic.ConcreteSharedLogic.src.Items
{
    public class DropItem
    {
        public string ID { get; set; }
        public float Count { get; set; }
        public float DurabilityMult { get; set; } = 1f;
    }
}
