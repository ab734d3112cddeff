using Core.Character.FirstPersonHands;
using CustomInput;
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

            AbstractInteraction.CurrentSelected = AbstractInteraction.FindNearest(transform, _reach, 360f);

            CustomButton button;
            if (AbstractInteraction.CurrentSelected != null &&
                CustomButton.AllButtons1.TryGetValue("Interaction", out button) && button.GetButtonUp())
            {
                AbstractInteraction.CurrentSelected.Interact();
            }
        }
    }
}
