// Stand-in for the Unity engine (UnityEngine): a sprite (no pixels; art is blank).
namespace UnityEngine
{
    public class Sprite : Object
    {
    }
}
