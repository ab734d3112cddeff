/*
 * Wander state. Enter picks a random point through GetRandomNavPoint and points the destination
 * setter at a marker object placed there. Execute drives the forward animation value from the
 * path's desired velocity, and leaves for Attack when the animal is aggressive or spots the
 * player. It leaves for Wait when the animal arrives or has been stuck too long. Exit destroys the
 * marker.
 */
using FSM;
using Pathfinding;
using System;
using UnityEngine;

namespace Core.Character.AI
{
    [Serializable]
    public class AnimalUnsafetyWalk : FSMState<UnSafetyInput, UnSafetyInput.States>
    {
        [SerializeField] private float _walkRadius = 5f;
        [SerializeField] private float _stoppingDistance = 1f;
        [SerializeField] private float _maxCatchRadius = 10f;
        [SerializeField] private float _minCatchRadius = 3f;
        [SerializeField] private float _FOVAngle = 60f;
        [SerializeField] private float _maxWaitingTime = 1f;
        /// <summary>
        /// A desired-velocity speed below this counts as stuck; stuck time builds up in
        /// _waitingTime and resets on any faster frame, so with the defaults the animal gives up
        /// after more than 1 s of continuous slow movement.
        /// </summary>
        [SerializeField] private float _jammingMagnitude = 1f;
        private Vector3 _navPoint;
        private Transform _selfTrans;
        private Transform _targetTrans;

        private Animator _anim;

        private Transform _destTrans;

        private float _waitingTime;

        public override UnSafetyInput.States StateID => UnSafetyInput.States.Walk;

        public override void Enter()
        {
            _selfTrans = _entity.GetSelfTransform();
            _targetTrans = _entity.GetTargetTransform();
            _anim = _entity.GetAnimator();

            // A point below the water height is rejected, the state switches to Wait at once, and
            // no marker is created on this entry.
            if (_entity.GetRandomNavPoint(_walkRadius, out _navPoint) == false)
            {
                _entity.ChangeState(UnSafetyInput.States.Wait);
                return;
            }

            _destTrans = new GameObject("DestTrans").transform;
            _destTrans.position = _navPoint;
            _entity.GetDestSetter().target = _destTrans;
            _entity.SetAgressive(false);
            _waitingTime = 0;
        }

        public override void Execute()
        {
            if (_entity.GetAIPath().desiredVelocity.magnitude < _jammingMagnitude)
            {
                _waitingTime += Time.deltaTime;
            }
            else
            {
                _waitingTime = 0;
            }

            Vector2 moveVector = Vector2.zero;

            Vector3 localDirection =
                _selfTrans.InverseTransformDirection(_entity.GetAIPath().desiredVelocity);
            moveVector.x = localDirection.x;
            moveVector.y = localDirection.z;
            // The value is clamped to -0.5..0.5, half the range the attack state allows.
            _anim.SetFloat(AnimatorHashes.Vert, Mathf.Clamp(moveVector.y, -.5f, .5f));

            float distance = (_navPoint - _selfTrans.position).sqrMagnitude;

            if (_entity.GetIsAgressive() ||
                _entity.FindEnemy(_minCatchRadius, _maxCatchRadius, _FOVAngle))
            {
                _entity.ChangeState(UnSafetyInput.States.Attack);
                return;
            }

            // Arrival uses squared distance, so with the default 1 m stopping distance any
            // position closer than 1 m to the point ends the walk.
            if (distance < _stoppingDistance * _stoppingDistance ||
                _waitingTime > _maxWaitingTime)
            {
                _entity.ChangeState(UnSafetyInput.States.Wait);
                return;
            }
        }

        public override void Exit()
        {
            // Enter can return before creating a marker, hence the null check.
            if (_destTrans != null)
            {
                GameObject.Destroy(_destTrans.gameObject);
            }
        }
    }
}
