// Stand-in for the Unity engine (UnityEngine): a UI transform; anchoredPosition is the local x and y.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

        public Vector2 anchoredPosition { get => new Vector2(_localPosition.x, _localPosition.y); set => _localPosition = new Vector3(value.x, value.y, _localPosition.z); }
    }
}
