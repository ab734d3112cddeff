/*
 * Chase-and-attack state for an animal driven by UnSafetyInput. Enter creates an empty marker
 * object at the player and makes it the destination setter's target. Each Execute moves the marker
 * to the player, halts the path follower inside the stopping distance, turns the body towards the
 * player while halted, and sets the attack flag inside the attack distance. Exit destroys the
 * marker.
 */
using FSM;
using Pathfinding;
using System;
using UnityEngine;

namespace Core.Character.AI
{
    [Serializable]
    public class AnimalUnsafetyAttack : FSMState<UnSafetyInput, UnSafetyInput.States>
    {
        /// <summary>
        /// Both distances are compared squared. With the defaults, a player 3.5 m away gives 12.25,
        /// which is above 9 so the animal keeps moving, yet within 16 so the attack flag is already
        /// on while it closes in.
        /// </summary>
        [SerializeField] private float _attackDistance = 4f;
        [SerializeField] private float _stoppingDistance = 3f;

        private Vector3 _navPoint;
        private Transform _selfTrans;
        private Animator _anim;

        private Transform _destTrans;

        public override UnSafetyInput.States StateID => UnSafetyInput.States.Attack;

        public override void Enter()
        {
            _selfTrans = _entity.GetSelfTransform();
            _anim = _entity.GetAnimator();
            _entity.SetAgressive(true);

            _destTrans = new GameObject("DestTrans").transform;
            _navPoint = _entity.GetTargetTransform().position;
            _destTrans.position = _navPoint;
            _entity.GetDestSetter().target = _destTrans;
        }

        public override void Execute()
        {
            Vector2 moveVector = Vector2.zero;

            Vector3 localDirection =
                _selfTrans.InverseTransformDirection(_entity.GetAIPath().desiredVelocity);
            moveVector.x = localDirection.x;
            moveVector.y = localDirection.z;
            _anim.SetFloat(AnimatorHashes.Vert, Mathf.Clamp(moveVector.y, -1, 1));

            _navPoint = _entity.GetTargetTransform().position;
            _destTrans.position = _navPoint;

            float distance = (_navPoint - _selfTrans.position).sqrMagnitude;
            _entity.GetAIPath().canMove = distance > _stoppingDistance * _stoppingDistance;

            // The attack flag also needs the player's damageable to report CanBeDamaged.
            _anim.SetBool(AnimatorHashes.isAttack,
                          distance <= _attackDistance * _attackDistance &&
                              _entity.Damageable.CanBeDamaged());

            if (_entity.GetAIPath().canMove == false)
            {
                // LookAt snaps the full rotation, but only its yaw is kept and blended from the
                // saved angles, so the body turns gradually about the vertical axis; with
                // deltaTime 0.02 and rotationSpeed 5, each frame closes 10 percent of the
                // remaining yaw gap.
                Vector3 eulerAngles = _selfTrans.eulerAngles;
                _selfTrans.LookAt(_navPoint);
                eulerAngles.y = Mathf.LerpAngle(eulerAngles.y,
                                           _selfTrans.eulerAngles.y,
                                           Time.deltaTime * _entity.GetAIPath().rotationSpeed);
                _selfTrans.eulerAngles = eulerAngles;
            }
        }

        public override void Exit()
        {
            GameObject.Destroy(_destTrans.gameObject);
        }
    }
}
