// Stand-in for Unity UI (UnityEngine.UI): an on/off switch, optionally in a ToggleGroup, raising onValueChanged when its state changes.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        [SerializeField] private bool _isOn;
        [SerializeField] private ToggleGroup _group;
        [SerializeField] private ToggleEvent _onValueChanged = new ToggleEvent();

        public ToggleEvent onValueChanged
        {
            get { return _onValueChanged; }
            set { _onValueChanged = value; }
        }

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
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || !IsInteractable())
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
}
