/*
 * Keeps a humanoid in place while it eases its gaze toward a point ahead of it. It passes the
 * path's desired velocity to the mover in local space. After the waiting time it asks for the Walk
 * state. When an enemy is spotted, or the entity is already aggressive, it asks for Attack.
 */
using FSM;
using UnityEngine;
using PG;

namespace Core.Character.AI
{
    [System.Serializable]
    public class IdleState : FSMState<HumanoidInput, HumanoidInput.States>
    {
        private Transform _selfTrans;
        private Transform _targetTrans;

        [SerializeField] private Vector3 _lookAtOffset = Vector3.up;
        [SerializeField] private float _maxCatchRadius = 12;
        [SerializeField] private float _minCatchRadius = .5f;
        [SerializeField] private float _FOVAngle = 45;
        [SerializeField] private float _waitingTime = 20f;
        [SerializeField] private MoveStyle _moveStyle = MoveStyle.Walk;
        /// <summary>
        /// Holds Time.time from Enter, not an elapsed count.
        /// </summary>
        private float _timer;
        public override HumanoidInput.States StateID => HumanoidInput.States.Idle;

        public override void Enter()
        {
            _selfTrans = _entity.GetSelfTransform();
            _targetTrans = _entity.GetTargetTransform();
            _entity.GetMoveStyleManager().SetMoveStyle(_moveStyle);
            _timer = Time.time;
            _entity.GetAIPath().canMove = true;
        }

        public override void Execute()
        {
            Vector2 v = Vector2.zero;
            // Desired velocity is converted to the body's local frame; x becomes strafe and z
            // becomes forward in the 2D input.
            var localVelocity = _selfTrans.InverseTransformDirection(_entity.GetAIPath().desiredVelocity);
            v.x = localVelocity.x;
            v.y = localVelocity.z;
            
            Vector3 targetVector = _entity.GetCharacterMover().GetTargetPos();
            // A point 10 units straight ahead, raised by the offset.
            Vector3 lookAtVector = _selfTrans.position + _selfTrans.forward * 10 + _lookAtOffset;
            float rotateSensetive = Time.deltaTime * _entity.GetAIPath().rotationSpeed;
            // Starts from the mover's current target, so the gaze turns gradually instead of
            // jumping.
            targetVector = Vector3.Lerp(targetVector, lookAtVector, rotateSensetive);
            _entity.GetCharacterMover().SetMoveInputs(v, targetVector, true);

            // With a 20 s wait and Enter at 5 s, this fires once Time.time passes 25 s.
            if (Time.time - _timer > _waitingTime)
            {
                _entity.ChangeState(HumanoidInput.States.Walk);
            }

            // Checked after the timeout, so if both fire in one frame the Attack request is the
            // last ChangeState call.
            if (_entity.FindEnemy(_minCatchRadius, _maxCatchRadius, _FOVAngle) || _entity.GetIsAgressive())
            {
                _entity.ChangeState(HumanoidInput.States.Attack);
            }
        }

        public override void Exit()
        {
        }
    }
}
