// Stand-in for the Unity engine (UnityEngine): Resources.Load reads JSON text assets from disk and returns the prefabs the host registered.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> _prefabs = new Dictionary<string, Object>();

        public static void RegisterPrefab(string path, Object prefab) => _prefabs[path] = prefab;

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path) => Load(path, typeof(Object));

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (_prefabs.TryGetValue(path, out Object prefab) && systemTypeInstance.IsInstanceOfType(prefab))
            {
                return prefab;
            }
            if (prefab is GameObject go && typeof(Component).IsAssignableFrom(systemTypeInstance))
            {
                return go.GetComponent(systemTypeInstance);
            }
            if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Assets", "Resources", path + ".json");
                return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) } : null;
            }
            return null;
        }
    }
}
