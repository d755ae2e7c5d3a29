// Stand-in for the Unity engine, which can't be had here: objects, components, the lifecycle that
// calls the scripts' messages, frames and time. Only what the game's scripts and the other
// stand-ins call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        /// <summary>True only while the object exists: null or destroyed is false.</summary>
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

        internal Object Copy() => (Object)MemberwiseClone();

        /// <summary>A deep copy of the hierarchy; fields that point inside the original point into the copy.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            var copy = original.CloneTree(null, map);
            copy.name = original.name + "(Clone)";
            foreach (var c in map.Values.OfType<Component>()) Remap(c, map);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (copy.activeInHierarchy) copy.Changed(true);
            return copy;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(c);
                    if (value is Object o && map.TryGetValue(o, out var inCopy)) f.SetValue(c, inCopy);
                    if (!(value is Array array)) continue;
                    array = (Array)array.Clone();
                    for (int i = 0; i < array.Length; i++)
                        if (array.GetValue(i) is Object e && map.TryGetValue(e, out var m)) array.SetValue(m, i);
                    f.SetValue(c, array);
                }
        }

        /// <summary>
        /// Destruction is immediate here and no OnDestroy is called, and a destroyed component gets
        /// no OnDisable; in Unity, Destroy takes effect after the current frame's updates and calls
        /// OnDestroy.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (!obj) return;
            if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
                c.destroyed = true;
                return;
            }
            var go = (GameObject)obj;
            if (go.activeInHierarchy) go.Changed(false);
            go.transform.parentTransform?.children.Remove(go.transform);
            go.Kill();
        }

        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object =>
            GameObject.all.Where(g => includeInactive || g.activeInHierarchy)
                .SelectMany(g => g.components.Cast<Object>().Prepend(g)).OfType<T>().ToArray();
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            all.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool CompareTag(string tag) => this.tag == tag;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (c is MonoBehaviour m && activeInHierarchy) m.Changed(true);
            return c;
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) Changed(!was);
        }

        /// <summary>Awake and OnEnable, or OnDisable, down the part of the hierarchy that changed.</summary>
        internal void Changed(bool on)
        {
            foreach (var c in components.ToArray()) (c as MonoBehaviour)?.Changed(on);
            foreach (var child in transform.children.ToArray())
                if (child.gameObject.active) child.gameObject.Changed(on);
        }

        internal void Kill()
        {
            destroyed = true;
            all.Remove(this);
            foreach (var c in components) c.destroyed = true;
            foreach (var child in transform.children) child.gameObject.Kill();
        }

        internal GameObject CloneTree(Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(name) { tag = tag, active = active };
            go.transform.Attach(parent);
            go.transform.localPosition = transform.localPosition;
            go.transform.localRotation = transform.localRotation;
            go.transform.localScale = transform.localScale;
            map[this] = go;
            map[transform] = go.transform;
            foreach (var c in components.Where(c => !(c is Transform)))
            {
                var copy = (Component)c.Copy();
                copy.gameObject = go;
                if (copy is MonoBehaviour m) m.awoken = m.started = false;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in transform.children) child.gameObject.CloneTree(go.transform, map);
            return go;
        }

        /// <summary>
        /// Matches the whole name only; Unity reads a name containing '/' as a path through the
        /// hierarchy.
        /// </summary>
        public static GameObject Find(string name) => all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        /// <summary>
        /// A message that no component answers is dropped silently here; Unity by default logs an
        /// error for it.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var c in components.ToArray()) (c as MonoBehaviour)?.Call(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        internal void Attach(Transform parent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = parent;
            parent?.children.Add(this);
        }

        /// <summary>Setting it keeps the world pose.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                Attach(value);
                position = p;
                rotation = r;
            }
        }

        public Transform root => parentTransform == null ? this : parentTransform.root;
        public Transform GetChild(int index) => children[index];

        public Vector3 position
        {
            // Parent scale is ignored in world position here, unlike Unity, where a scaled parent
            // scales the child's offset.
            get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
            set => localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value.x, value.y, value.z);
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour m && m.awoken && gameObject.activeInHierarchy) m.Call(value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal bool awoken, started;

        internal bool Runs => this && enabled && gameObject.activeInHierarchy;

        internal void Changed(bool on)
        {
            if (on)
            {
                if (!awoken)
                {
                    awoken = true;
                    Call("Awake");
                }
                if (enabled) Call("OnEnable");
            }
            else
            {
                if (enabled) Call("OnDisable");
                Time.routines.RemoveAll(r => r.owner == this);
            }
        }

        /// <summary>Calls a message method, private ones included; an exception is logged, as the engine does.</summary>
        internal object Call(string method, params object[] args)
        {
            var key = (GetType(), method, args.Length);
            if (!methods.TryGetValue(key, out var m))
            {
                for (var t = GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
                methods[key] = m;
            }
            try
            {
                return m?.Invoke(this, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
                return null;
            }
        }

        public void Invoke(string methodName, float time) => Time.invokes.Add((this, methodName, Time.time + time));

        public void CancelInvoke() => Time.invokes.RemoveAll(i => i.owner == this);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, body = routine };
            if (c.Step()) Time.routines.Add(c);
            return c;
        }

        public static void print(object message) => Debug.Log(message);
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator body;
        float resumeAt;
        int frame;

        internal bool Due => Time.frameCount > frame && Time.time >= resumeAt;

        /// <summary>Runs to the next yield; false once the routine has ended.</summary>
        internal bool Step()
        {
            try
            {
                if (!body.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                return false;
            }
            frame = Time.frameCount;
            // Only WaitForSeconds is read: WaitForEndOfFrame, a nested routine or any other yield
            // resumes next frame, where Unity waits for the frame's end or for the nested routine
            // to finish.
            resumeAt = Time.time + (body.Current is WaitForSeconds w ? w.seconds : 0);
            return true;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame { }

    public static class Time
    {
        internal static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        public static float timeScale = 1;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static int frameCount { get; private set; }

        /// <summary>Not in the engine: the host runs one frame of the given length.</summary>
        public static void RunFrame(float length)
        {
            // No FixedUpdate, physics, or collision and trigger messages run here; Unity steps
            // physics and sends those each fixed step.
            frameCount++;
            unscaledDeltaTime = length;
            deltaTime = length * timeScale;
            time += deltaTime;
            var live = GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (var b in live.Where(b => b.Runs && !b.started))
            {
                b.started = true;
                b.Call("Start");
            }
            foreach (var b in live.Where(b => b.Runs && b.started)) b.Call("Update");
            foreach (var i in invokes.Where(i => i.at <= time).OrderBy(i => i.at).ToList())
            {
                invokes.Remove(i);
                if (i.owner) i.owner.Call(i.method);
            }
            foreach (var r in routines.ToList())
                if (!r.owner || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (r.Due && !r.Step()) routines.Remove(r);
            foreach (var b in live.Where(b => b.Runs && b.started)) b.Call("LateUpdate");
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Not in the engine: the host builds the named scene.</summary>
        public static Action<string> loader;

        /// <summary>Ends the current scene, its objects destroyed, and hands the name to the loader.</summary>
        public static void LoadScene(string sceneName)
        {
            // The load is synchronous here: old objects go and the new scene is built before
            // LoadScene returns, while Unity completes a load in a later frame.
            foreach (var root in GameObject.all.Where(g => g.transform.parent == null).ToList()) Object.Destroy(root);
            loader?.Invoke(sceneName);
        }
    }
}
