/*
 * Holds the player's display name, "Player" by default, and raises a PlayerStatsNameChangedEvent
 * on every change, even when the new name equals the old one.
 */
using ConcreteSharedLogic.src;

namespace ConcreteSharedLogic.Modules
{
    public class PlayerStatsModule
    {
        private readonly EventManager _eventManager;
        private string _name = "Player";

        public PlayerStatsModule(EventManager eventManager)
        {
            _eventManager = eventManager;
        }

        public string GetName()
        {
            return _name;
        }

        public void ChangeName(string name)
        {
            _name = name;
            _eventManager.Raise(new PlayerStatsNameChangedEvent());
        }
    }
}
