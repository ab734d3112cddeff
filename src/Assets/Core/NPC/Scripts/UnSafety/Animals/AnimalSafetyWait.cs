/*
 * Idle state of an animal's safety state machine. On entry it records the start time and stops
 * path movement. Each tick it eases the forward animator value toward zero, then hands control to
 * Flee when the entity reports fleeing or finds an enemy, or to Walk once the waiting time has run
 * out. Exit turns path movement back on.
 */
using FSM;
using System;
using UnityEngine;

namespace Core.Character.AI
{
    [Serializable]
    public class AnimalSafetyWait : FSMState<SafetyInput, SafetyInput.States>
    {
        [SerializeField] private float _maxCatchRadius = 10f;
        [SerializeField] private float _minCatchRadius = 3f;
        [SerializeField] private float _FOVAngle = 60f;
        [SerializeField] private float _stopSpeed = 7f;
        [SerializeField] private float _waitingTime = 10f;

        private float _timer;

        private Animator _anim;

        public override SafetyInput.States StateID => SafetyInput.States.Wait;

        public override void Enter()
        {
            _timer = Time.time;
            _anim = _entity.GetAnimator();
            _entity.GetAIPath().canMove = false;
        }

        public override void Execute()
        {
            // The damp time is 1/_stopSpeed, so with 7 the value settles over roughly 0.14
            // seconds.
            _anim.SetFloat(AnimatorHashes.Vert, 0, 1 / _stopSpeed, Time.deltaTime);

            if (_entity.GetFleed() ||
                _entity.FindEnemy(_minCatchRadius, _maxCatchRadius, _FOVAngle))
            {
                _entity.ChangeState(SafetyInput.States.Flee);
                return;
            }

            // With _waitingTime 10, Walk starts once more than 10 seconds have passed since Enter.
            // The flee check runs first, so a threat wins over the timeout.
            if (_waitingTime < (Time.time - _timer))
            {
                _entity.ChangeState(SafetyInput.States.Walk);
                return;
            }
        }

        public override void Exit()
        {
            _entity.GetAIPath().canMove = true;
        }
    }
}
