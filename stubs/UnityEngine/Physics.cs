// Stand-in for the Unity engine (UnityEngine): colliders and raycasts (no physics world: nothing is hit).
namespace UnityEngine
{
    public static class Physics
    {
        /// <summary>
        /// There is no physics world, so nothing is ever hit and the hit info stays empty, unlike
        /// Unity, which casts against scene colliders.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = -1, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            hitInfo = default(RaycastHit);
            return false;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
    }

    public enum QueryTriggerInteraction
    {
        UseGlobal,
        Ignore
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
    }

    public class CharacterController : Collider
    {
        public float slopeLimit { get; set; } = 45f;
        public float stepOffset { get; set; } = 0.3f;
        public float skinWidth { get; set; } = 0.08f;
        public float minMoveDistance { get; set; } = 0.001f;
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
    }
}
