// Stand-in for TextMesh Pro (TMPro).
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        [SerializeField] private string _text = string.Empty;

        public virtual string text
        {
            get { return _text; }
            // Only stores the string; TMP_Text also rebuilds its mesh on change.
            set { _text = value ?? string.Empty; }
        }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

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

        public OnChangeEvent onValueChanged => _onValueChanged;

        /// <summary>
        /// Never raised in this stub; TMP_InputField raises it when editing ends.
        /// </summary>
        public SubmitEvent onEndEdit => _onEndEdit;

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
