// Stand-in for Unity event system (UnityEngine.EventSystems): receives each drag movement.
namespace UnityEngine.EventSystems
{
    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }
}
