/*
 * On the first call, loads a JSON map of keys to text from the Localization resource. Each call
 * returns the text for a key, or the key itself when no entry exists.
 */
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

public static class GameLocalization
{
    private static Dictionary<string, string> _texts;

    public static string Localize(string key)
    {
        if (_texts == null)
        {
            var asset = Resources.Load<TextAsset>("Localization");
            // If the asset is missing, the map is empty, so every key falls back to itself.
            _texts = asset == null
                ? new Dictionary<string, string>()
                : JsonSerializer.Deserialize<Dictionary<string, string>>(asset.text);
        }
        string text;
        if (key != null && _texts.TryGetValue(key, out text))
        {
            return text;
        }
        return key;
    }
}
