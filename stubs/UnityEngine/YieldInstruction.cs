// Stand-in for the Unity engine (UnityEngine): base of the coroutine yield values.
namespace UnityEngine
{
    public class YieldInstruction
    {
    }
}
