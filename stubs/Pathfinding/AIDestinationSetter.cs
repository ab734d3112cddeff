// Stand-in for A* Pathfinding Project (Pathfinding): keeps the AIPath on the same object heading for target.
using UnityEngine;

namespace Pathfinding
{
    public class AIDestinationSetter : MonoBehaviour
    {
        public Transform target;

        private void Update()
        {
            var ai = GetComponent<AIPath>();
            if (target != null && ai != null)
            {
                ai.destination = target.position;
            }
        }
    }
}
