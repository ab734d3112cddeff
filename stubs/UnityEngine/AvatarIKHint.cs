// Stand-in for the Unity engine (UnityEngine): the joints an Animator's IK hints can place.
namespace UnityEngine
{
    public enum AvatarIKHint
    {
        LeftKnee,
        RightKnee,
        LeftElbow,
        RightElbow
    }
}
