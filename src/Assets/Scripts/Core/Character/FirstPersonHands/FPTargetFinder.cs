using Core.Interactions;
using CustomInput;
using UnityEngine;

namespace Core.Character.FirstPersonHands
{
    public class FPTargetFinder : MonoBehaviour
    {
        [SerializeField] private float _reach = 4f;
        [SerializeField] private float _angle = 60f;

        private void Update()
        {
            AbstractInteraction.CurrentSelected = AbstractInteraction.FindNearest(transform, _reach, _angle * 2);

            CustomButton button;
            if (AbstractInteraction.CurrentSelected != null &&
                CustomButton.AllButtons1.TryGetValue("Interaction", out button) && button.GetButtonUp())
            {
                AbstractInteraction.CurrentSelected.Interact();
            }
        }

        private void OnDisable()
        {
            AbstractInteraction.CurrentSelected = null;
        }
    }
}
