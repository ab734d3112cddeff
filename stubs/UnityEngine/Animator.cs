// Stand-in for the Unity engine (UnityEngine): animator parameters, bones, IK and state machine behaviours (no clips are played).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private readonly List<AnimatorControllerParameter> _parameters = new List<AnimatorControllerParameter>();
        private readonly Dictionary<int, float> _floats = new Dictionary<int, float>();
        private readonly Dictionary<int, int> _ints = new Dictionary<int, int>();
        private readonly Dictionary<int, bool> _bools = new Dictionary<int, bool>();
        private readonly HashSet<int> _triggers = new HashSet<int>();
        private readonly Dictionary<HumanBodyBones, Transform> _bones = new Dictionary<HumanBodyBones, Transform>();
        private readonly List<StateMachineBehaviour> _behaviours = new List<StateMachineBehaviour>();
        private readonly Dictionary<AvatarIKGoal, Vector3> _ikPositions = new Dictionary<AvatarIKGoal, Vector3>();
        private readonly Dictionary<AvatarIKGoal, float> _ikPositionWeights = new Dictionary<AvatarIKGoal, float>();
        private readonly Dictionary<AvatarIKGoal, Quaternion> _ikRotations = new Dictionary<AvatarIKGoal, Quaternion>();
        private readonly Dictionary<AvatarIKGoal, float> _ikRotationWeights = new Dictionary<AvatarIKGoal, float>();
        private readonly Dictionary<AvatarIKHint, Vector3> _hintPositions = new Dictionary<AvatarIKHint, Vector3>();
        private readonly Dictionary<AvatarIKHint, float> _hintWeights = new Dictionary<AvatarIKHint, float>();
        private float[] _lookAtWeights = new float[5];

        /// <summary>
        /// Always identity; Unity returns the last frame's root motion rotation.
        /// </summary>
        public Quaternion deltaRotation => Quaternion.identity;
        public AnimatorControllerParameter[] parameters => _parameters.ToArray();
        public Vector3 LookAtPosition { get; private set; }

        public static int StringToHash(string name)
        {
            unchecked
            {
                uint hash = 2166136261;
                foreach (char c in name ?? "")
                {
                    hash = (hash ^ c) * 16777619;
                }
                return (int)hash;
            }
        }

        public void AddParameter(string name, AnimatorControllerParameterType type) => _parameters.Add(new AnimatorControllerParameter { name = name, type = type });
        public void SetBone(HumanBodyBones bone, Transform transform) => _bones[bone] = transform;
        public void AddBehaviour(StateMachineBehaviour behaviour) => _behaviours.Add(behaviour);
        public T[] GetBehaviours<T>() where T : StateMachineBehaviour => _behaviours.OfType<T>().ToArray();

        public Transform GetBoneTransform(HumanBodyBones humanBoneId) => _bones.TryGetValue(humanBoneId, out Transform t) ? t : null;
        public void SetFloat(string name, float value) => SetFloat(StringToHash(name), value);
        /// <summary>
        /// Stores any id, even with no matching parameter; Unity's Animator warns that the
        /// parameter does not exist and ignores the call.
        /// </summary>
        public void SetFloat(int id, float value) => _floats[id] = value;

        public void SetFloat(int id, float value, float dampTime, float deltaTime)
        {
            float current = GetFloat(id);
            // Closes the share deltaTime/dampTime of the gap, capped at the whole gap, so current
            // 0, value 10, dampTime 0.5 and deltaTime 0.1 give 2; Unity uses its own damping
            // curve.
            _floats[id] = dampTime <= 0f ? value : current + (value - current) * Mathf.Min(1f, deltaTime / dampTime);
        }

        public float GetFloat(string name) => GetFloat(StringToHash(name));
        public float GetFloat(int id) => _floats.TryGetValue(id, out float v) ? v : 0f;
        public void SetBool(string name, bool value) => SetBool(StringToHash(name), value);
        public void SetBool(int id, bool value) => _bools[id] = value;
        public bool GetBool(string name) => GetBool(StringToHash(name));
        public bool GetBool(int id) => _bools.TryGetValue(id, out bool v) && v;
        public void SetInteger(int id, int value) => _ints[id] = value;
        public int GetInteger(string name) => GetInteger(StringToHash(name));
        public int GetInteger(int id) => _ints.TryGetValue(id, out int v) ? v : 0;
        public void SetTrigger(string name) => SetTrigger(StringToHash(name));
        /// <summary>
        /// Triggers stay set for good here; in Unity a trigger is reset once a transition consumes
        /// it.
        /// </summary>
        public void SetTrigger(int id) => _triggers.Add(id);
        public bool IsTriggerSet(string name) => _triggers.Contains(StringToHash(name));
        /// <summary>
        /// IK values are only recorded; Unity uses them to pose the body inside OnAnimatorIK.
        /// </summary>
        public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) => _ikPositions[goal] = goalPosition;
        public void SetIKPositionWeight(AvatarIKGoal goal, float value) => _ikPositionWeights[goal] = value;
        public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation) => _ikRotations[goal] = goalRotation;
        public void SetIKRotationWeight(AvatarIKGoal goal, float value) => _ikRotationWeights[goal] = value;
        public void SetIKHintPosition(AvatarIKHint hint, Vector3 hintPosition) => _hintPositions[hint] = hintPosition;
        public void SetIKHintPositionWeight(AvatarIKHint hint, float value) => _hintWeights[hint] = value;
        public void SetLookAtPosition(Vector3 lookAtPosition) => LookAtPosition = lookAtPosition;

        public void SetLookAtWeight(float weight, float bodyWeight = 0f, float headWeight = 1f, float eyesWeight = 0f, float clampWeight = 0.5f)
        {
            _lookAtWeights = new[] { weight, bodyWeight, headWeight, eyesWeight, clampWeight };
        }
    }

    public class AnimatorControllerParameter
    {
        public string name { get; set; }
        public int nameHash => Animator.StringToHash(name);
        public AnimatorControllerParameterType type { get; set; }
    }

    public enum AnimatorControllerParameterType
    {
        Float = 1,
        Int = 3,
        Bool = 4,
        Trigger = 9
    }

    public struct AnimatorStateInfo
    {
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }

    public class ScriptableObject : Object
    {
    }

    public enum HumanBodyBones
    {
        Head
    }

    public enum AvatarIKGoal
    {
        LeftHand,
        RightHand
    }

    public enum AvatarIKHint
    {
        LeftElbow,
        RightElbow
    }
}
