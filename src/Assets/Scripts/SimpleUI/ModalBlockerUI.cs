/*
 * Remembers the RectTransform passed to ActivateHole in a field the Inspector can also set.
 */
using UnityEngine;

namespace SimpleUI
{
    public class ModalBlockerUI : MonoBehaviour
    {
        [SerializeField] private RectTransform _hole;

        public void ActivateHole(RectTransform hole, float scale = 1f)
        {
            _hole = hole;
        }
    }
}
