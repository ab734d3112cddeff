// Stand-in for the Unity engine (UnityEngine): whether raycasts hit triggers.
namespace UnityEngine
{
    public enum QueryTriggerInteraction
    {
        UseGlobal,
        Ignore,
        Collide
    }
}
