/*
 * Turns live scene state into plain text for a TextWriter. Hierarchy lists scene objects depth
 * first from each root. Screen prints the visible views, texts and modal hole. Show prints one
 * object with every component's readable members and animator parameters. Members and Format work
 * together recursively: Members reads fields and properties, and Format renders each value with
 * depth limits so nested objects and collections stay short.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static class Printer
    {
        /// <summary>
        /// Type-chain walks in Members stop at these engine base types, so only members declared by
        /// game classes are printed.
        /// </summary>
        private static readonly HashSet<Type> _engineBases = new HashSet<Type> { typeof(UnityEngine.Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform) };

        /// <summary>
        /// Yields every object under each non-null root, with each parent listed before its
        /// children.
        /// </summary>
        public static IEnumerable<GameObject> Hierarchy()
        {
            return PlayerLoop.SceneObjects.Where(g => g != null && g.transform.parent == null).SelectMany(g => Walk(g.transform)).Select(t => t.gameObject);
        }

        /// <summary>
        /// Pre-order walk: the transform itself first, then each child subtree in the order
        /// Runner.Children gives.
        /// </summary>
        private static IEnumerable<Transform> Walk(Transform t)
        {
            return new[] { t }.Concat(Runner.Children(t).SelectMany(Walk));
        }

        /// <summary>
        /// Prints three sections: view lines, then text lines, then hole lines.
        /// </summary>
        public static void Screen(TextWriter output)
        {
            // Only direct children of active holders named SimpleUI or HUD are checked. Holders
            // that are missing or inactive are skipped.
            foreach (var holder in new[] { "SimpleUI", "HUD" }.Select(Runner.Find).Where(h => h != null && h.activeInHierarchy))
            {
                foreach (var child in Runner.Children(holder.transform).Where(c => c.gameObject.activeInHierarchy))
                {
                    // A child counts as a view when any component's type name ends in "View" or
                    // "UI", and it is printed once however many such components it has.
                    if (child.GetComponents<Component>().Any(c => c != null && (c.GetType().Name.EndsWith("View") || c.GetType().Name.EndsWith("UI"))))
                    {
                        output.WriteLine("view: " + child.name);
                    }
                }
            }
            foreach (var go in Hierarchy().Where(g => g.activeInHierarchy))
            {
                foreach (var component in go.GetComponents<Component>().Where(c => c is Behaviour b && b.enabled))
                {
                    // Only enabled Text or TMP_Text components on active objects are printed, and
                    // newlines are shown as \n so each text stays on one line.
                    var text = component is Text t ? t.text : component is TMP_Text tmp ? tmp.text : null;
                    if (!string.IsNullOrEmpty(text))
                    {
                        output.WriteLine("text " + go.name + ": " + text.Replace("\n", "\\n"));
                    }
                }
            }
            // For each enabled ModalBlockerUI, the name of the object in its _hole field is
            // printed, if that object is set and not destroyed.
            foreach (var go in Hierarchy().Where(g => g.activeInHierarchy))
            {
                foreach (var blocker in go.GetComponents<Component>().Where(c => c is Behaviour b && b.enabled && c.GetType().Name == "ModalBlockerUI"))
                {
                    var hole = Build.Get(blocker, "_hole");
                    if (hole is UnityEngine.Object o && o != null)
                    {
                        output.WriteLine("hole: " + o.name);
                    }
                }
            }
        }

        /// <summary>
        /// The header line shows activity in the hierarchy, adding the object's own flag only when
        /// it differs (for example under an inactive parent). It then shows world position,
        /// rotation as Euler angles, the parent if any, and the tag unless it is Untagged.
        /// </summary>
        public static void Show(TextWriter output, GameObject go)
        {
            var t = go.transform;
            output.WriteLine(go.name + ": active " + Format(go.activeInHierarchy) + (go.activeSelf != go.activeInHierarchy ? " (self " + Format(go.activeSelf) + ")" : "")
                + ", position " + Format(t.position) + ", rotation " + Format(t.rotation) + (t.parent != null ? ", parent " + t.parent.name : "") + (go.tag != null && go.tag != "Untagged" ? ", tag " + go.tag : ""));
            // Null entries, which GetComponents returns for missing scripts, are skipped.
            foreach (var component in go.GetComponents<Component>().Where(c => c != null))
            {
                output.WriteLine("  " + component.GetType().Name + (component is Behaviour b ? (b.enabled ? " (enabled)" : " (disabled)") : ""));
                // An Animator's parameters property is skipped here, because the loop below prints
                // each parameter with its current value instead.
                foreach (var (name, value) in Members(component).Where(m => !(component is Animator && m.Item1 == "parameters")))
                {
                    output.WriteLine("    " + name + " = " + value);
                }
                if (component is Animator animator)
                {
                    foreach (var p in animator.parameters)
                    {
                        // Float, Int and Bool parameters are read with their getters. Any other
                        // type is reported through IsTriggerSet.
                        object value = p.type == AnimatorControllerParameterType.Float ? animator.GetFloat(p.name)
                            : p.type == AnimatorControllerParameterType.Int ? animator.GetInteger(p.name)
                            : p.type == AnimatorControllerParameterType.Bool ? animator.GetBool(p.name) : (object)animator.IsTriggerSet(p.name);
                        output.WriteLine("    param " + p.name + " (" + p.type + ") = " + Format(value));
                    }
                }
            }
        }

        /// <summary>
        /// Yields (name, text) pairs for an object's readable members, with base-class members
        /// first. The depth is passed on to Format so nested values shrink.
        /// </summary>
        public static IEnumerable<(string, string)> Members(object target, int depth = 0)
        {
            var chain = new List<Type>();
            // Stops at engine bases, object and ValueType, so for a MonoBehaviour subclass only
            // the game's own classes are listed.
            for (var type = target.GetType(); type != null && !_engineBases.Contains(type) && type != typeof(object) && type != typeof(ValueType); type = type.BaseType)
            {
                // Inserting at the front reverses the walk, so the most basic game class comes
                // first.
                chain.Insert(0, type);
            }
            foreach (var type in chain)
            {
                // Names containing "<" are compiler-generated backing fields and are skipped. Only
                // public fields and fields marked SerializeField are kept.
                foreach (var field in type.GetFields(Build.Flags).Where(f => !f.Name.Contains("<") && (f.IsPublic || f.CustomAttributes.Any(a => a.AttributeType.Name == "SerializeField"))))
                {
                    var text = Safe(() => field.GetValue(target), depth);
                    if (text != null)
                    {
                        yield return (field.Name, text);
                    }
                }
                // Only properties with a public getter and no index parameters are read.
                foreach (var property in type.GetProperties(Build.Flags).Where(p => p.GetMethod != null && p.GetMethod.IsPublic && p.GetIndexParameters().Length == 0))
                {
                    var text = Safe(() => property.GetValue(target), depth);
                    if (text != null)
                    {
                        yield return (property.Name, text);
                    }
                }
            }
        }

        /// <summary>
        /// A getter that throws yields null, and null is also what Format returns for delegates.
        /// Members drops both, so such members are omitted rather than failing the whole dump.
        /// </summary>
        private static string Safe(Func<object> get, int depth)
        {
            try
            {
                return Format(get(), depth);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Prints at most three decimals with invariant culture: 1.23456 gives "1.235" and 2 gives
        /// "2".
        /// </summary>
        private static string Number(float f)
        {
            return f.ToString("0.###", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The order of cases matters. Strings are caught before IEnumerable, enums before
        /// IConvertible, and dictionaries before plain enumerables.
        /// </summary>
        public static string Format(object value, int depth = 0)
        {
            switch (value)
            {
                case null:
                    return "null";
                // A destroyed Unity object compares equal to null, so it prints "null" instead of
                // its name.
                case UnityEngine.Object o:
                    return o == null ? "null" : o.name;
                // Returning null makes Members leave the member out.
                case Delegate _:
                    return null;
                // Strings are quoted, and their newlines are escaped.
                case string s:
                    return "\"" + s.Replace("\n", "\\n") + "\"";
                case bool b:
                    return b ? "true" : "false";
                case float f:
                    return Number(f);
                case double d:
                    return Number((float)d);
                case Enum e:
                    return e.ToString();
                case Vector2 v:
                    return "(" + Number(v.x) + ", " + Number(v.y) + ")";
                case Vector3 v:
                    return "(" + Number(v.x) + ", " + Number(v.y) + ", " + Number(v.z) + ")";
                case Quaternion q:
                    return Format(q.eulerAngles);
                case Color c:
                    return "RGBA(" + Number(c.r) + ", " + Number(c.g) + ", " + Number(c.b) + ", " + Number(c.a) + ")";
                // Covers remaining convertible values such as int, long, char and decimal, in
                // invariant culture.
                case IConvertible c:
                    return Convert.ToString(c, CultureInfo.InvariantCulture);
                // At depth 0, up to ten entries are shown, with ", ..." when there are more.
                // Deeper dictionaries show only their count.
                case IDictionary d:
                    return depth > 0 ? "{" + d.Count + " entries}" : "{" + string.Join(", ", d.Keys.Cast<object>().Take(10).Select(k => Format(k, 1) + ": " + Format(d[k], 1))) + (d.Count > 10 ? ", ..." : "") + "}";
                // Collections are summarised as a count when they have more than ten items or when
                // depth is above 1. Otherwise each item is formatted one level deeper, so a 3-item
                // list at depth 0 prints its items at depth 1.
                case IEnumerable e:
                    var items = e.Cast<object>().Take(11).ToList();
                    // The count comes from ICollection when available. Otherwise the sequence is
                    // enumerated a second time.
                    var count = e is ICollection col ? col.Count : e.Cast<object>().Count();
                    return depth > 1 || count > 10 ? "[" + count + " items]" : "[" + string.Join(", ", items.Select(i => Format(i, depth + 1))) + "]";
            }
            // Other objects beyond depth 1, or from System namespaces, print only their type name.
            var type = value.GetType();
            if (depth > 1 || type.Namespace == "System" || type.Namespace?.StartsWith("System.") == true)
            {
                return type.Name;
            }
            // Remaining objects print their members in braces at the next depth. A nested object
            // reached at depth 2 therefore prints as its type name, which ends the recursion.
            return "{" + string.Join(", ", Members(value, depth + 1).Select(m => m.Item1 + "=" + m.Item2)) + "}";
        }
    }
}
