/*
 * Fires the static OnTutorBuild callback when a furniture unit starts, if anything has subscribed
 * to it.
 */
using System;
using UnityEngine;

namespace Core.Building
{
    public class FurnUnit : MonoBehaviour
    {
        public static Action OnTutorBuild;

        private void Start()
        {
            OnTutorBuild?.Invoke();
        }
    }
}
