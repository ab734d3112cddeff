/*
 * Tracks the press state of a UI element that is registered by GameObject name in a static
 * dictionary on Awake. Pointer down marks it pressed. Pointer up clears that and schedules a
 * one-frame up signal. Callers poll GetButton, GetButtonUp or the static IsButtonUp by name. Both
 * events are ignored while the component is disabled or its object is inactive.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace CustomInput
{
    public class CustomButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public enum MovementType
        {
            Joystick,
            FPSkeys
        }

        public static Dictionary<string, CustomButton> AllButtons = new Dictionary<string, CustomButton>();

        private bool _isPressed;
        private int _upFrame = -1;

        public static CustomButton Find(string name)
        {
            CustomButton button;
            return AllButtons.TryGetValue(name, out button) ? button : null;
        }

        public static bool IsButtonUp(string name)
        {
            var button = Find(name);
            return button != null && button.GetButtonUp();
        }

        private void Awake()
        {
            // A later object with the same name replaces the earlier entry.
            AllButtons[gameObject.name] = this;
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (!enabled || !gameObject.activeInHierarchy)
            {
                return;
            }
            _isPressed = true;
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            // An up event without a preceding accepted down is ignored, so no up signal is raised.
            if (!enabled || !gameObject.activeInHierarchy || !_isPressed)
            {
                return;
            }
            _isPressed = false;
            // The up signal belongs to the frame after the release: releasing during frame 10
            // makes GetButtonUp true only during frame 11.
            _upFrame = Time.frameCount + 1;
        }

        public bool GetButton()
        {
            return _isPressed;
        }

        public bool GetButtonUp()
        {
            return _upFrame == Time.frameCount;
        }

        public void Release()
        {
            _isPressed = false;
        }
    }
}
