// Stand-in for the Unity engine (not Unity's code): its object model, written from the calls that
// the app's scripts make. Objects, components and their messages (Awake, OnEnable, Start, Update,
// OnDisable, OnDestroy) follow Unity's order; the frame loop itself is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything the engine owns; false as a bool once destroyed.
    /// </summary>
    public class Object
    {
        string _name;
        internal bool _destroyed;

        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        public static implicit operator bool(Object o)
        {
            return o is not null && !o._destroyed;
        }

        public static Object FindObjectOfType(Type type)
        {
            return Engine.Live(type).FirstOrDefault();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.Live(typeof(T)).Cast<T>().ToArray();
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // A child's root object is kept here, whereas Unity accepts only root objects and only
            // warns when it is given a child.
            var go = target as GameObject ?? ((Component)target).gameObject;
            while (go.transform.parent != null)
            {
                go = go.transform.parent.gameObject;
            }
            go._keepOnLoad = true;
        }
    }

    /// <summary>
    /// A named object that holds components and children through its transform.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _keepOnLoad;
        bool _activeSelf = true;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            // Every object carries a RectTransform here, so UI and 3D objects share one transform kind.
            _components.Add(new RectTransform { _gameObject = this });
            Engine._objects.Add(this);
        }

        public Transform transform { get { return (Transform)_components[0]; } }
        public bool activeSelf { get { return _activeSelf; } }

        public bool activeInHierarchy
        {
            get { return _activeSelf && !_destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public static GameObject Find(string name)
        {
            // Only whole names are compared, so a path such as "Panel/Button" finds nothing here,
            // while Unity's Find also follows such paths.
            return Engine._objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value)
            {
                return;
            }
            bool before = activeInHierarchy;
            _activeSelf = value;
            if (before != activeInHierarchy)
            {
                Engine.Activate(this, value);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(required.requiredType) == null)
                {
                    AddComponent(required.requiredType);
                }
            }
            var component = (Component)Activator.CreateInstance(type, true);
            component._gameObject = this;
            Engine.InitSerializedFields(component);
            _components.Add(component);
            if (activeInHierarchy && component is Behaviour behaviour)
            {
                Engine.Wake(behaviour);
            }
            return component;
        }

        public Component GetComponent(Type type)
        {
            return _components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c._destroyed);
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public T[] GetComponents<T>()
        {
            return _components.Where(c => c is T && !c._destroyed).Cast<T>().ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return Engine.Subtree(this).Where(o => includeInactive || o.activeInHierarchy)
                .SelectMany(o => o._components).Where(c => c is T && !c._destroyed).Cast<T>().ToArray();
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (var component in _components.ToArray())
            {
                Engine.Call(component, methodName, value);
            }
        }

        public void BroadcastMessage(string methodName)
        {
            foreach (var go in Engine.Subtree(this).ToArray())
            {
                go.SendMessage(methodName);
            }
        }
    }

    /// <summary>
    /// A part of a GameObject; its name is the object's name.
    /// </summary>
    public class Component : Object
    {
        internal GameObject _gameObject;

        public GameObject gameObject { get { return _gameObject; } }
        public Transform transform { get { return _gameObject.transform; } }

        public override string name
        {
            get { return _gameObject.name; }
            set { _gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return _gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return _gameObject.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return _gameObject.GetComponentsInChildren<T>(includeInactive);
        }

        public void SendMessage(string methodName, object value = null)
        {
            _gameObject.SendMessage(methodName, value);
        }

        public void BroadcastMessage(string methodName)
        {
            _gameObject.BroadcastMessage(methodName);
        }
    }

    /// <summary>
    /// Position in the hierarchy: parent, children and scale.
    /// </summary>
    public class Transform : Component
    {
        Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();

        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent
        {
            get { return _parent; }
            set
            {
                bool before = gameObject.activeInHierarchy;
                _parent?._children.Remove(this);
                _parent = value;
                _parent?._children.Add(this);
                if (before != gameObject.activeInHierarchy)
                {
                    Engine.Activate(gameObject, !before);
                }
            }
        }
    }

    /// <summary>
    /// A transform with a size, as UI elements have.
    /// </summary>
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }

        public Rect rect
        {
            // The pivot is fixed at the centre and sizeDelta is taken as the whole size: sizeDelta
            // (100, 40) gives x -50, y -20, width 100, height 40. Unity's rect depends on the
            // anchors and the pivot.
            get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); }
        }
    }

    /// <summary>
    /// A component that can be switched on and off.
    /// </summary>
    public class Behaviour : Component
    {
        bool _enabled = true;
        internal bool _awake;
        internal bool _started;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value)
                {
                    return;
                }
                _enabled = value;
                if (gameObject != null && gameObject.activeInHierarchy && _awake)
                {
                    Engine.Call(this, value ? "OnEnable" : "OnDisable", null);
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return _enabled && gameObject.activeInHierarchy; }
        }
    }

    /// <summary>
    /// Base of the app's scripts; runs coroutines.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // Starts even when the object is inactive; Unity refuses to start a coroutine then and
            // logs an error.
            var coroutine = new Coroutine(this, routine);
            Engine.Resume(coroutine);
            lock (Engine._coroutines)
            {
                Engine._coroutines.Add(coroutine);
            }
            return coroutine;
        }
    }

    public class YieldInstruction
    {
    }

    /// <summary>
    /// A running coroutine: the routine and what it waits for.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour _owner;
        internal readonly IEnumerator _routine;
        internal object _wait;
        internal float _resumeAt;
        internal int _frame;
        internal bool _done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            _owner = owner;
            _routine = routine;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float _seconds;

        public WaitForSeconds(float seconds)
        {
            _seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute
    {
        /// <summary>
        /// The text is dropped, while Unity keeps it in the attribute's tooltip field.
        /// </summary>
        public TooltipAttribute(string tooltip)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        /// <summary>
        /// The menu path is dropped, while Unity keeps it for its component menu.
        /// </summary>
        public AddComponentMenu(string menuName)
        {
        }
    }

    /// <summary>
    /// AddComponent adds the required component first.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type requiredType;

        public RequireComponent(Type requiredType)
        {
            this.requiredType = requiredType;
        }
    }
}
