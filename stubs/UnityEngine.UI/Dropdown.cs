// Stand-in for Unity UI (UnityEngine.UI): a dropdown with options and a selected index, showing its caption from the start; a click opens a copy of its template as the list, a second click closes it.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Dropdown : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class OptionData
        {
            public OptionData(string text)
            {
                this.text = text;
            }

            public string text { get; set; }
        }

        [SerializeField] private RectTransform _template;
        [SerializeField] private Text _captionText;
        private GameObject _list;
        [SerializeField] private List<OptionData> _options = new List<OptionData>();
        [SerializeField] private int _value;

        public List<OptionData> options
        {
            get { return _options; }
            set
            {
                _options = value;
                RefreshShownValue();
            }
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
            }
        }

        private void Start()
        {
            RefreshShownValue();
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (_list != null)
            {
                Hide();
            }
            else
            {
                Show();
            }
        }

        public void Show()
        {
            if (_list != null || _template == null || !IsInteractable())
            {
                return;
            }
            _list = Object.Instantiate(_template.gameObject, transform, false);
            _list.name = "DropdownList";
            _list.SetActive(true);
        }

        public void Hide()
        {
            if (_list != null)
            {
                Object.Destroy(_list);
                _list = null;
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
