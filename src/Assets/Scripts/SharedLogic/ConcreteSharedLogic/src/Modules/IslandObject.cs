/*
 * Saved state of one island object. IslandGenerator creates new ones with InventoryId -1, IsAlive
 * true and the config hash.
 */
using SharedLogic.SharedLogic.src.Core;

namespace SharedLogic.ConcreteSharedLogic.src.Modules
{
    public class IslandObject
    {
        public int Id { get; set; }
        public int InventoryId { get; set; }
        public bool IsAlive { get; set; }
        public int Hash { get; set; }
        public SharedVector3 DieCoords { get; set; }
    }
}
