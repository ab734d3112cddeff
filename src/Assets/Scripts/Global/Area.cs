/*
 * Holds per-island travel times from the inspector list, copied into a dictionary at Start.
 */
using System;
using System.Collections.Generic;
using SimpleUI;
using UnityEngine;

public class Area : MonoBehaviour
{
    [Serializable]
    public class IslandPath

    {
        public string NameKey;
        public float Time;
    }

    [SerializeField] private List<IslandPath> _islandPaths;
    private Dictionary<string, float> _activePaths = new Dictionary<string, float>();

    void Start()
    {
        foreach (var path in _islandPaths)
        {
            // Dictionary.Add throws on a duplicate NameKey.
            _activePaths.Add(path.NameKey, path.Time);
        }
    }

    /// <summary>
    /// Returns 0 for an unknown key, and for every key before Start has filled the dictionary.
    /// </summary>
    public float GetTime(string key)
    {
        if (_activePaths.ContainsKey(key) == true)
        {
            return _activePaths[key];
        }

        return 0;
    }
}
