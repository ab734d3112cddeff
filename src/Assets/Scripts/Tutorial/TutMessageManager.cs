/*
 * Shows one tutorial text panel: Show sets the text, moves the panel to screenPos and activates
 * it, and Hide only deactivates it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Tutorial
{
    public class TutMessageManager : MonoBehaviour
    {
        [SerializeField] private GameObject _panel;
        [SerializeField] private Text _text;

        public void Show(string text, Vector3 screenPos)
        {
            _text.text = text;
            _panel.transform.position = screenPos;
            _panel.SetActive(true);
        }

        public void Hide()
        {
            _panel.SetActive(false);
        }
    }
}
