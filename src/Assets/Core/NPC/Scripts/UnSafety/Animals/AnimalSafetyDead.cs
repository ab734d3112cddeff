/*
 * Death state of the safety state machine. On entry it fires the death trigger, clears the flee
 * flag and stops path movement. Execute and Exit do nothing, so this state never changes state on
 * its own.
 */
using FSM;
using System;
using UnityEngine;

namespace Core.Character.AI
{
    [Serializable]
    public class AnimalSafetyDead : FSMState<SafetyInput, SafetyInput.States>
    {
        [SerializeField] private string _deadTriggerName = "IsDeath";

        private Animator _anim;

        public override SafetyInput.States StateID => SafetyInput.States.Dead;

        public override void Enter()
        {
            _anim = _entity.GetAnimator();
            _anim.SetTrigger(_deadTriggerName);
            _entity.SetFleed(false);
            _entity.GetAIPath().canMove = false;
        }

        public override void Execute() { }

        public override void Exit() { }
    }
}
