// Stand-in for the Unity engine's object model: Object with Unity's null, GameObject, Component,
// Behaviour, MonoBehaviour and Transform. Not the engine: lifecycle calls go through Scene.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value ?? ""; } }

        internal static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

        // Unity's null: a destroyed object equals null and converts to false.
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }
        /// <summary>
        /// Returns the bare name, whereas Unity appends the type in parentheses.
        /// </summary>
        public override string ToString() { return name; }
        internal object MemberwiseCloneOf() { return MemberwiseClone(); }

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj) { if (!IsNull(obj)) Scene.pendingDestroy.Add(obj); }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            // Marks the root of whatever object is given; Unity applies this only to root objects
            // and warns otherwise.
            if (go != null) go.transform.root.gameObject.persistent = true;
        }

        public static Object Instantiate(Object original)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = original as GameObject;
            // A non-GameObject is copied member by member on its own; Unity's Instantiate of a
            // component clones its whole GameObject and returns the copied component.
            if (go == null) return (Object)original.MemberwiseClone();
            GameObject clone = Scene.Clone(go);
            clone.name = go.name + "(Clone)";
            Scene.Sync(clone);
            return clone;
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Scene.objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is T t) found.Add(t);
            return found.ToArray();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] all = FindObjectsOfType<T>();
            return all.Length > 0 ? all[0] : null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, inScene, persistent;
        /// <summary>
        /// Any string is taken; Unity throws when the tag is not defined in its tag manager.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform { get; internal set; }
        public GameObject gameObject { get { return this; } }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            inScene = !Resources.building;
            if (inScene) Scene.objects.Add(this);
        }

        internal void Attach(Component c) { c.gameObject = this; components.Add(c); }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Scene.Sync(this);
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            Scene.Sync(this);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public T[] GetComponents<T>() { return components.FindAll(c => c is T && !c.destroyed).ConvertAll(c => (T)(object)c).ToArray(); }

        // The components of type T on this object and its active descendants.
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>(GetComponents<T>());
            foreach (Transform child in transform.Children())
                if (child.gameObject.activeSelf) found.AddRange(child.gameObject.GetComponentsInChildren<T>());
            return found.ToArray();
        }

        public static GameObject Find(string name)
        {
            // Matches the whole name only; Unity's Find also accepts a slash-separated path
            // through the hierarchy.
            foreach (GameObject go in Scene.objects)
                if (go.name == name && go.activeInHierarchy && !go.destroyed) return go;
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Scene.objects)
                if (go.tag == tag && go.activeInHierarchy && !go.destroyed) return go;
            return null;
        }

        // Calls the named method on every component of this object that has it.
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
                received |= Scene.CallNamed(c, methodName, value);
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void BroadcastMessage(string methodName, object value = null)
        {
            foreach (Component c in components.ToArray()) Scene.CallNamed(c, methodName, value);
            foreach (Transform child in transform.Children()) child.gameObject.BroadcastMessage(methodName, value);
        }
    }

    public class Component : Object
    {
        internal bool awoken;
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
        public void BroadcastMessage(string methodName, object value = null) { gameObject.BroadcastMessage(methodName, value); }
        // Called on a fresh copy made by Instantiate, to drop state that must not be shared.
        internal virtual void Cloned() { awoken = false; }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool live, started;
        public bool enabled
        {
            get { return isEnabled; }
            set { if (isEnabled == value) return; isEnabled = value; if (gameObject != null) Scene.Sync(gameObject); }
        }
        internal override void Cloned() { base.Cloned(); live = false; started = false; }
    }

    public class MonoBehaviour : Behaviour
    {
        // Calls the named method after time seconds of scaled time.
        public void Invoke(string methodName, float time)
        {
            Scene.invokes.Add(new Scene.Pending { owner = this, method = methodName, at = Time.time + time });
        }

        // A named method is called; when it returns an IEnumerator it runs as a coroutine.
        public Coroutine StartCoroutine(string methodName)
        {
            // Returns null where Unity returns a Coroutine handle.
            Scene.CallNamed(this, methodName, null);
            return null;
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = this, routine = routine };
            Scene.coroutines.Add(c);
            c.Step();
            return c;
        }

        public void StopAllCoroutines() { Scene.coroutines.RemoveAll(c => c.owner == this); }
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        // Plain hierarchy: a world position is the parent's plus the local one; rotations and
        // scales are not composed.
        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }
        public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }

        public void SetParent(Transform newParent)
        {
            if (newParent == parentTransform) return;
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            position = world;
            if (gameObject.inScene) Scene.Sync(gameObject);
        }

        internal void Detach() { parentTransform?.children.Remove(this); parentTransform = null; }
        internal void SetParentQuiet(Transform newParent) { parentTransform = newParent; newParent.children.Add(this); }
        internal List<Transform> Children() { return new List<Transform>(children); }

        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return Children().GetEnumerator(); }

        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            float yaw = (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI);
            float pitch = (float)(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI);
            rotation = Quaternion.Euler(pitch, yaw, 0);
        }

        internal override void Cloned() { base.Cloned(); parentTransform = null; children = new List<Transform>(); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }
}
