// Stand-in for the Unity engine (UnityEngine): the frame loop, messages, coroutines, invokes, Instantiate, scenes and the host's EngineLoop interface.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        private sealed class Invocation
        {
            public MonoBehaviour Owner;
            public string Name;
            public double Due;
            public float Rate;
            public bool Cancelled;
        }

        internal sealed class Message
        {
            public MethodInfo Method;
            public int Args;
        }

        // The per-frame messages, looked up once per type: Start, Update, LateUpdate, OnGUI.
        private static readonly string[] FrameMessages = { "Start", "Update", "LateUpdate", "OnGUI" };

        private static readonly List<GameObject> _objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
        internal static readonly List<Collider> Colliders = new List<Collider>();
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static readonly List<Invocation> _invokes = new List<Invocation>();
        private static readonly List<(Object, double)> _destroys = new List<(Object, double)>();
        private static readonly List<(string, Action)> _scenes = new List<(string, Action)>();
        private static readonly Dictionary<(Type, string), Message> _messages = new Dictionary<(Type, string), Message>();
        private static readonly Dictionary<Type, (FieldInfo, bool)[]> _fields = new Dictionary<Type, (FieldInfo, bool)[]>();
        private static readonly object Skip = new object();
        private const double Epsilon = 1e-6;
        private static int _buildDepth;
        private static bool _inFrame;
        private static int _pendingScene = -1;
        private static LoadSceneMode _pendingMode;
        internal static Scene _activeScene;

        public static TextWriter Output = Console.Out;
        public static readonly List<string> Reports = new List<string>();

        public static void Reset(string persistentDataPath = null)
        {
            foreach (GameObject go in _objects)
            {
                go._destroyed = true;
                foreach (Component c in go._components)
                {
                    c._destroyed = true;
                    if (c is MonoBehaviour mb)
                    {
                        mb._live = false;
                    }
                }
            }
            _objects.Clear();
            _behaviours.Clear();
            Colliders.Clear();
            _coroutines.Clear();
            _invokes.Clear();
            _destroys.Clear();
            ScreenCapture.Pending.Clear();
            _scenes.Clear();
            Resources._assets.Clear();
            Physics.ResetContacts();
            SceneManager.ClearHandlers();
            _pendingScene = -1;
            _activeScene = default(Scene);
            _buildDepth = 0;
            Time._time = Time._unscaledTime = 0;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            Time._deltaTime = Time.Step;
            Input.Reset();
            // Unlike Unity, which reads these from the display, every reset sets the screen size
            // to a fixed 640 by 1136.
            Screen.width = 640;
            Screen.height = 1136;
            Reports.Clear();
            // In Unity persistentDataPath is read-only and set by the platform; here it is
            // assigned from the argument, else the GAME_SAVE_DIR variable, else ./save, and the
            // folder is created if needed.
            Application.persistentDataPath = persistentDataPath ?? Environment.GetEnvironmentVariable("GAME_SAVE_DIR") ?? "./save";
            Directory.CreateDirectory(Application.persistentDataPath);
            PlayerPrefs.Load();
        }

        // Runs build with Awake/OnEnable held back, then sends them in creation order.
        public static void Build(Action build)
        {
            _buildDepth++;
            try
            {
                build();
            }
            finally
            {
                _buildDepth--;
            }
            if (_buildDepth == 0)
            {
                for (int i = 0; i < _behaviours.Count; i++)
                {
                    Sync(_behaviours[i]);
                }
            }
        }

        public static void MakePrefab(GameObject go)
        {
            go._prefab = true;
            foreach (Component c in go._components)
            {
                if (c is MonoBehaviour mb)
                {
                    mb._live = false;
                    StopRoutines(mb, r => true);
                }
            }
            foreach (Transform child in go._transform._children)
            {
                MakePrefab(child._gameObject);
            }
        }

        public static void RegisterScene(string name, Action build)
        {
            _scenes.Add((name, build));
        }

        public static void RegisterResource(string path, Object asset)
        {
            Resources._assets[path] = asset;
        }

        public static void Press()
        {
            Input._held = true;
            Input._pressPending = true;
        }

        public static void Release()
        {
            Input._held = false;
        }

        public static void SetApplicationPause(bool paused)
        {
            foreach (MonoBehaviour mb in _behaviours.ToArray())
            {
                if (mb._awoken && !mb._destroyed && !mb._gameObject._prefab && mb._gameObject.activeInHierarchy)
                {
                    Send(mb, "OnApplicationPause", paused);
                }
            }
        }

        public static void Report(string line)
        {
            Output.WriteLine(line);
            Reports.Add(line);
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds * 60f);
            if (frames < 1 && seconds > 0f)
            {
                frames = 1;
            }
            for (int i = 0; i < frames; i++)
            {
                Step();
            }
        }

        // One frame of 1/60 s.
        public static void Step()
        {
            _inFrame = true;
            try
            {
                Time.frameCount++;
                // Time.deltaTime is always Time.Step times timeScale, however long the frame
                // really took, whereas Unity measures the actual time between frames; Run turns
                // seconds into a count of such steps.
                Time._deltaTime = Time.Step * Time.timeScale;
                Time._time += Time._deltaTime;
                Time._unscaledTime += Time.Step;
                Input.NextFrame();
                for (int i = 0; i < _behaviours.Count; i++)
                {
                    MonoBehaviour mb = _behaviours[i];
                    if (mb._live && !mb._started)
                    {
                        mb._started = true;
                        Broadcast(mb, 0);
                    }
                }
                // Unity calls FixedUpdate before Update, but no frame here ever sends FixedUpdate,
                // so such methods never run in this loop.
                Broadcast(1);
                // Count-bound passes: coroutines and invokes added during a pass wait for the next;
                // nothing leaves these lists before the frame's end.
                int count = _coroutines.Count;
                for (int i = 0; i < count; i++)
                {
                    Coroutine c = _coroutines[i];
                    if (!c._done && !c._endOfFrame && c._frame < Time.frameCount && (c._waitFor == null || c._waitFor._done)
                        && Time._time >= c._until - Epsilon)
                    {
                        Advance(c);
                    }
                }
                RunInvokes();
                Broadcast(2);
                Camera.Render();
                Broadcast(3);
                // Trigger messages go out here, after LateUpdate, whereas Unity sends them during
                // its physics step, which comes before Update.
                Physics.CheckTriggers();
                ScreenCapture.WritePending();
                count = _coroutines.Count;
                for (int i = 0; i < count; i++)
                {
                    Coroutine c = _coroutines[i];
                    if (!c._done && c._endOfFrame)
                    {
                        c._endOfFrame = false;
                        Advance(c);
                    }
                }
                foreach ((Object, double) d in _destroys.ToArray())
                {
                    if (Time._time >= d.Item2 - Epsilon)
                    {
                        _destroys.Remove(d);
                        DestroyNow(d.Item1);
                    }
                }
                _objects.RemoveAll(o => o._destroyed);
                _behaviours.RemoveAll(o => o._destroyed);
                Colliders.RemoveAll(o => o._destroyed);
                _coroutines.RemoveAll(c => c._done);
                _invokes.RemoveAll(i => i.Cancelled);
            }
            finally
            {
                _inFrame = false;
            }
            if (_pendingScene >= 0)
            {
                int scene = _pendingScene;
                _pendingScene = -1;
                LoadNow(scene, _pendingMode);
            }
        }

        private static void Broadcast(int message)
        {
            int count = _behaviours.Count;
            for (int i = 0; i < count; i++)
            {
                MonoBehaviour mb = _behaviours[i];
                if (mb._live && mb._started)
                {
                    Broadcast(mb, message);
                }
            }
        }

        private static void Broadcast(MonoBehaviour mb, int message)
        {
            if (mb._frameMessages == null)
            {
                mb._frameMessages = Array.ConvertAll(FrameMessages, name => Lookup(mb.GetType(), name));
            }
            Message m = mb._frameMessages[message];
            if (m != null)
            {
                Call(mb, m, null);
            }
        }

        private static void RunInvokes()
        {
            int count = _invokes.Count;
            for (int i = 0; i < count; i++)
            {
                Invocation inv = _invokes[i];
                if (inv.Cancelled || Time._time < inv.Due - Epsilon)
                {
                    continue;
                }
                if (inv.Rate > 0f)
                {
                    inv.Due += inv.Rate;
                }
                else
                {
                    inv.Cancelled = true;
                }
                if (!Send(inv.Owner, inv.Name, null))
                {
                    Debug.LogError("Trying to Invoke method: " + inv.Owner.GetType().Name + "." + inv.Name + " couldn't be called.");
                }
            }
        }

        internal static void Register(Object o)
        {
            if (o is GameObject go)
            {
                _objects.Add(go);
            }
            else if (o is MonoBehaviour mb)
            {
                _behaviours.Add(mb);
            }
            else if (o is Collider c)
            {
                Colliders.Add(c);
            }
        }

        // Live (not destroyed, not prefab) objects of active game objects, or their components.
        internal static IEnumerable<Object> FindAll(Type type)
        {
            for (int i = 0; i < _objects.Count; i++)
            {
                GameObject go = _objects[i];
                if (go._destroyed || go._prefab || !go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    yield return go;
                }
                foreach (Component c in go._components)
                {
                    if (type.IsInstanceOfType(c) && !c._destroyed)
                    {
                        yield return c;
                    }
                }
            }
        }

        // Brings a behaviour's Awake/OnEnable/OnDisable up to date with its object's state.
        internal static void Sync(MonoBehaviour mb)
        {
            GameObject go = mb._gameObject;
            if (_buildDepth > 0 || mb._destroyed || go._prefab)
            {
                return;
            }
            if (!mb._awoken && go.activeInHierarchy)
            {
                mb._awoken = true;
                Send(mb, "Awake", null);
            }
            bool live = mb._awoken && mb._enabled && !mb._destroyed && go.activeInHierarchy;
            if (live && !mb._live)
            {
                mb._live = true;
                Send(mb, "OnEnable", null);
            }
            else if (!live && mb._live)
            {
                mb._live = false;
                Send(mb, "OnDisable", null);
            }
            if (!go.activeInHierarchy && mb._routines.Count > 0)
            {
                StopRoutines(mb, r => true);
            }
        }

        internal static void SyncTree(GameObject go)
        {
            if (_buildDepth == 0)
            {
                foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>(true))
                {
                    Sync(mb);
                }
            }
        }

        private static Message Lookup(Type type, string name)
        {
            if (!_messages.TryGetValue((type, name), out Message m))
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (MethodInfo mi in t.GetMethods(flags))
                    {
                        if (mi.Name == name && !mi.ContainsGenericParameters && mi.GetParameters().Length <= 1)
                        {
                            m = new Message { Method = mi, Args = mi.GetParameters().Length };
                            break;
                        }
                    }
                }
                _messages[(type, name)] = m;
            }
            return m;
        }

        // Calls the named method with no argument or with value; exceptions are logged.
        internal static object CallByName(MonoBehaviour mb, string name, object value)
        {
            Message m = Lookup(mb.GetType(), name);
            return m == null ? null : Invoke(mb, m, value);
        }

        private static object Invoke(MonoBehaviour mb, Message m, object value)
        {
            try
            {
                return m.Method.Invoke(mb, m.Args == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            catch (ArgumentException e)
            {
                Debug.LogException(e);
            }
            return null;
        }

        // A message that returns an IEnumerator runs as a coroutine, as Start may.
        private static void Call(MonoBehaviour mb, Message m, object value)
        {
            if (Invoke(mb, m, value) is IEnumerator routine)
            {
                StartRoutine(mb, routine, null);
            }
        }

        internal static bool Send(MonoBehaviour mb, string name, object value)
        {
            Message m = Lookup(mb.GetType(), name);
            if (m != null)
            {
                Call(mb, m, value);
            }
            return m != null;
        }

        // True when some behaviour of go has the method.
        internal static bool SendToObject(GameObject go, string name, object value)
        {
            bool received = false;
            foreach (Component c in go._components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb._destroyed)
                {
                    received |= Send(mb, name, value);
                }
            }
            return received;
        }

        internal static Coroutine StartRoutine(MonoBehaviour mb, IEnumerator routine, string name)
        {
            if (routine == null)
            {
                return null;
            }
            if (mb._destroyed || !mb._gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { _owner = mb, _name = name };
            c._stack.Push(routine);
            mb._routines.Add(c);
            _coroutines.Add(c);
            Advance(c);
            return c;
        }

        // Runs the coroutine to its next wait: null or anything else waits a frame.
        private static void Advance(Coroutine c)
        {
            while (!c._done)
            {
                IEnumerator top = c._stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(c);
                    return;
                }
                if (c._done)
                {
                    return;
                }
                if (!more)
                {
                    c._stack.Pop();
                    if (c._stack.Count == 0)
                    {
                        Finish(c);
                    }
                    continue;
                }
                object y = top.Current;
                c._frame = Time.frameCount;
                c._until = double.MinValue;
                c._waitFor = null;
                if (y is WaitForSeconds w)
                {
                    c._until = Time._time + w._seconds;
                }
                else if (y is WaitForEndOfFrame)
                {
                    c._endOfFrame = true;
                }
                else if (y is Coroutine other)
                {
                    if (other._done)
                    {
                        continue;
                    }
                    c._waitFor = other;
                }
                else if (y is IEnumerator nested)
                {
                    c._stack.Push(nested);
                    continue;
                }
                return;
            }
        }

        private static void Finish(Coroutine c)
        {
            c._done = true;
            c._owner._routines.Remove(c);
        }

        internal static void StopRoutines(MonoBehaviour mb, Predicate<Coroutine> match)
        {
            foreach (Coroutine c in mb._routines.ToArray())
            {
                if (match(c))
                {
                    Finish(c);
                }
            }
        }

        internal static void AddInvoke(MonoBehaviour mb, string name, float time, float rate)
        {
            _invokes.Add(new Invocation { Owner = mb, Name = name, Due = Time._time + time, Rate = rate });
        }

        internal static void CancelInvokes(MonoBehaviour mb, string name)
        {
            foreach (Invocation inv in _invokes)
            {
                if (inv.Owner == (object)mb && (name == null || inv.Name == name))
                {
                    inv.Cancelled = true;
                }
            }
        }

        internal static bool IsInvoking(MonoBehaviour mb, string name)
        {
            return _invokes.Exists(i => !i.Cancelled && i.Owner == (object)mb && (name == null || i.Name == name));
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (!(obj is null))
            {
                _destroys.Add((obj, Time._time + t));
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj._destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>(true))
                {
                    Retire(mb);
                }
                foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
                {
                    t._gameObject._destroyed = true;
                    foreach (Component c in t._gameObject._components)
                    {
                        c._destroyed = true;
                    }
                }
                go._transform.Link(null);
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour mb)
                {
                    Retire(mb);
                }
                c._destroyed = true;
                c._gameObject._components.Remove(c);
            }
            else
            {
                obj._destroyed = true;
            }
        }

        private static void Retire(MonoBehaviour mb)
        {
            if (mb._destroyed)
            {
                return;
            }
            StopRoutines(mb, r => true);
            CancelInvokes(mb, null);
            if (mb._live)
            {
                mb._live = false;
                Send(mb, "OnDisable", null);
            }
            if (mb._awoken)
            {
                Send(mb, "OnDestroy", null);
            }
            mb._live = false;
            mb._destroyed = true;
        }

        internal static void RequestScene(int index, LoadSceneMode mode)
        {
            if (index < 0 || index >= _scenes.Count)
            {
                Debug.LogError("Scene with build index " + index + " couldn't be loaded because it has not been added to the build settings");
                return;
            }
            // Unity loads a scene requested through LoadScene in the next frame. Here a request
            // made outside Step loads at once, and one made during a frame loads just after that
            // frame ends; only the last request made in that frame is kept.
            if (_inFrame)
            {
                _pendingScene = index;
                _pendingMode = mode;
            }
            else
            {
                LoadNow(index, mode);
            }
        }

        internal static int SceneIndex(string name)
        {
            return _scenes.FindIndex(s => s.Item1 == name);
        }

        private static void LoadNow(int index, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (GameObject go in _objects.ToArray())
                {
                    if (!go._destroyed && go._transform._parent == null && !go._prefab && !go._kept)
                    {
                        DestroyNow(go);
                    }
                }
            }
            Scene scene = new Scene(_scenes[index].Item1, index);
            Build(_scenes[index].Item2);
            if (mode == LoadSceneMode.Single)
            {
                _activeScene = scene;
            }
            SceneManager.RaiseLoaded(scene, mode);
        }

        // Copies the whole hierarchy of original (a game object, or a component's object).
        internal static Object Clone(Object original, Transform parent)
        {
            GameObject source = original as GameObject ?? ((Component)original)._gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<Component> components = new List<Component>();
            GameObject copy = CopyTree(source, map, components);
            copy.name = source.name + "(Clone)";
            Transform t = copy._transform;
            if (parent != null)
            {
                t.Link(parent);
            }
            else
            {
                t.position = source._transform.position;
                t.rotation = source._transform.rotation;
            }
            foreach (Component c in components)
            {
                CopyFields(c, map[c], map);
            }
            SyncTree(copy);
            return map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map, List<Component> components)
        {
            GameObject copy = new GameObject(source.name, source._transform.GetType());
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy._activeSelf = source._activeSelf;
            copy._transform.localPosition = source._transform.localPosition;
            copy._transform.localRotation = source._transform.localRotation;
            copy._transform.localScale = source._transform.localScale;
            foreach (Component c in source._components)
            {
                Component n = copy._transform;
                if (!(c is Transform))
                {
                    n = (Component)Activator.CreateInstance(c.GetType(), true);
                    copy.Attach(n);
                }
                if (c is Behaviour b)
                {
                    ((Behaviour)n)._enabled = b._enabled;
                }
                map[c] = n;
                components.Add(c);
            }
            map[source] = copy;
            foreach (Transform child in source._transform._children)
            {
                CopyTree(child._gameObject, map, components)._transform.Link(copy._transform);
            }
            return copy;
        }

        // Fields a copy takes: public or [SerializeField] ones, and every field of the engine's
        // and DOTween's own types; never [NonSerialized] fields, delegates or the engine's
        // bookkeeping in Object, Component, Behaviour, MonoBehaviour and Transform.
        private static (FieldInfo, bool)[] FieldsOf(Type type)
        {
            if (!_fields.TryGetValue(type, out (FieldInfo, bool)[] fields))
            {
                List<(FieldInfo, bool)> list = new List<(FieldInfo, bool)>();
                for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
                    && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Transform); t = t.BaseType)
                {
                    bool standIn = t.Namespace != null && (t.Namespace.StartsWith("UnityEngine") || t.Namespace.StartsWith("DG"));
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !typeof(Delegate).IsAssignableFrom(f.FieldType)
                            && (standIn || f.IsPublic || f.IsDefined(typeof(SerializeField), true)))
                        {
                            list.Add((f, standIn));
                        }
                    }
                }
                fields = list.ToArray();
                _fields[type] = fields;
            }
            return fields;
        }

        private static void CopyFields(object source, object copy, Dictionary<Object, Object> map)
        {
            foreach ((FieldInfo f, bool standIn) in FieldsOf(source.GetType()))
            {
                object v = CopyValue(f.GetValue(source), standIn, map);
                if (v != Skip)
                {
                    f.SetValue(copy, v);
                }
            }
        }

        // Objects inside the copied hierarchy become their copies; arrays, lists and
        // [Serializable] classes are copied; values are kept as they are.
        private static object CopyValue(object v, bool standIn, Dictionary<Object, Object> map)
        {
            if (v == null || v is string || v.GetType().IsValueType)
            {
                return v;
            }
            if (v is Object o)
            {
                return map.TryGetValue(o, out Object mapped) ? mapped : o;
            }
            Type type = v.GetType();
            if (v is Array a)
            {
                Array n = Array.CreateInstance(type.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    object e = CopyValue(a.GetValue(i), true, map);
                    n.SetValue(e == Skip ? a.GetValue(i) : e, i);
                }
                return n;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList n = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)v)
                {
                    object e = CopyValue(item, true, map);
                    n.Add(e == Skip ? item : e);
                }
                return n;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false))
            {
                object n = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
                CopyFields(v, n, map);
                return n;
            }
            return standIn ? v : Skip;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        public Scene(string name, int buildIndex)
        {
            this.name = name;
            this.buildIndex = buildIndex;
        }

        public string name { get; }
        public int buildIndex { get; }
    }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        internal static void ClearHandlers()
        {
            sceneLoaded = null;
        }

        internal static void RaiseLoaded(Scene scene, LoadSceneMode mode)
        {
            sceneLoaded?.Invoke(scene, mode);
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            int index = EngineLoop.SceneIndex(sceneName);
            if (index < 0)
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            EngineLoop.RequestScene(index, mode);
        }

        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            EngineLoop.RequestScene(sceneBuildIndex, mode);
        }

        public static Scene GetActiveScene()
        {
            return EngineLoop._activeScene;
        }
    }
}
