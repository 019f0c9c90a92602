// Stand-in for the Unity engine's object model (Object, GameObject, Component, Transform,
// MonoBehaviour): not the engine, only the lifecycle, hierarchy and messages the game's scripts use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;
        internal virtual bool dead => destroyed;

        // As in Unity, a destroyed object equals null and is false as a bool.
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.dead;
        public static bool operator ==(Object a, Object b) => a || b ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Only a GameObject is queued here. A Component passed in stays where it is, unlike Unity,
        /// which removes it from its GameObject.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go) Engine.doomed.Add(go);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj is GameObject go) Engine.destroyNow(go);
        }

        /// <summary>
        /// A Component argument is ignored here, unlike Unity, which keeps that component's
        /// GameObject across loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            if (target is GameObject go) go.kept = true;
        }

        public static GameObject Instantiate(GameObject original)
        {
            GameObject copy = clone(original, null);
            Engine.refresh(copy);
            return copy;
        }

        static GameObject clone(GameObject original, Transform parent)
        {
            var copy = new GameObject(parent == null ? original.name + "(Clone)" : original.name) { activeSelf = original.activeSelf };
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.attach(parent);
            // Components are copied field by field, so a reference into the original's hierarchy
            // still points into the original. Unity remaps such references to the copy.
            foreach (Component c in original.components) copy.components.Add(c.copy(copy));
            foreach (Transform child in original.transform.children) clone(child.gameObject, copy.transform);
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool live, kept;
        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool live)
        {
            this.name = name;
            this.live = live;
            transform = new Transform { gameObject = this };
            if (live) Engine.objects.Add(this);
        }

        public void SetActive(bool value)
        {
            if (value == activeSelf || destroyed) return;
            activeSelf = value;
            Engine.print(this, value ? "shown" : "hidden");
            Engine.refresh(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            Engine.refresh(this);
            return c;
        }

        /// <summary>
        /// The Transform is never added to this list, so GetComponent&lt;Transform&gt;() gives null
        /// here. Unity returns the object's Transform.
        /// </summary>
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Only an exact name matches, so a path such as "a/b" finds nothing here. Unity's Find
        /// accepts a hierarchy path.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        /// <summary>Calls the method of that name on each component, private ones too; a missing
        /// argument takes the parameter's default.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                MethodInfo m = c.GetType().GetMethod(methodName, Engine.methods);
                if (m == null) continue;
                ParameterInfo[] ps = m.GetParameters();
                m.Invoke(c, BindingFlags.DoNotWrapExceptions, null,
                    ps.Length == 0 ? null : new[] { value == null ? ps[0].DefaultValue : Convert.ChangeType(value, ps[0].ParameterType) }, null);
                received = true;
            }
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal override bool dead => gameObject.destroyed;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component copy(GameObject to)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = to;
            if (c is MonoBehaviour m) m.awoken = m.on = m.started = false;
            return c;
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            // Only parent offsets add up here, and the parent's scale is ignored. In Unity, the
            // parent's scale also affects the world position.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform p)
        {
            // The local position stays as it was, unlike Unity's SetParent(Transform), which keeps
            // the world position.
            attach(p);
            Engine.refresh(gameObject);
        }

        internal void attach(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, on, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(c);
            Engine.step(c);
            return c;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) routine.done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in Engine.coroutines) if (c.owner == this) c.done = true;
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal double wake;
        internal int frame;
        internal bool done;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame { }
}
