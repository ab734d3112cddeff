/*
 * Shows the player's name from the player stats module on a TMP input field or text on the same
 * object, and refreshes it on name-changed events. When an input field is present, each edit is
 * saved back through ChangeName.
 */
using TMPro;
using UnityEngine;

public class ChangeName : MonoBehaviour
{
    private TMP_InputField _inputField;
    private TextMeshProUGUI _nameText;

    private void OnEnable()
    {
        _inputField = GetComponent<TMP_InputField>();
        _nameText = GetComponent<TextMeshProUGUI>();
        if (_inputField != null)
        {
            // Listeners added at runtime are cleared first, so re-enabling does not register
            // SaveNewName twice.
            _inputField.onValueChanged.RemoveAllListeners();
            _inputField.onValueChanged.AddListener(SaveNewName);
        }

        var sharedLogic = ConcreteSharedLogic.src.UnitySharedLogic.Instance.SharedLogic;
        sharedLogic.EventManager.SubscribeTo<ConcreteSharedLogic.Modules.PlayerStatsNameChangedEvent>(NameChangedHandler);

        SetName();
    }

    private void OnDisable()
    {
        var sharedLogic = ConcreteSharedLogic.src.UnitySharedLogic.Instance.SharedLogic;
        // This has to mirror the subscription in OnEnable so a disabled object receives no further
        // name events.
        sharedLogic.EventManager.UnSubscribeTo<ConcreteSharedLogic.Modules.PlayerStatsNameChangedEvent>(NameChangedHandler);
    }

    private void NameChangedHandler(ConcreteSharedLogic.Modules.PlayerStatsNameChangedEvent eventData)
    {
        SetName();
    }

    private void SetName()
    {
        var sharedLogic = ConcreteSharedLogic.src.UnitySharedLogic.Instance.SharedLogic;
        string playerName = sharedLogic.Get<ConcreteSharedLogic.Modules.PlayerStatsModule>().GetName();

        if (_inputField != null)
        {
            // A null name shows as empty text.
            _inputField.text = playerName ?? string.Empty;
        }

        if (_nameText != null)
        {
            _nameText.text = playerName ?? string.Empty;
        }
    }

    private void SaveNewName(string newName)
    {
        var sharedLogic = ConcreteSharedLogic.src.UnitySharedLogic.Instance.SharedLogic;
        // This runs on every value change, so each keystroke saves the name.
        sharedLogic.Get<ConcreteSharedLogic.Modules.PlayerStatsModule>().ChangeName(newName);
    }
}
