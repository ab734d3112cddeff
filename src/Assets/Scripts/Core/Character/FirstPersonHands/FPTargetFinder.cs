/*
 * Each frame runs the shared interaction selection from this transform with _reach and twice
 * _angle. When the component is disabled, it clears the current selection.
 */
using Core.Interactions;
using UnityEngine;

namespace Core.Character.FirstPersonHands
{
    public class FPTargetFinder : MonoBehaviour
    {
        [SerializeField] private float _reach = 4f;
        [SerializeField] private float _angle = 60f;

        private void Update()
        {
            AbstractInteraction.SelectAndInteract(transform, _reach, _angle * 2);
        }

        private void OnDisable()
        {
            AbstractInteraction.CurrentSelected = null;
        }
    }
}
