/*
 * Grants a one-time start gift by adding each item of a fixed drop to the player inventory
 * storage.
 */
using ConcreteSharedLogic.Modules;

namespace SharedLogic.ConcreteSharedLogic.src.Modules
{
    public class ProVersionModule
    {
        private const string StartGiftDropId = "drop_pro_start_gift";

        private readonly StoragesModule _storages;
        private readonly DropModule _drops;
        /// <summary>
        /// Kept only in this instance, so a new module starts with the gift not yet taken.
        /// </summary>
        private bool _isStartGiftTaken;

        public ProVersionModule(StoragesModule storages, DropModule drops)
        {
            _storages = storages;
            _drops = drops;
        }

        public bool GetStartGift()
        {
            if (_isStartGiftTaken)
            {
                return false;
            }
            // The flag is set before any items are added, so every later call returns false and
            // adds nothing.
            _isStartGiftTaken = true;
            foreach (var item in _drops.GetDrop(StartGiftDropId).Items)
            {
                // Each float Count is truncated to an int, so 1.9 adds 1.
                _storages.Add(StoragesModule.PlayerInventoryId, item.ID, (int)item.Count, 0, item.DurabilityMult);
            }
            return true;
        }
    }
}
