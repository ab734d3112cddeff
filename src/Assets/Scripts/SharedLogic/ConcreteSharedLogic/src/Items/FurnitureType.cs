/*
 * Furniture kinds, used by BoxInteraction. box is the only value.
 */
namespace SharedLogic.ConcreteSharedLogic.src.Items
{
    public enum FurnitureType
    {
        box
    }
}
