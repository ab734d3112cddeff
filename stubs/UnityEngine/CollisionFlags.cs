// Stand-in for the Unity engine (UnityEngine): where a CharacterController move collided.
namespace UnityEngine
{
    public enum CollisionFlags
    {
        None = 0,
        Sides = 1,
        Above = 2,
        Below = 4
    }
}
