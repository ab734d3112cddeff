// Stand-in for Unity UI (UnityEngine.UI): a scroll view holding its content and normalized scroll positions (0..1).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        [SerializeField] private RectTransform _content;
        [SerializeField] private RectTransform _viewport;
        [SerializeField] private float _horizontalNormalizedPosition;
        [SerializeField] private float _verticalNormalizedPosition = 1f;

        public RectTransform content
        {
            get { return _content; }
            set { _content = value; }
        }

        public RectTransform viewport
        {
            get { return _viewport; }
            set { _viewport = value; }
        }

        public float horizontalNormalizedPosition
        {
            get { return _horizontalNormalizedPosition; }
            set { _horizontalNormalizedPosition = Mathf.Clamp(value, 0f, 1f); }
        }

        public float verticalNormalizedPosition
        {
            get { return _verticalNormalizedPosition; }
            set { _verticalNormalizedPosition = Mathf.Clamp(value, 0f, 1f); }
        }
    }
}
