// Stand-in for Unity event system (UnityEngine.EventSystems): receives a pointer release.
namespace UnityEngine.EventSystems
{
    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}
