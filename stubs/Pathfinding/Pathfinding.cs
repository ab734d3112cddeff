// Stand-in for A* Pathfinding Project (Pathfinding): a walkable grid and straight-line walkers.
using System;
using Pathfinding;
using UnityEngine;

public class AstarPath : MonoBehaviour
{
    public static AstarPath active;

    public Vector3 center;
    public int width = 100;
    public int depth = 100;
    public float nodeSize = 1f;

    public NNInfo GetNearest(Vector3 position)
    {
        var halfWidth = width * nodeSize * 0.5f;
        var halfDepth = depth * nodeSize * 0.5f;
        var x = Mathf.Clamp(position.x, center.x - halfWidth, center.x + halfWidth);
        var z = Mathf.Clamp(position.z, center.z - halfDepth, center.z + halfDepth);
        // Clamps the point into a flat rectangle of width by depth nodes around center, with y set
        // to center.y; the real GetNearest searches the graphs for the closest node.
        return new NNInfo(new Vector3(x, center.y, z));
    }

    private void Awake()
    {
        active = this;
    }

    private void OnEnable()
    {
        active = this;
    }

    private void OnDestroy()
    {
        if (active == this)
        {
            active = null;
        }
    }
}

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

    public class AIPath : MonoBehaviour
    {
        public bool canMove = true;
        public float maxSpeed = 1f;
        public float rotationSpeed = 360f;
        public float endReachedDistance = 0.2f;

        private Vector3 _destination;
        private bool _hasDestination;
        private bool _reachedEndOfPath;
        private Vector3 _desiredVelocity;

        public Vector3 destination
        {
            get { return _destination; }
            set
            {
                _destination = value;
                _hasDestination = true;
            }
        }

        public Vector3 desiredVelocity
        {
            get { return _desiredVelocity; }
        }

        private void Update()
        {
            var setter = GetComponent<AIDestinationSetter>();
            if (setter != null && setter.target != null)
            {
                destination = setter.target.position;
            }
            _desiredVelocity = Vector3.zero;
            if (!_hasDestination)
            {
                return;
            }
            var position = transform.position;
            var offset = new Vector3(_destination.x - position.x, 0f, _destination.z - position.z);
            var distance = offset.magnitude;
            _reachedEndOfPath = distance <= endReachedDistance;
            if (_reachedEndOfPath || !canMove || maxSpeed <= 0f)
            {
                return;
            }
            var direction = offset / distance;
            _desiredVelocity = direction * maxSpeed;
            var step = Math.Min(maxSpeed * Time.deltaTime, distance);
            // Moves in a straight line on the XZ plane at maxSpeed with no path search, whereas
            // the real AIPath follows a computed path around obstacles.
            transform.position = position + direction * step;
            var angles = transform.eulerAngles;
            var yaw = MoveTowardsAngle(angles.y, (float)(Math.Atan2(direction.x, direction.z) * 180.0 / Math.PI), rotationSpeed * Time.deltaTime);
            transform.rotation = Quaternion.Euler(new Vector3(angles.x, yaw, angles.z));
        }

        private static float MoveTowardsAngle(float current, float target, float maxDelta)
        {
            var delta = ((target - current) % 360f + 540f) % 360f - 180f;
            if (Math.Abs(delta) <= maxDelta)
            {
                return target;
            }
            return current + Math.Sign(delta) * maxDelta;
        }
    }

    public class AIDestinationSetter : MonoBehaviour
    {
        public Transform target;
    }
}
