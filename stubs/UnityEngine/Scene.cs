// Stand-in for the Unity engine's player loop: the scene's objects, lifecycle calls found by name,
// coroutines, Invoke, end-of-frame destruction, and a frame runner for the host and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Scene
    {
        internal class Pending { public MonoBehaviour owner; public string method; public float at; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        public static int frameCount;

        // The root objects, in the order they were made.
        public static List<GameObject> Roots()
        {
            return objects.FindAll(go => go.transform.parent == null && !go.destroyed);
        }

        // Runs one frame of the given length in seconds: Start, Update, Invoke, coroutines,
        // LateUpdate, then destruction.
        public static void Frame(float seconds)
        {
            frameCount++;
            Time.unscaledDeltaTime = seconds;
            // The frame length is used as given here, unlike Unity, which caps Time.deltaTime at
            // Time.maximumDeltaTime.
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.unscaledTime += seconds;
            foreach (Behaviour b in Live())
                if (!b.started && b.live) { b.started = true; Call(b, "Start"); }
            foreach (Behaviour b in Live()) if (b.started && b.live) Call(b, "Update");
            foreach (Pending p in invokes.ToArray())
                if (p.at <= Time.time && invokes.Remove(p) && !p.owner.destroyed) CallNamed(p.owner, p.method, null);
            foreach (Coroutine c in coroutines.ToArray())
                if (coroutines.Contains(c) && c.Ready()) c.Step();
            foreach (Behaviour b in Live()) if (b.started && b.live) Call(b, "LateUpdate");
            EndOfFrame();
        }

        // Runs frames of frameSeconds until the given time has passed.
        public static void Run(float seconds, float frameSeconds = 1f / 30)
        {
            for (float t = 0; t < seconds - 1e-4f; t += frameSeconds) Frame(frameSeconds);
        }

        // Drops every object without calls, clears time, PlayerPrefs, the loaded prefabs and the
        // registered scenes.
        public static void Reset()
        {
            foreach (GameObject go in objects) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
            objects.Clear(); pendingDestroy.Clear(); invokes.Clear(); coroutines.Clear();
            Time.timeScale = 1; Time.time = 0; Time.unscaledTime = 0; Time.deltaTime = 0;
            PlayerPrefs.DeleteAll();
            Resources.cache.Clear();
            Application.loadedLevelName = "";
            Application.levels.Clear();
            Application.loading = null;
            Application.openedUrls.Clear();
            RenderSettings.skybox = null;
        }

        static List<Behaviour> Live()
        {
            List<Behaviour> list = new List<Behaviour>();
            foreach (GameObject go in objects.ToArray())
                foreach (Component c in go.components.ToArray())
                    if (c is Behaviour b && b.live) list.Add(b);
            return list;
        }

        static void EndOfFrame()
        {
            while (pendingDestroy.Count > 0)
            {
                Object o = pendingDestroy[0];
                pendingDestroy.RemoveAt(0);
                if (Object.IsNull(o)) continue;
                if (o is GameObject go) DestroyNow(go);
                else if (o is Component c) { Unlive(c); c.gameObject.components.Remove(c); Finish(c); }
                else o.destroyed = true;
            }
            string level = Application.loading;
            Application.loading = null;
            if (level != null && Application.levels.TryGetValue(level, out Action build)) build();
        }

        static void DestroyNow(GameObject go)
        {
            go.transform.Detach();
            foreach (Transform child in go.transform.Children()) DestroyNow(child.gameObject);
            foreach (Component c in go.components.ToArray()) Unlive(c);
            foreach (Component c in go.components.ToArray()) Finish(c);
            go.destroyed = true;
            objects.Remove(go);
        }

        static void Unlive(Component c)
        {
            if (!(c is Behaviour b) || !b.live) return;
            b.live = false;
            // Disabling a script leaves its coroutines running; deactivating its object stops them.
            if (!c.gameObject.activeInHierarchy) StopRoutines(c);
            Call(c, "OnDisable");
        }

        static void Finish(Component c)
        {
            if (c.awoken) Call(c, "OnDestroy");
            c.destroyed = true;
            StopRoutines(c);
            invokes.RemoveAll(p => p.owner == c);
        }

        static void StopRoutines(Component c) { coroutines.RemoveAll(r => r.owner == c); }

        // Brings every component under go in line with its object's activity: Awake once when the
        // object is first active, OnEnable/OnDisable as a behaviour goes live or not.
        internal static void Sync(GameObject go)
        {
            if (!go.inScene || go.destroyed) return;
            bool active = go.activeInHierarchy;
            foreach (Component c in go.components.ToArray())
            {
                if (c.destroyed) continue;
                if (active && !c.awoken) { c.awoken = true; Call(c, "Awake"); }
                if (c is Behaviour b && !c.destroyed)
                {
                    bool want = b.enabled && go.activeInHierarchy;
                    if (want && !b.live) { b.live = true; Call(b, "OnEnable"); }
                    else if (!want) Unlive(b);
                }
            }
            foreach (Transform child in go.transform.Children()) Sync(child.gameObject);
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        static MethodInfo Find(Type type, string name, int parameters)
        {
            if (methods.TryGetValue((type, name + parameters), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == parameters) { found = m; break; }
            methods[(type, name + parameters)] = found;
            return found;
        }

        static void Call(Component c, string name) { CallNamed(c, name, null, false); }

        // Calls a method by name, whatever its access, with value as its one argument when it takes
        // one; an IEnumerator result runs as a coroutine. An exception is logged, as Unity does.
        internal static bool CallNamed(Component c, string name, object value, bool withValue = true)
        {
            MethodInfo m = (withValue ? Find(c.GetType(), name, 1) : null) ?? Find(c.GetType(), name, 0);
            if (m == null) return false;
            try
            {
                object result = m.Invoke(c, m.GetParameters().Length == 1 ? new[] { value } : null);
                if (result is IEnumerator routine && c is MonoBehaviour mb) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Debug.LogError("Exception in " + c.GetType().Name + "." + name + ": " + e.InnerException); }
            return true;
        }

        // Copies a hierarchy with its components; references inside it point at the copies.
        internal static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(original, null, map);
            foreach (Object copy in map.Values)
                if (copy is Component c && !(c is Transform)) Remap(c, map);
            return clone;
        }

        static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            bool building = Resources.building;
            Resources.building = true;
            GameObject copy = new GameObject(original.name) { tag = original.tag, active = original.active };
            Resources.building = building;
            copy.components.Clear();
            foreach (Component c in original.components)
            {
                Component cc = (Component)c.MemberwiseCloneOf();
                cc.Cloned();
                copy.Attach(cc);
                map[c] = cc;
            }
            map[original] = copy;
            copy.transform = (Transform)copy.components[0];
            if (parent != null) copy.transform.SetParentQuiet(parent);
            copy.inScene = !building;
            if (copy.inScene) objects.Add(copy);
            foreach (Transform child in original.transform.Children()) CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
                    else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                    {
                        Array copy = (Array)a.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object me)) copy.SetValue(me, i);
                        f.SetValue(c, copy);
                    }
                }
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        float resumeAt;
        int stepFrame;

        internal bool Ready() { return Scene.frameCount > stepFrame && Time.time >= resumeAt; }

        internal void Step()
        {
            stepFrame = Scene.frameCount;
            resumeAt = 0;
            try
            {
                if (!routine.MoveNext()) { Scene.coroutines.Remove(this); return; }
            }
            catch (Exception e)
            {
                Scene.coroutines.Remove(this);
                Debug.LogError("Exception in coroutine of " + owner.GetType().Name + ": " + e);
                return;
            }
            // Any other yielded value, a nested coroutine included, waits just one frame here,
            // unlike Unity, which waits for a yielded Coroutine or IEnumerator to finish.
            if (routine.Current is WaitForSeconds w) resumeAt = Time.time + w.seconds;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
