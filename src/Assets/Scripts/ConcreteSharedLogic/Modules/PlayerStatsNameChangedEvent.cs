/*
 * Event with no data, raised after the player's name changes.
 */
namespace ConcreteSharedLogic.Modules
{
    public class PlayerStatsNameChangedEvent
    {
    }
}
