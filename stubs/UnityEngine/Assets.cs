// Stand-in for the Unity engine (UnityEngine): assets, renderers and Resources.Load.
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
                // Only a .json file under Assets/Resources beside the executable is read from
                // disk; Unity loads text assets of any supported extension from built Resources.
                string file = Path.Combine(AppContext.BaseDirectory, "Assets", "Resources", path + ".json");
                return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) } : null;
            }
            return null;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }

    public class Sprite : Object
    {
    }

    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> _shaders = new Dictionary<string, Shader>();

        public static Shader Find(string name)
        {
            if (!_shaders.TryGetValue(name, out Shader s))
            {
                // Any name yields a cached shader; Unity's Shader.Find returns null for unknown
                // shaders.
                s = new Shader { name = name };
                _shaders[name] = s;
            }
            return s;
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, float> _floats = new Dictionary<string, float>();

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader != null ? shader.name : "";
        }

        public Shader shader { get; set; }

        public void SetFloat(string name, float value) => _floats[name] = value;
    }

    public class Renderer : Component
    {
        private Material _material;

        public Material material { get => _material ?? (_material = new Material(Shader.Find("Standard"))); set => _material = value; }
    }

    public class MeshRenderer : Renderer
    {
    }
}
