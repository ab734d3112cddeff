/*
 * Runs a passive animal through Wait, Walk, Flee and Dead states. Start caches components, stores
 * the active A* graph and the Player transform in statics, waits for the tutorial, then registers
 * the states and enters Wait. Update does nothing until shared logic exists, the tutorial is
 * complete, and the state machine is built. After that it sets max speed to run or walk by the
 * flee flag, scales the animator speed, snaps to the nearest node and ticks the state machine.
 * Noise and damage both set the flee flag that GetFleed exposes.
 */
using System.Collections;
using Core.Noize;
using FSM;
using Pathfinding;
using UnityEngine;

namespace Core.Character.AI
{
    [RequireComponent(typeof(Animator))]
    public class SafetyInput : AbstractNoizable
    {
        public enum States { Wait, Walk, Flee, Dead};
        
        /// <summary>
        /// When set, FindEnemy always reports nothing.
        /// </summary>
        [SerializeField] private bool _fearless;
        [SerializeField] private float _walkSpeed;
        [SerializeField] private float _runSpeed;
        [SerializeField] private float _runKoef = 1;
        [SerializeField] private float _walkKoef = 1;
        /// <summary>
        /// Set by SetDamage and Listen; only SetFleed clears it.
        /// </summary>
        private bool _isFleed;
        
        private Transform _selfTrans;
        private AIDestinationSetter _destinationSetter;
        private AIPath _aiPath;
        private Animator _anim;

        private static AstarPath _aStarPath = null;
        private static Transform _targetTrans = null;

        private FiniteStateMachine<SafetyInput, States> FSM;
        
        [SerializeField] private AnimalSafetyWait _waitState = new AnimalSafetyWait();
        [SerializeField] private AnimalSafetyWalk _walkState = new AnimalSafetyWalk();
        [SerializeField] private AnimalSafetyFlee _fleeState = new AnimalSafetyFlee();
        [SerializeField] private AnimalSafetyDead _deadState = new AnimalSafetyDead();

        IEnumerator Start()
        {
            _selfTrans = transform;
            _destinationSetter = GetComponent<AIDestinationSetter>();
            _aiPath = GetComponent<AIPath>();
            // Passing true includes inactive children, so the animator may sit on a child object.
            _anim = GetComponentInChildren<Animator>(true);
            
            // Takes AstarPath.active once with no wait loop, unlike the humanoid controllers.
            if (_aStarPath == null)
            {
                _aStarPath = AstarPath.active;
            }
            if (_targetTrans == null)
            {
                _targetTrans = GameObject.FindGameObjectWithTag("Player").transform;
            }

            // Polled every frame rather than once per second.
            while (!ConcreteSharedLogic.src.UnitySharedLogic.Instance.SharedLogic
                .Get<SharedLogic.ConcreteSharedLogic.src.Modules.TutorialModule>().IsTutorialCompleted())
            {
                yield return null;
            }
            
            FSM = new FiniteStateMachine<SafetyInput, States>(this);
            
            FSM.RegisterState(_waitState);
            FSM.RegisterState(_walkState);
            FSM.RegisterState(_fleeState);
            FSM.RegisterState(_deadState);
            FSM.ChangeState(_waitState.StateID);
        }

        public void SetFleed(bool state)
        {
            _isFleed = state;
        }
        
        public bool GetFleed()
        {
            return _isFleed;
        }

        /// <summary>
        /// Calls the state machine directly, so it needs Start to have finished; ChangeState below
        /// tolerates a null machine.
        /// </summary>
        public void SetDeadState()
        {
            FSM.ChangeState(_deadState.StateID);
        }

        public void SetDamage()
        {
            // Triggers the hit animation and makes the animal run.
            _anim.SetTrigger("IsHit");
            SetFleed(true);
        }
        
        public void ChangeState(States newState)
        {
            FSM?.ChangeState(newState);
        }

        private void Update()
        {
            // Skips frames before shared logic is available.
            if (ConcreteSharedLogic.src.UnitySharedLogic.Instance.SharedLogic == null)
                return;

            var tutorialCompleted = ConcreteSharedLogic.src.UnitySharedLogic.Instance.SharedLogic
                .Get<SharedLogic.ConcreteSharedLogic.src.Modules.TutorialModule>().IsTutorialCompleted();
            
            if (!tutorialCompleted || FSM == null)
                return;

            // Fleeing with run speed 6 and run factor 1.5 gives max speed 6 and animator MoveSpeed
            // 9.
            _aiPath.maxSpeed = _isFleed ? _runSpeed : _walkSpeed;
            _anim.SetFloat(AnimatorHashes.MoveSpeed, _aiPath.maxSpeed * (_isFleed ? _runKoef : _walkKoef));
            var point = _aStarPath.GetNearest(_selfTrans.position);
            _selfTrans.position = point.position;
            FSM.Update();
        }

        public Transform GetSelfTransform()
        {
            return _selfTrans;
        }

        public AIPath GetAIPath()
        {
            return _aiPath;
        }
        
        public AIDestinationSetter GetDestSetter()
        {
            return _destinationSetter;
        }

        public Animator GetAnimator()
        {
            return _anim;
        }
        
        public Transform GetTargetTransform()
        {
            return _targetTrans;
        }

        /// <summary>
        /// Always returns true; it has no water-height check, and the out value is the nearest node
        /// to a random point in the sphere.
        /// </summary>
        public bool GetRandomNavPoint(float radius, out Vector3 newRandomPos)
        {
            newRandomPos = _selfTrans.position;
            Vector3 center = _selfTrans.position;
            Vector3 potentialTargetPos = center + Random.insideUnitSphere * radius;
            
            var point = _aStarPath.GetNearest(potentialTargetPos);
            newRandomPos = point.position;
            return true;
        }

        public bool FindEnemy(float minCathRadius, float maxCatchRadius, float FOVAngle)
        {
            // Fearless animals never detect the player.
            if (_fearless)
                return false;
            
            float targetDistanceSqr = Vector3.SqrMagnitude(_targetTrans.position - _selfTrans.position);
            bool minCatch = (targetDistanceSqr < minCathRadius * minCathRadius);
            if (minCatch)
                return true;
            
            bool maxCatch = (targetDistanceSqr < maxCatchRadius * maxCatchRadius);
            bool inFOV = PG.InFOV.IsInFOVInAngles(_selfTrans,_targetTrans, FOVAngle);
            if ( maxCatch && inFOV )
                return true;

            return false;
        }
        
        /// <summary>
        /// Any noise makes the animal flee.
        /// </summary>
        public override void Listen()
        {
            SetFleed(true);
        }
        
        public void SetSpeeds(float walkSpeed, float runSpeed)
        {
            _walkSpeed = walkSpeed;
            _runSpeed = runSpeed;
        }
    }
}
