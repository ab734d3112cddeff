// Stand-in for the Unity engine (UnityEngine): base of every engine object; destroyed objects compare equal to null.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        private static int _lastInstanceId;
        internal int _instanceId = ++_lastInstanceId;
        internal bool _destroyed;
        private string _objectName = "";

        public string name
        {
            get
            {
                GameObject go = this is Component c ? c._gameObject : this as GameObject;
                return (object)go != null ? go._name : _objectName;
            }
            set
            {
                GameObject go = this is Component c ? c._gameObject : this as GameObject;
                if ((object)go != null)
                {
                    go._name = value;
                }
                else
                {
                    _objectName = value;
                }
            }
        }

        internal static int NextInstanceId() => ++_lastInstanceId;
        internal static bool IsNull(Object o) => ReferenceEquals(o, null) || o._destroyed;
        public int GetInstanceID() => _instanceId;
        public override int GetHashCode() => _instanceId;
        public override bool Equals(object other) => other == null ? _destroyed : ReferenceEquals(this, other);
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a);
            bool bNull = IsNull(b);
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, false, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Clone(original, parent, false, null, null);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Cloner.Clone(original, parent, worldPositionStays, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Cloner.Clone(original, null, true, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Cloner.Clone(original, parent, true, position, rotation);

        public static void Destroy(Object obj) => Destroy(obj, 0f);

        public static void Destroy(Object obj, float t)
        {
            if (!IsNull(obj))
            {
                PlayerLoop.ScheduleDestroy(obj, Time.time + t);
            }
        }

        public static void DestroyImmediate(Object obj) => PlayerLoop.DestroyNow(obj);

        public static void DontDestroyOnLoad(Object target)
        {
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            IEnumerable<GameObject> active = PlayerLoop.SceneObjects.Where(go => go.activeInHierarchy);
            return active.OfType<T>().Concat(active.SelectMany(go => go._components.OfType<T>())).ToArray();
        }
    }
}
