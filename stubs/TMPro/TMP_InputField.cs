// Stand-in for TextMesh Pro (TMPro): a text input field raising onValueChanged when its text changes and onEndEdit when editing ends.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_InputField : Selectable
    {
        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        [Serializable]
        public class SubmitEvent : UnityEvent<string>
        {
        }

        [SerializeField] private string _text = string.Empty;
        [SerializeField] private TMP_Text _textComponent;
        [SerializeField] private OnChangeEvent _onValueChanged = new OnChangeEvent();
        [SerializeField] private SubmitEvent _onEndEdit = new SubmitEvent();

        public TMP_Text textComponent
        {
            get { return _textComponent; }
            set { _textComponent = value; }
        }

        public OnChangeEvent onValueChanged
        {
            get { return _onValueChanged; }
            set { _onValueChanged = value; }
        }

        public SubmitEvent onEndEdit
        {
            get { return _onEndEdit; }
            set { _onEndEdit = value; }
        }

        public string text
        {
            get { return _text; }
            set
            {
                var newText = value ?? string.Empty;
                if (newText == _text)
                {
                    return;
                }
                _text = newText;
                if (_textComponent != null)
                {
                    _textComponent.text = _text;
                }
                _onValueChanged.Invoke(_text);
            }
        }
    }
}
