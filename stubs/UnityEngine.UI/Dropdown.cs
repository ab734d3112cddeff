// Stand-in for Unity UI (UnityEngine.UI): a dropdown with options and a selected index, raising onValueChanged when it changes.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Dropdown : Selectable
    {
        [Serializable]
        public class OptionData
        {
            public OptionData()
            {
            }

            public OptionData(string text)
            {
                this.text = text;
            }

            public string text { get; set; }

            public Sprite image { get; set; }
        }

        [Serializable]
        public class DropdownEvent : UnityEvent<int>
        {
        }

        [SerializeField] private Text _captionText;
        [SerializeField] private List<OptionData> _options = new List<OptionData>();
        [SerializeField] private int _value;
        [SerializeField] private DropdownEvent _onValueChanged = new DropdownEvent();

        public Text captionText
        {
            get { return _captionText; }
            set
            {
                _captionText = value;
                RefreshShownValue();
            }
        }

        public List<OptionData> options
        {
            get { return _options; }
            set
            {
                _options = value;
                RefreshShownValue();
            }
        }

        public DropdownEvent onValueChanged
        {
            get { return _onValueChanged; }
            set { _onValueChanged = value; }
        }

        public int value
        {
            get { return _value; }
            set
            {
                var clamped = Math.Clamp(value, 0, Math.Max(0, _options.Count - 1));
                if (clamped == _value)
                {
                    return;
                }
                _value = clamped;
                RefreshShownValue();
                _onValueChanged.Invoke(_value);
            }
        }

        public void RefreshShownValue()
        {
            if (_captionText != null)
            {
                _captionText.text = _value < _options.Count ? _options[_value].text : string.Empty;
            }
        }
    }
}
