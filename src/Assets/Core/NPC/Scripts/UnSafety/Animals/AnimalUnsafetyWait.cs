/*
 * Idle state in which the animal stands still and eases its forward animation value to zero. It
 * leaves for Attack when it is aggressive or spots the player, or for Walk once the waiting time
 * has passed. Path movement is disabled on entry and re-enabled on exit.
 */
using FSM;
using Pathfinding;
using System;
using UnityEngine;

namespace Core.Character.AI
{
    [Serializable]
    public class AnimalUnsafetyWait : FSMState<UnSafetyInput, UnSafetyInput.States>
    {
        [SerializeField] private float _maxCatchRadius = 10f;
        [SerializeField] private float _minCatchRadius = 3f;
        [SerializeField] private float _FOVAngle = 60f;
        [SerializeField] private float _stopSpeed = 7f;
        [SerializeField] private float _waitingTime = 20f;

        private float _timer;

        private Animator _anim;

        public override UnSafetyInput.States StateID => UnSafetyInput.States.Wait;

        public override void Enter()
        {
            _timer = Time.time;
            _anim = _entity.GetAnimator();
            _entity.GetAIPath().canMove = false;
            _entity.SetAgressive(false);
        }

        public override void Execute()
        {
            // The damp time is 1 / _stopSpeed, about 0.14 s with the default of 7.
            _anim.SetFloat(AnimatorHashes.Vert, 0, 1 / _stopSpeed, Time.deltaTime);

            // This is checked before the timer, so spotting the player wins even on the frame the
            // wait expires.
            if (_entity.GetIsAgressive() ||
                _entity.FindEnemy(_minCatchRadius, _maxCatchRadius, _FOVAngle))
            {
                _entity.ChangeState(UnSafetyInput.States.Attack);
                return;
            }

            if (_waitingTime < (Time.time - _timer))
            {
                _entity.ChangeState(UnSafetyInput.States.Walk);
                return;
            }
        }

        public override void Exit()
        {
            _entity.GetAIPath().canMove = true;
        }
    }
}
