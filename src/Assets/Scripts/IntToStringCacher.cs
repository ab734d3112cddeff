/*
 * Memoizes int-to-string conversions so that repeated values reuse one string. Entries are never
 * removed.
 */
using System.Collections.Generic;

public static class IntToStringCacher
{
    private static readonly Dictionary<int, string> _cache = new Dictionary<int, string>();

    public static string GetString(int value)
    {
        string text;
        if (!_cache.TryGetValue(value, out text))
        {
            text = value.ToString();
            _cache[value] = text;
        }
        return text;
    }
}
