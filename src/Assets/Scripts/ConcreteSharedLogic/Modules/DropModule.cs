/*
 * Looks up a drop definition by id and returns a fresh default Drop, never null, when none is
 * found.
 */
using ConcreteSharedLogic.src.Items;
using SharedLogic.ConcreteSharedLogic.src.Items;

namespace ConcreteSharedLogic.Modules
{
    public class DropModule
    {
        public Drop GetDrop(string dropId)
        {
            return Definitions.Get<Drop>(dropId) ?? new Drop();
        }
    }
}
