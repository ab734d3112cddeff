/*
 * Item with a Durability value, chosen by Definitions when an item entry has that property.
 */
namespace ConcreteSharedLogic.src.Items
{
    public class WeaponItem : GameItem, IDurabityble
    {
        public float Durability { get; set; }

        public float GetDurability()
        {
            return Durability;
        }
    }
}
