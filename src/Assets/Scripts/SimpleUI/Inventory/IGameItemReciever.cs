/*
 * Drag-and-drop contract: first ask whether a sender is accepted, then receive from it.
 */
namespace SimpleUI.Inventory
{
    public interface IGameItemReciever
    {
        bool CanRecieve(IGameItemReciever sender);

        void RecieveGameItem(IGameItemReciever sender);
    }
}
