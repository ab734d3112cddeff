/*
 * Walks a humanoid to a random reachable point and returns to Idle when it arrives or stalls. It
 * is registered under the Walk id. Enter picks a nav point within the walk radius and creates a
 * destination object for the pathfinding setter. If no point qualifies, Enter switches straight
 * back to Idle. Execute feeds local speed and a look point eased toward the nav point to the
 * mover. It tracks how long desired speed stays low and switches to Attack on the same enemy and
 * aggression test Idle uses.
 */
using FSM;
using PG;
using UnityEngine;

namespace Core.Character.AI
{
    [System.Serializable]
    public class WaitState : FSMState<HumanoidInput, HumanoidInput.States>
    {
        private Vector3 _navPoint;
        private Transform _selfTrans;
        private Transform _destTrans;
        /// <summary>
        /// Seconds in a row that the desired speed has stayed below 1; reset to zero in Enter.
        /// </summary>
        private float _waitingTime = 0f;
        
        [SerializeField] private float _walkRadius = 25f;
        [SerializeField] private float _stoppingDistance = 2f;
        [SerializeField] private Vector3 _lookAtOffset = Vector3.up;
        [SerializeField] private float _maxCatchRadius = 12;
        [SerializeField] private float _minCatchRadius = .5f;
        [SerializeField] private float _FOVAngle = 60;
        [SerializeField] private MoveStyle _moveStyle = MoveStyle.Walk;
        [SerializeField] private float _maxWaitingTime = 1f;
        public override HumanoidInput.States StateID => HumanoidInput.States.Walk;

        public override void Enter()
        {
            _waitingTime = 0f;
            _selfTrans = _entity.GetSelfTransform();
            // GetRandomNavPoint fails when the nearest node lies below the water height.
            if (!_entity.GetRandomNavPoint(_walkRadius, out _navPoint))
            {
                _entity.ChangeState(HumanoidInput.States.Idle);
                // Returns before any destination object exists, which is why Exit checks for null.
                return;
            }
            
            _destTrans = new GameObject("DestTrans").transform;
            _destTrans.position = _navPoint;
            _entity.GetDestSetter().target = _destTrans;
            _entity.GetMoveStyleManager().SetMoveStyle(_moveStyle);
            _entity.GetAIPath().canMove = true;
        }

        public override void Execute()
        {
            // Stall detection: with the default 1 s limit, about one second of near-zero desired
            // velocity ends the walk.
            if (_entity.GetAIPath().desiredVelocity.magnitude < 1f)
            {
                _waitingTime += Time.deltaTime;
            }
            else
            {
                _waitingTime = 0f;
            }

            Vector2 v = Vector2.zero;
            var localSpeed = _entity.GetLocalSpeed();
            v.x = localSpeed.x;
            v.y = localSpeed.z;
            
            Vector3 targetVector = _entity.GetCharacterMover().GetTargetPos();
            float rotateSensetive = Time.deltaTime * _entity.GetAIPath().rotationSpeed;
            // Looks toward the destination plus the offset, eased from the mover's current target.
            targetVector = Vector3.Lerp(targetVector, _navPoint + _lookAtOffset, rotateSensetive);
            _entity.GetCharacterMover().SetMoveInputs(v, targetVector, true);

            float distanceSqr = Vector3.SqrMagnitude(_navPoint - _selfTrans.position);
            // With a stopping distance of 2, the state ends once the squared distance drops under
            // 4 or the stall limit is passed.
            if (distanceSqr < _stoppingDistance * _stoppingDistance || _waitingTime > _maxWaitingTime)
            {
                _entity.ChangeState(HumanoidInput.States.Idle);
            }
            
            // Placed after the Idle check, so an Attack request in the same frame is the last one
            // issued.
            if (_entity.FindEnemy(_minCatchRadius, _maxCatchRadius, _FOVAngle) || _entity.GetIsAgressive())
            {
                _entity.ChangeState(HumanoidInput.States.Attack);
            }
        }
        
        public override void Exit()
        {
            if (_destTrans != null)
            {
                // Only present when Enter found a nav point.
                Object.Destroy(_destTrans.gameObject);
            }
        }
    }
}
