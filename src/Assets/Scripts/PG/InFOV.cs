/*
 * Horizontal field-of-view tests. IsInFOVInAngles compares the XZ projections of the viewer's
 * forward and of the direction to the target, and Nearest returns the closest candidate within
 * reach that passes that test.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PG
{
    public static class InFOV
    {
        public static bool IsInFOVInAngles(Transform self, Transform target, float angle)
        {
            Vector3 forward = self.forward;
            Vector3 direction = target.position - self.position;
            float forwardLength = Mathf.Sqrt(forward.x * forward.x + forward.z * forward.z);
            float directionLength = Mathf.Sqrt(direction.x * direction.x + direction.z * direction.z);
            // A target directly above or below the viewer counts as visible. A forward pointing
            // straight up or down sees nothing else.
            if (directionLength < 0.0001f)
            {
                return true;
            }

            if (forwardLength < 0.0001f)
            {
                return false;
            }

            float cos = (forward.x * direction.x + forward.z * direction.z) / (forwardLength * directionLength);
            // angle is the full cone width, so half of it is tested. Angle 90 needs cos >= cos 45°
            // ≈ 0.707. Angle 360 gives cos 180° = -1, which every direction passes.
            return cos >= (float)Math.Cos(angle * 0.5f * Math.PI / 180f) - 0.0001f;
        }

        public static T Nearest<T>(Transform viewer, IEnumerable<T> candidates, float reach, float angle) where T : Component
        {
            T nearest = null;
            float minDistance = reach * reach;
            foreach (var candidate in candidates)
            {
                float distance = (candidate.transform.position - viewer.position).sqrMagnitude;
                // Because of <=, a candidate exactly at reach qualifies, and a later candidate at
                // equal distance replaces an earlier one.
                if (distance <= minDistance && IsInFOVInAngles(viewer, candidate.transform, angle))
                {
                    minDistance = distance;
                    nearest = candidate;
                }
            }

            return nearest;
        }
    }
}
