/*
 * Drives a hostile humanoid through a state machine of Idle, Walk, Attack and Dead, and gives its
 * states the components and queries they need. Start waits until the tutorial module reports
 * completion. It then caches pathfinding components, waits for an active A* graph, and finds the
 * Player-tagged object into a static shared by every instance. Last, it registers the states and
 * enters Idle. Each Update measures local speed from position change and idles the mob when the
 * target is beyond the activation distance and the mob is calm. Otherwise Update sets speeds and
 * the animator, snaps onto the nearest graph node, and ticks the state machine. Noise heard
 * through Listen, and the Attack state, turn the mob aggressive.
 */
using System.Collections;
using Core;
using Core.Character;
using Core.Character.InputSpace;
using Core.Noize;
using Pathfinding;
using UnityEngine;
using Core.Audio;
using Core.Environments;
using FSM;

namespace Core.Character.AI
{
    [RequireComponent(typeof(CharacterMover))]
    [RequireComponent(typeof(CharacterAttacker))]
    public class HumanoidInput : AbstractNoizable, IAutoHarvestInput
    {
        /// <summary>
        /// Values serve as state ids; WaitState registers under Walk.
        /// </summary>
        public enum States
        {
            Idle,
            Walk,
            Attack,
            Dead
        }
        
        public bool IsAgressive
        {
            get => _isAgressive;
        }

        /// <summary>
        /// Compared squared in Update; aggression overrides it.
        /// </summary>
        [SerializeField] private float _activateDistance = 50;
        /// <summary>
        /// Multiplies the path max speed before it goes to the animator's MoveSpeed parameter.
        /// </summary>
        [SerializeField] private float _runKoef = 1;
        [SerializeField] private float _walkKoef = 1;
        private Transform _selfTrans;
        private CharacterMover _charMover;
        private CharacterAttacker _charAttacker;
        private Animator _anim;
        private MoveStyleManager _moveStyleManager;
        /// <summary>
        /// Static, so every instance shares one target, found by whichever instance reaches that
        /// point of Start first.
        /// </summary>
        private static Transform _targetTrans = null;
        /// <summary>
        /// Static, so it is shared across instances as well.
        /// </summary>
        private static AstarPath _aStarPath = null;
        /// <summary>
        /// GetRandomNavPoint rejects nodes below this height.
        /// </summary>
        [SerializeField] private float _waterHeight;
        [SerializeField] private bool _isAgressive = false;
        private AIDestinationSetter _destinationSetter;
        private AIPath _aiPath;
        /// <summary>
        /// In this class only SetSpeeds assigns the walk and run speeds; until it is called they
        /// are zero, so max speed stays zero.
        /// </summary>
        private float _walkSpeed;
        private float _runSpeed;

        /// <summary>
        /// Null until Start finishes. Update tolerates that, but SetDeadState and ChangeState call
        /// it directly.
        /// </summary>
        private FiniteStateMachine<HumanoidInput, States> FSM;

        /// <summary>
        /// Serialized so each state's tuning fields can be edited on the component; these same
        /// instances get registered.
        /// </summary>
        [SerializeField] private IdleState _idleState = new IdleState();
        [SerializeField] private WaitState _waitState = new WaitState();
        [SerializeField] private AttackState _attackState = new AttackState();
        [SerializeField] private DeadState _deadState = new DeadState();

        /// <summary>
        /// Deals one hit to the target. It returns early if path following is off, there is no
        /// destination, or the target has no IDamageable. Damage starts at 8, then is replaced by
        /// IslandMob's value and then AggroIslandMob's, so the latter wins when both are present.
        /// </summary>
        private void MobAttackEvent()
        {
            if (!_aiPath.enabled)
                return;
            
            if (_destinationSetter.target == null)
                return;
            
            var trans = GetTargetTransform();
            if (trans == null)
                return;

            var target = trans.GetComponent<IDamageable>();
            if (target == null)
                return;

            var damage = 8f;

            var islandMob = GetSelfTransform().GetComponent<IslandMob>();
            if (islandMob != null)
            {
                damage = islandMob.DamageOfMob;
                Debug.Log("Mob attack");
            }

            var aggroIslandMob = transform.GetComponent<AggroIslandMob>();
            if (aggroIslandMob != null)
            {
                damage = aggroIslandMob.DamageOfMob;
                Debug.Log("AggroMob attack");
            }

            target.Damage(damage, gameObject);
            
            DarkTonic.MasterAudio.MasterAudio.PlaySound3DAtTransform("Hit_Universal", transform);
            
            ImpactSound(transform, SoundType.Hited);
        }

        /// <summary>
        /// Plays the sound type on this object's own IImpactSound when one exists.
        /// </summary>
        private void ImpactSound(Transform hit, SoundType soundType)
        {
            var impactSound = transform.GetComponent<IImpactSound>();

            if (impactSound != null)
                impactSound.PlaySingle(soundType);
        }

        /// <summary>
        /// Returns true only while the mob is not aggressive.
        /// </summary>
        public bool GetCanCrititcal()
        {
            return !_isAgressive;
        }

        public void SetSpeeds(float walkSpeed, float runSpeed)
        {
            _walkSpeed = walkSpeed;
            _runSpeed = runSpeed;
        }
        
        /// <summary>
        /// Caches components that do not depend on pathfinding; the path components are fetched in
        /// Start after the tutorial wait, and Update returns early until then.
        /// </summary>
        private void Awake()
        {
            _selfTrans = transform;
            _charMover = GetComponent<CharacterMover>();
            _charAttacker = GetComponent<CharacterAttacker>();
            _anim = GetComponent<Animator>();
            _moveStyleManager = GetComponent<MoveStyleManager>();
        }

        public AIPath GetAIPath()
        {
            return _aiPath;
        }

        public AIDestinationSetter GetDestSetter()
        {
            return _destinationSetter;
        }

        private IEnumerator Start()
        {
            // Polled once per second until the tutorial module reports completion.
            while (!ConcreteSharedLogic.src.UnitySharedLogic.Instance.SharedLogic
                .Get<SharedLogic.ConcreteSharedLogic.src.Modules.TutorialModule>().IsTutorialCompleted())
            {
                yield return new WaitForSeconds(1f);
            }

            // Resets any tilt so the body stands along world up.
            _selfTrans.up = Vector3.up;
            
            _destinationSetter = GetComponent<AIDestinationSetter>();
            _aiPath = GetComponent<AIPath>();
            
            // Waits frame by frame until an active A* graph exists.
            while (_aStarPath == null)
            {
                _aStarPath = AstarPath.active;
                yield return null;
            }
            
            if (_targetTrans == null)
            {
                _targetTrans = GameObject.FindGameObjectWithTag("Player").transform;
            }
            
            // Built last, after every dependency the states read is in place.
            FSM = new FiniteStateMachine<HumanoidInput, States>(this);
            
            FSM.RegisterState(_idleState);
            FSM.RegisterState(_waitState);
            FSM.RegisterState(_attackState);
            FSM.RegisterState(_deadState);
            FSM.ChangeState(_idleState.StateID);
        }

        public void SetDeadState()
        {
            FSM.ChangeState(_deadState.StateID);
        }

        public void ChangeState(States newState)
        {
            FSM.ChangeState(newState);
        }

        private Vector3 _oldPos;
        private Vector3 _localSpeed;
        
        private void Update()
        {
            if (_aiPath == null)
                return;
            
            // Position change in the body's frame per second; moving 0.1 forward in 0.02 s gives z
            // = 5. Zero deltaTime, as when paused, yields zero instead of dividing.
            _localSpeed = Time.deltaTime > 0 ? _selfTrans.InverseTransformDirection(_selfTrans.position - _oldPos) / Time.deltaTime : Vector3.zero;
            // Updated before the target check, so the next frame measures from the right point
            // even when the rest is skipped.
            _oldPos = _selfTrans.position;
            
            if (_targetTrans == null)
                return;
            
            // With the default 50, the mob is active inside a squared distance of 2500.
            bool isActivate =
                Vector3.SqrMagnitude(_selfTrans.position - _targetTrans.position) < _activateDistance * _activateDistance
                || _isAgressive;

            if (!isActivate)
            {
                // Far and calm: the animator is turned off, movement is held at zero, and the
                // state machine is not ticked.
                _anim.enabled = false;
                _aiPath.maxSpeed = 0;
                return;
            }
            
            _anim.enabled = true;
            // Aggression alone picks run or walk speed; the animator gets that speed times the
            // matching factor.
            _aiPath.maxSpeed = _isAgressive ? _runSpeed : _walkSpeed;
            _anim.SetFloat(AnimatorHashes.MoveSpeed, _aiPath.maxSpeed * (_isAgressive ? _runKoef : _walkKoef));
            
            var point = _aStarPath.GetNearest(_selfTrans.position);
            // Snaps onto the nearest graph node every frame so the body stays on the navigable
            // surface.
            _selfTrans.position = point.position;
            
            FSM?.Update();
        }

        public Transform GetSelfTransform()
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

        public Transform GetTargetTransform()
        {
            return _targetTrans;
        }

        public Animator GetAnim()
        {
            return _anim;
        }

        public MoveStyleManager GetMoveStyleManager()
        {
            return _moveStyleManager;
        }

        public void SetAgression(bool state)
        {
            _isAgressive = state;
        }

        public bool GetIsAgressive()
        {
            return _isAgressive;
        }
        
        /// <summary>
        /// Samples a point in a sphere of the given radius around the mob and takes the nearest
        /// graph node. On rejection the out value is left at the mob's own position.
        /// </summary>
        public bool GetRandomNavPoint(float radius, out Vector3 newRandomPos)
        {
            newRandomPos = _selfTrans.position;
            Vector3 center = _selfTrans.position;
            Vector3 potentialTargetPos = center + Random.insideUnitSphere * radius;

            var point = _aStarPath.GetNearest(potentialTargetPos);
            if (point.position.y < _waterHeight)
                return false;
            
            newRandomPos = point.position;
            return true;
        }

        /// <summary>
        /// True when the target is inside the small radius regardless of facing, or inside the
        /// large radius and within the view angle. With radii 0.5 and 12, a target 8 units behind
        /// is not caught, but one 8 units ahead is.
        /// </summary>
        public bool FindEnemy(float minCathRadius, float maxCatchRadius, float FOVAngle)
        {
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
        /// Any noise heard makes the mob aggressive.
        /// </summary>
        public override void Listen()
        {
            SetAgression(true);
        }

        public override void OnEnable()
        {
            base.OnEnable();
            // The instance is listed in AutoHarvestObject.Inputs only while enabled.
            AutoHarvestObject.Inputs.Add(this);
        }
        
        public override void OnDisable()
        {
            base.OnDisable();
            AutoHarvestObject.Inputs.Remove(this);
        }

        public Vector3 GetLocalSpeed()
        {
            return _localSpeed;
        }
    }
}
