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

            _timer = 0;
            AbstractInteraction nearest = null;
            float minDistance = _reach * _reach;
            foreach (var interaction in AbstractInteraction.Interactions[0].Values)
            {
                if ((interaction is ChopInteraction || interaction is PickupInteraction) == false)
                {
                    continue;
                }

                float distance = (interaction.transform.position - transform.position).sqrMagnitude;
                if (distance <= minDistance)
                {
                    minDistance = distance;
                    nearest = interaction;
                }
            }

            if (nearest != null)
            {
                nearest.Interact();
            }
        }
    }
}
