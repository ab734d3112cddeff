/*
 * Saved state for one island: objects keyed by index, and timestamps recorded when renewable
 * objects are marked dead.
 */
using System.Collections.Generic;

namespace SharedLogic.ConcreteSharedLogic.src.Modules
{
    public class IslandInfo
    {
        public IDictionary<int, IslandObject> Objects { get; } = new Dictionary<int, IslandObject>();
        public IDictionary<int, long> RenewableObjectsTimestamps { get; } = new Dictionary<int, long>();
    }
}
