/*
 * Makes a humanoid chase the target and attack it once it is close enough. Enter marks the entity
 * aggressive, sets the move style, and creates a temporary destination object for the pathfinding
 * destination setter to follow. Execute moves that object onto the target each frame and stops
 * path movement inside the stopping distance. It also feeds local speed and a smoothed look point
 * to the mover and switches attack input on in range. Enter must run before Execute, because it
 * sets the destination object and the damageable lookup.
 */
using FSM;
using UnityEngine;

namespace Core.Character.AI
{
    [System.Serializable]
    public class AttackState : FSMState<HumanoidInput, HumanoidInput.States>
    {
        private Transform _selfTrans;
        /// <summary>
        /// Read from the entity on every access, so this always follows the target the entity
        /// currently holds.
        /// </summary>
        private Transform _targetTrans => _entity.GetTargetTransform();
        private IDamageable _targetDamageable;
        /// <summary>
        /// Kept between frames so the lerp below eases the look point; it starts at zero on the
        /// first Enter.
        /// </summary>
        private Vector3 _lookVector;
        private Transform _destTrans;
        [SerializeField] private MoveStyle _moveStyle = MoveStyle.Run;

        [SerializeField] private float _moveSpeed = 3;
        [SerializeField] private float _stoppingDistance = 2;
        /// <summary>
        /// Larger than the stopping distance, so the mob halts inside attack range. At 2.2 units,
        /// 4.84 &gt; 4 keeps it moving, and 4.84 &lt; 6.25 already attacks.
        /// </summary>
        [SerializeField] private float _attackDistance = 2.5f;

        public override HumanoidInput.States StateID => HumanoidInput.States.Attack;
        
        public override void Enter()
        {
            _entity.SetAgression(true);
            _selfTrans = _entity.GetSelfTransform();
            _entity.GetMoveStyleManager().SetMoveStyle(_moveStyle);
            _targetDamageable = _targetTrans.GetComponent<IDamageable>();

            _destTrans = new GameObject("DestTrans").transform;
            _destTrans.position = _targetTrans.position;
            _entity.GetDestSetter().target = _destTrans;
            _entity.GetAIPath().canMove = true;
        }

        public override void Execute()
        {
            float targetDistanceSqr = Vector3.SqrMagnitude(_targetTrans.position - _selfTrans.position);
            _destTrans.position = _targetTrans.position;
            _entity.GetAIPath().canMove = targetDistanceSqr > _stoppingDistance * _stoppingDistance;

            Vector2 v = Vector2.zero;
            var speed = _entity.GetLocalSpeed();
            v.x = speed.x;
            v.y = speed.z;

            // Aims 1.5 units along the target's own up axis rather than at its feet.
            Vector3 targetVector = _targetTrans.position + _targetTrans.up * 1.5f;
            // Used as the lerp factor; Vector3.Lerp clamps it to 0..1, so a long frame snaps fully
            // to the target point.
            float rotateSensetive = Time.deltaTime * _entity.GetAIPath().rotationSpeed;
            _lookVector = Vector3.Lerp(_lookVector, targetVector, rotateSensetive);
            _entity.GetCharacterMover().SetMoveInputs(v, _lookVector, true);
            
            targetDistanceSqr = Vector3.SqrMagnitude(_selfTrans.position - _targetTrans.position);
            bool isAttack = targetDistanceSqr < _attackDistance * _attackDistance && _targetDamageable.CanBeDamaged();
            _entity.GetCharacterAttacker().SetAttackInputs(isAttack);
        }

        public override void Exit()
        {
            _entity.GetAnim().SetBool(AnimatorHashes.isAttack, false);
            // Removes the destination object created in Enter so no stray objects pile up.
            Object.Destroy(_destTrans.gameObject);
        }
    }
}
