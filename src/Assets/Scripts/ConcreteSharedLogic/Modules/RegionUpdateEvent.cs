/*
 * Event with no data, raised when a new map region opens.
 */
namespace ConcreteSharedLogic.Modules
{
    public class RegionUpdateEvent
    {
    }
}
