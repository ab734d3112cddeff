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
            CustomButton button;
            if (_crosshair == null || CustomButton.AllButtons1.TryGetValue("Aiming", out button) == false)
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
