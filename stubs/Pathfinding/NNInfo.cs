// Stand-in for A* Pathfinding Project (Pathfinding): the result of a nearest-node query.
using UnityEngine;

namespace Pathfinding
{
    public struct NNInfo
    {
        public readonly Vector3 position;

        public NNInfo(Vector3 position)
        {
            this.position = position;
        }
    }
}
