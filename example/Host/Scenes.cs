/*
 * Scenes builds a registry of scene builders when the type is first used, by scanning every static
 * method in this assembly for SceneAttribute. Lookups ignore case, and Names lists the keys sorted
 * for usage messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Host
{
    [AttributeUsage(AttributeTargets.Method)]
    public class SceneAttribute : Attribute
    {
        public SceneAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public static class Scenes
    {
        private static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);

        static Scenes()
        {
            foreach (var method in typeof(Scenes).Assembly.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
            {
                var attribute = method.GetCustomAttribute<SceneAttribute>();
                if (attribute != null)
                {
                    // CreateDelegate throws if a marked method is not parameterless and void. A
                    // later method whose name matches, ignoring case, replaces the earlier one.
                    _scenes[attribute.Name] = (Action)Delegate.CreateDelegate(typeof(Action), method);
                }
            }
        }

        public static IEnumerable<string> Names => _scenes.Keys.OrderBy(n => n);

        public static bool TryGet(string name, out Action build)
        {
            return _scenes.TryGetValue(name, out build);
        }
    }
}
