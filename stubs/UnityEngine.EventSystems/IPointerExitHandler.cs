// Stand-in for Unity event system (UnityEngine.EventSystems): receives the pointer leaving the object.
namespace UnityEngine.EventSystems
{
    public interface IPointerExitHandler : IEventSystemHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}
