/*
 * While the "Aiming" button is held, each frame asks PlayerAttack.FindTarget for a target within
 * _range and _aimAngle, tells the crosshair whether one was found, and locks the aim. Releasing
 * the button unlocks it.
 */
using CustomInput;
using UnityEngine;

namespace Core.Character.FirstPersonHands
{
    public class PlayerAiming : MonoBehaviour
    {
        [SerializeField] private RangeCrosshairUI _crosshair;
        [SerializeField] private float _range = 15f;
        [SerializeField] private float _aimAngle = 10f;

        private void Update()
        {
            var button = CustomButton.Find("Aiming");
            // Without a crosshair or a registered Aiming button, the frame does nothing.
            if (_crosshair == null || button == null)
            {
                return;
            }

            if (button.GetButton())
            {
                _crosshair.CanHit(PlayerAttack.FindTarget(transform, _range, _aimAngle) != null);
                _crosshair.LockAim();
            }
            else if (button.GetButtonUp())
            {
                _crosshair.UnLockAim();
            }
        }
    }
}
