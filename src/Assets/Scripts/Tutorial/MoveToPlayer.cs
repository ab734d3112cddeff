/*
 * Tutorial chase state. Each frame it runs towards the player, steers the path at the player and
 * feeds the path's desired velocity to the character mover while looking at a point 1.5 m above
 * the player. It switches to AttackPlayer within 1.5 m, and Exit stops path movement.
 */
using Core.Character.AI;
using Core.Character;
using FSM;
using UnityEngine;

namespace Tutorial
{
    public class MoveToPlayer : FSMState<HumanoidTutorInput, HumanoidTutorInput.States>
    {
        private float _attackDistance = 1.5f;

        public override HumanoidTutorInput.States StateID => HumanoidTutorInput.States.MoveToPlayer;

        public override void Enter()
        {
            _entity.GetMoveStyleManager().SetMoveStyle(MoveStyle.Run);
        }

        public override void Execute()
        {
            Transform selfTrans = _entity.GetSelfTrans();
            Vector2 moveVector = Vector2.zero;
            Transform playerTrans = _entity.GetPlayerTrans();
            Vector3 localDirection =
                selfTrans.InverseTransformDirection(_entity.GetAIPath().desiredVelocity);
            Vector3 lookPoint = playerTrans.position + Vector3.up * 1.5f;
            _entity.GetDestSetter().target = playerTrans;

            float sqrDistance = (playerTrans.position - selfTrans.position).sqrMagnitude;
            if (sqrDistance < _attackDistance * _attackDistance)
            {
                // The rest of Execute still runs this frame after the switch.
                _entity.ChangeState(HumanoidTutorInput.States.AttackPlayer);
            }

            moveVector.x = localDirection.x;
            moveVector.y = localDirection.z;
            // Inputs fade out near the player: the scale is the distance minus 1.5, clamped to
            // 0..1, so 2 m gives 0.5 and 2.5 m or more gives full input.
            moveVector *= Mathf.Clamp(Mathf.Sqrt(sqrDistance) - _attackDistance, 0, 1);
            _entity.GetCharacterMover().SetMoveInputs(moveVector, lookPoint, true);
        }

        public override void Exit()
        {
            _entity.GetAIPath().canMove = false;
        }
    }
}
