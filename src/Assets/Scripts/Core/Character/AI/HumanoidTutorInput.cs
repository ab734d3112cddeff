/*
 * Drives a tutorial mob straight at the player through two states, MoveToPlayer and AttackPlayer.
 * Start caches components, then waits frame by frame for a Player-tagged object and an active A*
 * graph. It then registers fresh state instances, enters MoveToPlayer, and fixes both path and
 * animator speed at 2.5. Each Update snaps the body onto the nearest graph node and ticks the
 * state machine. Unlike HumanoidInput, it does not wait for the tutorial to complete and keeps its
 * own player reference. The file also declares AttackPlayer, which aims at the player and holds
 * attack input on.
 */
using System.Collections;
using Core.Character;
using Core.Character.InputSpace;
using Core.Noize;
using FSM;
using Pathfinding;
using UnityEngine;

namespace Core.Character.AI
{
    [RequireComponent(typeof(CharacterMover))]
    [RequireComponent(typeof(CharacterAttacker))]
    [RequireComponent(typeof(MoveStyleManager))]
    [RequireComponent(typeof(Animator))]
    public class HumanoidTutorInput : MonoBehaviour
    {
        public enum States
        {
            MoveToPlayer,
            AttackPlayer
        }

        private FiniteStateMachine<HumanoidTutorInput, States> FSM;
        private Transform _selfTrans;
        private CharacterMover _charMover;
        private CharacterAttacker _charAttacker;
        private MoveStyleManager _moveStyleManager;
        private Animator _anim;

        /// <summary>
        /// Static, so it is shared with every tutorial mob.
        /// </summary>
        private static AstarPath _aStarPath = null;
        
        /// <summary>
        /// Per instance, unlike the static target in HumanoidInput.
        /// </summary>
        private Transform _playerTrans = null;
        
        private AIDestinationSetter _destinationSetter;
        private AIPath _aiPath;

        /// <summary>
        /// Always deals a flat 8 damage; it has no mob-type lookup.
        /// </summary>
        private void MobAttackEvent()
        {
            if (!_aiPath.enabled)
                return;
            
            var trans = _playerTrans;

            if (trans == null)
                return;
            
            var target = trans.GetComponent<IDamageable>();
            if (target == null)
                return;

            var damage = 8f;
                
            target.Damage(damage, gameObject);
            Debug.Log("TutorMob attack");
            DarkTonic.MasterAudio.MasterAudio.PlaySound3DAtTransform("Hit_Universal", transform);
        }

        IEnumerator Start()
        {
            _selfTrans = transform;
            _charMover = GetComponent<CharacterMover>();
            _charAttacker = GetComponent<CharacterAttacker>();
            _moveStyleManager = GetComponent<MoveStyleManager>();
            _anim = GetComponent<Animator>();

            _destinationSetter = GetComponent<AIDestinationSetter>();
            _aiPath = GetComponent<AIPath>();
            
            while (_playerTrans == null)
            {
                // The null-conditional keeps the loop waiting while no Player-tagged object exists
                // yet.
                _playerTrans = GameObject.FindGameObjectWithTag("Player")?.transform;
                yield return null;
            }
            while (_aStarPath == null)
            {
                _aStarPath = AstarPath.active;
                yield return null;
            }
            
            FSM = new FiniteStateMachine<HumanoidTutorInput, States>(this);
            
            FSM.RegisterState(new Tutorial.MoveToPlayer());
            FSM.RegisterState(new Tutorial.AttackPlayer());
            // States are entered before the speed is set, all in the same frame.
            ChangeState(States.MoveToPlayer);
            
            _anim.SetFloat(AnimatorHashes.MoveSpeed, 2.5f);
            _aiPath.maxSpeed = 2.5f;
        }

        public Transform GetSelfTrans()
        {
            return _selfTrans;
        }

        public CharacterMover GetCharacterMover()
        {
            return _charMover;
        }

        public CharacterAttacker GetCharacterAttacker()
        {
            return _charAttacker;
        }

        public AIPath GetAIPath()
        {
            return _aiPath;
        }

        public AIDestinationSetter GetDestSetter()
        {
            return _destinationSetter;
        }

        public MoveStyleManager GetMoveStyleManager()
        {
            return _moveStyleManager;
        }

        public Transform GetPlayerTrans()
        {
            return _playerTrans;
        }

        void Update()
        {
            // Guards the frames before Start has found the graph.
            if (_aStarPath != null)
            {
                var point = _aStarPath.GetNearest(_selfTrans.position);
                transform.position = point.position;
            }
            
            // Null until Start has registered the states.
            FSM?.Update();
        }
        
        public void ChangeState(States newState)
        {
            FSM.ChangeState(newState);
        }
    }
}

namespace Tutorial
{
    /// <summary>
    /// Enter and Exit do nothing. Execute sends zero movement, looks at a point 1.5 units above the
    /// player, and requests an attack every frame without any distance check.
    /// </summary>
    public class AttackPlayer : FSMState<Core.Character.AI.HumanoidTutorInput, Core.Character.AI.HumanoidTutorInput.States>
    {
        public override Core.Character.AI.HumanoidTutorInput.States StateID { get => Core.Character.AI.HumanoidTutorInput.States.AttackPlayer; }
        
        public override void Enter()
        {
        }
        
        public override void Execute()
        {
            Vector2 v = Vector2.zero;
            var playerTrans = _entity.GetPlayerTrans();
            Vector3 targetVector = playerTrans.position + Vector3.up * 1.5f;
            
            _entity.GetCharacterMover().SetMoveInputs(v, targetVector, true);
            _entity.GetCharacterAttacker().SetAttackInputs(true);
        }

        public override void Exit()
        {
        }
    }

}
