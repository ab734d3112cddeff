// Stand-in for Unity event system (UnityEngine.EventSystems): receives a pointer press.
namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}
