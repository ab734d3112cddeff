// Stand-in for the Unity engine (UnityEngine.AI): agent settings only.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float baseOffset;
        public float speed = 3.5f;
        public float angularSpeed = 120f;
        public float acceleration = 8f;
        public float stoppingDistance;
        public bool autoBraking = true;
        public float radius = 0.5f;
        public float height = 2f;
        public int avoidancePriority = 50;
    }
}
