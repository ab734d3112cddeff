// Stand-in for the Unity engine (UnityEngine): base of renderers, holding a material.
namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material _material;

        public bool enabled { get; set; } = true;

        public Material material { get => _material ?? (_material = new Material(Shader.Find("Standard"))); set => _material = value; }

        public Material sharedMaterial { get => material; set => _material = value; }
    }
}
