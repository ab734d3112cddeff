/*
 * Death state for the animal: Enter disables the inspector-assigned collider, fires the death
 * trigger by name and clears aggression, while Execute and Exit do nothing, so the state never
 * leaves on its own.
 */
using FSM;
using Pathfinding;
using System;
using UnityEngine;

namespace Core.Character.AI
{
    [Serializable]
    public class AnimalUnsafetyDead : FSMState<UnSafetyInput, UnSafetyInput.States>
    {
        [SerializeField] private Collider _collider;
        [SerializeField] private string _deadTriggerName = "IsDeath";

        private Animator _anim;

        public override UnSafetyInput.States StateID => UnSafetyInput.States.Dead;

        public override void Enter()
        {
            _collider.enabled = false;
            _anim = _entity.GetAnimator();
            _anim.SetTrigger(_deadTriggerName);
            _entity.SetAgressive(false);
        }

        public override void Execute() { }

        public override void Exit() { }
    }
}
