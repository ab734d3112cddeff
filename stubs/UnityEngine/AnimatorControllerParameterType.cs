// Stand-in for the Unity engine (UnityEngine): the kinds of Animator parameters.
namespace UnityEngine
{
    public enum AnimatorControllerParameterType
    {
        Float = 1,
        Int = 3,
        Bool = 4,
        Trigger = 9
    }
}
