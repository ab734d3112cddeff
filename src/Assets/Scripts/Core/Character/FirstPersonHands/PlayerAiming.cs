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
                _crosshair.CanHit(HasTarget());
                _crosshair.LockAim();
            }
            else if (button.GetButtonUp())
            {
                _crosshair.UnLockAim();
            }
        }

        private bool HasTarget()
        {
            foreach (var behaviour in FindObjectsOfType<MonoBehaviour>())
            {
                var damageable = behaviour as IDamageable;
                if (damageable != null && behaviour.gameObject != gameObject && damageable.CanBeDamaged()
                    && (behaviour.transform.position - transform.position).sqrMagnitude <= _range * _range
                    && PG.InFOV.IsInFOVInAngles(transform, behaviour.transform, _aimAngle))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
