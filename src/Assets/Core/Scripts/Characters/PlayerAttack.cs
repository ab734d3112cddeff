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
            CustomButton button;
            if (CustomButton.AllButtons1.TryGetValue("Attack", out button) == false || button.GetButtonUp() == false)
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
            IDamageable nearest = null;
            float minDistance = reach * reach;
            foreach (var behaviour in FindObjectsOfType<MonoBehaviour>())
            {
                var damageable = behaviour as IDamageable;
                if (damageable == null || behaviour.gameObject == self.gameObject || damageable.CanBeDamaged() == false)
                {
                    continue;
                }

                float distance = (behaviour.transform.position - self.position).sqrMagnitude;
                if (distance <= minDistance && PG.InFOV.IsInFOVInAngles(self, behaviour.transform, angle))
                {
                    minDistance = distance;
                    nearest = damageable;
                }
            }

            return nearest;
        }

        private float GetDamage()
        {
            var weapon = UnitySharedLogic.Instance.SharedLogic.Get<EquipmentModule>().GetInfo().GetEquip(EquipType.weapon);
            if (weapon == null || weapon.IsEmpty())
            {
                return _fistDamage;
            }

            var item = Definitions.Get<GameItem>(weapon.ItemId);
            return item != null && item.Damage > 0 ? item.Damage : _fistDamage;
        }
    }
}
