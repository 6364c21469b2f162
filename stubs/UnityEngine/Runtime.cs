// Stand-in for the Unity engine's player loop: object lifetime, messages by name, coroutines,
// Instantiate's cloning and the filling of serialized fields. StandIn.RunFrame runs one frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>The stand-in's own calls: one frame of the engine, and a reset for tests.</summary>
    public static class StandIn
    {
        public const float FrameTime = 1f / 60f;

        /// <summary>Runs one frame of 1/60 s in the engine's order.</summary>
        public static void RunFrame()
        {
            Time.Advance();
            SceneManagement.SceneManager.RunPendingLoad();
            foreach (var b in Runtime.Live()) Runtime.EnsureStarted(b);
            // FixedUpdate runs exactly once per frame here. Unity runs it zero, one or several
            // times a frame, once for each elapsed fixed timestep (0.02 s by default).
            foreach (var b in Runtime.Live()) if (Runtime.Ready(b)) Messages.Send(b, "FixedUpdate");
            foreach (var b in Runtime.Live())
                if (Runtime.Ready(b)) { Runtime.EnsureStarted(b); Messages.Send(b, "Update"); }
            Coroutines.Step();
            foreach (var b in Runtime.Live()) if (Runtime.Ready(b) && b.started) Messages.Send(b, "LateUpdate");
            DG.Tweening.DOTween.Step(Time.deltaTime);
            Runtime.RunPendingDestroys();
            Input.EndFrame();
        }

        /// <summary>Drops every object, tween, coroutine and scene, and clears time, input and loaded prefs.</summary>
        public static void Reset()
        {
            foreach (var go in Runtime.objects.ToArray()) if (go.transform.parent == null) Runtime.DestroyNow(go);
            Runtime.objects.Clear();
            Runtime.behaviours.Clear();
            Runtime.pendingDestroys.Clear();
            Coroutines.Clear();
            DG.Tweening.DOTween.Clear();
            Time.Reset();
            Input.Reset();
            PlayerPrefs.Unload();
            AndroidJavaObject.Calls.Clear();
            SceneManagement.SceneManager.Reset();
        }
    }

    internal static class Runtime
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<(Object obj, float at)> pendingDestroys = new List<(Object, float)>();

        internal static MonoBehaviour[] Live() => behaviours.ToArray();

        internal static bool Ready(MonoBehaviour b) => !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy;

        internal static void EnsureStarted(MonoBehaviour b)
        {
            if (b.started || !Ready(b)) return;
            b.started = true;
            Messages.Send(b, "Start");
        }

        internal static Component Create(Type type, GameObject go)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = go;
            go.components.Add(c);
            return c;
        }

        internal static void Added(Component c)
        {
            if (!(c is MonoBehaviour m)) return;
            behaviours.Add(m);
            if (c.gameObject.activeInHierarchy) Wake(m);
        }

        static void Wake(MonoBehaviour m)
        {
            if (!m.awoken)
            {
                m.awoken = true;
                Messages.Send(m, "Awake");
            }
            if (!m.destroyed && m.enabled && m.gameObject.activeInHierarchy) Messages.Send(m, "OnEnable");
        }

        /// <summary>Passes activation or deactivation down the children that are active themselves.</summary>
        internal static void ActiveChanged(GameObject go, bool active)
        {
            foreach (var c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour m) || m.destroyed) continue;
                if (active) Wake(m);
                else if (m.awoken)
                {
                    if (m.enabled) Messages.Send(m, "OnDisable");
                    Coroutines.StopAll(m);
                }
            }
            foreach (var child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) ActiveChanged(child.gameObject, active);
        }

        internal static void DestroyLater(Object obj)
        {
            if (obj is object) pendingDestroys.Add((obj, 0));
        }

        internal static void RunPendingDestroys()
        {
            var now = pendingDestroys.ToArray();
            pendingDestroys.Clear();
            foreach (var (obj, _) in now) DestroyNow(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) ActiveChanged(go, false);
                go.transform.parentValue?.children.Remove(go.transform);
                go.transform.parentValue = null;
                Destroyed(go);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour m && m.awoken)
                {
                    if (m.enabled && c.gameObject.activeInHierarchy) Messages.Send(m, "OnDisable");
                    Messages.Send(m, "OnDestroy");
                    Coroutines.StopAll(m);
                }
                // A Transform passed in here is removed like any other component. Unity refuses to
                // destroy a Transform on its own and logs an error instead.
                c.gameObject.components.Remove(c);
                behaviours.Remove(c as MonoBehaviour);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }

        static void Destroyed(GameObject go)
        {
            foreach (var c in go.components)
                if (c is MonoBehaviour m && m.awoken && !m.destroyed)
                {
                    Messages.Send(m, "OnDestroy");
                    Coroutines.StopAll(m);
                }
            foreach (var child in go.transform.children.ToArray()) Destroyed(child.gameObject);
            foreach (var c in go.components)
            {
                c.destroyed = true;
                if (c is MonoBehaviour m) behaviours.Remove(m);
            }
            go.destroyed = true;
            objects.Remove(go);
        }
    }

    /// <summary>Finds a message by name at any access level, inherited or overridden, and calls it.</summary>
    internal static class Messages
    {
        static readonly Dictionary<(Type, string, bool), MethodInfo> cache = new Dictionary<(Type, string, bool), MethodInfo>();

        /// <summary>With an argument the overload with one parameter, without it the one with none; else the one there is.</summary>
        static MethodInfo Find(Type type, string name, bool withArg)
        {
            if (cache.TryGetValue((type, name, withArg), out var found)) return found;
            MethodInfo other = null;
            for (var t = type; t != null && found == null; t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod)
                    {
                        if ((m.GetParameters().Length == 1) == withArg) { found = m; break; }
                        other ??= m;
                    }
            return cache[(type, name, withArg)] = found ?? other;
        }

        internal static void Send(MonoBehaviour target, string name, object arg = null) => Call(target, name, arg);

        internal static void Call(object target, string name, object arg = null)
        {
            var m = Find(target.GetType(), name, arg != null);
            if (m == null) return;
            object result;
            try
            {
                result = m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return;
            }
            if (result is IEnumerator routine && target is MonoBehaviour mb) mb.StartCoroutine(routine);
        }
    }

    internal static class Coroutines
    {
        static readonly List<Coroutine> running = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            running.Add(c);
            Advance(c);
            return c;
        }

        internal static void Stop(Coroutine c)
        {
            if (c == null) return;
            c.done = true;
            running.Remove(c);
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (var c in running.ToArray()) if (c.owner == (object)owner) Stop(c);
        }

        internal static void Clear()
        {
            running.Clear();
        }

        internal static void Step()
        {
            foreach (var c in running.ToArray())
                if (!c.done && Waited(c)) Advance(c);
        }

        static bool Waited(Coroutine c)
        {
            if (c.frame >= Time.frameCount) return false;
            switch (c.waitFor)
            {
                case WaitForSeconds _: return Time.time >= c.until;
                case AsyncOperation op: return op.isDone;
                case Coroutine inner: return inner.done;
                // Any yielded value this switch does not name resumes on the next frame after
                // Update, the same as null. That includes Unity's WaitForEndOfFrame and
                // WaitForFixedUpdate if they reach this point. Unity resumes those at the end of
                // the same frame and after FixedUpdate respectively.
                default: return true;
            }
        }

        static void Advance(Coroutine c)
        {
            while (c.stack.Count > 0)
            {
                var top = c.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    break;
                }
                if (c.done) return;
                if (!moved)
                {
                    c.stack.Pop();
                    continue;
                }
                var current = top.Current;
                if (current is IEnumerator nested) { c.stack.Push(nested); continue; }
                if (current is Coroutine inner && inner.done) continue;
                c.waitFor = current;
                c.frame = Time.frameCount;
                if (current is WaitForSeconds w) c.until = Time.time + w.seconds;
                return;
            }
            Stop(c);
        }
    }

    /// <summary>Instantiate: clones the whole hierarchy as the engine does with its serialized fields.</summary>
    internal static class Cloner
    {
        internal static GameObject Clone(GameObject original, Transform parent)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component from, Component to)>();
            var root = CloneTree(original, map, pairs);
            root.name = original.name + "(Clone)";
            foreach (var (from, to) in pairs) Serialized.Copy(from, to, map);
            foreach (var (_, to) in pairs) if (to is MonoBehaviour m) Runtime.behaviours.Add(m);
            if (parent != null)
            {
                root.transform.parentValue = parent;
                parent.children.Add(root.transform);
            }
            if (root.activeInHierarchy) Runtime.ActiveChanged(root, true);
            return root;
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var t = (Transform)Activator.CreateInstance(src.transform.GetType(), true);
            var go = new GameObject(src.name, t) { layer = src.layer, tag = src.tag };
            if (!src.activeSelf) go.SetActive(false);
            map[src] = go;
            map[src.transform] = t;
            pairs.Add((src.transform, t));
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var copy = Runtime.Create(c.GetType(), go);
                map[c] = copy;
                pairs.Add((c, copy));
            }
            foreach (var child in src.transform.children)
            {
                var ct = CloneTree(child.gameObject, map, pairs).transform;
                ct.parentValue = t;
                t.children.Add(ct);
            }
            return go;
        }
    }

    /// <summary>
    /// The engine's serialized fields: public or [SerializeField] fields of serializable types. A new
    /// component gets blank values where a scene or prefab would have set them.
    /// </summary>
    internal static class Serialized
    {
        static readonly Assembly engine = typeof(Object).Assembly;

        internal static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && Serializable(f.FieldType))
                        yield return f;
        }

        /// <summary>
        /// Two kinds of type pass this check although Unity does not serialize them. Any value type
        /// passes, including a struct without [Serializable]. Nested containers also pass: an array
        /// of arrays, or a List of Lists.
        /// </summary>
        static bool Serializable(Type t) =>
            t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsArray && Serializable(t.GetElementType())
            || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0])
            || t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly;

        internal static void Copy(object from, object to, Dictionary<object, object> map)
        {
            foreach (var f in Fields(from.GetType())) f.SetValue(to, Value(f.GetValue(from), map));
            if (from is Transform ft)
            {
                var tt = (Transform)to;
                tt.localPosition = ft.localPosition;
                tt.localRotation = ft.localRotation;
                tt.localScale = ft.localScale;
            }
            if (from is Behaviour fb) ((Behaviour)to).enabled = fb.enabled;
        }

        static object Value(object v, Dictionary<object, object> map)
        {
            switch (v)
            {
                case null: return null;
                case string _: return v;
                case Object o: return map.TryGetValue(o, out var mapped) ? mapped : o;
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(Value(a.GetValue(i), map), i);
                    return arr;
                case IList list:
                    var copy = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var item in list) copy.Add(Value(item, map));
                    return copy;
            }
            if (v.GetType().IsValueType) return v;
            var plain = RuntimeHelpers.GetUninitializedObject(v.GetType());
            // Every instance field of a nested plain object is copied, public or private,
            // serialized or not, and its constructor and field initializers are skipped. Unity's
            // Instantiate carries over only the serialized fields of such an object.
            foreach (var f in v.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                f.SetValue(plain, Value(f.GetValue(v), map));
            return plain;
        }

        /// <summary>Blank values for a new component's serialized fields, as a scene or prefab would hold.</summary>
        internal static void Fill(Component c)
        {
            if (c.GetType().Assembly != engine) FillFields(c, c.transform);
        }

        static bool Plain(Type t) => Serializable(t) && t.IsClass && t != typeof(string) && !t.IsArray && !t.IsGenericType && !typeof(Object).IsAssignableFrom(t);

        internal static void FillFields(object target, Transform owner)
        {
            foreach (var f in Fields(target.GetType()))
            {
                var v = f.GetValue(target);
                if (v == null) f.SetValue(target, v = Blank(f.FieldType, f.Name, owner));
                if (v != null && Plain(f.FieldType)) FillFields(v, owner);
            }
        }

        static object Blank(Type t, string name, Transform owner)
        {
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
            if (t.IsGenericType) return Activator.CreateInstance(t);
            if (t == typeof(string)) return string.Empty;
            if (Plain(t)) return Activator.CreateInstance(t, true);
            if (t.Assembly != engine || t.IsAbstract || owner == null) return null;
            // Unity leaves an unassigned GameObject or component reference null. Here a new child
            // object, named after the field, is created under the owner and handed back: as the
            // GameObject itself, as its transform, or as a freshly added component. Other engine
            // types get a new asset named after the field, where Unity also leaves null.
            if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
            {
                var go = typeof(Transform).IsAssignableFrom(t) ? new GameObject(name, (Transform)Activator.CreateInstance(t, true)) : new GameObject(name);
                go.transform.SetParent(owner, false);
                return t == typeof(GameObject) ? go : typeof(Transform).IsAssignableFrom(t) ? go.transform : (object)go.AddComponent(t);
            }
            var asset = (Object)Activator.CreateInstance(t, true);
            asset.name = name;
            return asset;
        }
    }
}
