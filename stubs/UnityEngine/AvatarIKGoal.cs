// Stand-in for the Unity engine (UnityEngine): the limbs an Animator's IK can place.
namespace UnityEngine
{
    public enum AvatarIKGoal
    {
        LeftFoot,
        RightFoot,
        LeftHand,
        RightHand
    }
}
