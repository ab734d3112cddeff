/*
 * Once every _interval seconds, finds the nearest chop or pickup interaction within _reach in any
 * direction and triggers it, so nearby objects are harvested without input.
 */
using Core.Interactions;
using Core.Interactions.Concrete;
using UnityEngine;

namespace Core.Character.InputSpace
{
    public class PlayerAutoHarvester : MonoBehaviour
    {
        [SerializeField] private float _interval = 1f;
        [SerializeField] private float _reach = 3f;

        private float _timer;

        private void OnEnable()
        {
            _timer = 0;
        }

        private void Update()
        {
            _timer += Time.deltaTime;
            if (_timer < _interval)
            {
                return;
            }

            // Resetting to zero rather than subtracting the interval drops any leftover time, so
            // at most one harvest runs per frame.
            _timer = 0;
            var nearest = AbstractInteraction.FindNearest(transform, _reach, 360f,
                i => i is ChopInteraction || i is PickupInteraction);

            if (nearest != null)
            {
                nearest.Interact();
            }
        }
    }
}
