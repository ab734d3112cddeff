/*
 * Event data naming an island that has just been activated.
 */
namespace ConcreteSharedLogic.Modules
{
    public class IslandShowEvent
    {
        public string IslandName { get; set; }
    }
}
