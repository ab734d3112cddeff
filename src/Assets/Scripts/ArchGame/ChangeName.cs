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
            _inputField.onValueChanged.RemoveAllListeners();
            _inputField.onValueChanged.AddListener(SaveNewName);
        }

        var player = ConcreteSharedLogic.src.UnitySharedLogic.Instance.SharedLogic;
        player.EventManager.SubscribeTo<ConcreteSharedLogic.Modules.PlayerStatsNameChangedEvent>(NameChangedHandler);

        SetName();
    }

    private void OnDisable()
    {
        var player = ConcreteSharedLogic.src.UnitySharedLogic.Instance.SharedLogic;
        player.EventManager.UnSubscribeTo<ConcreteSharedLogic.Modules.PlayerStatsNameChangedEvent>(NameChangedHandler);
    }

    private void NameChangedHandler(ConcreteSharedLogic.Modules.PlayerStatsNameChangedEvent eventData)
    {
        SetName();
    }

    private void SetName()
    {
        var player = ConcreteSharedLogic.src.UnitySharedLogic.Instance.SharedLogic;
        string name = player.Get<ConcreteSharedLogic.Modules.PlayerStatsModule>().GetName();

        if (_inputField != null)
        {
            _inputField.text = name ?? string.Empty;
        }

        if (_nameText != null)
        {
            _nameText.text = name ?? string.Empty;
        }
    }

    private void SaveNewName(string newName)
    {
        var player = ConcreteSharedLogic.src.UnitySharedLogic.Instance.SharedLogic;
        player.Get<ConcreteSharedLogic.Modules.PlayerStatsModule>().ChangeName(newName);
    }
}
