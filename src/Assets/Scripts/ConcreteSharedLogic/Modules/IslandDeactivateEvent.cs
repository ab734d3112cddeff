/*
 * Event data naming an island that has just been deactivated.
 */
namespace ConcreteSharedLogic.Modules
{
    public class IslandDeactivateEvent
    {
        public string IslandName { get; set; }
    }
}
