/*
 * Empty marker interface implemented by MobsDef.
 */
namespace SharedLogic.ConcreteSharedLogic.src.Items
{
    public interface IIslandSpawnable
    {
    }
}
