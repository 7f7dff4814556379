// Stand-in for the Unity engine (not Unity's code): the frame loop and the host's side of it.
// The host (example/ or a test) registers a builder per scene, loads the first one and calls
// Frame. Each frame: messages from the native side, Start for new scripts, Update, coroutines,
// then the end of frame (WaitForEndOfFrame, destroys, a pending LoadLevel). Nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The engine's loop, clock and scenes, driven by the host.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> _objects = new List<GameObject>();
        internal static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
        static readonly Queue<Action> _posted = new Queue<Action>();
        static string _pendingScene;
        const BindingFlags AllInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public static float time { get; private set; }
        static int _frameCount;
        public static string sceneName { get; private set; }
        public static bool quitRequested { get; internal set; }
        internal static KeyCode _keyDown;
        static KeyCode _keyPressed;

        /// <summary>
        /// Every live object, for the host to look things up by name.
        /// </summary>
        public static IEnumerable<GameObject> objects
        {
            get { return _objects.Where(o => !o._destroyed).ToList(); }
        }

        public static void RegisterScene(string name, Action build)
        {
            _scenes[name] = build;
        }

        /// <summary>
        /// Loads a scene at the end of the current frame.
        /// </summary>
        public static void LoadScene(string name)
        {
            _pendingScene = name;
        }

        /// <summary>
        /// A key pressed before the next frame; Input.GetKeyDown sees it during that frame.
        /// </summary>
        public static void Press(KeyCode key)
        {
            _keyPressed = key;
        }

        /// <summary>
        /// Runs an action on the main thread at the start of the next frame (native callbacks).
        /// </summary>
        public static void Post(Action action)
        {
            lock (_posted)
            {
                _posted.Enqueue(action);
            }
        }

        /// <summary>
        /// Destroys every object, even those kept on load, and rewinds the clock.
        /// </summary>
        public static void Reset()
        {
            foreach (var go in _objects.Where(o => o.transform.parent == null).ToList())
            {
                Destroy(go);
            }
            _objects.Clear();
            lock (_coroutines)
            {
                _coroutines.Clear();
            }
            lock (_posted)
            {
                _posted.Clear();
            }
            _pendingScene = sceneName = null;
            time = 0;
            quitRequested = false;
        }

        /// <summary>
        /// Runs one frame of deltaTime seconds.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            _frameCount++;
            time += deltaTime;
            _keyDown = _keyPressed;
            _keyPressed = KeyCode.None;
            while (true)
            {
                Action action;
                lock (_posted)
                {
                    if (_posted.Count == 0)
                    {
                        break;
                    }
                    action = _posted.Dequeue();
                }
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                }
            }
            var behaviours = _objects.ToList().SelectMany(o => o._components.ToList()).OfType<Behaviour>().ToList();
            foreach (var b in behaviours.Where(b => !b._started && b.isActiveAndEnabled).ToList())
            {
                b._started = true;
                Call(b, "Start", null);
            }
            foreach (var b in behaviours.Where(b => b._started))
            {
                if (!b._destroyed && b.isActiveAndEnabled)
                {
                    Call(b, "Update", null);
                }
            }
            RunCoroutines(false);
            RunCoroutines(true);
            _keyDown = KeyCode.None;
            if (_pendingScene != null)
            {
                string scene = _pendingScene;
                _pendingScene = null;
                foreach (var go in _objects.Where(o => o.transform.parent == null && !o._keepOnLoad).ToList())
                {
                    Destroy(go);
                }
                sceneName = scene;
                _scenes[scene]();
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            List<Coroutine> running;
            lock (_coroutines)
            {
                _coroutines.RemoveAll(c => c._done);
                running = _coroutines.ToList();
            }
            foreach (var c in running)
            {
                bool ready = c._wait is WaitForEndOfFrame ? endOfFrame
                    : !endOfFrame && c._frame < _frameCount && (c._wait is not Coroutine other || other._done) && time >= c._resumeAt;
                if (ready)
                {
                    Resume(c);
                }
            }
        }

        internal static void Resume(Coroutine c)
        {
            try
            {
                c._done = !c._owner || !c._owner.gameObject.activeInHierarchy || !c._routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                c._done = true;
            }
            if (c._done)
            {
                return;
            }
            object wait = c._routine.Current;
            if (wait is IEnumerator nested)
            {
                wait = c._owner.StartCoroutine(nested);
            }
            c._wait = wait;
            c._frame = _frameCount;
            c._resumeAt = wait is WaitForSeconds seconds ? time + seconds._seconds : 0;
        }

        internal static IEnumerable<Object> Live(Type type)
        {
            return _objects.ToList().Where(o => o.activeInHierarchy)
                .SelectMany(o => o._components.Cast<Object>().Prepend(o)).Where(c => type.IsInstanceOfType(c) && !c._destroyed);
        }

        internal static IEnumerable<GameObject> Subtree(GameObject root)
        {
            yield return root;
            foreach (var child in root.transform._children.ToList())
            {
                foreach (var go in Subtree(child.gameObject))
                {
                    yield return go;
                }
            }
        }

        /// <summary>
        /// A subtree turned active (Awake on first activation, then OnEnable) or inactive (OnDisable).
        /// </summary>
        internal static void Activate(GameObject root, bool active)
        {
            foreach (var go in Subtree(root).ToList())
            {
                var t = go.transform;
                while (t.gameObject != root && t.gameObject.activeSelf)
                {
                    t = t.parent;
                }
                if (t.gameObject == root)
                {
                    foreach (var b in go._components.OfType<Behaviour>().ToList())
                    {
                        if (active)
                        {
                            Wake(b);
                        }
                        else if (b.enabled && b._awake)
                        {
                            Call(b, "OnDisable", null);
                        }
                    }
                }
            }
        }

        internal static void Wake(Behaviour b)
        {
            if (!b._awake)
            {
                b._awake = true;
                Call(b, "Awake", null);
            }
            if (b.enabled && b.gameObject.activeInHierarchy)
            {
                Call(b, "OnEnable", null);
            }
        }

        static void Destroy(GameObject root)
        {
            if (root.activeInHierarchy)
            {
                Activate(root, false);
            }
            foreach (var go in Subtree(root).ToList())
            {
                foreach (var b in go._components.OfType<Behaviour>().Where(b => b._awake).ToList())
                {
                    Call(b, "OnDestroy", null);
                }
                go._components.ForEach(c => c._destroyed = true);
                go._destroyed = true;
                _objects.Remove(go);
            }
        }

        /// <summary>
        /// Calls a message by name, public or private, declared anywhere in the component's class chain.
        /// </summary>
        internal static void Call(Component target, string methodName, object value)
        {
            for (var type = target.GetType(); type != null && type != typeof(Component); type = type.BaseType)
            {
                var method = type.GetMethods(AllInstance).FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= 1);
                if (method != null)
                {
                    try
                    {
                        method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
                    }
                    catch (TargetInvocationException e)
                    {
                        Debug.LogError(e.InnerException);
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// As Unity's serializer does, serialized fields of serializable classes are never null.
        /// </summary>
        internal static void InitSerializedFields(Component component)
        {
            for (var type = component.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (var field in type.GetFields(AllInstance))
                {
                    bool serialized = field.IsPublic || field.IsDefined(typeof(SerializeField), false);
                    if (serialized && field.FieldType.IsDefined(typeof(SerializableAttribute), false) && field.FieldType.IsClass
                        && !typeof(Object).IsAssignableFrom(field.FieldType) && field.GetValue(component) == null)
                    {
                        field.SetValue(component, Activator.CreateInstance(field.FieldType));
                    }
                }
            }
        }
    }
}
