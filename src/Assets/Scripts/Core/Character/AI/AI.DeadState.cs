/*
 * Marks the humanoid as dead in the state machine; Enter only sets path movement on, while Execute
 * and Exit do nothing.
 */
using FSM;
using UnityEngine;

namespace Core.Character.AI
{
    [System.Serializable]
    public class DeadState : FSMState<HumanoidInput, HumanoidInput.States>
    {
        public override HumanoidInput.States StateID => HumanoidInput.States.Dead;
        

        public override void Enter()
        {
            _entity.GetAIPath().canMove = true;
        }

        public override void Execute()
        {
        }

        public override void Exit()
        {
        }
    }
}
