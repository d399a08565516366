// The engine's own part, used by the start and the tests only (Unity has no such class): it registers and builds
// scenes, marks prefabs, and runs frames of a fixed 1/60 s with Unity's order of messages (Start, FixedUpdate and 2D
// triggers, Update, Invoke, coroutines, LateUpdate, OnGUI, end-of-frame coroutines), and sends input, focus and pause.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static partial class EngineHost
    {
        /// <summary>
        /// Each frame advances exactly this fixed time, scaled by Time.timeScale, and the fixed
        /// step below uses the same 1/60 s. Unity's frames vary in length and its default fixed
        /// step is 0.02 s. So at a time scale of 1, FixedUpdate runs exactly once per frame here.
        /// </summary>
        public const float FrameTime = 1f / 60f;

        sealed class SceneEntry
        {
            public string Name;
            public Action Build;
        }

        sealed class InvokeEntry
        {
            public MonoBehaviour Owner;
            public string Method;
            public double Time;
            public float Repeat;
            public bool Cancelled;
        }

        static readonly List<SceneEntry> _scenes = new List<SceneEntry>();
        static readonly List<GameObject> _objects = new List<GameObject>();
        static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
        static readonly List<Collider2D> _colliders = new List<Collider2D>();
        static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> _invokes = new List<InvokeEntry>();
        static readonly List<Component> _pendingAwake = new List<Component>();
        static readonly Dictionary<long, KeyValuePair<Collider2D, Collider2D>> _touching = new Dictionary<long, KeyValuePair<Collider2D, Collider2D>>();
        static readonly Dictionary<(Type, string, int), MethodInfo> _methods = new Dictionary<(Type, string, int), MethodInfo>();
        static bool _loading;
        static int _pendingScene = -1;
        static double _time;
        static double _fixedTime;
        static string _prefsPath;

        /// <summary>
        /// Exceptions thrown by the scripts during messages, coroutines and invokes: logged and kept, and the frame goes
        /// on, as in Unity.
        /// </summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        public static SystemLanguage SystemLanguage = SystemLanguage.English;
        public static int SoundsPlayed;
        public static string LastSound = "";
        public static int ParticlesPlayed;

        public static string ActiveSceneName { get; private set; } = "";
        public static int ActiveSceneIndex { get; private set; } = -1;

        /// <summary>
        /// The file PlayerPrefs lives in; null keeps them in memory. Setting it loads the file.
        /// </summary>
        public static string PrefsPath
        {
            get { return _prefsPath; }
            set
            {
                _prefsPath = value;
                PlayerPrefs.Load();
            }
        }

        /// <summary>
        /// The buttons that the last frame's OnGUI drew.
        /// </summary>
        public static string[] GUIButtons { get { return GUI._buttons.ToArray(); } }

        #region Host API

        public static void RegisterScene(string name, Action build)
        {
            _scenes.Add(new SceneEntry { Name = name, Build = build });
        }

        /// <summary>
        /// Destroys every scene object and builds the scene now; Awake and OnEnable run once the build is complete.
        /// </summary>
        public static void LoadScene(int index)
        {
            DestroyAll();
            ActiveSceneIndex = index;
            ActiveSceneName = _scenes[index].Name;
            _loading = true;
            try
            {
                _scenes[index].Build();
            }
            finally
            {
                _loading = false;
            }
            Component[] pending = _pendingAwake.ToArray();
            _pendingAwake.Clear();
            foreach (Component c in pending)
                Awaken(c);
        }

        /// <summary>
        /// Makes the object and its children an asset: no messages, not found, until instantiated.
        /// </summary>
        public static void MarkPrefab(GameObject prefab)
        {
            prefab._isPrefab = true;
            foreach (Transform child in prefab.transform)
                MarkPrefab(child.gameObject);
        }

        public static void Step()
        {
            if (_pendingScene >= 0)
            {
                int index = _pendingScene;
                _pendingScene = -1;
                LoadScene(index);
            }
            float delta = FrameTime * Time.timeScale;
            _time += delta;
            Time.frameCount++;
            Time.deltaTime = Time.smoothDeltaTime = delta;
            Time.unscaledDeltaTime = FrameTime;
            Time.time = (float)_time;
            Time.unscaledTime += FrameTime;

            foreach (MonoBehaviour b in _behaviours.ToArray())
            {
                if (!b._started && b._awoken && b.isActiveAndEnabled && !b._destroyed)
                {
                    b._started = true;
                    if (Send(b, "Start", new object[0]) is IEnumerator routine)
                        StartCoroutine(b, routine, "Start");
                }
            }
            while (Time.timeScale > 0f && _fixedTime + FrameTime <= _time + 1e-6)
            {
                _fixedTime += FrameTime;
                Time.deltaTime = FrameTime;
                Broadcast("FixedUpdate");
                UpdateTriggers();
                Time.deltaTime = delta;
            }
            Broadcast("Update");
            RunInvokes();
            RunCoroutines(false);
            Broadcast("LateUpdate");
            GUI._buttons.Clear();
            // OnGUI gets a single call per frame here. Unity calls OnGUI several times a frame,
            // once for each GUI event such as layout and repaint.
            Broadcast("OnGUI");
            RunCoroutines(true);
            Purge();
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames; i++)
                Step();
        }

        /// <summary>
        /// Holds the mouse button down for one frame.
        /// </summary>
        public static void PressMouse(int button = 0)
        {
            Input._buttonsDown.Add(button);
            Step();
            Input._buttonsDown.Clear();
        }

        public static void PressKey(KeyCode key)
        {
            Input._keysDown.Add(key);
            Step();
            Input._keysDown.Clear();
        }

        public static void SendFocus(bool hasFocus) { SendToAll("OnApplicationFocus", hasFocus); }

        public static void SendPause(bool paused) { SendToAll("OnApplicationPause", paused); }

        /// <summary>
        /// Clicks the OnGUI button with this text during the next frame; true when a button took the click.
        /// </summary>
        public static bool ClickGUIButton(string text)
        {
            GUI._pendingClick = text;
            Step();
            bool clicked = GUI._pendingClick == null;
            GUI._pendingClick = null;
            return clicked;
        }

        /// <summary>
        /// Back to an empty engine: no scenes, objects, time, input, saves (in memory) or counters.
        /// </summary>
        public static void Reset()
        {
            DestroyAll();
            _scenes.Clear();
            _pendingScene = -1;
            _time = _fixedTime = 0;
            Time.time = Time.unscaledTime = 0f;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            Input._keysDown.Clear();
            Input._buttonsDown.Clear();
            GUI._buttons.Clear();
            GUI._pendingClick = null;
            Social._boards.Clear();
            RenderTexture.active = null;
            Exceptions.Clear();
            SoundsPlayed = ParticlesPlayed = 0;
            LastSound = "";
            SystemLanguage = SystemLanguage.English;
            ActiveSceneName = "";
            ActiveSceneIndex = -1;
            PrefsPath = null;
        }

        #endregion

        #region Objects

        internal static void Register(GameObject go) { _objects.Add(go); }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            foreach (GameObject go in _objects.ToArray())
            {
                if (!go._destroyed && !go._isPrefab)
                    yield return go;
            }
        }

        internal static IEnumerable<Component> LiveComponents()
        {
            foreach (GameObject go in LiveObjects())
            {
                foreach (Component c in go._components.ToArray())
                {
                    if (!c._destroyed)
                        yield return c;
                }
            }
        }

        internal static Component CreateComponent(GameObject go, Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            component._gameObject = go;
            go._components.Add(component);
            ApplySerializedDefaults(component);
            if (component is MonoBehaviour behaviour)
                _behaviours.Add(behaviour);
            if (component is Collider2D collider)
                _colliders.Add(collider);
            return component;
        }

        /// <summary>
        /// Awake, then OnEnable when enabled, on an active object; during a scene build both wait for the build's end,
        /// and on an inactive object they wait for its activation.
        /// </summary>
        internal static void Awaken(Component component)
        {
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (ReferenceEquals(behaviour, null) || behaviour._awoken || behaviour._destroyed)
                return;
            if (_loading)
            {
                _pendingAwake.Add(component);
                return;
            }
            if (!behaviour.gameObject.activeInHierarchy)
                return;
            behaviour._awoken = true;
            Send(behaviour, "Awake", new object[0]);
            if (behaviour.enabled && behaviour.gameObject.activeInHierarchy && !behaviour._destroyed)
                Send(behaviour, "OnEnable", new object[0]);
        }

        internal static void ActivationChanged(GameObject go, bool active)
        {
            if (_loading)
                return;
            foreach (Component c in go._components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (ReferenceEquals(b, null) || b._destroyed)
                    continue;
                if (active)
                {
                    if (!b._awoken)
                        Awaken(b);
                    else if (b.enabled)
                        Send(b, "OnEnable", new object[0]);
                }
                else
                {
                    if (b._awoken && b.enabled)
                        Send(b, "OnDisable", new object[0]);
                    StopCoroutines(b, null);
                }
            }
            foreach (Transform child in go.transform)
            {
                if (child.gameObject.activeSelf)
                    ActivationChanged(child.gameObject, active);
            }
        }

        internal static void EnabledChanged(Behaviour behaviour)
        {
            MonoBehaviour b = behaviour as MonoBehaviour;
            if (_loading || ReferenceEquals(b, null) || !b._awoken || !b.gameObject.activeInHierarchy)
                return;
            Send(b, b.enabled ? "OnEnable" : "OnDisable", new object[0]);
        }

        static void Destroy(GameObject go)
        {
            foreach (Transform child in go.transform)
                Destroy(child.gameObject);
            foreach (Component c in go._components.ToArray())
                DestroyComponent(c, go.activeInHierarchy);
            go.transform.SetParentRaw(null);
            go._destroyed = true;
        }

        static void DestroyComponent(Component c, bool active)
        {
            if (c is MonoBehaviour b && b._awoken)
            {
                if (active && b.enabled)
                    Send(b, "OnDisable", new object[0]);
                Send(b, "OnDestroy", new object[0]);
                StopCoroutines(b, null);
                CancelInvokes(b);
            }
            c._destroyed = true;
        }

        static void DestroyAll()
        {
            foreach (GameObject go in _objects.ToArray())
            {
                if (!go._destroyed && ReferenceEquals(go.transform.parent, null))
                    Destroy(go);
            }
            _objects.Clear();
            _behaviours.Clear();
            _colliders.Clear();
            _coroutines.Clear();
            _invokes.Clear();
            _touching.Clear();
            _pendingAwake.Clear();
        }

        static void Purge()
        {
            _objects.RemoveAll(go => go._destroyed);
            _behaviours.RemoveAll(b => b._destroyed);
            _colliders.RemoveAll(c => c._destroyed);
            _coroutines.RemoveAll(c => c._done || c._stopped);
            _invokes.RemoveAll(i => i.Cancelled);
        }

        internal static void SoundPlayed(AudioSource source, AudioClip clip)
        {
            SoundsPlayed++;
            LastSound = clip == null ? source.name : clip.name;
        }

        #endregion

        #region Scenes

        internal static void RequestScene(int index) { _pendingScene = index; }

        internal static int SceneIndex(string name)
        {
            for (int i = 0; i < _scenes.Count; i++)
            {
                if (_scenes[i].Name == name)
                    return i;
            }
            throw new ArgumentException("Scene '" + name + "' is not registered");
        }

        #endregion

        #region Messages

        /// <summary>
        /// Calls the named method, private ones and base classes' too, with the arguments it takes (a message may drop
        /// its parameter); returns what it returned, null when there is no such method or it threw.
        /// </summary>
        internal static object Send(MonoBehaviour target, string name, object[] args)
        {
            MethodInfo method = FindMethod(target.GetType(), name, args.Length);
            if (method == null)
                return null;
            try
            {
                return method.Invoke(target, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Record(e.InnerException);
                return null;
            }
        }

        static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            (Type, string, int) key = (type, name, argCount);
            if (_methods.TryGetValue(key, out MethodInfo cached))
                return cached;
            MethodInfo found = null;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo withoutArgs = null;
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name)
                        continue;
                    int count = m.GetParameters().Length;
                    if (count == argCount)
                        found = m;
                    else if (count == 0)
                        withoutArgs = m;
                }
                if (found == null)
                    found = withoutArgs;
            }
            _methods[key] = found;
            return found;
        }

        internal static void Record(Exception e)
        {
            Exceptions.Add(e);
            Console.Error.WriteLine("Exception: " + e);
        }

        static void Broadcast(string name)
        {
            foreach (MonoBehaviour b in _behaviours.ToArray())
            {
                if (b._started && !b._destroyed && b.isActiveAndEnabled && FindMethod(b.GetType(), name, 0) != null)
                    Send(b, name, new object[0]);
            }
        }

        static void SendToAll(string name, object arg)
        {
            foreach (MonoBehaviour b in _behaviours.ToArray())
            {
                if (b._awoken && !b._destroyed && b.gameObject.activeInHierarchy)
                    Send(b, name, new[] { arg });
            }
        }

        /// <summary>
        /// Every pair of enabled colliders on active objects whose world boxes overlap gets OnTriggerEnter2D when it
        /// starts touching and OnTriggerExit2D when it stops, on both sides.
        /// </summary>
        static void UpdateTriggers()
        {
            List<Collider2D> live = new List<Collider2D>();
            foreach (Collider2D c in _colliders)
            {
                if (!c._destroyed && c.isActiveAndEnabled)
                    live.Add(c);
            }
            Vector2[] mins = new Vector2[live.Count], maxs = new Vector2[live.Count];
            for (int i = 0; i < live.Count; i++)
                live[i].WorldBox(out mins[i], out maxs[i]);
            Dictionary<long, KeyValuePair<Collider2D, Collider2D>> now = new Dictionary<long, KeyValuePair<Collider2D, Collider2D>>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    // Boxes that only share an edge do not count, because the comparisons are
                    // strict. Only the axis-aligned world boxes are compared, for every pair of
                    // live colliders, with no check of isTrigger, layers or a Rigidbody2D. Unity
                    // sends trigger messages only when one of the pair is a trigger and one side
                    // has a Rigidbody2D, and it tests the real shapes. Unity also sends
                    // OnTriggerStay2D while a pair keeps touching, which this stub never sends.
                    if (mins[i].x < maxs[j].x && mins[j].x < maxs[i].x && mins[i].y < maxs[j].y && mins[j].y < maxs[i].y)
                        now[PairKey(live[i], live[j])] = new KeyValuePair<Collider2D, Collider2D>(live[i], live[j]);
                }
            }
            foreach (KeyValuePair<long, KeyValuePair<Collider2D, Collider2D>> pair in now)
            {
                if (!_touching.ContainsKey(pair.Key))
                    SendTrigger("OnTriggerEnter2D", pair.Value.Key, pair.Value.Value);
            }
            foreach (KeyValuePair<long, KeyValuePair<Collider2D, Collider2D>> pair in _touching)
            {
                if (!now.ContainsKey(pair.Key))
                    SendTrigger("OnTriggerExit2D", pair.Value.Key, pair.Value.Value);
            }
            _touching.Clear();
            foreach (KeyValuePair<long, KeyValuePair<Collider2D, Collider2D>> pair in now)
                _touching[pair.Key] = pair.Value;
        }

        static long PairKey(Collider2D a, Collider2D b)
        {
            long x = a.GetInstanceID(), y = b.GetInstanceID();
            return x < y ? (x << 32) | y : (y << 32) | x;
        }

        static void SendTrigger(string name, Collider2D a, Collider2D b)
        {
            SendTriggerTo(name, a, b);
            SendTriggerTo(name, b, a);
        }

        static void SendTriggerTo(string name, Collider2D receiver, Collider2D other)
        {
            if (receiver._destroyed)
                return;
            foreach (Component c in receiver.gameObject._components.ToArray())
            {
                if (c is MonoBehaviour b && b._awoken && !b._destroyed)
                    Send(b, name, new object[] { other });
            }
        }

        #endregion

        #region Coroutines and invokes

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
                return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine { _owner = owner, _routine = routine, _methodName = methodName };
            _coroutines.Add(coroutine);
            Advance(coroutine);
            return coroutine;
        }

        static void Advance(Coroutine c)
        {
            bool more;
            try
            {
                more = c._routine.MoveNext();
            }
            catch (Exception e)
            {
                Record(e);
                more = false;
            }
            if (!more)
            {
                c._done = true;
                return;
            }
            c._wait = c._routine.Current;
            c._resumeFrame = Time.frameCount + 1;
            if (c._wait is WaitForSeconds seconds)
                c._resumeTime = _time + seconds._seconds;
        }

        static bool Ready(Coroutine c, bool endOfFrame)
        {
            if (c._wait is WaitForEndOfFrame)
                return endOfFrame;
            if (endOfFrame)
                return false;
            if (c._wait is Coroutine inner)
                return inner._done || inner._stopped;
            if (c._wait is WaitForSeconds)
                return Time.frameCount >= c._resumeFrame && _time + 1e-6 >= c._resumeTime;
            // Any other yielded value, such as a WaitForFixedUpdate or a nested IEnumerator, just
            // resumes in the next frame's coroutine pass after Update. Unity resumes
            // WaitForFixedUpdate after the physics step, and it runs a yielded IEnumerator to its
            // end before resuming the outer routine.
            return Time.frameCount >= c._resumeFrame;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in _coroutines.ToArray())
            {
                if (!c._done && !c._stopped && !c._owner._destroyed && Ready(c, endOfFrame))
                    Advance(c);
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine c in _coroutines)
            {
                if (c._owner == owner && (methodName == null || c._methodName == methodName))
                    c._stopped = true;
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
        {
            _invokes.Add(new InvokeEntry { Owner = owner, Method = method, Time = _time + delay, Repeat = repeat });
        }

        internal static void CancelInvokes(MonoBehaviour owner)
        {
            foreach (InvokeEntry i in _invokes)
            {
                if (i.Owner == owner)
                    i.Cancelled = true;
            }
        }

        internal static bool IsInvoking(MonoBehaviour owner)
        {
            foreach (InvokeEntry i in _invokes)
            {
                if (!i.Cancelled && i.Owner == owner)
                    return true;
            }
            return false;
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry i in _invokes.ToArray())
            {
                if (i.Cancelled || i.Owner._destroyed || i.Time > _time + 1e-6)
                    continue;
                if (i.Repeat > 0f)
                    i.Time += i.Repeat;
                else
                    i.Cancelled = true;
                Send(i.Owner, i.Method, new object[0]);
            }
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Instantiate: a copy of the whole hierarchy with its components; serialized field values are copied, and
        /// references that point into the copied hierarchy are re-pointed at the copies.
        /// </summary>
        internal static Object Clone(Object original)
        {
            GameObject source = original is GameObject g ? g : ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = CloneObject(source, map, pairs);
            foreach (KeyValuePair<Component, Component> pair in pairs)
                CopyFields(pair.Key, pair.Value, map);
            root.name = source.name + "(Clone)";
            root.transform.localPosition = source.transform.position;
            root.transform.localRotation = source.transform.rotation;
            foreach (KeyValuePair<Component, Component> pair in pairs)
                Awaken(pair.Value);
            return map[original];
        }

        static GameObject CloneObject(GameObject source, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            if (!source.activeSelf)
                copy.SetActive(false);
            map[source] = copy;
            foreach (Component c in source._components)
            {
                Component twin = c is Transform ? copy.transform : CreateComponent(copy, c.GetType());
                map[c] = twin;
                pairs.Add(new KeyValuePair<Component, Component>(c, twin));
            }
            foreach (Transform child in source.transform)
                CloneObject(child.gameObject, map, pairs).transform.SetParentRaw(copy.transform);
            return copy;
        }

        static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            for (Type t = source.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (IsSerialized(f))
                        f.SetValue(target, CloneValue(f.GetValue(source), map));
                }
            }
        }

        static object CloneValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum)
                return value;
            if (value is Object o)
                return map.TryGetValue(o, out Object twin) ? twin : o;
            Type type = value.GetType();
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(CloneValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list)
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in list)
                    copy.Add(CloneValue(item, map));
                return copy;
            }
            object clone = type.IsValueType ? value : NewInstance(type);
            CopyFields(value, clone, map);
            return clone;
        }

        static object NewInstance(Type type)
        {
            if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
                return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
            return Activator.CreateInstance(type, true);
        }

        static bool IsSerialized(FieldInfo f)
        {
            return !f.IsStatic && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false)
                && (f.IsPublic || f.IsDefined(typeof(SerializeField), true))
                && IsSerializableType(f.FieldType);
        }

        static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
                return true;
            // An array of lists, a list of arrays, or a list of lists passes this check because
            // the element type is tested on its own. Unity's serializer does not serialize such
            // nested containers.
            if (t.IsArray)
                return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return IsSerializableType(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsAbstract || t.IsGenericType || (t.Namespace != null && t.Namespace.StartsWith("System")))
                return false;
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        /// <summary>
        /// What Unity's serializer gives a new component: null serialized arrays, lists, strings and serializable
        /// classes become empty ones.
        /// </summary>
        static void ApplySerializedDefaults(object target, int depth = 0)
        {
            for (Type t = target.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!IsSerialized(f) || f.FieldType.IsValueType || f.GetValue(target) != null)
                        continue;
                    Type type = f.FieldType;
                    if (type == typeof(string))
                        f.SetValue(target, "");
                    else if (type.IsArray)
                        f.SetValue(target, Array.CreateInstance(type.GetElementType(), 0));
                    else if (!typeof(Object).IsAssignableFrom(type))
                    {
                        object value = NewInstance(type);
                        if (!type.IsGenericType && depth < 7)
                            ApplySerializedDefaults(value, depth + 1);
                        f.SetValue(target, value);
                    }
                }
            }
        }

        #endregion
    }
}
