// Stand-in for the Unity engine (UnityEngine): a shader known by name.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> _shaders = new Dictionary<string, Shader>();

        public static Shader Find(string name)
        {
            if (!_shaders.TryGetValue(name, out Shader s))
            {
                s = new Shader { name = name };
                _shaders[name] = s;
            }
            return s;
        }
    }
}
