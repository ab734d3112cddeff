/*
 * Player health as an IDamageable. Damage lowers health but never below zero, and once health
 * reaches zero, further damage is ignored and CanBeDamaged reports false.
 */
using UnityEngine;

namespace Core.Character
{
    public class PlayerHealth : MonoBehaviour, IDamageable
    {
        [SerializeField] private float _health = 100f;

        public void Damage(float value, GameObject sender)
        {
            if (CanBeDamaged() == false)
            {
                return;
            }

            _health = Mathf.Clamp(_health - value, 0, float.MaxValue);
            Debug.Log("Player damaged by " + sender.name + ": " + value + ", health " + _health);
        }

        public bool CanBeDamaged()
        {
            return _health > 0;
        }
    }
}
