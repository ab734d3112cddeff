// Stand-in for the Unity engine (UnityEngine): base of the colliders (shape data only, no physics).
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
    }
}
