// Stand-in for the Unity engine (UnityEngine): a character controller whose Move shifts the transform freely (always grounded).
namespace UnityEngine
{
    public class CharacterController : Collider
    {
        public float slopeLimit { get; set; } = 45f;
        public float stepOffset { get; set; } = 0.3f;
        public float skinWidth { get; set; } = 0.08f;
        public float minMoveDistance { get; set; } = 0.001f;
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public bool isGrounded => true;
        public Vector3 velocity { get; private set; }

        public CollisionFlags Move(Vector3 motion)
        {
            if (motion.magnitude >= minMoveDistance)
            {
                transform.position += motion;
            }
            velocity = Time.deltaTime > 0f ? motion / Time.deltaTime : Vector3.zero;
            return CollisionFlags.Below;
        }
    }
}
