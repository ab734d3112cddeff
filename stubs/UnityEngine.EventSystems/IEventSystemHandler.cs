// Stand-in for Unity event system (UnityEngine.EventSystems): the base of all pointer handler interfaces.
namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }
}
