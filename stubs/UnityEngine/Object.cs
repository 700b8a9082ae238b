// Stand-in for the Unity engine (UnityEngine), which can't be had here: objects, components,
// transforms and messages by name, only as far as the game's scripts and the host use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static void Destroy(Object obj) { Engine.DestroyLater(obj, 0f); }

        public static void Destroy(Object obj, float t) { Engine.DestroyLater(obj, t); }

        public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }

        /// <summary>Keeps a root object through scene loads.</summary>
        public static void DontDestroyOnLoad(Object target) { ((GameObject)target).persistent = true; }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool persistent;
        bool active = true;
        public int layer;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) { active = value; }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        /// <summary>
        /// The object gets the type's name, as in Unity, but no components, where Unity also adds a
        /// mesh filter, mesh renderer and collider.
        /// </summary>
        public static GameObject CreatePrimitive(PrimitiveType type) => new GameObject(type.ToString());

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>()
        {
            if (!activeInHierarchy) return new T[0];
            return components.OfType<T>().Concat(transform.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
        }

        public void SendMessage(string methodName) { Engine.Send(this, methodName, Engine.NoArgument, true); }

        public void SendMessage(string methodName, object value) { Engine.Send(this, methodName, value, true); }
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public virtual Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();

        public void BroadcastMessage(string methodName)
        {
            if (!Engine.Broadcast(gameObject, methodName)) Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) { Engine.invokes.Add((this, methodName, Time.time + time)); }

        public static void print(object message) { Debug.Log(message); }
    }

    /// <summary>Translation-only hierarchy: position is the parent's position plus localPosition.</summary>
    public class Transform : Component, IEnumerable<Transform>
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent { get; private set; }
        public override Transform transform => this;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        /// <summary>
        /// Reads and writes the local rotation with no parent's rotation combined in, unlike Unity,
        /// where rotation is the world rotation.
        /// </summary>
        public Quaternion rotation { get => localRotation; set => localRotation = value; }

        public Vector3 up => rotation * Vector3.up;

        public void SetParent(Transform p)
        {
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
            position = world;
        }

        /// <summary>The scripts rotate and translate in their own space only (Space.Self).</summary>
        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo) { rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle); }

        public void Translate(Vector3 translation, Space relativeTo) { position += rotation * translation; }

        public IEnumerator<Transform> GetEnumerator() => children.ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public enum Space { Self }

    public enum PrimitiveType { Sphere }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The required type is dropped, so nothing can add it from here when the class is added,
        /// unlike Unity, which adds the required component along with the class.
        /// </summary>
        public RequireComponent(Type requiredComponent) { }
    }
}
