/*
 * Contract for objects that take damage from a sender and report whether they still can.
 */
using UnityEngine;

namespace Core.Character
{
    public interface IDamageable
    {
        void Damage(float value, GameObject sender);
        bool CanBeDamaged();
    }
}
