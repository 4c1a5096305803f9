// Stand-in for the Unity engine, not the engine itself: the object model (objects, components,
// transforms, scripts) in a plain form, written from how the game's scripts call it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Object
    {
        public virtual string name { get; set; } = "";
        internal bool destroyed;

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }
        public override bool Equals(object other) { return base.Equals(other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        // A destroyed object compares equal to null, as the engine's objects do.
        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static void Destroy(Object o) { Engine.Destroy(o); }
        /// <summary>The object itself, or the object that holds the component.</summary>
        static GameObject Holder(Object o) { return o as GameObject ?? ((Component)o).gameObject; }

        /// <summary>
        /// The root is kept even when the call names a child; Unity applies DontDestroyOnLoad only
        /// to root objects and warns otherwise.
        /// </summary>
        public static void DontDestroyOnLoad(Object o) { Holder(o).transform.root.gameObject.keep = true; }
        public static T Instantiate<T>(T original) where T : Object
        {
            return Instantiate(original, Holder(original).transform.position, Quaternion.identity);
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // The rotation argument is ignored here, and the copy takes the original's
            // eulerAngles; Unity gives the copy the rotation passed in.
            return Engine.Copy(original, Holder(original), position);
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal bool active = true, keep, asset, held;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.Register(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        internal bool live { get { return !destroyed && !asset && !held; } }

        void CheckAlive()
        {
            if (destroyed) throw new MissingReferenceException("The object of type 'GameObject' has been destroyed but you are still trying to access it.");
        }

        public void SetActive(bool value)
        {
            CheckAlive();
            if (active == value) return;
            active = value;
            Engine.Refresh(this, !value);
        }

        public T GetComponent<T>() { CheckAlive(); return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            if (includeInactive || activeInHierarchy) found.AddRange(components.OfType<T>());
            foreach (Transform child in transform) found.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
            return found.ToArray();
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            Engine.SerializedDefaults(c);
            components.Add(c);
            if (c is Behaviour b) Engine.Refresh(b);
            return c;
        }

        public static GameObject Find(string name)
        {
            // Only names are compared here, so a slash-separated path matches nothing unless an
            // object is named that way; Unity reads a name with slashes as a path through the
            // hierarchy.
            return Engine.Objects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
        /// <summary>
        /// An undefined tag gives an empty array here; Unity throws for a tag not defined in the
        /// tag manager.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.Objects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        internal virtual Component Clone() { return (Component)MemberwiseClone(); }
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 eulerAngles;
        /// <summary>
        /// rotation and eulerAngles are separate fields here and never update each other; in Unity
        /// they are two views of one rotation.
        /// </summary>
        public Quaternion rotation = Quaternion.identity;

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
            position = world;
        }
        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
        public Vector3 position
        {
            // World position here just adds local positions up the parents; Unity also applies
            // each parent's rotation and scale.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }
        public void Rotate(float x, float y, float z) { eulerAngles += new Vector3(x, y, z); }
        public void Translate(Vector3 by) { localPosition += by; }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get { return isEnabled; }
            set { if (isEnabled == value) return; isEnabled = value; Engine.Refresh(this); }
        }
        public bool isActiveAndEnabled { get { return isEnabled && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, running, started;
        internal List<Coroutine> coroutines = new List<Coroutine>();

        internal override Component Clone()
        {
            var copy = (MonoBehaviour)base.Clone();
            copy.awoken = copy.running = copy.started = false;
            copy.coroutines = new List<Coroutine>();
            return copy;
        }

        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Begin(routine, null); }
        /// <summary>Starts the script's coroutine method of that name, with one argument or none.</summary>
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            object[] args = value == null ? new object[0] : new[] { value };
            return Begin((IEnumerator)Engine.Method(this, methodName, args.Length).Invoke(this, args), methodName);
        }
        Coroutine Begin(IEnumerator routine, string methodName)
        {
            var c = new Coroutine { routine = routine, owner = this, methodName = methodName };
            coroutines.Add(c);
            Engine.Step(c);
            return c;
        }
        public void StopCoroutine(IEnumerator routine) { Stop(c => c.routine == routine); }
        // Stops only what was started by that name, not what was started from an enumerator.
        public void StopCoroutine(string methodName) { Stop(c => c.methodName == methodName); }
        void Stop(Predicate<Coroutine> which)
        {
            foreach (var c in coroutines.FindAll(which)) c.done = true;
            coroutines.RemoveAll(which);
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal string methodName;
        internal MonoBehaviour owner;
        internal double wakeAt;
        internal object waitFor;
        internal int steppedFrame = -1;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal int scene;
        public bool allowSceneActivation = true;
        public bool isDone { get; internal set; }
        /// <summary>
        /// progress stays at 0.9 until the load is done; in Unity it climbs from 0 toward 0.9 while
        /// loading.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0.9f; } }
    }
}
