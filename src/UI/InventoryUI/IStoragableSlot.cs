namespace SimpleUI.Inventory
{
    public interface IStoragableSlot
    {
        int StorageIndex { get; }

        int IndexOfStack { get; }
    }
}
