// A stand-in for the Unity engine: the host's part (what the editor and player do), in one static class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Each frame adds a fixed 1/30 s to RealTime, while a Unity frame lasts as long as the
        /// machine takes, so timings based on frames come out exact here.
        /// </summary>
        public const float FrameTime = 1f / 30f;

        static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static readonly List<Object> doomed = new List<Object>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly Dictionary<KeyCode, int> held = new Dictionary<KeyCode, int>();
        internal static float mouseX, mouseY;
        internal static bool loading;
        static bool resuming;
        static int pendingScene = -1;

        /// <summary>Every log, sound, scene, mixer, anim and particles line printed since the last Reset.</summary>
        public static readonly List<string> Lines = new List<string>();
        public static int Scene { get; private set; } = -1;
        public static int FrameCount { get; private set; }
        public static double ScaledTime { get; private set; }
        public static double RealTime { get; private set; }
        public static bool Quitting { get; internal set; }

        public static void Register(int index, Action builder)
        {
            builders[index] = builder;
        }

        /// <summary>Destroys the old scene, runs the builder with the lifecycle held, then wakes the new objects.</summary>
        public static void LoadScene(int index)
        {
            pendingScene = -1;
            Clear();
            Scene = index;
            Print("scene: " + index);
            loading = true;
            try
            {
                builders[index]();
            }
            finally
            {
                loading = false;
            }
            foreach (Component c in components.ToArray())
            {
                if (c.gameObject.activeInHierarchy)
                {
                    Wake(c);
                }
            }
        }

        /// <summary>
        /// LoadScene rebuilds at once, but a pending index is loaded at the end of Frame, after
        /// that frame's updates and destroys, much as Unity's SceneManager.LoadScene completes in
        /// the next frame.
        /// </summary>
        internal static void Pending(int index)
        {
            pendingScene = index;
        }

        public static void Frame()
        {
            FrameCount++;
            RealTime += FrameTime;
            ScaledTime += Time.deltaTime;
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour m && Live(m) && !m.started)
                {
                    m.started = true;
                    Call(m, "Start");
                }
            }
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour m && m.started && Live(m))
                {
                    Call(m, "Update");
                }
            }
            foreach (Component c in components.ToArray())
            {
                if (Live(c))
                {
                    c.Tick();
                }
            }
            Resume();
            foreach (Object o in doomed.ToArray())
            {
                Kill(o);
            }
            doomed.Clear();
            if (pendingScene >= 0)
            {
                LoadScene(pendingScene);
            }
        }

        public static void Run(int frames)
        {
            for (int i = 0; i < frames && !Quitting; i++)
            {
                Frame();
            }
        }

        public static void RunSeconds(float seconds)
        {
            Run((int)Math.Round(seconds / FrameTime));
        }

        /// <summary>Holds the keys from the next frame on, until Release.</summary>
        public static void Hold(params KeyCode[] keys)
        {
            foreach (KeyCode key in keys)
            {
                held.TryAdd(key, FrameCount + 1);
            }
        }

        public static void Mouse(float x, float y)
        {
            mouseX = x;
            mouseY = y;
        }

        public static void Release()
        {
            held.Clear();
            Mouse(0, 0);
        }

        /// <summary>The inspector: sets a field of a component by name, private ones included.</summary>
        public static void SetField(object target, string field, object value)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (f != null)
                {
                    f.SetValue(target, value);
                    return;
                }
            }
            throw new MissingFieldException(target.GetType().Name, field);
        }

        /// <summary>Turns a built object into an asset: out of the scene, never found or updated, kept across loads.</summary>
        public static GameObject MakePrefab(GameObject go)
        {
            go.prefab = true;
            objects.Remove(go);
            components.RemoveAll(c => c.gameObject == go);
            foreach (Transform child in go.transform.children)
            {
                MakePrefab(child.gameObject);
            }
            return go;
        }

        /// <summary>An animation clip's event: while bool param is true, function is called every interval seconds.</summary>
        public static void AddAnimationEvent(Animator animator, string param, string function, float interval)
        {
            animator.events.Add(new Animator.Event { param = param, function = function, interval = interval });
        }

        /// <summary>For tests: an empty scene, time 0, prefs cleared.</summary>
        public static void Reset()
        {
            Clear();
            Scene = pendingScene = -1;
            FrameCount = 0;
            ScaledTime = RealTime = 0;
            Quitting = false;
            Release();
            Lines.Clear();
            PlayerPrefs.prefs.Clear();
            Time.timeScale = 1;
            Cursor.lockState = CursorLockMode.None;
            Screen.fullScreenMode = FullScreenMode.FullScreenWindow;
        }

        internal static void Print(string line)
        {
            Lines.Add(line);
            Console.WriteLine(line);
        }

        static void Clear()
        {
            // A cleared scene's objects are marked destroyed without OnDisable or OnDestroy, which
            // Unity sends to the objects of an unloaded scene.
            foreach (GameObject go in objects)
            {
                go.destroyed = go.transform.destroyed = true;
            }
            foreach (Component c in components)
            {
                c.destroyed = true;
            }
            objects.Clear();
            components.Clear();
            routines.Clear();
            doomed.Clear();
        }

        static bool Live(Component c)
        {
            return !c.destroyed && c.awoken && c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.on);
        }

        internal static void Attach(GameObject go, Component c)
        {
            c.gameObject = go;
            go.parts.Add(c);
            if (!go.prefab)
            {
                components.Add(c);
                if (!loading && go.activeInHierarchy)
                {
                    Wake(c);
                }
            }
        }

        static void Wake(Component c)
        {
            if (c.destroyed)
            {
                return;
            }
            if (!c.awoken)
            {
                c.awoken = true;
                Call(c, "Awake");
            }
            if (c is Behaviour b && b.on && !b.enableCalled && !c.destroyed && c.gameObject.activeInHierarchy)
            {
                b.enableCalled = true;
                Call(c, "OnEnable");
                if (c is AudioSource source && source.playOnAwake)
                {
                    source.Play();
                }
            }
        }

        internal static void Enable(Behaviour b)
        {
            if (b.awoken && !b.destroyed && b.gameObject.activeInHierarchy && !b.gameObject.prefab)
            {
                Wake(b);
            }
        }

        internal static void Disable(Behaviour b)
        {
            if (b.enableCalled)
            {
                b.enableCalled = false;
                Call(b, "OnDisable");
            }
        }

        internal static void Activate(GameObject go)
        {
            foreach (Component c in go.parts.ToArray())
            {
                if (!go.activeInHierarchy)
                {
                    return;
                }
                Wake(c);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    Activate(child.gameObject);
                }
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.parts.ToArray())
            {
                if (c is Behaviour b)
                {
                    Disable(b);
                }
                Stop(c);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    Deactivate(child.gameObject);
                }
            }
        }

        internal static void Doom(Object o)
        {
            doomed.Add(o);
        }

        static void Kill(Object o)
        {
            if (o.destroyed)
            {
                return;
            }
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray())
                {
                    Kill(child.gameObject);
                }
                foreach (Component c in go.parts.ToArray())
                {
                    Kill(c);
                }
                go.transform.parent = null;
                objects.Remove(go);
                go.destroyed = go.transform.destroyed = true;
            }
            else if (o is Component c)
            {
                if (c is Behaviour b)
                {
                    Disable(b);
                }
                // A destroyed behaviour gets OnDisable here but never OnDestroy, which Unity also
                // sends.
                c.destroyed = true;
                c.gameObject.parts.Remove(c);
                components.Remove(c);
                Stop(c);
            }
        }

        /// <summary>Calls a message (Awake, Update, OnTriggerEnter…) by name, private or public; an exception is logged.</summary>
        internal static void Call(Component c, string name, object arg = null)
        {
            Type type = c.GetType();
            if (!messages.TryGetValue((type, name), out MethodInfo m))
            {
                m = messages[(type, name)] = c is MonoBehaviour
                    ? type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    : null;
            }
            if (m == null)
            {
                return;
            }
            try
            {
                m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Print("error: " + e.InnerException.GetType().Name + " in " + type.Name + "." + name + ": " + e.InnerException.Message);
            }
        }

        internal static void Send(GameObject go, string name, object arg)
        {
            foreach (Component c in go.parts.ToArray())
            {
                if (Live(c))
                {
                    Call(c, name, arg);
                }
            }
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine r = new Coroutine { owner = owner, routine = routine };
            Step(r);
            return r;
        }

        static void Step(Coroutine r)
        {
            bool more;
            try
            {
                more = !r.owner.destroyed && r.owner.gameObject.activeInHierarchy && r.routine.MoveNext();
            }
            catch (Exception e)
            {
                Print("error: " + e.GetType().Name + " in " + r.owner.GetType().Name + " coroutine: " + e.Message);
                more = false;
            }
            if (!more || r.done || r.owner.destroyed || !r.owner.gameObject.activeInHierarchy)
            {
                r.done = true;
                return;
            }
            object wait = r.routine.Current;
            r.frame = FrameCount;
            r.inPhase = resuming;
            r.until = wait is WaitForSeconds s ? ScaledTime + s.seconds
                : wait is WaitForSecondsRealtime real ? RealTime + real.seconds : 0;
            r.kind = wait is WaitForSeconds ? 1 : wait is WaitForSecondsRealtime ? 2 : wait is WaitForEndOfFrame ? 3 : 0;
            routines.Add(r);
        }

        static bool Ready(Coroutine r)
        {
            if (r.done || (r.inPhase && r.frame == FrameCount))
            {
                return false;
            }
            switch (r.kind)
            {
                case 1: return ScaledTime >= r.until - 1e-6;
                case 2: return RealTime >= r.until - 1e-6;
                // WaitForEndOfFrame resumes in the same frame's coroutine pass, right after Update
                // and Tick, where Unity resumes it after rendering.
                case 3: return true;
                default: return r.frame < FrameCount;
            }
        }

        static void Resume()
        {
            resuming = true;
            List<Coroutine> ready;
            while ((ready = routines.Where(Ready).ToList()).Count > 0)
            {
                foreach (Coroutine r in ready)
                {
                    if (!r.done)
                    {
                        routines.Remove(r);
                        Step(r);
                    }
                }
            }
            resuming = false;
        }

        internal static void Stop(Component owner)
        {
            foreach (Coroutine r in routines)
            {
                if (r.owner == owner)
                {
                    r.done = true;
                }
            }
            routines.RemoveAll(r => r.done);
        }

        /// <summary>Instantiate: copies the object with its children and components, pointing inner references at the copy.</summary>
        internal static T Copy<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject root = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            bool wasLoading = loading;
            loading = true;
            GameObject clone = Clone(root, null, map);
            loading = wasLoading;
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component from && !(from is Transform))
                {
                    // Every instance field declared below Behaviour or Component is copied,
                    // private and unserialized ones included, while Unity's Instantiate copies
                    // only serialized fields and leaves the rest as a new instance has them.
                    for (Type t = from.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                    {
                        foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        {
                            f.SetValue(pair.Value, Map(f.GetValue(from), map));
                        }
                    }
                    if (from is Behaviour b)
                    {
                        ((Behaviour)pair.Value).on = b.on;
                    }
                }
            }
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            if (!loading && clone.activeInHierarchy)
            {
                Activate(clone);
            }
            return (T)map[original];
        }

        static GameObject Clone(GameObject from, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(parent == null ? from.name + "(Clone)" : from.name) { layer = from.layer, tag = from.tag };
            go.SetActive(from.activeSelf);
            go.transform.parent = parent;
            go.transform.localPosition = from.transform.localPosition;
            go.transform.localRotation = from.transform.localRotation;
            go.transform.localScale = from.transform.localScale;
            map[from] = go;
            map[from.transform] = go.transform;
            foreach (Component c in from.parts)
            {
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                map[c] = copy;
                Attach(go, copy);
            }
            foreach (Transform child in from.transform.children)
            {
                Clone(child.gameObject, go.transform, map);
            }
            return go;
        }

        static object Map(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o:
                    return map.TryGetValue(o, out Object m) ? m : o;
                case Array a:
                    Array array = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++)
                    {
                        array.SetValue(Map(a.GetValue(i), map), i);
                    }
                    return array;
                case IList list:
                    IList copy = (IList)Activator.CreateInstance(list.GetType());
                    foreach (object item in list)
                    {
                        copy.Add(Map(item, map));
                    }
                    return copy;
                case IDictionary dictionary:
                    IDictionary table = (IDictionary)Activator.CreateInstance(dictionary.GetType());
                    foreach (DictionaryEntry entry in dictionary)
                    {
                        // Dictionary entries are copied as they are; Unity does not serialize
                        // dictionaries, so its clone would get no copy of them.
                        table[entry.Key] = entry.Value;
                    }
                    return table;
                default:
                    return value;
            }
        }
    }
}
