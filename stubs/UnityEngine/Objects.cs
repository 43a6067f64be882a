/*
 * Unity stand-in: objects, the GameObject tree, components and transforms. Not the Unity engine:
 * a plain model that lets the game's scripts run on the console. Transforms carry position and
 * scale (no rotation in the hierarchy); life-cycle messages are sent by Host.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string objectName = string.Empty;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return other is Object o ? this == o : (other == null && destroyed); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name; }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        public static Object Instantiate(Object original)
        {
            if (original is GameObject go) return Cloner.Clone(go);
            if (original is Component c) return Cloner.Clone(c.gameObject).GetComponent(c.GetType());
            // Any other object, such as a material or a sprite, comes back as the same instance,
            // whereas Unity returns a new copy.
            return original;
        }

        public static void Destroy(Object obj) { Host.DestroyLater(obj); }
        public static void DestroyImmediate(Object obj) { Host.DestroyNow(obj); }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj is Component c ? c.gameObject : obj as GameObject;
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject root in Host.Roots())
                foreach (T found in root.GetComponentsInChildren<T>())
                    return found;
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool activeState;      // the activeInHierarchy that the last life-cycle pass saw
        internal bool keepOnLoad;
        internal bool isPrefab;

        public int layer;
        public bool isStatic;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            // Every new object gets a RectTransform here, whereas a plain GameObject in Unity gets
            // only a Transform.
            components.Add(new RectTransform { gameObject = this });
            Host.AddRoot(this);
            activeState = activeInHierarchy;
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !active) return false;
                Transform parent = transform.parent;
                return parent != null ? parent.gameObject.activeInHierarchy : !isPrefab && !Host.Loading;
            }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Host.Refresh(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return transform;
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            Host.Added(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        private static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            found.AddRange(go.GetComponents<T>());
            foreach (Transform child in go.transform.children.ToList())
                Collect(child.gameObject, includeInactive, found);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null && t.gameObject.activeInHierarchy) return c;
            }
            return default(T);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null); }

        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToList())
                if (!c.destroyed)
                    Host.Call(c, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
        public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 local;
        internal Vector3 scale = Vector3.one;
        public Vector3 eulerAngles;

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        public Transform Find(string childName)
        {
            Transform t = this;
            foreach (string part in childName.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public Transform FindChild(string childName) { return Find(childName); }

        public void SetParent(Transform newParent) { SetParent(newParent, true); }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            Vector3 worldScale = lossyScale;
            if (parentTransform != null) parentTransform.children.Remove(this);
            else Host.RemoveRoot(gameObject);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
            else Host.AddRoot(gameObject);
            if (worldPositionStays)
            {
                Vector3 ps = newParent != null ? newParent.lossyScale : Vector3.one;
                scale = new Vector3(Div(worldScale.x, ps.x), Div(worldScale.y, ps.y), Div(worldScale.z, ps.z));
                position = world;
            }
            Host.Refresh(gameObject);
        }

        private static float Div(float a, float b) { return b == 0 ? a : a / b; }

        public void SetAsFirstSibling()
        {
            if (parentTransform == null) return;
            parentTransform.children.Remove(this);
            parentTransform.children.Insert(0, this);
        }

        public Vector3 localPosition { get { return local; } set { local = value; } }
        public Vector3 localScale { get { return scale; } set { scale = value; } }
        public Vector3 lossyScale { get { return parentTransform == null ? scale : Vector3.Scale(parentTransform.lossyScale, scale); } }

        public Vector3 position
        {
            get { return parentTransform == null ? local : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, local); }
            set
            {
                if (parentTransform == null) { local = value; return; }
                Vector3 ps = parentTransform.lossyScale, d = value - parentTransform.position;
                local = new Vector3(Div(d.x, ps.x), Div(d.y, ps.y), Div(d.z, ps.z));
            }
        }

        public Quaternion rotation
        {
            get { return Quaternion.Euler(eulerAngles); }
            set { eulerAngles = value.eulerAngles; }
        }

        /// <summary>
        /// The offset is added to the local position, so under a parent scaled by 2 the object
        /// moves twice as far in world space, whereas Unity's Translate moves by the given amount
        /// along the object's own axes.
        /// </summary>
        public void Translate(float x, float y, float z) { local += new Vector3(x, y, z); }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 offsetMin;
        public Vector2 offsetMax;

        /// <summary>
        /// Here this is just the local position, whereas in Unity it is measured from the anchor
        /// reference point inside the parent.
        /// </summary>
        public Vector2 anchoredPosition { get { return local; } set { local = new Vector3(value.x, value.y, local.z); } }
        /// <summary>
        /// The rectangle comes only from sizeDelta and pivot, ignoring anchors and the parent's
        /// size, whereas Unity stretches it by the anchor span; the offsetMin and offsetMax fields
        /// above are also plain fields that change nothing.
        /// </summary>
        public Rect rect { get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); } }

        /// <summary>The world point at the middle of the rectangle, where the host's clicks land.</summary>
        public Vector3 WorldCenter()
        {
            return position + Vector3.Scale(lossyScale, (Vector3)rect.center);
        }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                Host.EnabledChanged(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine, null); }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            IEnumerator routine = Host.Call(this, methodName, value) as IEnumerator;
            return routine == null ? null : Host.StartCoroutine(this, routine, methodName);
        }

        public void StopCoroutine(IEnumerator routine) { Host.StopCoroutines(this, c => c.Routine == routine); }
        public void StopCoroutine(Coroutine routine) { Host.StopCoroutines(this, c => c == routine); }
        public void StopCoroutine(string methodName) { Host.StopCoroutines(this, c => c.MethodName == methodName); }
        public void StopAllCoroutines() { Host.StopCoroutines(this, c => true); }

        public void Invoke(string methodName, float time) { Host.Invoke(this, methodName, time); }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour Owner;
        internal IEnumerator Routine;
        internal string MethodName;
        internal readonly Stack<IEnumerator> Stack = new Stack<IEnumerator>();
        internal object Waiting;
        internal float ResumeAt;
        internal bool Done;
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }

    /// <summary>
    /// This attribute and the ones below drop their arguments; Unity's RangeAttribute keeps min and
    /// max as readable fields.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }

    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// The types are not kept, and AddComponent adds no required component, whereas Unity adds
        /// the listed components when it adds the class.
        /// </summary>
        public RequireComponent(Type a) { }
        public RequireComponent(Type a, Type b) { }
        public RequireComponent(Type a, Type b, Type c) { }
    }
}
