// Stand-in for the Unity engine (UnityEngine): a sphere collider (shape data only).
namespace UnityEngine
{
    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
    }
}
