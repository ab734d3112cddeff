/*
 * A one-button message dialog found under the SimpleUI singleton: the static Show activates it and
 * fills its three texts, and clicking the button deactivates it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SimpleUI.YesNoDialog
{
    public class YesNoDialog : MonoBehaviour
    {
        [SerializeField] private Text _title;
        [SerializeField] private Text _text;
        [SerializeField] private Text _okText;
        [SerializeField] private Button _okButton;

        private void Awake()
        {
            _okButton.onClick.AddListener(() => gameObject.SetActive(false));
        }

        public static void Show(string title, string text, string okText)
        {
            var dialog = global::SimpleUI.SimpleUI.Instance.Get<YesNoDialog>();
            // Activation comes first so that Awake, if the dialog started inactive, registers the
            // button listener before the dialog can be clicked.
            dialog.gameObject.SetActive(true);
            dialog._title.text = title;
            dialog._text.text = text;
            dialog._okText.text = okText;
        }
    }
}
