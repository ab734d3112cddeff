// Stand-in for Unity event system (UnityEngine.EventSystems): receives the end of a drag.
namespace UnityEngine.EventSystems
{
    public interface IEndDragHandler : IEventSystemHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}
