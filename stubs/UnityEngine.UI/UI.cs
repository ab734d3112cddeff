// Stand-in for Unity UI (UnityEngine.UI).
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] private Color _color = Color.white;

        public virtual Color color
        {
            get { return _color; }
            set { _color = value; }
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        [SerializeField] private Sprite _sprite;
        [SerializeField] private float _fillAmount = 1f;

        public Sprite sprite
        {
            get { return _sprite; }
            set { _sprite = value; }
        }

        public float fillAmount
        {
            get { return _fillAmount; }
            set { _fillAmount = Mathf.Clamp(value, 0f, 1f); }
        }
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] private string _text = string.Empty;

        public virtual string text
        {
            get { return _text; }
            set { _text = value ?? string.Empty; }
        }
    }

    public class Selectable : UIBehaviour
    {
        [SerializeField] private bool _interactable = true;

        public bool interactable
        {
            get { return _interactable; }
            set { _interactable = value; }
        }

        public virtual bool IsInteractable()
        {
            // Only the flag counts here; Unity's Selectable also returns false when a parent
            // CanvasGroup blocks interaction.
            return _interactable;
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [SerializeField] private ButtonClickedEvent _onClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick => _onClick;

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // No check of which pointer button clicked, whereas Unity's Button responds only to
            // the left button.
            if (!IsActive() || !IsInteractable())
            {
                return;
            }
            _onClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        [SerializeField] private bool _isOn;
        [SerializeField] private ToggleGroup _group;
        [SerializeField] private ToggleEvent _onValueChanged = new ToggleEvent();

        public ToggleEvent onValueChanged => _onValueChanged;

        public ToggleGroup group
        {
            get { return _group; }
            set
            {
                if (_group != null)
                {
                    _group.UnregisterToggle(this);
                }
                _group = value;
                if (_group != null)
                {
                    _group.RegisterToggle(this);
                    if (_isOn)
                    {
                        _group.NotifyToggleOn(this);
                    }
                }
            }
        }

        public bool isOn
        {
            get { return _isOn; }
            set
            {
                // Enforces the group's keep-one-on rule even while the group or this toggle is
                // inactive; Unity's Toggle consults its group only while both are active.
                if (!value && _group != null && !_group.allowSwitchOff && !_group.AnyOtherToggleOn(this))
                {
                    value = true;
                }
                if (_isOn == value)
                {
                    return;
                }
                _isOn = value;
                if (_isOn && _group != null)
                {
                    _group.NotifyToggleOn(this);
                }
                _onValueChanged.Invoke(_isOn);
            }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (!IsActive() || !IsInteractable())
            {
                return;
            }
            isOn = !isOn;
        }

        private void OnEnable()
        {
            if (_group != null)
            {
                _group.RegisterToggle(this);
            }
        }

        private void OnDisable()
        {
            if (_group != null)
            {
                _group.UnregisterToggle(this);
            }
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        [SerializeField] private bool _allowSwitchOff;

        private readonly List<Toggle> _toggles = new List<Toggle>();

        public bool allowSwitchOff
        {
            get { return _allowSwitchOff; }
            set { _allowSwitchOff = value; }
        }

        public void RegisterToggle(Toggle toggle)
        {
            if (!_toggles.Contains(toggle))
            {
                _toggles.Add(toggle);
            }
        }

        public void UnregisterToggle(Toggle toggle)
        {
            _toggles.Remove(toggle);
        }

        public void NotifyToggleOn(Toggle toggle)
        {
            foreach (var other in _toggles.ToArray())
            {
                if (other != toggle && other.isOn)
                {
                    other.isOn = false;
                }
            }
        }

        internal bool AnyOtherToggleOn(Toggle toggle)
        {
            return _toggles.Exists(other => other != toggle && other.isOn);
        }
    }

    public class ScrollRect : UIBehaviour
    {
        [SerializeField] private float _verticalNormalizedPosition = 1f;

        public float verticalNormalizedPosition
        {
            get { return _verticalNormalizedPosition; }
            // Unity's ScrollRect computes this from the content and viewport bounds and moves the
            // content when set; here it is only a clamped field.
            set { _verticalNormalizedPosition = Mathf.Clamp(value, 0f, 1f); }
        }
    }
}
