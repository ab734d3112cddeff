/*
 * Flee state of the safety state machine. Enter marks the entity as fleeing and creates a
 * temporary destination transform for the destination setter. Each frame, Execute drives the
 * forward animation and re-aims the flee point whenever one is reached. It switches to Wait once
 * the target is beyond _safeDistance or _maxFleeTime has passed, and Exit destroys the temporary
 * transform. Enter must run before Execute, which uses the cached transforms.
 */
using FSM;
using System;
using UnityEngine;

namespace Core.Character.AI
{
    [Serializable]
    public class AnimalSafetyFlee : FSMState<SafetyInput, SafetyInput.States>
    {
        [SerializeField] private float _fleeStep = 10f;
        [SerializeField] private float _safeDistance = 20f;
        [SerializeField] private float _stoppingDistance = 1f;
        [SerializeField] private float _maxFleeTime = 15f;

        private Vector3 _navPoint;
        private Transform _selfTrans;
        private Transform _targetTrans;
        private Animator _anim;
        private Transform _destTrans;
        private float _timer;

        public override SafetyInput.States StateID => SafetyInput.States.Flee;

        public override void Enter()
        {
            _selfTrans = _entity.GetSelfTransform();
            _targetTrans = _entity.GetTargetTransform();
            _anim = _entity.GetAnimator();
            _entity.SetFleed(true);
            // _timer holds the entry time, and elapsed time is measured against it.
            _timer = Time.time;

            _destTrans = new GameObject("DestTrans").transform;
            SetFleePoint();
            _entity.GetDestSetter().target = _destTrans;
            _entity.GetAIPath().canMove = true;
        }

        public override void Execute()
        {
            // The desired velocity is turned into local space, so Vert reflects forward motion
            // clamped to [-1, 1].
            Vector3 localDirection =
                _selfTrans.InverseTransformDirection(_entity.GetAIPath().desiredVelocity);
            _anim.SetFloat(AnimatorHashes.Vert, Mathf.Clamp(localDirection.z, -1, 1));

            float distance = (_navPoint - _selfTrans.position).sqrMagnitude;
            // Squared distances avoid a square root. With the defaults, the state keeps running
            // while more than 1 unit from the point and under 15 seconds.
            if (distance > _stoppingDistance * _stoppingDistance && Time.time - _timer < _maxFleeTime)
            {
                return;
            }

            float targetDistance = (_targetTrans.position - _selfTrans.position).sqrMagnitude;
            // With the defaults, a squared distance above 400 means the target is over 20 units
            // away. Once the time limit passes, the state ends regardless of distance.
            if (targetDistance > _safeDistance * _safeDistance || Time.time - _timer >= _maxFleeTime)
            {
                _entity.SetFleed(false);
                _entity.ChangeState(SafetyInput.States.Wait);
                return;
            }

            SetFleePoint();
        }

        public override void Exit()
        {
            GameObject.Destroy(_destTrans.gameObject);
        }

        private void SetFleePoint()
        {
            Vector3 away = _selfTrans.position - _targetTrans.position;
            away.y = 0;
            // The flat direction is normalized, falling back to forward when the target is nearly
            // on top. For example, self at (0,0,0) and target at (3,0,4) give (-0.6,0,-0.8), so
            // the raw point is (-6,0,-8) before GetNearest snaps it to the graph.
            away = away.magnitude > 0.01f ? away / away.magnitude : _selfTrans.forward;
            _navPoint = AstarPath.active.GetNearest(_selfTrans.position + away * _fleeStep).position;
            _destTrans.position = _navPoint;
        }
    }
}
