/*
 * Reflection helpers that assemble scene objects from code: they create GameObjects and UI rects,
 * attach components and fill their fields by name, including private and inherited fields. Set and
 * Get walk the type hierarchy themselves, because Flags limits each lookup to one declaring type.
 * Each value passes through To before it is stored. To turns GameObjects and components into one
 * another, reads enums from names or numbers, rebuilds sequences as arrays or List<T>, and changes
 * IConvertible values with the invariant culture. Arr and List call To on every element, so nested
 * values are converted recursively.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static class Build
    {
        /// <summary>
        /// DeclaredOnly makes GetField see only fields declared on that exact type, so private
        /// fields of base classes are found only by walking BaseType as Set and Get do.
        /// </summary>
        internal const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public static GameObject Obj(string name, Transform parent = null, Vector3? pos = null)
        {
            var go = new GameObject(name);
            Place(go.transform, parent, pos);
            return go;
        }

        /// <summary>
        /// The name defaults to the last path segment, so "Mobs/Pirate_Tutor" yields an object
        /// named "Pirate_Tutor", while the full path goes to Resources.RegisterPrefab.
        /// </summary>
        public static GameObject Prefab(string path, string name = null)
        {
            var go = PlayerLoop.CreatePrefab(name ?? path.Split('/').Last());
            Resources.RegisterPrefab(path, go);
            return go;
        }

        public static T Add<T>(GameObject go, params (string field, object value)[] fields) where T : Component
        {
            return (T)Add(go, typeof(T), fields);
        }

        /// <summary>
        /// Pairs are applied in order after AddComponent, so an unknown field name throws
        /// MissingMemberException with the component already attached.
        /// </summary>
        public static Component Add(GameObject go, Type type, params (string field, object value)[] fields)
        {
            var component = go.AddComponent(type);
            foreach (var (field, value) in fields)
            {
                Set(component, field, value);
            }
            return component;
        }

        public static void Set(object target, string field, object value)
        {
            // The search starts at the runtime type, so a derived field hides a base field of the
            // same name.
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var f = type.GetField(field, Flags);
                if (f != null)
                {
                    f.SetValue(target, To(value, f.FieldType));
                    return;
                }
            }
            // The message names the runtime type, not the class the search reached last.
            throw new MissingMemberException(target.GetType().Name, field);
        }

        public static object Get(object target, string field)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var f = type.GetField(field, Flags);
                if (f != null)
                {
                    return f.GetValue(target);
                }
            }
            throw new MissingMemberException(target.GetType().Name, field);
        }

        public static object New(Type type, params (string field, object value)[] fields)
        {
            // The constructor lookup drops DeclaredOnly and accepts a non-public parameterless
            // constructor. Without one, GetUninitializedObject runs no constructor or field
            // initializer, so every field starts zeroed or null until the pairs below are set.
            var result = type.GetConstructor(Flags & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null ? Activator.CreateInstance(type, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
            foreach (var (field, value) in fields)
            {
                Set(result, field, value);
            }
            return result;
        }

        public static Array Arr(Type elem, params object[] items)
        {
            var result = Array.CreateInstance(elem, items.Length);
            for (var i = 0; i < items.Length; i++)
            {
                result.SetValue(To(items[i], elem), i);
            }
            return result;
        }

        public static IList List(Type elem, params object[] items)
        {
            // List<elem> is built through MakeGenericType and returned as IList, so converted
            // items can be added without knowing elem at compile time.
            var result = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(elem));
            foreach (var item in items)
            {
                result.Add(To(item, elem));
            }
            return result;
        }

        public static RectTransform Rect(string name, Transform parent = null, Vector3? pos = null)
        {
            // Passing RectTransform to the constructor gives the object a RectTransform in place
            // of a plain Transform, which every UI helper below relies on.
            var go = new GameObject(name, typeof(RectTransform));
            var rect = go.GetComponent<RectTransform>();
            Place(rect, parent, pos);
            return rect;
        }

        public static Button Btn(string name, Transform parent = null, Vector3? pos = null)
        {
            var rect = Rect(name, parent, pos);
            rect.gameObject.AddComponent<Image>();
            return rect.gameObject.AddComponent<Button>();
        }

        public static Text Txt(string name, Transform parent = null, string text = "")
        {
            var label = Rect(name, parent).gameObject.AddComponent<Text>();
            label.text = text;
            return label;
        }

        public static Image Img(string name, Transform parent = null)
        {
            return Rect(name, parent).gameObject.AddComponent<Image>();
        }

        private static void Place(Transform t, Transform parent, Vector3? pos)
        {
            if (parent != null)
            {
                // worldPositionStays is false, so the child keeps its local values, and pos below
                // is an offset in the parent's space.
                t.SetParent(parent, false);
            }
            if (pos.HasValue)
            {
                t.localPosition = pos.Value;
            }
        }

        /// <summary>
        /// The checks run in order. Null and values that already fit are returned unchanged, so
        /// conversion only happens on a mismatch.
        /// </summary>
        public static object To(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value))
            {
                return value;
            }
            // A GameObject or component given for a component field resolves to the component of
            // that type on the same object. For example, a GameObject given for a Button field
            // yields its Button, and if it has none an ArgumentException names the object.
            if (typeof(Component).IsAssignableFrom(type) && (value is GameObject || value is Component))
            {
                var go = value as GameObject ?? ((Component)value).gameObject;
                var c = go.GetComponent(type);
                return c != null ? c : throw new ArgumentException(go.name + " has no " + type.Name);
            }
            // A component given for a GameObject field, such as a RectTransform, stores its owning
            // object.
            if (type == typeof(GameObject) && value is Component component)
            {
                return component.gameObject;
            }
            if (type.IsEnum)
            {
                // Strings are parsed as member names. Numbers map through ToObject, so 2 becomes
                // the enum value 2.
                return value is string s ? Enum.Parse(type, s) : Enum.ToObject(type, value);
            }
            // Strings are excluded because they enumerate as chars. Other sequences are copied to
            // object[] and rebuilt as the target array or List<T>. Any other collection type falls
            // through to the checks below.
            if (value is IEnumerable items && !(value is string))
            {
                var list = items.Cast<object>().ToArray();
                if (type.IsArray)
                {
                    return Arr(type.GetElementType(), list);
                }
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                {
                    return List(type.GetGenericArguments()[0], list);
                }
            }
            // A Nullable<T> target converts to T. For example, an int 40 for a float field becomes
            // 40f, and "1.5" parses the same in every locale.
            var underlying = Nullable.GetUnderlyingType(type) ?? type;
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(underlying))
            {
                return Convert.ChangeType(value, underlying, CultureInfo.InvariantCulture);
            }
            throw new ArgumentException("cannot set " + type.Name + " from " + value.GetType().Name);
        }
    }
}
