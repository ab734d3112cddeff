// Stand-in for the Unity engine (UnityEngine): a mesh renderer.
namespace UnityEngine
{
    public class MeshRenderer : Renderer
    {
    }
}
