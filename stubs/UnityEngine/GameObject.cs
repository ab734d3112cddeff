// Stand-in for the Unity engine (UnityEngine): an object in the scene, holding a Transform and components.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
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

        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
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
                return c;
            }
            finally
            {
                _constructingOwner = previous;
            }
        }

        public T GetComponent<T>() => _components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => _components.Find(type.IsInstanceOfType);
        public T[] GetComponents<T>() => _components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> result = new List<T>();
            Collect(result, includeInactive);
            return result.ToArray();
        }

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

        public static GameObject Find(string name) => PlayerLoop.SceneObjects.FirstOrDefault(go => go._name == name && go.activeInHierarchy);
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => PlayerLoop.SceneObjects.Where(go => go.tag == tag && go.activeInHierarchy).ToArray();
    }
}
