/*
 * Selects what InventoryView shows beside the player inventory: the doll or a storage.
 */
namespace SimpleUI.Inventory
{
    public enum InventoryViewContext
    {
        PlayerDoll,
        Storage
    }
}
