/*
 * Each frame, selects the nearest interaction within _reach in any direction and triggers it when
 * the button is released. It stays idle while an enabled FPTargetFinder sits on the same object.
 */
using Core.Character.FirstPersonHands;
using UnityEngine;

namespace Core.Interactions
{
    public class InteractionDetector : MonoBehaviour
    {
        [SerializeField] private float _reach = 4f;

        private FPTargetFinder _targetFinder;

        private void Awake()
        {
            _targetFinder = GetComponent<FPTargetFinder>();
        }

        private void Update()
        {
            if (_targetFinder != null && _targetFinder.enabled)
            {
                return;
            }

            AbstractInteraction.SelectAndInteract(transform, _reach, 360f);
        }
    }
}
