/*
 * Runs a hostile animal through a finite state machine built from the four serialized states,
 * which call back here for the transform, path follower, animator, player and helper queries.
 * Start caches components and the player, waits until the tutorial is completed, then registers
 * the states and starts in Walk. Update sets speed and animation from the aggression flag, snaps
 * the body onto the graph and steps the machine. Heard noise (Listen) or a hit (SetDamage) sets
 * that flag, which the wait and walk states turn into an attack.
 */
using ConcreteSharedLogic;
using ConcreteSharedLogic.src;
using Core.Character.InputSpace;
using Core.Noize;
using FSM;
using Pathfinding;
using SharedLogic.ConcreteSharedLogic.src.Modules;
using System;
using System.Collections;
using UnityEngine;

namespace Core.Character.AI
{
    [RequireComponent(typeof(Animator))]
    public class UnSafetyInput : AbstractNoizable, IAutoHarvestInput
    {
        public enum States
        {
            Wait,
            Walk,
            Attack,
            Dead
        }

        [SerializeField] private float _walkSpeed;
        [SerializeField] private float _runSpeed;
        [SerializeField] private bool _patrolNearSpawn;

        [SerializeField] private AnimalUnsafetyWait _waitState;
        [SerializeField] private AnimalUnsafetyWalk _walkState;
        [SerializeField] private AnimalUnsafetyAttack _attackState;
        [SerializeField] private AnimalUnsafetyDead _deadState;

        private bool _isAgressive;
        private Transform _selfTrans;
        private AIDestinationSetter _destinationSetter;
        private AIPath _aiPath;
        private Animator _anim;

        /// <summary>
        /// These are static and so shared by every animal: the first Start to run fills them and
        /// later instances reuse them.
        /// </summary>
        private static AstarPath _aStarPath;
        private static Transform _targetTrans;
        /// <summary>
        /// This is the player's damageable, found under the player's transform; the attack state
        /// checks it and SendEvent damages it.
        /// </summary>
        private IDamageable _damageable;

        [SerializeField] private float _waterHeight = 12.25f;
        [SerializeField] private float _runKoef = 1f;
        [SerializeField] private float _walkKoef = 1f;

        [SerializeField] private float _damage = 1f;

        private FiniteStateMachine<UnSafetyInput, States> FSM;
        private Vector3 _startPosition;

        public IDamageable Damageable => _damageable;

        private IEnumerator Start()
        {
            _selfTrans = transform;
            _startPosition = transform.position;

            _destinationSetter = GetComponent<AIDestinationSetter>();
            _aiPath = GetComponent<AIPath>();
            _anim = GetComponentInChildren<Animator>(true);

            if (_aStarPath == null)
            {
                _aStarPath = AstarPath.active;
            }

            if (_targetTrans == null)
            {
                _targetTrans = GameObject.FindGameObjectWithTag("Player").transform;
            }

            _damageable = _targetTrans.GetComponentInChildren<IDamageable>();

            // The machine is built only after this loop, so until the tutorial is completed FSM
            // stays null and Update and ChangeState do nothing.
            while (!UnitySharedLogic.Instance.SharedLogic.Get<TutorialModule>()
                       .IsTutorialCompleted())
            {
                yield return null;
            }

            FSM = new FiniteStateMachine<UnSafetyInput, States>(this);
            FSM.RegisterState(_waitState);
            FSM.RegisterState(_walkState);
            FSM.RegisterState(_attackState);
            FSM.RegisterState(_deadState);

            // Walk is the first state; if its Enter finds no point above water it moves straight
            // on to Wait.
            FSM.ChangeState(States.Walk);
        }

        /// <summary>
        /// Applies _damage to the player's damageable, passing this animal as the source.
        /// </summary>
        public void SendEvent()
        {
            _damageable.Damage(_damage, gameObject);
        }

        public override void Listen()
        {
            SetAgressive(true);
        }

        public void SetAgressive(bool state)
        {
            _isAgressive = state;
        }

        public bool GetIsAgressive()
        {
            return _isAgressive;
        }

        public void SetDeadState()
        {
            FSM.ChangeState(States.Dead);
        }

        public void SetDamage()
        {
            _anim.SetTrigger("IsHit");
            SetAgressive(true);
        }

        public void ChangeState(States newState)
        {
            // Guards calls made before Start has built the machine.
            if (FSM == null)
            {
                return;
            }

            FSM.ChangeState(newState);
        }

        private void Update()
        {
            if (UnitySharedLogic.Instance.SharedLogic == null)
            {
                return;
            }

            var tutorial = UnitySharedLogic.Instance.SharedLogic.Get<TutorialModule>();
            if (tutorial.IsTutorialCompleted() == false || FSM == null)
            {
                return;
            }

            // For example, with _runSpeed 6 and _runKoef 0.5, an aggressive animal moves at 6 and
            // the animator receives a MoveSpeed of 3.
            _aiPath.maxSpeed = _isAgressive ? _runSpeed : _walkSpeed;
            _anim.SetFloat(AnimatorHashes.MoveSpeed,
                           _aiPath.maxSpeed * (_isAgressive ? _runKoef : _walkKoef));
            // Each frame the position is replaced by the nearest point on the pathfinding graph,
            // which keeps the body on the graph.
            _selfTrans.position = _aStarPath.GetNearest(_selfTrans.position).position;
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

        public bool GetRandomNavPoint(float radius, out Vector3 newRandomPos)
        {
            // The search centres on the spawn point or on the current position; on failure the out
            // value is left at that centre.
            newRandomPos = _patrolNearSpawn ? _startPosition : _selfTrans.position;

            // insideUnitSphere also spreads the sample in height, so with radius 5 a centre at y
            // 14 can sample as low as y 9; the snapped point is then rejected if it lies below
            // _waterHeight (12.25 by default).
            Vector3 pRand = newRandomPos + UnityEngine.Random.insideUnitSphere * radius;
            pRand = _aStarPath.GetNearest(pRand).position;
            if (pRand.y < _waterHeight)
            {
                return false;
            }

            newRandomPos = pRand;
            return true;
        }

        public bool FindEnemy(float minCathRadius, float maxCatchRadius, float FOVAngle)
        {
            // Every radius test uses squared distances. With radii 3 and 10, a player 2 m away (4
            // < 9) is found whatever the facing, 7 m away (49 < 100) only when inside the field of
            // view, and 11 m away not at all.
            float dist = (_targetTrans.position - _selfTrans.position).sqrMagnitude;
            bool isClose = dist < minCathRadius * minCathRadius;
            if (isClose)
            {
                return true;
            }

            bool isInMaxRadius = dist < maxCatchRadius * maxCatchRadius;
            bool isFOV = PG.InFOV.IsInFOVInAngles(_selfTrans, _targetTrans, FOVAngle);
            if (isInMaxRadius && isFOV)
            {
                return true;
            }

            return false;
        }

        public void SetSpeeds(float walkSpeed, float runSpeed)
        {
            _walkSpeed = walkSpeed;
            _runSpeed = runSpeed;
        }

        public void SetDamage(float damage)
        {
            _damage = damage;
        }

        public override void OnEnable()
        {
            base.OnEnable();
            // This is paired with the removal in OnDisable, so disabled instances are taken out of
            // the shared inputs list.
            AutoHarvestObject.Inputs.Add(this);
        }

        public override void OnDisable()
        {
            base.OnDisable();
            AutoHarvestObject.Inputs.Remove(this);
        }
    }
}
