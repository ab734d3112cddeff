// Stand-in for Unity event system (UnityEngine.EventSystems): the base of the data every UI event carries.
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        protected readonly EventSystem _eventSystem;

        public BaseEventData(EventSystem eventSystem)
        {
            _eventSystem = eventSystem;
        }
    }
}
