/*
 * Lets tutorial steps restrict and spotlight named buttons from a fixed list. Awake records each
 * button's active state and the enabled state of its CustomButton components, and
 * SetToStartingStateAllButtons restores exactly those values. Buttons are found by GameObject
 * name, and a single shared highlight object is moved between them.
 */
using System.Collections.Generic;
using CustomInput;
using UnityEngine;

namespace Tutorial
{
    public class ButtonsManager : MonoBehaviour
    {
        [SerializeField] private List<GameObject> _buttons;
        [SerializeField] private GameObject _highlight;

        private readonly Dictionary<GameObject, bool> _startActive = new Dictionary<GameObject, bool>();
        private readonly Dictionary<CustomButton, bool> _startEnabled = new Dictionary<CustomButton, bool>();

        private void Awake()
        {
            foreach (var button in _buttons)
            {
                _startActive[button] = button.activeSelf;
                foreach (var customButton in button.GetComponents<CustomButton>())
                {
                    _startEnabled[customButton] = customButton.enabled;
                }
            }
        }

        public GameObject GetButtonObj(string name)
        {
            // Returns the first button with that name, or null if no name matches.
            return _buttons.Find(b => b.name == name);
        }

        public void DisableButton(string name)
        {
            // Only the CustomButton components are toggled, so the button stays visible, and
            // SetUsable ignores an unknown name.
            SetUsable(GetButtonObj(name), false);
        }

        public void EnableButton(string name)
        {
            SetUsable(GetButtonObj(name), true);
        }

        public void SetActiveOfButton(string name, bool value)
        {
            // Here and in ActiveButtonOn the name must match a listed button, because the result
            // is used without a null check.
            GetButtonObj(name).SetActive(value);
        }

        public void SetToStartingStateAllButtons()
        {
            foreach (var pair in _startActive)
            {
                pair.Key.SetActive(pair.Value);
            }
            foreach (var pair in _startEnabled)
            {
                pair.Key.enabled = pair.Value;
            }
        }

        public void ActiveButtonOn(string name, float scale = 1f)
        {
            // Parenting the highlight to the button makes it follow that button, and a second call
            // moves it to the new one. The scale is uniform: scale 1.5 gives (1.5, 1.5, 1.5).
            _highlight.transform.SetParent(GetButtonObj(name).transform);
            _highlight.transform.localPosition = Vector3.zero;
            _highlight.transform.localScale = Vector3.one * scale;
            _highlight.SetActive(true);
        }

        public void ActiveButtonOff()
        {
            _highlight.SetActive(false);
        }

        private void SetUsable(GameObject button, bool value)
        {
            if (button == null)
            {
                return;
            }
            foreach (var customButton in button.GetComponents<CustomButton>())
            {
                customButton.enabled = value;
            }
        }
    }
}
