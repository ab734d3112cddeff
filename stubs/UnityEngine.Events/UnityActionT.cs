// Stand-in for Unity events (UnityEngine.Events): a listener with one argument.
namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);
}
