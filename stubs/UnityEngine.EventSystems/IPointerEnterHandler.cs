// Stand-in for Unity event system (UnityEngine.EventSystems): receives the pointer entering the object.
namespace UnityEngine.EventSystems
{
    public interface IPointerEnterHandler : IEventSystemHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }
}
