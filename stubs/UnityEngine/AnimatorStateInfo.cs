// Stand-in for the Unity engine (UnityEngine): information about an animator state.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        public int fullPathHash { get; set; }
        public int shortNameHash { get; set; }
        public float normalizedTime { get; set; }
        public float length { get; set; }
    }
}
