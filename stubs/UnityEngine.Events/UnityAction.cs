// Stand-in for Unity events (UnityEngine.Events): a listener without arguments.
namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
