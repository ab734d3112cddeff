/*
 * Contract for items that report a durability value.
 */
namespace ConcreteSharedLogic.src.Items
{
    public interface IDurabityble
    {
        float GetDurability();
    }
}
