/*
 * Unity stand-in: the player loop. It keeps the scene's root objects, sends the life-cycle
 * messages (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy, OnBecameVisible,
 * OnBecameInvisible) by name to the most derived declaration, runs coroutines and Invoke on a
 * virtual clock, and loads the scenes that the host program registers. Not the Unity engine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>Unscaled seconds that one frame lasts.</summary>
        public const float Step = 0.02f;

        private static readonly List<GameObject> roots = new List<GameObject>();
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<MonoBehaviour> updaters = new List<MonoBehaviour>();
        private static readonly List<MonoBehaviour> lateUpdaters = new List<MonoBehaviour>();
        private static readonly HashSet<Component> awoken = new HashSet<Component>();
        private static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        private static readonly HashSet<MonoBehaviour> toStart = new HashSet<MonoBehaviour>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<Tuple<MonoBehaviour, string, float>> invokes = new List<Tuple<MonoBehaviour, string, float>>();
        private static readonly List<Object> toDestroy = new List<Object>();
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly Dictionary<Tuple<Type, string, int>, MethodInfo> methods = new Dictionary<Tuple<Type, string, int>, MethodInfo>();
        private static string levelToLoad;

        public static bool Loading { get; private set; }
        public static bool QuitRequested { get; internal set; }
        public static string LoadedLevel { get; private set; }
        /// <summary>Exceptions that scripts threw; Unity logs them and goes on, and so does the host.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        public static IEnumerable<GameObject> Roots() { return roots.Where(r => !r.destroyed).ToList(); }
        internal static void AddRoot(GameObject go) { if (!roots.Contains(go)) roots.Add(go); }
        internal static void RemoveRoot(GameObject go) { roots.Remove(go); }

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        /// <summary>Destroys every object but those kept by DontDestroyOnLoad and builds the scene.</summary>
        public static void LoadLevel(string name)
        {
            levelToLoad = null;
            foreach (GameObject root in roots.ToList())
                if (!root.keepOnLoad && !root.isPrefab)
                    DestroyNow(root);
            invokes.RemoveAll(i => i.Item1.destroyed);
            Loading = true;
            try { scenes[name](); }
            finally { Loading = false; }
            LoadedLevel = name;
            foreach (GameObject root in roots.ToList())
                Refresh(root);
        }

        internal static void RequestLevel(string name) { levelToLoad = name; }

        /// <summary>Marks a tree as a prefab: it never wakes, and Instantiate makes live copies of it.</summary>
        public static GameObject MakePrefab(GameObject go)
        {
            go.isPrefab = true;
            go.activeState = false;
            RemoveRoot(go);
            return go;
        }

        /// <summary>One frame: Start, Update, Invoke, coroutines, LateUpdate, then the deferred destroys and level load.</summary>
        public static void Frame()
        {
            // Each frame moves the clock by the fixed Step of 0.02 unscaled seconds, unlike Unity,
            // where a frame lasts as long as it really takes.
            Time.Advance(Step);
            for (bool any = true; any;)
            {
                any = false;
                foreach (MonoBehaviour b in toStart.ToList())
                    if (b.enabled && b.gameObject.activeState && toStart.Remove(b) && started.Add(b))
                    {
                        any = true;
                        Call(b, "Start", null);
                    }
            }
            foreach (MonoBehaviour b in updaters.ToList())
                if (b.enabled && b.gameObject.activeState && started.Contains(b)) Call(b, "Update", null);
            foreach (var i in invokes.ToList())
                if (i.Item3 <= Time.time && invokes.Remove(i) && !i.Item1.destroyed) Call(i.Item1, i.Item2, null);
            // A coroutine started during Start or Update that yields null is resumed again in this
            // same pass, in the same frame. In Unity it would resume in the next frame.
            foreach (Coroutine c in coroutines.ToList())
                if (!c.Done && Ready(c)) Resume(c);
            foreach (MonoBehaviour b in lateUpdaters.ToList())
                if (b.enabled && b.gameObject.activeState && started.Contains(b)) Call(b, "LateUpdate", null);
            foreach (Object o in toDestroy.ToList()) DestroyNow(o);
            toDestroy.Clear();
            Input.EndFrame();
            if (levelToLoad != null) LoadLevel(levelToLoad);
        }

        /// <summary>Runs frames for that many unscaled seconds, or until the game quits.</summary>
        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds && !QuitRequested; t += Step) Frame();
        }

        /// <summary>Quits as Unity does: OnApplicationQuit to every live script.</summary>
        public static void Quit()
        {
            // Unlike Unity, quitting only sends OnApplicationQuit; no OnDisable or OnDestroy
            // follows, and the objects stay in place.
            foreach (MonoBehaviour b in behaviours.ToList())
                if (!b.destroyed) Call(b, "OnApplicationQuit", null);
            QuitRequested = true;
        }

        // ---- life cycle ----

        internal static void Added(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                behaviours.Add(mb);
                if (Find(c.GetType(), "Update", 0) != null) updaters.Add(mb);
                if (Find(c.GetType(), "LateUpdate", 0) != null) lateUpdaters.Add(mb);
            }
            if (c.gameObject.activeState) Wake(c);
        }

        internal static void Refresh(GameObject go)
        {
            bool now = go.activeInHierarchy;
            if (now == go.activeState)
            {
                if (now) foreach (Transform child in go.transform.children.ToList()) Refresh(child.gameObject);
                return;
            }
            go.activeState = now;
            if (now)
            {
                foreach (Component c in go.components.ToList()) Wake(c);
                if (!go.activeState) return;
                // This stub sends OnBecameVisible as soon as an object with a Renderer or UI
                // Graphic becomes active, with no camera check. In Unity the message comes only
                // from a Renderer seen by a camera.
                if (Visible(go)) go.SendMessage("OnBecameVisible");
            }
            else
            {
                foreach (Component c in go.components.ToList())
                    if (c is MonoBehaviour mb && awoken.Contains(mb))
                    {
                        toStart.Remove(mb);
                        StopCoroutines(mb, x => true);
                        if (mb.enabled) Call(mb, "OnDisable", null);
                    }
                if (Visible(go)) go.SendMessage("OnBecameInvisible");
            }
            foreach (Transform child in go.transform.children.ToList()) Refresh(child.gameObject);
        }

        private static bool Visible(GameObject go)
        {
            return go.components.Any(c => c is Renderer || c is UI.Graphic);
        }

        private static void Wake(Component c)
        {
            if (c.destroyed || !c.gameObject.activeState) return;
            if (awoken.Add(c)) Call(c, "Awake", null);
            if (c is MonoBehaviour mb && !started.Contains(mb))
            {
                if (Find(c.GetType(), "Start", 0) != null) toStart.Add(mb);
                else started.Add(mb);
            }
            if (c is Behaviour b && b.enabled && c.gameObject.activeState && !c.destroyed) Call(c, "OnEnable", null);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!b.gameObject.activeState || !awoken.Contains(b)) return;
            Call(b, b.enabled ? "OnEnable" : "OnDisable", null);
        }

        internal static void DestroyLater(Object obj) { if (obj != null && !toDestroy.Contains(obj)) toDestroy.Add(obj); }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            GameObject go = obj as GameObject;
            if (go == null && !(obj is Component))
            {
                obj.destroyed = true;
                return;
            }
            if (go == null)
            {
                Component c = (Component)obj;
                if (c is Behaviour b && b.enabled && c.gameObject.activeState && c is MonoBehaviour mb)
                {
                    StopCoroutines(mb, x => true);
                    Call(c, "OnDisable", null);
                }
                Call(c, "OnDestroy", null);
                Forget(c);
                return;
            }
            go.active = false;
            Refresh(go);
            foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
            foreach (Component c in go.components.ToList())
            {
                if (awoken.Contains(c)) Call(c, "OnDestroy", null);
                Forget(c);
            }
            go.destroyed = true;
            if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
            roots.Remove(go);
        }

        private static void Forget(Component c)
        {
            c.destroyed = true;
            awoken.Remove(c);
            if (c is MonoBehaviour mb)
            {
                behaviours.Remove(mb);
                updaters.Remove(mb);
                lateUpdaters.Remove(mb);
                toStart.Remove(mb);
                started.Remove(mb);
                StopCoroutines(mb, x => true);
                CancelInvoke(mb);
            }
        }

        // ---- messages ----

        private static MethodInfo Find(Type type, string name, int args)
        {
            var key = Tuple.Create(type, name, args);
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(flags).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args);
            methods[key] = found;
            return found;
        }

        /// <summary>Calls a message method by name, with one argument or none; what it throws is logged.</summary>
        public static object Call(Component target, string name, object value)
        {
            MethodInfo m = value != null ? Find(target.GetType(), name, 1) ?? Find(target.GetType(), name, 0) : Find(target.GetType(), name, 0) ?? Find(target.GetType(), name, 1);
            if (m == null) return null;
            object[] args = m.GetParameters().Length == 1 ? new[] { value } : null;
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Log(e.InnerException); return null; }
        }

        private static void Log(Exception e)
        {
            Errors.Add(e);
            Console.Error.WriteLine(e);
        }

        // ---- coroutines and Invoke ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Console.Error.WriteLine("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { Owner = owner, Routine = routine, MethodName = methodName };
            c.Stack.Push(routine);
            coroutines.Add(c);
            Resume(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in coroutines.Where(c => c.Owner == (object)owner && which(c)).ToList())
            {
                c.Done = true;
                coroutines.Remove(c);
            }
        }

        private static bool Ready(Coroutine c)
        {
            if (c.Waiting is WaitForSeconds) return Time.time >= c.ResumeAt;
            if (c.Waiting is Coroutine other) return other.Done;
            // Any yielded value other than WaitForSeconds or a Coroutine waits exactly one pass,
            // whatever its type. In Unity, WaitForEndOfFrame, for example, resumes after
            // LateUpdate in the same frame.
            return true;
        }

        private static void Resume(Coroutine c)
        {
            while (!c.Done && c.Stack.Count > 0)
            {
                IEnumerator top = c.Stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Log(e); more = false; c.Stack.Clear(); }
                if (c.Done) return;
                if (!more) { if (c.Stack.Count > 0) c.Stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { c.Stack.Push(nested); continue; }
                c.Waiting = y;
                if (y is WaitForSeconds w) c.ResumeAt = Time.time + w.seconds;
                return;
            }
            c.Done = true;
            coroutines.Remove(c);
        }

        internal static void Invoke(MonoBehaviour owner, string name, float time)
        {
            invokes.Add(Tuple.Create(owner, name, Time.time + time));
        }

        internal static void CancelInvoke(MonoBehaviour owner) { invokes.RemoveAll(i => i.Item1 == (object)owner); }
    }

    /// <summary>Instantiate: copies a tree with its components' fields; references into the tree point into the copy.</summary>
    internal static class Cloner
    {
        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = Copy(original, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component c) CopyFields(c, (Component)pair.Value, map);
            Host.Refresh(copy);
            return copy;
        }

        private static GameObject Copy(GameObject original, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(original.name) { active = original.active, activeState = false, layer = original.layer, tag = original.tag, isStatic = original.isStatic };
            map[original] = go;
            map[original.transform] = go.transform;
            foreach (Component c in original.components.Skip(1))
            {
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = go;
                go.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in original.transform.children)
            {
                GameObject cc = Copy(child.gameObject, map);
                Host.RemoveRoot(cc);
                cc.transform.parentTransform = go.transform;
                go.transform.children.Add(cc.transform);
            }
            return go;
        }

        private static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            bool engine = from.GetType().Assembly == typeof(Object).Assembly;
            for (Type t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType) || f.IsDefined(typeof(NonSerializedAttribute))) continue;
                    if (!engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
                    if (f.Name.Contains("gameObject") || f.Name == "parentTransform" || f.Name == "children") continue;
                    f.SetValue(to, MapValue(f.GetValue(from), map));
                }
            if (!(to is Transform)) Host.Added(to);
        }

        private static object MapValue(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (map.TryGetValue(value, out object mapped)) return mapped;
            if (value is Array a && a.GetType().GetElementType().IsClass && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
            {
                Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(MapValue(a.GetValue(i), map), i);
                return n;
            }
            if (value is IList list && value.GetType().IsGenericType && typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0]))
            {
                IList n = (IList)Activator.CreateInstance(value.GetType());
                foreach (object o in list) n.Add(MapValue(o, map));
                return n;
            }
            // Other reference values are handed over as they are, so a copy shares its List<int>
            // or serializable object with the original. Unity's Instantiate serializes such data,
            // and the copy gets its own.
            return value;
        }
    }
}
