// Stand-in for the Unity engine (UnityEngine): the host-side player loop (not Unity API) that builds scenes and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        private static readonly List<GameObject> _objects = new List<GameObject>();
        private static readonly List<KeyValuePair<Object, float>> _pendingDestroy = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();
        private static bool _building;
        private static bool _makingPrefab;
        private static bool _reloadPending;
        private static string _sceneName;
        private static Action _sceneBuild;

        public static IEnumerable<GameObject> SceneObjects => _objects.Where(go => go._inScene && !go._destroyed).ToArray();
        internal static string SceneName => _sceneName;

        public static void LoadScene(string name, Action build)
        {
            foreach (GameObject go in SceneObjects.Where(go => go._transform._parent == null).Reverse())
            {
                DestroyNow(go);
            }
            _objects.Clear();
            _pendingDestroy.Clear();
            _reloadPending = false;
            Time.Reset();
            // Every scene load reseeds Random with one, unlike Unity, which does not reseed on a
            // scene load.
            Random.InitState(1);
            _sceneName = name;
            _sceneBuild = build;
            Edit(build);
        }

        public static void Edit(Action edit)
        {
            _building = true;
            try
            {
                edit();
            }
            finally
            {
                _building = false;
            }
            foreach (GameObject go in _objects.ToArray())
            {
                RefreshSelf(go);
            }
        }

        public static GameObject CreatePrefab(string name)
        {
            _makingPrefab = true;
            try
            {
                return new GameObject(name);
            }
            finally
            {
                _makingPrefab = false;
            }
        }

        public static GameObject Find(string name) => SceneObjects.FirstOrDefault(go => go._name == name);

        public static void RunFrame()
        {
            Time.Advance();
            List<MonoBehaviour> behaviours = SceneObjects.SelectMany(go => go._components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour b in behaviours)
            {
                if (b._live && !b._started)
                {
                    b._started = true;
                    if (Call(b, "Start") is IEnumerator routine)
                    {
                        b.StartCoroutine(routine);
                    }
                }
            }
            // Only these three messages are sent each frame, so FixedUpdate and the other physics
            // or rendering messages that Unity sends are never called.
            CallStarted(behaviours, "Update", null);
            CallStarted(behaviours, "LateUpdate", null);
            CallStarted(behaviours, "OnAnimatorIK", typeof(Animator));
            // Coroutines resume here, after LateUpdate, unlike Unity, which resumes yield null and
            // timed waits after Update and before LateUpdate.
            foreach (MonoBehaviour b in behaviours)
            {
                foreach (Coroutine c in b._coroutines.ToArray())
                {
                    if (c.Ready())
                    {
                        c.Step();
                    }
                }
            }
            foreach (Coroutine c in behaviours.SelectMany(b => b._coroutines).Where(c => c._endOfFrame && !c._done).ToList())
            {
                c.Step();
            }
            List<KeyValuePair<Object, float>> due = _pendingDestroy.FindAll(p => p.Value <= Time.time + 1e-4f);
            _pendingDestroy.RemoveAll(p => p.Value <= Time.time + 1e-4f);
            foreach (KeyValuePair<Object, float> p in due)
            {
                DestroyNow(p.Key);
            }
            _objects.RemoveAll(go => go._destroyed);
            if (_reloadPending)
            {
                LoadScene(_sceneName, _sceneBuild);
            }
        }

        private static void CallStarted(List<MonoBehaviour> behaviours, string method, Type neighbour)
        {
            foreach (MonoBehaviour b in behaviours)
            {
                if (!b._live || !b._started)
                {
                    continue;
                }
                if (neighbour == null)
                {
                    Call(b, method);
                }
                else if (b._gameObject.GetComponent(neighbour) is Behaviour n && n._enabled)
                {
                    Call(b, method, 0);
                }
            }
        }

        internal static void RequestReload() => _reloadPending = true;

        internal static void Register(GameObject go)
        {
            go._inScene = !_makingPrefab;
            _objects.Add(go);
        }

        internal static void Refresh(GameObject go)
        {
            RefreshSelf(go);
            foreach (Transform child in go._transform._children.ToArray())
            {
                Refresh(child._gameObject);
            }
        }

        private static void RefreshSelf(GameObject go)
        {
            foreach (MonoBehaviour b in go._components.OfType<MonoBehaviour>().ToArray())
            {
                RefreshBehaviour(b);
            }
        }

        private static bool Runs(MonoBehaviour b)
        {
            GameObject go = b._gameObject;
            return !_building && !b._destroyed && go._inScene && !go._destroyed && go.activeInHierarchy;
        }

        internal static void RefreshBehaviour(MonoBehaviour b)
        {
            if (!b._awoken && Runs(b))
            {
                b._awoken = true;
                Call(b, "Awake");
            }
            bool live = b._awoken && b._enabled && Runs(b);
            if (live && !b._live)
            {
                b._live = true;
                Call(b, "OnEnable");
            }
            else if (!live && b._live)
            {
                b._live = false;
                Call(b, "OnDisable");
            }
            if (!b._live && !Runs(b))
            {
                b.StopAllCoroutines();
            }
        }

        internal static void ScheduleDestroy(Object obj, float time) => _pendingDestroy.Add(new KeyValuePair<Object, float>(obj, time));

        internal static void DestroyNow(Object obj)
        {
            // Destroying a Transform is ignored with nothing logged, unlike Unity, which reports
            // an error that destroying the transform component is not allowed.
            if (Object.IsNull(obj) || obj is Transform)
            {
                return;
            }
            if (obj is GameObject go)
            {
                if (go._transform._parent != null)
                {
                    go._transform._parent._children.Remove(go._transform);
                    go._transform._parent = null;
                }
                DestroyTree(go);
            }
            else if (obj is Component c)
            {
                DestroyComponent(c);
                c._gameObject._components.Remove(c);
            }
            else
            {
                obj._destroyed = true;
            }
        }

        private static void DestroyTree(GameObject go)
        {
            foreach (Component c in go._components.ToArray())
            {
                DestroyComponent(c);
            }
            go._destroyed = true;
            foreach (Transform child in go._transform._children.ToArray())
            {
                DestroyTree(child._gameObject);
            }
        }

        private static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour b)
            {
                b.StopAllCoroutines();
                if (b._live)
                {
                    b._live = false;
                    Call(b, "OnDisable");
                }
                if (b._awoken)
                {
                    Call(b, "OnDestroy");
                }
            }
            c._destroyed = true;
        }

        internal static object Call(MonoBehaviour b, string name, params object[] args)
        {
            MethodInfo m = FindMethod(b.GetType(), name, args.Length);
            if (m == null && args.Length > 0)
            {
                m = FindMethod(b.GetType(), name, 0);
                args = new object[0];
            }
            if (m == null)
            {
                return null;
            }
            try
            {
                return m.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        private static MethodInfo FindMethod(Type type, string name, int parameterCount)
        {
            string key = type.FullName + ":" + name + ":" + parameterCount;
            if (_methods.TryGetValue(key, out MethodInfo cached))
            {
                return cached;
            }
            MethodInfo found = null;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameterCount && !m.IsGenericMethodDefinition);
            }
            _methods[key] = found;
            return found;
        }
    }
}
