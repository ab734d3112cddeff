/*
 * Base class for objects that react to noise. Enabled instances sit in the static Noizables list,
 * each with its own hearing distance, and PlayerNoize calls Listen on the ones in range.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Core.Noize
{
    public abstract class AbstractNoizable : MonoBehaviour
    {
        public static List<AbstractNoizable> Noizables = new List<AbstractNoizable>();

        [SerializeField] private float _hearDistance = 15f;

        public float GetHearDistance()
        {
            return _hearDistance;
        }

        public abstract void Listen();

        public virtual void OnEnable()
        {
            Noizables.Add(this);
        }

        public virtual void OnDisable()
        {
            Noizables.Remove(this);
        }
    }
}
