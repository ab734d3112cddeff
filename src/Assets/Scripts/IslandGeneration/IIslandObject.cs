/*
 * Declares how an island object takes its state from a config and an IslandObject record.
 */
using SharedLogic.ConcreteSharedLogic.src.Modules;

namespace IslandGeneration
{
    public interface IIslandObject
    {
        void SetState(IslandObjectConfig config, IslandObject islandObject);
    }
}
