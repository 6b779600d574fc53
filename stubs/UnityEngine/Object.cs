// Stand-in for the Unity engine (UnityEngine): objects, the GameObject hierarchy, components, messages,
// coroutines and the frame loop that the host (example/) drives. No rendering, physics or sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => !a || !b ? !a && !b : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object x ? this == x : o is null && !this;
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name;

        internal Object CloneRaw() => (Object)MemberwiseClone();

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var src = original as GameObject ?? ((Component)(object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var clone = Engine.CloneTree(src, map);
            clone.name = src.name + "(Clone)";
            clone.transform.SetParent(parent, false);
            if (parent == null) clone.transform.position = src.transform.position;
            clone.SetActive(src.activeSelf);
            return (T)map[original];
        }
        public static void Destroy(Object o) { if (o) Engine.pendingDestroy.Add(o); }
        public static void DestroyImmediate(Object o) => Engine.DestroyNow(o);
        /// <summary>
        /// Does nothing in this stub, unlike Unity, which moves the object's root into a scene that
        /// is kept when other scenes load.
        /// </summary>
        public static void DontDestroyOnLoad(Object o) { }
        public static T FindObjectOfType<T>() where T : Object =>
            Engine.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;
        internal void SetActiveRaw(bool value) => activeSelf = value;
        /// <summary>
        /// Any string is accepted as a tag here, whereas Unity throws when a tag not defined in the
        /// project is assigned.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;

        internal GameObject(bool raw) { Engine.all.Add(this); }
        public GameObject(string name = "GameObject", params Type[] types) : this(true)
        {
            this.name = name;
            AddComponent(typeof(Transform));
            foreach (var t in types) AddComponent(t);
        }

        public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!was && activeInHierarchy) Engine.Activate(this);
            else if (was && !value) Engine.Deactivate(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var t in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
                    if (t != null && GetComponent(t) == null) AddComponent(t);
            var c = (Component)Activator.CreateInstance(type, true);
            Engine.FillSerialized(c, 0);
            c.gameObject = this;
            c.name = null;
            components.Add(c);
            if (activeInHierarchy) Engine.Wake(new[] { c });
            return c;
        }

        public Component GetComponent(Type t) => components.FirstOrDefault(t.IsInstanceOfType);
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        /// <summary>
        /// Includes components on inactive descendants, unlike Unity's GetComponentsInChildren with
        /// no argument, which leaves inactive GameObjects out; GetComponentInChildren follows it.
        /// </summary>
        public T[] GetComponentsInChildren<T>() => Engine.Subtree(this).SelectMany(g => g.components).OfType<T>().ToArray();
        /// <summary>
        /// Also looks on inactive objects, where Unity's form with no argument skips them.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
                foreach (var c in t.gameObject.components.OfType<T>()) return c;
            return default;
        }

        /// <summary>
        /// A message that no component handles is dropped silently here; Unity's SendMessage with
        /// its default RequireReceiver option logs an error.
        /// </summary>
        public void SendMessage(string method, object value)
        {
            foreach (var c in components.ToArray()) Engine.Send(c, method, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal bool awoken;
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set { if (value != null) gameObject.name = value; } }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
        public void SendMessage(string method, object value) => gameObject.SendMessage(method, value);
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        internal bool isOn;
        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (value && awoken && gameObject.activeInHierarchy) Engine.Enable(this);
                else if (!value) Engine.Disable(this);
            }
        }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal double until;
        internal bool real, stopped;
        internal int frame;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal List<Coroutine> routines = new List<Coroutine>();

        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{name}' is inactive!");
                return null;
            }
            var c = new Coroutine { routine = routine };
            routines.Add(c);
            Step(c);
            return c;
        }

        public void StopAllCoroutines()
        {
            foreach (var c in routines) c.stopped = true;
            routines.Clear();
        }

        internal void Step(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more || c.stopped) { c.stopped = true; routines.Remove(c); return; }
            c.frame = Time.frameCount;
            switch (c.routine.Current)
            {
                case WaitForSeconds w: c.real = false; c.until = Time.time + w.seconds; break;
                case WaitForSecondsRealtime w: c.real = true; c.until = Time.realtimeSinceStartup + w.seconds; break;
                // Any other yielded value, a Coroutine included, resumes the routine on the next
                // frame here; Unity waits for a yielded Coroutine to finish.
                default: c.real = false; c.until = 0; break;
            }
        }
    }

    public sealed class WaitForSeconds { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForSecondsRealtime { internal float seconds; public WaitForSecondsRealtime(float time) { seconds = time; } }

    /// <summary>What the engine does between the scripts: activation, messages, frames, destroys. The host calls Frame.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        public static IEnumerable<GameObject> Roots => all.Where(g => g.transform.parent == null).ToArray();

        /// <summary>Destroys every object: a fresh scene.</summary>
        public static void Reset()
        {
            foreach (var g in Roots) DestroyNow(g);
            all.Clear();
            pendingDestroy.Clear();
        }

        /// <summary>Runs one frame: Starts, Updates, coroutines, then the destroys asked for.</summary>
        public static void Frame(float dt)
        {
            Time.unscaledDeltaTime = dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            // realtimeSinceStartup advances by exactly dt each frame here rather than with the
            // wall clock, so WaitForSecondsRealtime counts host frames.
            Time.realtimeSinceStartup += dt;
            Time.frameCount++;
            var live = all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray();
            foreach (var m in live)
                if (m.isOn && !m.started) { m.started = true; Send(m, "Start"); }
            // Only Start and Update are sent; Unity's loop also sends FixedUpdate and LateUpdate,
            // which no script gets here.
            foreach (var m in live)
                if (m.isOn) Send(m, "Update");
            foreach (var m in all.SelectMany(g => g.components).OfType<MonoBehaviour>().Where(m => m.routines.Count > 0).ToArray())
                foreach (var c in m.routines.ToArray())
                    if (!c.stopped && c.frame < Time.frameCount && (c.real ? Time.realtimeSinceStartup : Time.time) + 1e-4 >= c.until)
                        m.Step(c);
            foreach (var o in pendingDestroy.ToArray()) DestroyNow(o);
            pendingDestroy.Clear();
            Input.keysDown.Clear();
        }

        /// <summary>A script's serialized fields: public or [SerializeField], its base classes' too; events are left out.</summary>
        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (var t = type; t != null && t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                        yield return f;
        }

        /// <summary>As the inspector's data does: empty strings, arrays, lists, events and [Serializable] classes instead of null.</summary>
        internal static void FillSerialized(object o, int depth)
        {
            foreach (var f in SerializedFields(o.GetType()))
            {
                var t = f.FieldType;
                if (f.GetValue(o) != null || depth > 3) continue;
                if (t == typeof(string)) f.SetValue(o, "");
                else if (t.IsArray) f.SetValue(o, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsClass && !typeof(Object).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null
                    && (t.IsDefined(typeof(SerializableAttribute), false) || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
                {
                    var v = Activator.CreateInstance(t);
                    f.SetValue(o, v);
                    FillSerialized(v, depth + 1);
                }
            }
        }

        internal static IEnumerable<GameObject> Subtree(GameObject g) =>
            new[] { g }.Concat(g.transform.children.ToArray().SelectMany(c => Subtree(c.gameObject)));

        internal static void Activate(GameObject g) =>
            Wake(Subtree(g).Where(x => x.activeInHierarchy).SelectMany(x => x.components).ToArray());

        /// <summary>Awake for every component first, then OnEnable for every enabled behaviour.</summary>
        internal static void Wake(Component[] comps)
        {
            foreach (var c in comps)
                if (!c.awoken && !c.destroyed && c.gameObject.activeInHierarchy) { c.awoken = true; Send(c, "Awake"); }
            foreach (var b in comps.OfType<Behaviour>())
                if (b.enabled && b.awoken && !b.destroyed && b.gameObject.activeInHierarchy) Enable(b);
        }

        internal static void Enable(Behaviour b)
        {
            if (b.isOn) return;
            b.isOn = true;
            Send(b, "OnEnable");
        }

        internal static void Disable(Behaviour b)
        {
            if (!b.isOn) return;
            b.isOn = false;
            Send(b, "OnDisable");
        }

        internal static void Deactivate(GameObject g)
        {
            foreach (var c in Subtree(g).SelectMany(x => x.components).ToArray())
            {
                if (c.gameObject.activeInHierarchy) continue;
                if (c is MonoBehaviour m) m.StopAllCoroutines();
                if (c is Behaviour b) Disable(b);
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (!o) return;
            if (o is GameObject g)
            {
                foreach (var child in g.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (var c in g.components.ToArray()) DestroyComponent(c);
                g.transform.parent?.children.Remove(g.transform);
                g.destroyed = true;
                all.Remove(g);
            }
            else if (o is Component c)
            {
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour m) m.StopAllCoroutines();
            if (c is Behaviour b) Disable(b);
            if (c.awoken) Send(c, "OnDestroy");
            c.destroyed = true;
        }

        /// <summary>Calls the message's most derived declaration, private ones too; an exception is logged, as Unity does.</summary>
        public static void Send(Component c, string message, params object[] args)
        {
            var key = (c.GetType(), message, args.Length);
            if (!methods.TryGetValue(key, out var m))
            {
                for (var t = c.GetType(); m == null && t != null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == message && x.GetParameters().Length == args.Length);
                methods[key] = m;
            }
            if (m == null || c.destroyed) return;
            try { m.Invoke(c, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        /// <summary>Clones a hierarchy, inactive until the caller activates it; references into it point at the clones.</summary>
        internal static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var pairs = new List<(Component, Component)>();
            GameObject Copy(GameObject s)
            {
                var g = new GameObject(true) { name = s.name, tag = s.tag };
                g.SetActiveRaw(s.activeSelf);
                map[s] = g;
                foreach (var c in s.components)
                {
                    var n = (Component)c.CloneRaw();
                    n.awoken = false;
                    if (n is Behaviour b) b.isOn = false;
                    if (n is MonoBehaviour m) { m.started = false; m.routines = new List<Coroutine>(); }
                    g.components.Add(n);
                    map[c] = n;
                    pairs.Add((c, n));
                }
                foreach (var child in s.transform.children) Copy(child.gameObject);
                return g;
            }
            var root = Copy(src);
            foreach (var (_, n) in pairs)
                for (var t = n.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.FieldType != typeof(List<Coroutine>)) f.SetValue(n, Remap(f.GetValue(n), map));
            root.transform.parentRaw = null;
            root.SetActiveRaw(false);
            return root;
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case Object o: return map.TryGetValue(o, out var n) ? n : o;
                case Events.UnityEventBase e: return e.Clone(d => d.Target is Object t && map.TryGetValue(t, out var nt) ? Delegate.CreateDelegate(d.GetType(), nt, d.Method) : d);
                case Array a:
                    var arr = (Array)a.Clone();
                    for (int i = 0; i < arr.Length; i++) arr.SetValue(Remap(arr.GetValue(i), map), i);
                    return arr;
                case IList l when v.GetType().IsGenericType:
                    var list = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var x in l) list.Add(Remap(x, map));
                    return list;
                default: return v;
            }
        }
    }
}
