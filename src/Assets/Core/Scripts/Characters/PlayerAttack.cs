/*
 * When the Attack button is released, plays the attack sound and damages the nearest damageable
 * target in front of the player. FindTarget scans every MonoBehaviour in the scene for an
 * IDamageable that is not on the player's own object and can still be damaged. It then picks the
 * nearest such target within reach and angle. Damage comes from the equipped weapon's definition
 * and falls back to the fist value.
 */
using System.Linq;
using ConcreteSharedLogic.src;
using ConcreteSharedLogic.src.Items;
using CustomInput;
using SharedLogic.ConcreteSharedLogic.src.Modules;
using UnityEngine;

namespace Core.Character
{
    public class PlayerAttack : MonoBehaviour
    {
        [SerializeField] private float _reach = 2.5f;
        [SerializeField] private float _FOVAngle = 120f;
        [SerializeField] private float _fistDamage = 5f;
        [SerializeField] private string _attackSound = "Player_Attack";

        private void Update()
        {
            if (CustomButton.IsButtonUp("Attack") == false)
            {
                return;
            }

            DarkTonic.MasterAudio.MasterAudio.PlaySound(_attackSound);

            var target = FindTarget(transform, _reach, _FOVAngle);
            if (target != null)
            {
                target.Damage(GetDamage(), gameObject);
            }
        }

        public static IDamageable FindTarget(Transform self, float reach, float angle)
        {
            var damageables = FindObjectsOfType<MonoBehaviour>().Where(b => b is IDamageable damageable && b.gameObject != self.gameObject && damageable.CanBeDamaged());
            return PG.InFOV.Nearest(self, damageables, reach, angle) as IDamageable;
        }

        private float GetDamage()
        {
            var weapon = UnitySharedLogic.Instance.SharedLogic.Get<EquipmentModule>().GetInfo().GetEquip(EquipType.weapon);
            if (weapon == null || weapon.IsEmpty())
            {
                return _fistDamage;
            }

            var item = Definitions.Get<GameItem>(weapon.ItemId);
            // A weapon with no definition or zero damage still counts as fists, so a Damage of 0
            // gives the default 5.
            return item != null && item.Damage > 0 ? item.Damage : _fistDamage;
        }
    }
}
