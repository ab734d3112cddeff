/*
 * Marker interface with no members; FabriqueSlot implements it.
 */
namespace SimpleUI.Inventory
{
    public interface IStoragableSlot
    {
    }
}
