using UnityEngine;

namespace SimpleUI
{
    public class ModalBlockerUI : MonoBehaviour
    {
        [SerializeField] private RectTransform _hole;
        [SerializeField] private float _holeScale = 1f;

        public void ActivateHole(RectTransform hole, float scale = 1f)
        {
            _hole = hole;
            _holeScale = scale;
        }

        public RectTransform GetHole()
        {
            return _hole;
        }
    }
}
