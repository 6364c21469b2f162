// Stand-in for UnityEngine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// ScriptableObject): only what the game's scripts call, with the engine's lifetime rules.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string nameValue;

        public string name
        {
            get => this is Component c ? c.gameObject.name : nameValue;
            set { if (this is Component c) c.gameObject.name = value; else nameValue = value; }
        }

        public static implicit operator bool(Object o) => o != null;

        public static bool operator ==(Object x, Object y)
        {
            bool xn = x is null || x.destroyed, yn = y is null || y.destroyed;
            return xn || yn ? xn && yn : ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) => !(x == y);
        public override bool Equals(object other) => other is Object o ? this == o : other is null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        /// <summary>
        /// Only the name is returned. Unity's ToString adds the type in parentheses after the name,
        /// as in "Player (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() => name;

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var go = original as GameObject ?? (original as Component)?.gameObject;
            var clone = Cloner.Clone(go, parent);
            return original is GameObject ? clone as T : clone.GetComponent(original.GetType()) as T;
        }

        public static void Destroy(Object obj) => Runtime.DestroyLater(obj);
        public static void DestroyImmediate(Object obj) => Runtime.DestroyNow(obj);

        /// <summary>Only a root object is kept across scene loads, as in the engine.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            // A target that is not a root is ignored silently here. Unity also ignores it, but
            // logs a warning.
            if (go != null && go.transform.parent == null) go.keepOnLoad = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keepOnLoad;
        bool activeSelfValue = true;
        public int layer;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, new Transform()) { }

        /// <summary>With RectTransform among the types the object gets a RectTransform, as in the engine.</summary>
        public GameObject(string name, params Type[] components)
            : this(name, Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform())
        {
            foreach (var t in components) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        internal GameObject(string name, Transform transform)
        {
            this.name = name;
            this.transform = transform;
            transform.gameObject = this;
            components.Add(transform);
            Runtime.objects.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => activeSelfValue;
        public bool activeInHierarchy => activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (value == activeSelfValue) return;
            bool was = activeInHierarchy;
            activeSelfValue = value;
            if (was != activeInHierarchy) Runtime.ActiveChanged(this, !was);
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.Find(c => type.IsInstanceOfType(c) && !c.destroyed);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = Runtime.Create(type, this);
            Serialized.Fill(c);
            Runtime.Added(c);
            return c;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(list, includeInactive);
            return list.ToArray();
        }

        void Collect<T>(List<T> list, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return;
            foreach (var c in components) if (c is T t && !c.destroyed) list.Add(t);
            foreach (Transform child in transform) child.gameObject.Collect(list, includeInactive);
        }

        /// <summary>
        /// The name is compared whole, so an argument such as "Parent/Child" only matches an object
        /// with that exact name. Unity reads the slash as a path down the hierarchy.
        /// </summary>
        public static GameObject Find(string name) =>
            Runtime.objects.Find(o => o.name == name && !o.destroyed && o.activeInHierarchy);

        /// <summary>
        /// A message that no component answers is dropped silently. Unity's SendMessage, with its
        /// default options, logs an error saying the message has no receiver.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour m && !c.destroyed) Messages.Send(m, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        bool enabledValue = true;
        internal bool awoken, started;

        public bool enabled
        {
            get => enabledValue;
            set
            {
                if (value == enabledValue) return;
                enabledValue = value;
                if (awoken && gameObject.activeInHierarchy && this is MonoBehaviour m)
                    Messages.Send(m, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) => Debug.Log(message);
        public Coroutine StartCoroutine(IEnumerator routine) => Coroutines.Start(this, routine);
        public void StopAllCoroutines() => Coroutines.StopAll(this);
    }

    /// <summary>An asset object; CreateInstance runs its Awake and OnEnable as the engine does.</summary>
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            var o = (T)Activator.CreateInstance(typeof(T), true);
            // The instance is named after its type. Unity leaves the name of a newly created
            // ScriptableObject empty.
            o.name = typeof(T).Name;
            Serialized.FillFields(o, null);
            Messages.Call(o, "Awake");
            Messages.Call(o, "OnEnable");
            return o;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RuntimeInitializeOnLoadMethodAttribute : Attribute { }
}
