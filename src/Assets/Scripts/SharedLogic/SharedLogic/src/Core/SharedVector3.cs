/*
 * Immutable three-float vector that converts to and from Unity's Vector3. Its constructor is
 * private, so FromVector is the only way to create one.
 */
using UnityEngine;

namespace SharedLogic.SharedLogic.src.Core
{
    public class SharedVector3
    {
        private readonly float _x;
        private readonly float _y;
        private readonly float _z;

        private SharedVector3(float x, float y, float z)
        {
            _x = x;
            _y = y;
            _z = z;
        }

        public static SharedVector3 FromVector(Vector3 vector)
        {
            return new SharedVector3(vector.x, vector.y, vector.z);
        }

        public Vector3 ToVector3()
        {
            return new Vector3(_x, _y, _z);
        }
    }
}
