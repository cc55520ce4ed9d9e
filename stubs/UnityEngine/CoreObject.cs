// Stand-in for the Unity engine (UnityEngine): objects, game objects, components, behaviours and messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    public class Object
    {
        private static int _nextId;
        private readonly int _id = ++_nextId;
        private string _name = "";
        internal bool _destroyed;

        public string name
        {
            get { return this is Component c ? c.gameObject.name : _name; }
            set
            {
                if (this is Component c)
                {
                    c.gameObject.name = value;
                }
                else
                {
                    _name = value;
                }
            }
        }

        public int GetInstanceID()
        {
            return _id;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a._destroyed;
            bool bNull = b is null || b._destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !(o is null) && !o._destroyed;
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && _destroyed;
        }

        public override int GetHashCode()
        {
            return _id;
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            EngineLoop.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            EngineLoop.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
            {
                // The flag is set on any game object, including one with a parent, whereas Unity
                // honours DontDestroyOnLoad only for root objects.
                go._kept = true;
            }
        }

        public static T Instantiate<T>(T original, Transform parent = null) where T : Object
        {
            return (T)EngineLoop.Clone(original, parent);
        }

        public static Object FindObjectOfType(Type type)
        {
            return EngineLoop.FindAll(type).FirstOrDefault();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return EngineLoop.FindAll(typeof(T)).Cast<T>().ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal Transform _transform;
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true;
        internal bool _prefab;
        internal bool _kept;

        public string tag = "Untagged";
        public int layer;

        // A RectTransform among the types takes the place of the Transform.
        public GameObject(string name, params Type[] components)
            : this(name, Array.Find(components, t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform))
        {
            foreach (Type type in components)
            {
                if (!typeof(Transform).IsAssignableFrom(type))
                {
                    AddComponent(type);
                }
            }
        }

        internal GameObject(string name, Type transformType)
        {
            this.name = name;
            _transform = (Transform)Activator.CreateInstance(transformType, true);
            _transform._gameObject = this;
            _components.Add(_transform);
            EngineLoop.Register(this);
        }

        public Transform transform
        {
            get { return _transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                Transform p = _transform._parent;
                return _activeSelf && (p == null || p._gameObject.activeInHierarchy);
            }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf != value)
            {
                _activeSelf = value;
                EngineLoop.SyncTree(this);
            }
        }

        /// <summary>
        /// An undefined tag simply compares unequal in this stub, unlike Unity, which raises an
        /// error for a tag not defined in the tag manager.
        /// </summary>
        public bool CompareTag(string value)
        {
            return tag == value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (c is MonoBehaviour mb)
            {
                EngineLoop.Sync(mb);
            }
            return c;
        }

        internal void Attach(Component c)
        {
            c._gameObject = this;
            _components.Add(c);
            EngineLoop.Register(c);
        }

        public T GetComponent<T>()
        {
            return _components.OfType<T>().FirstOrDefault();
        }

        public Component GetComponent(Type type)
        {
            return _components.FirstOrDefault(type.IsInstanceOfType);
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }

        private static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeInHierarchy)
            {
                return;
            }
            list.AddRange(go._components.OfType<T>());
            foreach (Transform child in go._transform._children)
            {
                Collect(child._gameObject, includeInactive, list);
            }
        }

        public T GetComponentInParent<T>()
        {
            // This walk returns the first match whatever the active state of each object, unlike
            // Unity, whose GetComponentInParent without an includeInactive argument skips
            // components on inactive game objects.
            for (Transform t = _transform; t != null; t = t._parent)
            {
                T found = t._gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        // Calls the method on every MonoBehaviour of this active object that has it.
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = activeInHierarchy && EngineLoop.SendToObject(this, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        // The first active object of that name.
        public static GameObject Find(string name)
        {
            // The name is matched whole against each object's name, so a slash-separated path does
            // not walk the hierarchy here as it does in Unity.
            return (GameObject)EngineLoop.FindAll(typeof(GameObject)).FirstOrDefault(go => go.name == name);
        }
    }

    public class Component : Object
    {
        internal GameObject _gameObject;

        public GameObject gameObject
        {
            get { return _gameObject; }
        }

        public Transform transform
        {
            get { return _gameObject._transform; }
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

        public T GetComponentInParent<T>()
        {
            return _gameObject.GetComponentInParent<T>();
        }
    }

    public class Behaviour : Component
    {
        internal bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled != value)
                {
                    _enabled = value;
                    if (this is MonoBehaviour mb)
                    {
                        EngineLoop.Sync(mb);
                    }
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool _awoken;
        internal bool _started;
        internal bool _live;
        internal readonly List<Coroutine> _routines = new List<Coroutine>();
        internal EngineLoop.Message[] _frameMessages;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return EngineLoop.StartRoutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            return EngineLoop.StartRoutine(this, (IEnumerator)EngineLoop.CallByName(this, methodName, value), methodName);
        }

        public void StopCoroutine(string methodName)
        {
            EngineLoop.StopRoutines(this, c => c._name == methodName);
        }

        public void StopAllCoroutines()
        {
            EngineLoop.StopRoutines(this, c => true);
        }

        public void Invoke(string methodName, float time)
        {
            EngineLoop.AddInvoke(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            EngineLoop.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke()
        {
            EngineLoop.CancelInvokes(this, null);
        }

        public void CancelInvoke(string methodName)
        {
            EngineLoop.CancelInvokes(this, methodName);
        }

        public bool IsInvoking(string methodName = null)
        {
            return EngineLoop.IsInvoking(this, methodName);
        }
    }

    public class YieldInstruction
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

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    // A running coroutine: a stack of enumerators (nested ones on top) and what it waits for.
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour _owner;
        internal string _name;
        internal readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        internal bool _done;
        internal int _frame;
        internal double _until = double.MinValue;
        internal bool _endOfFrame;
        internal Coroutine _waitFor;
    }
}
