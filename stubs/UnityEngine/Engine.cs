// Stand-in for the Unity engine: the player loop that the example drives, with scenes, prefabs,
// the lifecycle messages, coroutines, InvokeRepeating and end-of-frame destruction with OnDestroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Holds the objects of the loaded scene and plays them one frame per Frame call. Scene and
    /// prefab builders are registered by name, and objects made while a build runs are woken only
    /// after the whole build. Messages go out by reflection through Send, which caches the found
    /// method per type and name. Destroy only queues an object, and Kill handles it at the end of
    /// the frame.
    /// </summary>
    public static class Engine
    {
        internal class Routine
        {
            public IEnumerator body;
            public float waited;
            public int frame;
        }

        internal class Repeat
        {
            public string method;
            public float next;
            public float rate;
            public float time;
        }

        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static List<GameObject> objects = new List<GameObject>();
        private static readonly List<GameObject> doomed = new List<GameObject>();
        private static int building;
        private static int frame;
        private static string pendingScene;
        private static AsyncOperation loading;

        /// <summary>
        /// The name of the scene loaded last.
        /// </summary>
        public static string Scene { get; private set; }

        /// <summary>
        /// Set by Application.Quit.
        /// </summary>
        public static bool QuitRequested { get; set; }

        /// <summary>
        /// A scene is a builder that makes its objects; they all exist before any Awake runs.
        /// </summary>
        public static void AddScene(string name, Action build)
        {
            scenes[name] = build;
        }

        /// <summary>
        /// Builds a prefab: an asset that is never updated nor found, only cloned.
        /// </summary>
        public static GameObject AddPrefab(string path, Func<GameObject> build)
        {
            building++;
            GameObject prefab = build();
            building--;
            foreach (GameObject part in Tree(prefab))
            {
                objects.Remove(part);
                part.asset = true;
            }
            prefabs[path] = prefab;
            return prefab;
        }

        internal static GameObject Prefab(string path)
        {
            GameObject prefab;
            prefabs.TryGetValue(path, out prefab);
            return prefab;
        }

        internal static void LoadLater(string name)
        {
            pendingScene = name;
        }

        internal static AsyncOperation LoadAsync(string name)
        {
            loading = new AsyncOperation { scene = name };
            return loading;
        }

        /// <summary>
        /// One frame: a pending scene load, Start, physics, Update, coroutines and invokes, LateUpdate,
        /// then the destruction asked for during the frame.
        /// </summary>
        public static void Frame(float seconds)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                Load(name);
            }
            if (loading != null)
            {
                AsyncOperation op = loading;
                if (op.allowSceneActivation && op.progress >= 0.9f)
                {
                    loading = null;
                    Load(op.scene);
                    op.progress = 1f;
                    op.isDone = true;
                }
                else
                {
                    // Progress climbs a fixed 0.3 a frame and stops at 0.9, so with
                    // allowSceneActivation set the scene loads on the fourth frame. In Unity,
                    // progress follows the actual load.
                    op.progress = Math.Min(0.9f, op.progress + 0.3f);
                }
            }
            Each("Start");
            // Physics steps once a frame with the scaled frame time, whereas Unity runs physics at
            // a fixed timestep, zero or more times a frame.
            Physics.Step(Time.deltaTime);
            Each("Update");
            foreach (GameObject go in objects.ToArray())
            {
                foreach (Component c in go.components.ToArray())
                {
                    RunRepeats(c);
                    RunRoutines(c);
                }
            }
            Each("LateUpdate");
            foreach (GameObject go in doomed.ToArray())
            {
                Kill(go);
            }
            doomed.Clear();
            Input.Clear();
        }

        private static void Load(string name)
        {
            Action build;
            if (!scenes.TryGetValue(name, out build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not registered.");
                return;
            }
            foreach (GameObject go in objects.ToArray())
            {
                Kill(go);
            }
            objects = new List<GameObject>();
            Scene = name;
            building++;
            build();
            building--;
            foreach (GameObject go in objects.ToArray())
            {
                WakeObject(go);
            }
        }

        internal static void Add(GameObject go)
        {
            objects.Add(go);
        }

        internal static IEnumerable<GameObject> Live()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed && go.activeInHierarchy)
                {
                    yield return go;
                }
            }
        }

        internal static List<T> All<T>()
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Live())
            {
                foreach (Component c in go.components)
                {
                    if (c is T t)
                    {
                        found.Add(t);
                    }
                }
            }
            return found;
        }

        /// <summary>
        /// The object and all below it, depth first.
        /// </summary>
        internal static List<GameObject> Tree(GameObject root)
        {
            List<GameObject> list = new List<GameObject> { root };
            foreach (Transform child in root.transform.children)
            {
                list.AddRange(Tree(child.gameObject));
            }
            return list;
        }

        internal static void Added(Component c)
        {
            if (building == 0 && !c.gameObject.asset && c.gameObject.activeInHierarchy)
            {
                // Unity runs Awake inside AddComponent on an active object; here that happens only
                // outside a scene, prefab or clone build.
                Wake(c);
            }
        }

        private static void WakeObject(GameObject go)
        {
            if (!go.destroyed && go.activeInHierarchy)
            {
                foreach (Component c in go.components.ToArray())
                {
                    Wake(c);
                }
            }
        }

        /// <summary>
        /// Awake once, when the object is first active; OnEnable at each activation.
        /// </summary>
        private static void Wake(Component c)
        {
            if (c.destroyed)
            {
                return;
            }
            if (!c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake");
            }
            if (c is Behaviour b && b.enabled && !c.onEnabled && c.gameObject.activeInHierarchy)
            {
                c.onEnabled = true;
                Send(c, "OnEnable");
            }
        }

        private static void Sleep(Component c)
        {
            if (c.onEnabled)
            {
                c.onEnabled = false;
                Send(c, "OnDisable");
            }
            c.routines.Clear();
        }

        internal static void SetActive(GameObject go, bool value)
        {
            bool was = go.activeInHierarchy;
            go.activeSelf = value;
            if (go.asset || building > 0 || go.destroyed || was == go.activeInHierarchy)
            {
                return;
            }
            foreach (GameObject part in Tree(go))
            {
                if (value)
                {
                    WakeObject(part);
                }
                else
                {
                    foreach (Component c in part.components)
                    {
                        Sleep(c);
                    }
                }
            }
        }

        internal static void Destroy(GameObject go)
        {
            if (!doomed.Contains(go))
            {
                doomed.Add(go);
            }
        }

        private static void Kill(GameObject go)
        {
            if (go.destroyed)
            {
                return;
            }
            if (go.transform.parent != null)
            {
                go.transform.SetParent(null, false);
            }
            foreach (GameObject part in Tree(go))
            {
                foreach (Component c in part.components)
                {
                    Sleep(c);
                    if (c.awoken)
                    {
                        Send(c, "OnDestroy");
                    }
                    c.repeats.Clear();
                    c.destroyed = true;
                }
                part.destroyed = true;
                objects.Remove(part);
            }
        }

        private static void Each(string message)
        {
            foreach (GameObject go in objects.ToArray())
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (!(c is MonoBehaviour mb) || !mb.enabled || mb.destroyed || !go.activeInHierarchy)
                    {
                        continue;
                    }
                    if (message == "Start")
                    {
                        if (!mb.started)
                        {
                            mb.started = true;
                            Send(mb, "Start");
                        }
                    }
                    else if (mb.started)
                    {
                        Send(mb, message);
                    }
                }
            }
        }

        /// <summary>
        /// Calls a message method, private or public, declared on the component's class or its bases;
        /// an exception is logged and the frame goes on, as in Unity.
        /// </summary>
        internal static void Send(Component c, string message, params object[] args)
        {
            MethodInfo method = Find(c.GetType(), message);
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(c, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + c.GetType().Name + "." + message + "\n" + e.InnerException.StackTrace);
            }
        }

        private static MethodInfo Find(Type type, string name)
        {
            MethodInfo method;
            if (methods.TryGetValue((type, name), out method))
            {
                return method;
            }
            for (Type t = type; t != null && method == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name)
                    {
                        method = m;
                        break;
                    }
                }
            }
            methods[(type, name)] = method;
            return method;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine r = new Routine { body = body, frame = frame };
            owner.routines.Add(r);
            Advance(owner, r);
        }

        private static void Advance(Component owner, Routine r)
        {
            r.waited = 0f;
            bool more;
            try
            {
                more = r.body.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e.GetType().Name + ": " + e.Message + " in a coroutine of " + owner.GetType().Name + "\n" + e.StackTrace);
                more = false;
            }
            if (!more)
            {
                owner.routines.Remove(r);
            }
        }

        /// <summary>
        /// null waits a frame, WaitForSeconds scaled time, an AsyncOperation until it is done.
        /// </summary>
        private static void RunRoutines(Component c)
        {
            foreach (Routine r in c.routines.ToArray())
            {
                if (r.frame == frame || !c.routines.Contains(r))
                {
                    continue;
                }
                if (r.body.Current is WaitForSeconds wait)
                {
                    r.waited += Time.deltaTime;
                    if (r.waited < wait.seconds)
                    {
                        continue;
                    }
                }
                else if (r.body.Current is AsyncOperation op && !op.isDone)
                {
                    continue;
                }
                Advance(c, r);
            }
        }

        private static void RunRepeats(Component c)
        {
            foreach (Repeat r in c.repeats.ToArray())
            {
                r.time += Time.deltaTime;
                while (r.time >= r.next && !c.destroyed)
                {
                    r.next += r.rate;
                    Send(c, r.method);
                }
            }
        }

        /// <summary>
        /// Clones a GameObject with its whole hierarchy; fields that point into the original hierarchy,
        /// also inside arrays, lists and [Serializable] objects, point at the clone's parts.
        /// </summary>
        internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
        {
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<Component> sources = new List<Component>();
            building++;
            GameObject copy = CopyTree(original, null, map, sources);
            foreach (Component source in sources)
            {
                CopyFields(source, map[source], source.GetType(), typeof(Component), map);
            }
            building--;
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (building == 0)
            {
                foreach (GameObject part in Tree(copy))
                {
                    WakeObject(part);
                }
            }
            return copy;
        }

        private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map, List<Component> sources)
        {
            GameObject go = new GameObject(source.name);
            go.tag = source.tag;
            go.activeSelf = source.activeSelf;
            go.transform.rotation = source.transform.rotation;
            go.transform.SetParent(parent, false);
            go.transform.localPosition = source.transform.localPosition;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components)
            {
                if (!(c is Transform))
                {
                    Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                    go.Attach(n);
                    map[c] = n;
                    sources.Add(c);
                }
            }
            foreach (Transform child in source.transform.children)
            {
                CopyTree(child.gameObject, go.transform, map, sources);
            }
            return go;
        }

        private static void CopyFields(object source, object target, Type type, Type stop, Dictionary<object, object> map)
        {
            for (Type t = type; t != stop && t != null; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    f.SetValue(target, Map(f.GetValue(source), map));
                }
            }
        }

        private static object Map(object value, Dictionary<object, object> map)
        {
            object mapped;
            if (value == null || value is Object && !map.ContainsKey(value))
            {
                return value;
            }
            if (map.TryGetValue(value, out mapped))
            {
                return mapped;
            }
            Type type = value.GetType();
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(Map(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && type.IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in list)
                {
                    copy.Add(Map(item, map));
                }
                return copy;
            }
            if (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && !(value is Delegate) && type.Assembly != typeof(object).Assembly)
            {
                object copy = RuntimeHelpers.GetUninitializedObject(type);
                map[value] = copy;
                CopyFields(value, copy, type, null, map);
                return copy;
            }
            return value;
        }
    }
}
