// Stand-in for the Unity engine (core): objects, components, the transform hierarchy, the frame loop in
// Unity's order, coroutines and Invoke, time, Resources with plain-text views, scenes, PlayerPrefs,
// JsonUtility, Debug, Application and Input. It does the plain work the game's scripts need, nothing more.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string m_name = "";

        public virtual string name { get { return m_name; } set { m_name = value; } }
        public HideFlags hideFlags { get; set; }

        internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object x, Object y)
        {
            if (IsNull(x) || IsNull(y)) return IsNull(x) && IsNull(y);
            return ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) { return !(x == y); }
        public static implicit operator bool(Object exists) { return !IsNull(exists); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        public static Object Instantiate(Object original)
        {
            return Engine.Clone(original, null, true);
        }
        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
        {
            return Engine.Clone(original, parent, instantiateInWorldSpace);
        }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object o = Engine.Clone(original, null, true, go =>
            {
                go.transform.position = position;
                go.transform.rotation = rotation;
            });
            return o;
        }
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Engine.Clone(original, parent, false);
        }

        public static void Destroy(Object obj) { Destroy(obj, 0); }
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            Engine.destroys.Add(new KeyValuePair<float, Object>(Time.time + Math.Max(0, t), obj));
        }
        public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component).gameObject;
            go.transform.root.gameObject.dontDestroy = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset;
        internal bool dontDestroy;
        internal string sceneName;
        private bool m_active = true;

        public Transform transform { get; private set; }
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_active; } }
        public bool activeInHierarchy
        {
            get { return !isAsset && !destroyed && m_active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public GameObject(string name) : this(name, false, false) { }
        internal GameObject(string name, bool asset, bool rect)
        {
            this.name = name;
            isAsset = asset;
            transform = rect ? new RectTransform() : new Transform();
            transform.m_go = this;
            components.Add(transform);
            if (!asset)
            {
                sceneName = SceneManager.activeName;
                Engine.objects.Add(this);
            }
        }

        public void SetActive(bool value)
        {
            if (m_active == value) return;
            m_active = value;
            // SetActive here only wakes components that become active; OnEnable and OnDisable are
            // never sent, while Unity sends them on each change of activity.
            if (value) Engine.Activate(this);
        }
        internal void SetActiveRaw(bool value) { m_active = value; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.m_go = this;
            components.Add(c);
            if (activeInHierarchy) Engine.Awake(c);
            return c;
        }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>()
        {
            return components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray();
        }
        public T[] GetComponentsInChildren<T>()
        {
            List<T> list = new List<T>();
            Collect(transform, list);
            return list.ToArray();
        }
        private static void Collect<T>(Transform t, List<T> list)
        {
            if (!t.gameObject.activeInHierarchy) return;
            list.AddRange(t.gameObject.GetComponents<T>());
            foreach (Transform c in t.children) Collect(c, list);
        }
        public bool CompareTag(string tag) { return this.tag == tag; }

        public static GameObject Find(string name)
        {
            // Only names match in this stub; Unity's GameObject.Find also reads a name containing
            // '/' as a path through the hierarchy.
            return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that no object has gives an empty array in this stub, unlike Unity, which
            // throws when the tag is not defined.
            return Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject m_go;
        public GameObject gameObject { get { return m_go; } }
        public Transform transform { get { return m_go.transform; } }
        public string tag { get { return m_go.tag; } set { m_go.tag = value; } }
        public override string name { get { return m_go.name; } set { m_go.name = value; } }
        public T GetComponent<T>() { return m_go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return m_go.GetComponent(type); }
        public T[] GetComponents<T>() { return m_go.GetComponents<T>(); }
        public T[] GetComponentsInChildren<T>() { return m_go.GetComponentsInChildren<T>(); }
        public bool CompareTag(string tag) { return m_go.tag == tag; }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
        public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // The routine runs up to its first yield at once, as in Unity, but nothing here checks
            // that the object is active, where Unity refuses with an error for an inactive
            // GameObject.
            Coroutine c = new Coroutine { routine = routine, owner = this };
            Engine.coroutines.Add(c);
            Engine.Step(c);
            return c;
        }
        public void StopAllCoroutines()
        {
            foreach (Coroutine c in Engine.coroutines) if (c.owner == (object)this) c.done = true;
        }
        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new KeyValuePair<float, Action>(Time.time + time, () =>
            {
                // A method name with no match is skipped silently by Call, unlike Unity, which
                // logs an error when Invoke cannot find the method.
                if (!IsNull(this)) Engine.Call(this, methodName, null);
            }));
        }
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal bool done;
        internal float resumeAt;
        internal int frame;
        internal Coroutine child;
    }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        internal Transform m_parent;
        internal readonly List<Transform> children = new List<Transform>();
        private Vector3 m_localPosition;
        private Quaternion m_localRotation = Quaternion.identity;
        private Vector3 m_localScale = new Vector3(1, 1, 1);

        public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
        public Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = value; } }
        public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }
        public Vector3 lossyScale
        {
            get { return m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); }
        }
        public Quaternion rotation
        {
            get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
            set { m_localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }
        public Vector3 position
        {
            get
            {
                if (m_parent == null) return m_localPosition;
                return m_parent.position + m_parent.rotation * Vector3.Scale(m_parent.lossyScale, m_localPosition);
            }
            set
            {
                if (m_parent == null) { m_localPosition = value; return; }
                Vector3 v = Quaternion.Inverse(m_parent.rotation) * (value - m_parent.position);
                Vector3 s = m_parent.lossyScale;
                m_localPosition = new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
            }
        }
        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
        }
        public Transform parent
        {
            get { return m_parent; }
            set { SetParent(value, true); }
        }
        public Transform root { get { return m_parent == null ? this : m_parent.root; } }
        public int childCount { get { return children.Count; } }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = lossyScale;
            if (m_parent != null) m_parent.children.Remove(this);
            m_parent = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = p == null ? new Vector3(1, 1, 1) : p.lossyScale;
                m_localScale = new Vector3(ps.x == 0 ? 0 : scale.x / ps.x, ps.y == 0 ? 0 : scale.y / ps.y, ps.z == 0 ? 0 : scale.z / ps.z);
            }
            Engine.Activate(gameObject);
        }
        public Transform GetChild(int index) { return children[index]; }
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.gameObject.name == part);
                if (t == null) return null;
            }
            return t;
        }
        public void Translate(Vector3 translation) { position = position + rotation * translation; }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            // anchoredPosition is simply localPosition's x and y here; Unity measures it from the
            // anchor reference point, so the two agree only when that point lies at the parent's
            // pivot.
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }

    public static class Time
    {
        internal static float m_time, m_realtime, m_timeScale = 1;
        public const float frameDelta = 1f / 60f;
        public static float time { get { return m_time; } }
        /// <summary>
        /// Fixed steps here always last 1/60 s, one per frame at timeScale 1, and cannot be
        /// changed; Unity's fixedDeltaTime defaults to 0.02 s and is settable.
        /// </summary>
        public static float fixedDeltaTime { get { return frameDelta; } }
        public static float deltaTime { get { return Engine.inFixed ? frameDelta : frameDelta * m_timeScale; } }
        public static float timeScale { get { return m_timeScale; } set { m_timeScale = value; } }
        public static float realtimeSinceStartup { get { return m_realtime; } }
    }

    /// <summary>
    /// The frame loop the host (the Unity player's part) drives: one call of Frame is one frame of 1/60 s.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<KeyValuePair<float, Action>> invokes = new List<KeyValuePair<float, Action>>();
        internal static readonly List<KeyValuePair<float, Object>> destroys = new List<KeyValuePair<float, Object>>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        internal static bool inFixed;
        private static float fixedAccum;
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        /// <summary>Every live scene object, in creation order.</summary>
        public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }
        public static int FrameCount { get; private set; }
        public static bool HasQuit { get; internal set; }

        public static void Frame()
        {
            FrameCount++;
            Time.m_time += Time.frameDelta * Time.m_timeScale;
            Time.m_realtime += Time.frameDelta;
            RunStarts();
            fixedAccum += Time.frameDelta * Time.m_timeScale;
            while (fixedAccum >= Time.frameDelta - 1e-6f)
            {
                fixedAccum -= Time.frameDelta;
                inFixed = true;
                try
                {
                    Broadcast("FixedUpdate");
                    PhysicsWorld2D.Step(Time.frameDelta);
                }
                finally { inFixed = false; }
                RunStarts();
            }
            RunStarts();
            Broadcast("Update");
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (IsNull(c.owner) || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
                bool ready = c.child != null ? c.child.done : c.frame < FrameCount && c.resumeAt <= Time.time;
                if (ready) Step(c);
            }
            coroutines.RemoveAll(c => c.done);
            foreach (KeyValuePair<float, Action> i in invokes.ToArray())
            {
                if (i.Key > Time.time) continue;
                invokes.Remove(i);
                Guard(i.Value);
            }
            Broadcast("LateUpdate");
            foreach (KeyValuePair<float, Object> d in destroys.ToArray())
            {
                if (d.Key > Time.time) continue;
                destroys.Remove(d);
                DestroyNow(d.Value);
            }
            foreach (AsyncOperation op in loads.ToArray())
            {
                // This progress is the stub's own: an async load gains 0.3 per pass of this step
                // and stays at 0.9 until activation is allowed, so LoadSceneAsync loads on its
                // third pass, and LoadScene, starting at 0.9, on its first.
                op.m_progress = Math.Min(0.9f, op.m_progress + 0.3f);
                if (op.m_progress < 0.9f || !op.allowSceneActivation) continue;
                loads.Remove(op);
                SceneManager.LoadNow(op.sceneName);
                op.m_progress = 1;
                op.isDone = true;
                Guard(op.Complete);
            }
        }

        /// <summary>Runs frames for the given seconds of frame time.</summary>
        public static void Run(float seconds)
        {
            int n = (int)Math.Round(seconds / Time.frameDelta);
            for (int i = 0; i < n && !HasQuit; i++) Frame();
        }

        /// <summary>Destroys every object and clears the loop, as a fresh start of the player.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) DestroyNow(go);
            coroutines.Clear(); invokes.Clear(); destroys.Clear(); loads.Clear();
            Time.m_time = 0; Time.m_realtime = 0; Time.m_timeScale = 1; fixedAccum = 0;
            HasQuit = false;
            Random.Reset();
            SceneManager.activeName = "";
        }

        private static bool IsNull(Object o) { return Object.IsNull(o); }

        internal static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
            }
        }

        private static void RunStarts()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour mb && mb.awoken && !mb.started && mb.enabled && !mb.destroyed)
                    {
                        mb.started = true;
                        Call(mb, "Start", null);
                    }
                }
            }
        }

        private static void Broadcast(string message)
        {
            foreach (GameObject go in objects.ToArray())
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour mb && mb.started && mb.enabled && !mb.destroyed && go.activeInHierarchy)
                        Call(mb, message, null);
                }
            }
        }

        /// <summary>Sends a message (any access level) to every MonoBehaviour of the object that declares it.</summary>
        internal static void SendMessage(GameObject go, string method, object arg)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.destroyed) Call(mb, method, arg);
            }
        }

        internal static void Call(MonoBehaviour mb, string method, object arg)
        {
            Type type = mb.GetType();
            string key = type.FullName + ":" + method;
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == method && x.GetParameters().Length <= 1);
                }
                methods[key] = m;
            }
            if (m == null) return;
            object[] args = m.GetParameters().Length == 1 ? new[] { arg } : null;
            // The return value is dropped, so a Start or other message written as an IEnumerator
            // is not run as a coroutine here, as Unity would run it.
            Guard(() => m.Invoke(mb, args));
        }

        internal static void Step(Coroutine c)
        {
            c.frame = FrameCount;
            c.child = null;
            bool more = false;
            Guard(() => more = c.routine.MoveNext());
            if (!more) { c.done = true; return; }
            object cur = c.routine.Current;
            // Any other yielded value, an AsyncOperation included, resumes the routine on the next
            // frame; Unity waits for an AsyncOperation to finish.
            if (cur is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
            else if (cur is Coroutine child) c.child = child;
            else if (cur is IEnumerator e) c.child = c.owner.StartCoroutine(e);
        }

        internal static void Awake(Component c)
        {
            if (c is MonoBehaviour mb && !mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake", null);
            }
        }

        /// <summary>Awakes every component of the object's active hierarchy that has not been awoken.</summary>
        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            List<Component> list = new List<Component>();
            Gather(go.transform, list);
            foreach (Component c in list) if (!c.destroyed && c.gameObject.activeInHierarchy) Awake(c);
        }
        private static void Gather(Transform t, List<Component> list)
        {
            if (!t.gameObject.activeSelf) return;
            list.AddRange(t.gameObject.components);
            foreach (Transform c in t.children) Gather(c, list);
        }

        internal static void DestroyNow(Object obj)
        {
            if (IsNull(obj)) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray()) if (!(c is Transform)) DestroyNow(c);
                go.destroyed = true;
                go.transform.destroyed = true;
                objects.Remove(go);
                if (go.transform.m_parent != null) go.transform.m_parent.children.Remove(go.transform);
            }
            else if (obj is Component comp)
            {
                if (comp is Transform && !comp.gameObject.destroyed) { DestroyNow(comp.gameObject); return; }
                if (comp is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy", null);
                comp.destroyed = true;
                comp.gameObject.components.Remove(comp);
            }
            else obj.destroyed = true;
        }

        internal static Object Clone(Object original, Transform parent, bool worldSpace, Action<GameObject> place = null)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(src, map, false);
            copy.name = src.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> p in map)
            {
                if (p.Key is Component from) CopyFields(from, (Component)p.Value, map);
            }
            if (parent != null)
            {
                copy.transform.SetParentRaw(parent);
                if (worldSpace) copy.transform.position = src.transform.position;
            }
            place?.Invoke(copy);
            Activate(copy);
            return original is GameObject ? copy : map[original];
        }

        internal static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, bool asset)
        {
            GameObject go = new GameObject(src.name, asset, src.transform is RectTransform);
            go.tag = src.tag;
            go.layer = src.layer;
            go.SetActiveRaw(src.activeSelf);
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType());
                n.m_go = go;
                go.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in src.transform.children)
            {
                CloneTree(child.gameObject, map, asset).transform.SetParentRaw(go.transform);
            }
            return go;
        }

        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            Assembly engine = typeof(Object).Assembly;
            for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Transform) && t != null; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Fields of game scripts are copied only when public; Unity also copies
                    // private fields marked SerializeField, which here keep the values the new
                    // component's constructor gives them.
                    if (t.Assembly != engine && !f.IsPublic) continue;
                    object v = f.GetValue(from);
                    // References into the copied tree are redirected to their copies; a UnityEvent
                    // is replaced by a new empty one, so listeners on the original are not carried
                    // over, unlike Unity's persistent listeners.
                    if (v is Object o && map.TryGetValue(o, out Object mapped)) v = mapped;
                    else if (v is Events.UnityEventBase) v = Activator.CreateInstance(v.GetType());
                    f.SetValue(to, v);
                }
            }
        }
    }

    internal static class TransformExtensions
    {
        internal static void SetParentRaw(this Transform t, Transform p)
        {
            if (t.m_parent != null) t.m_parent.children.Remove(t);
            t.m_parent = p;
            if (p != null) p.children.Add(t);
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }
    public class Sprite : Object { }
    public class AudioClip : Object
    {
        /// <summary>
        /// Always 0 in this stub, unlike Unity, where it is the clip's length in seconds.
        /// </summary>
        public float length { get { return 0; } }
    }

    /// <summary>
    /// Loads from the Resources folder beside the program: Data/x.txt as a TextAsset, other x.txt files as
    /// views (plain-text prefabs, see README), and blank placeholders for Sprite and AudioClip (no art here).
    /// </summary>
    public static class Resources
    {
        private static readonly Dictionary<string, GameObject> views = new Dictionary<string, GameObject>();

        public static Object Load(string path) { return Load<Object>(path); }
        public static T Load<T>(string path) where T : Object
        {
            // Sprites and audio clips are blank placeholders named by the path and are returned
            // even when no such asset exists, where Unity returns null.
            if (typeof(T) == typeof(Sprite)) return (T)(Object)new Sprite { name = path };
            if (typeof(T) == typeof(AudioClip)) return (T)(Object)new AudioClip { name = path };
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            if (!File.Exists(file)) return null;
            if (typeof(T) == typeof(TextAsset) || (typeof(T) == typeof(Object) && path.StartsWith("Data/")))
            {
                return (T)(Object)new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
            }
            if (!views.TryGetValue(path, out GameObject view))
            {
                view = View.Build(Path.GetFileName(path), File.ReadAllLines(file), path.StartsWith("UI/"));
                views[path] = view;
            }
            return view as T;
        }
    }

    /// <summary>Builds a prefab GameObject from a view file: one line per object, see README.</summary>
    internal static class View
    {
        internal static GameObject Build(string name, string[] lines, bool rect)
        {
            GameObject root = null;
            List<Action> refs = new List<Action>();
            HashSet<GameObject> explicitObjects = new HashSet<GameObject>();
            foreach (string raw in lines)
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                string[] fields = line.Split(" | ");
                GameObject go;
                if (root == null) go = root = new GameObject(fields[0].Trim(), true, rect);
                else go = Path(root, fields[0].Trim(), rect, explicitObjects);
                explicitObjects.Add(go);
                for (int i = 1; i < fields.Length; i++) Apply(root, go, fields[i].Trim(), refs);
            }
            foreach (Action a in refs) a();
            return root;
        }

        /// <summary>A path written again makes another sibling of that name; later lines reach the latest one.</summary>
        private static GameObject Path(GameObject root, string path, bool rect, HashSet<GameObject> explicitObjects)
        {
            Transform t = root.transform;
            string[] parts = path.Split('/');
            for (int i = 0; i < parts.Length; i++)
            {
                Transform next = t.children.LastOrDefault(c => c.gameObject.name == parts[i]);
                string part = parts[i];
                if (next == null || (i == parts.Length - 1 && explicitObjects.Contains(next.gameObject)))
                {
                    next = new GameObject(part, true, rect).transform;
                    next.SetParentRaw(t);
                }
                t = next;
            }
            return t.gameObject;
        }

        private static void Apply(GameObject root, GameObject go, string field, List<Action> refs)
        {
            int eq = field.IndexOf('=');
            int sp = field.IndexOf(' ');
            if (field == "inactive") { go.SetActiveRaw(false); return; }
            if (eq > 0 && (sp < 0 || sp > eq))
            {
                string key = field.Substring(0, eq), value = field.Substring(eq + 1);
                switch (key)
                {
                    case "tag": go.tag = value; return;
                    case "layer": go.layer = int.Parse(value); return;
                    case "pos": go.transform.localPosition = (Vector3)Parse(typeof(Vector3), value); return;
                    case "scale": go.transform.localScale = (Vector3)Parse(typeof(Vector3), value); return;
                    case "rot": go.transform.localRotation = Quaternion.Euler(0, 0, Parse<float>(value)); return;
                }
                throw new FormatException("view: unknown attribute " + field);
            }
            string typeName = sp < 0 ? field : field.Substring(0, sp);
            Type type = FindType(typeName) ?? throw new FormatException("view: unknown component " + typeName);
            Component c = (Component)Activator.CreateInstance(type);
            c.m_go = go;
            go.components.Add(c);
            if (sp < 0) return;
            foreach (string pair in field.Substring(sp + 1).Split(';'))
            {
                int e = pair.IndexOf('=');
                if (e < 0) continue;
                string key = pair.Substring(0, e).Trim(), value = pair.Substring(e + 1).Trim();
                MemberInfo m = type.GetMember(key, BindingFlags.Instance | BindingFlags.Public).FirstOrDefault()
                    ?? throw new FormatException("view: " + typeName + " has no " + key);
                Type mt = m is FieldInfo fi ? fi.FieldType : ((PropertyInfo)m).PropertyType;
                if (value.StartsWith("@"))
                {
                    refs.Add(() => Set(m, c, Reference(root, value.Substring(1), mt)));
                }
                else Set(m, c, Parse(mt, value));
            }
        }

        private static void Set(MemberInfo m, object target, object value)
        {
            if (m is FieldInfo f) f.SetValue(target, value);
            else ((PropertyInfo)m).SetValue(target, value);
        }

        private static object Reference(GameObject root, string path, Type type)
        {
            GameObject go = path == "." ? root : root.transform.Find(path).gameObject;
            if (type == typeof(GameObject)) return go;
            return go.GetComponent(type);
        }

        private static T Parse<T>(string s) { return (T)Parse(typeof(T), s); }
        private static object Parse(Type t, string s)
        {
            CultureInfo ci = CultureInfo.InvariantCulture;
            if (t == typeof(string)) return s;
            if (t == typeof(float)) return float.Parse(s, ci);
            if (t == typeof(int)) return int.Parse(s, ci);
            if (t == typeof(bool)) return bool.Parse(s);
            if (t.IsEnum) return Enum.Parse(t, s);
            float[] v = s.Split(',').Select(x => float.Parse(x, ci)).ToArray();
            if (t == typeof(Vector2)) return new Vector2(v[0], v[1]);
            if (t == typeof(Vector3)) return new Vector3(v[0], v[1], v.Length > 2 ? v[2] : 0);
            if (t == typeof(Color)) return new Color(v[0], v[1], v[2], v.Length > 3 ? v[3] : 1);
            throw new FormatException("view: cannot read " + t.Name + " from " + s);
        }

        private static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        internal static Type FindType(string name)
        {
            if (types.TryGetValue(name, out Type found)) return found;
            Type best = null;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] all;
                try { all = a.GetTypes(); } catch (ReflectionTypeLoadException e) { all = e.Types.Where(x => x != null).ToArray(); }
                foreach (Type t in all)
                {
                    if (t.Name != name || !typeof(Component).IsAssignableFrom(t)) continue;
                    if (best == null || t.Namespace == null) best = t;
                }
            }
            types[name] = best;
            return best;
        }
    }

    /// <summary>Kept in a small JSON file beside the running program, so a save outlives the run.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> data;
        private static string File { get { return Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json"); } }

        private static Dictionary<string, string> Data
        {
            get
            {
                if (data == null)
                {
                    data = System.IO.File.Exists(File)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(System.IO.File.ReadAllText(File))
                        : new Dictionary<string, string>();
                }
                return data;
            }
        }
        private static void Write() { System.IO.File.WriteAllText(File, JsonSerializer.Serialize(Data)); }

        public static bool HasKey(string key) { return Data.ContainsKey(key); }
        public static string GetString(string key) { return Data.TryGetValue(key, out string v) ? v : ""; }
        /// <summary>
        /// Each change is written to disk at once; Unity keeps PlayerPrefs changes in memory until
        /// PlayerPrefs.Save or a normal quit.
        /// </summary>
        public static void SetString(string key, string value) { Data[key] = value; Write(); }
        public static void DeleteKey(string key) { Data.Remove(key); Write(); }
    }

    /// <summary>Public fields only, as Unity writes them.</summary>
    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver
            {
                Modifiers =
                {
                    ti =>
                    {
                        if (ti.Kind != JsonTypeInfoKind.Object) return;
                        // Dropping properties leaves public fields only; private fields marked
                        // SerializeField are not written either, unlike Unity's JsonUtility, which
                        // writes them.
                        foreach (JsonPropertyInfo p in ti.Properties.Where(p => p.AttributeProvider is PropertyInfo).ToList())
                            ti.Properties.Remove(p);
                    }
                }
            }
        };
        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }
        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class Application
    {
        /// <summary>Sends OnApplicationQuit to every object; the host ends the program after it.</summary>
        public static void Quit()
        {
            if (Engine.HasQuit) return;
            Engine.HasQuit = true;
            foreach (GameObject go in Engine.objects.ToArray()) Engine.SendMessage(go, "OnApplicationQuit", null);
        }
    }

    /// <summary>No keyboard or mouse reaches the game here: the host's typed commands act on the UI instead.</summary>
    public static class Input
    {
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static float GetAxisRaw(string axisName) { return 0; }
        public static bool GetMouseButton(int button) { return false; }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string sceneName;
        internal float m_progress;
        public float progress { get { return m_progress; } }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
        public event Action<AsyncOperation> completed;
        internal void Complete() { completed?.Invoke(this); }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static string activeName = "";

        /// <summary>Raised when a scene has loaded; the host builds that scene's root objects here.</summary>
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return new Scene { name = activeName }; }

        /// <summary>Loads at the end of the current frame, as Unity does.</summary>
        public static void LoadScene(string sceneName)
        {
            Engine.loads.Add(new AsyncOperation { sceneName = sceneName, m_progress = 0.9f });
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation { sceneName = sceneName };
            Engine.loads.Add(op);
            return op;
        }

        internal static void LoadNow(string sceneName)
        {
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (go.transform.parent == null && !go.dontDestroy) Engine.DestroyNow(go);
            }
            activeName = sceneName;
            Scene s = new Scene { name = sceneName };
            Engine.Guard(() => sceneLoaded?.Invoke(s, LoadSceneMode.Single));
        }
    }
}
