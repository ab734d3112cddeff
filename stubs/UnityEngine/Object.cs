// Stand-in for the Unity engine (UnityEngine): Object (destroyed ones equal null) and GameObject.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private static int _lastInstanceId;
        internal int _instanceId = ++_lastInstanceId;
        internal bool _destroyed;
        private string _objectName = "";

        private GameObject Owner => this is Component c ? c._gameObject : this as GameObject;

        public string name
        {
            get
            {
                GameObject go = Owner;
                return (object)go != null ? go._name : _objectName;
            }
            set
            {
                GameObject go = Owner;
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

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, false);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Cloner.Clone(original, parent, worldPositionStays);

        public static void Destroy(Object obj) => Destroy(obj, 0f);

        public static void Destroy(Object obj, float t)
        {
            if (!IsNull(obj))
            {
                PlayerLoop.ScheduleDestroy(obj, Time.time + t);
            }
        }

        public static void DestroyImmediate(Object obj) => PlayerLoop.DestroyNow(obj);

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            IEnumerable<GameObject> active = PlayerLoop.SceneObjects.Where(go => go.activeInHierarchy);
            return active.OfType<T>().Concat(active.SelectMany(go => go._components.OfType<T>())).ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        [ThreadStatic]
        internal static GameObject _constructingOwner;
        internal string _name;
        internal List<Component> _components = new List<Component>();
        internal Transform _transform;
        internal bool _activeSelf = true;
        internal bool _inScene;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            _name = name;
            _transform = (Transform)Construct(typeof(Transform));
            _components.Add(_transform);
            PlayerLoop.Register(this);
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components)
            {
                AddComponent(t);
            }
        }

        /// <summary>
        /// Any string is accepted as a tag here, unlike Unity, which throws when the tag is not
        /// defined in its tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public Transform transform => _transform;
        public GameObject gameObject => this;
        public bool activeSelf => _activeSelf;
        public bool activeInHierarchy => _activeSelf && (_transform._parent == null || _transform._parent._gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (_activeSelf == value)
            {
                return;
            }
            _activeSelf = value;
            PlayerLoop.Refresh(this);
        }

        public bool CompareTag(string tag) => this.tag == tag;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            Component c = Construct(componentType);
            if (c is Transform t)
            {
                _transform.ReplaceWith(t);
                _components[_components.IndexOf(_transform)] = t;
                _transform = t;
                return t;
            }
            _components.Add(c);
            if (c is MonoBehaviour b)
            {
                PlayerLoop.RefreshBehaviour(b);
            }
            return c;
        }

        private Component Construct(Type componentType)
        {
            GameObject previous = _constructingOwner;
            _constructingOwner = this;
            try
            {
                Component c = (Component)Activator.CreateInstance(componentType, true);
                c._gameObject = this;
                Fill(c, 0);
                return c;
            }
            finally
            {
                _constructingOwner = previous;
            }
        }

        private static void Fill(object target, int depth)
        {
            for (Type type = target.GetType(); type != null && type.Assembly != typeof(Object).Assembly; type = type.BaseType)
            {
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    Type t = f.FieldType;
                    if (f.GetValue(target) != null || f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || typeof(Object).IsAssignableFrom(t))
                    {
                        continue;
                    }
                    if (t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                    {
                        f.SetValue(target, t.IsArray ? Array.CreateInstance(t.GetElementType(), 0) : Activator.CreateInstance(t));
                    }
                    else if (depth < 7 && t.IsClass && (t.Attributes & TypeAttributes.Serializable) != 0 && !t.IsAbstract && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
                    {
                        // Nested serializable classes are filled only seven levels deep here,
                        // unlike Unity, whose serialization depth limit is ten.
                        object value = Activator.CreateInstance(t);
                        Fill(value, depth + 1);
                        f.SetValue(target, value);
                    }
                }
            }
        }

        public T GetComponent<T>() => _components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => _components.Find(type.IsInstanceOfType);
        public T[] GetComponents<T>() => _components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>(bool includeInactive) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> result = new List<T>();
            Collect(result, includeInactive);
            return result.ToArray();
        }

        /// <summary>
        /// Components on inactive objects are found too in this stub, unlike Unity, which by
        /// default returns only components on active objects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            T found = GetComponent<T>();
            return found != null || _transform._parent == null ? found : _transform._parent._gameObject.GetComponentInParent<T>();
        }

        private void Collect<T>(List<T> result, bool includeInactive)
        {
            if (includeInactive || activeInHierarchy)
            {
                result.AddRange(_components.OfType<T>());
                foreach (Transform child in _transform._children)
                {
                    child._gameObject.Collect(result, includeInactive);
                }
            }
        }

        public void SendMessage(string methodName) => SendMessage(methodName, null);

        /// <summary>
        /// A method that no component has is skipped silently, unlike Unity, whose default options
        /// log an error when a message has no receiver.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in _components.ToArray())
            {
                if (c is MonoBehaviour b)
                {
                    if (value == null)
                    {
                        PlayerLoop.Call(b, methodName);
                    }
                    else
                    {
                        PlayerLoop.Call(b, methodName, value);
                    }
                }
            }
        }

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject[] FindGameObjectsWithTag(string tag) => PlayerLoop.SceneObjects.Where(go => go.tag == tag && go.activeInHierarchy).ToArray();
    }
}
