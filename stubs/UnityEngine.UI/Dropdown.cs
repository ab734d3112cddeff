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

        public List<OptionData> options => _options;

        /// <summary>
        /// Read-only here; Unity's Dropdown lets callers set value, refreshing the caption and
        /// firing onValueChanged.
        /// </summary>
        public int value => _value;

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

        private void Show()
        {
            if (_list != null || _template == null || !IsInteractable())
            {
                return;
            }
            // Clones the template as it is, without adding one item per option as Unity's Dropdown
            // does.
            _list = Object.Instantiate(_template.gameObject, transform, false);
            _list.name = "DropdownList";
            _list.SetActive(true);
        }

        private void Hide()
        {
            if (_list != null)
            {
                Object.Destroy(_list);
                _list = null;
            }
        }

        private void RefreshShownValue()
        {
            if (_captionText != null)
            {
                _captionText.text = _value < _options.Count ? _options[_value].text : string.Empty;
            }
        }
    }
}
