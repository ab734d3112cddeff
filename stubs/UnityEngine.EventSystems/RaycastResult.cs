// Stand-in for Unity event system (UnityEngine.EventSystems): the UI object under the pointer.
namespace UnityEngine.EventSystems
{
    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
    }
}
