/*
 * Forwards attack input to a CharacterAttack built around the child Animator, tagged with the
 * serialized _attackID. When there is no Animator, the input is ignored.
 */
using UnityEngine;

namespace Core.Character
{
    public class CharacterAttacker : MonoBehaviour
    {
        [SerializeField] private float _attackID;

        private CharacterAttack _characterAttack;

        private void Awake()
        {
            var anim = GetComponentInChildren<Animator>();
            if (anim != null)
            {
                _characterAttack = new CharacterAttack(anim);
            }
        }

        public void SetAttackInputs(bool isAttack)
        {
            if (_characterAttack != null)
            {
                _characterAttack.Attacking(isAttack, _attackID);
            }
        }
    }
}
