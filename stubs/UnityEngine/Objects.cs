// Stand-in for the Unity engine (not the real one): the object model that the game's scripts use,
// GameObject, Component, Behaviour, MonoBehaviour and Transform, with only the members they call.
// Everything turns about z only, as the game does.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string ownName;
        internal bool destroyed;

        public virtual string name { get { return ownName; } set { ownName = value; } }
        internal virtual bool gone { get { return destroyed; } }
        internal Object Copy() { return (Object)MemberwiseClone(); }

        // As in Unity, a destroyed object equals null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.gone, bNull = b is null || b.gone;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static GameObject Instantiate(GameObject original) { return Engine.Spawn(original); }
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Engine.Spawn(original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }
        public static void Destroy(GameObject obj) { Engine.doomed.Add(obj); }
        public static void DontDestroyOnLoad(GameObject target) { target.keep = true; }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        bool active = true;
        internal bool keep;
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public void SetActive(bool value) { active = value; }

        /// <summary>
        /// No Awake happens here, because the engine defers it to the next frame; Unity calls Awake
        /// at once when the object is active.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }
        public T GetComponent<T>() where T : class
        {
            foreach (Component component in components) if (component is T found) return found;
            return null;
        }
        public T GetComponentInChildren<T>() where T : class
        {
            T found = GetComponent<T>();
            // Inactive objects count here, while Unity's GetComponentInChildren with no arguments
            // skips components on inactive objects.
            foreach (Transform child in transform.children) if (found == null) found = child.gameObject.GetComponentInChildren<T>();
            return found;
        }
        public static GameObject FindGameObjectWithTag(string tag) { return Engine.objects.Find(o => o.tag == tag && o.activeInHierarchy); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        internal override bool gone { get { return gameObject.destroyed; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() where T : class { return gameObject.GetComponentInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) { Engine.invokes.Add((this, methodName, Time.time + time)); }
        public static void print(object message) { Console.WriteLine(message); }

        // Calls one of the script's own methods by name (Unity's messages); an exception is printed
        // and the frame goes on.
        internal void Send(string method, object argument = null)
        {
            MethodInfo found = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (found == null) return;
            try { found.Invoke(this, found.GetParameters().Length == 0 ? null : new[] { argument }); }
            catch (TargetInvocationException e) { Console.WriteLine(e.InnerException); }
        }
    }

    public class Transform : Component
    {
        Vector3 local;
        internal float localAngle;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 localPosition { get { return local; } set { local = value; } }
        float angle { get { return localAngle + (parentTransform == null ? 0 : parentTransform.angle); } }
        internal float lossyScale { get { return localScale.x * (parentTransform == null ? 1 : parentTransform.lossyScale); } }
        public Vector3 position
        {
            get { return parentTransform == null ? local : parentTransform.position + Turn(local, parentTransform.angle); }
            set { local = parentTransform == null ? value : Turn(value - parentTransform.position, -parentTransform.angle); }
        }
        public Quaternion rotation
        {
            get { return Quaternion.Euler(0, 0, angle); }
            set { localAngle = value.eulerZ - (parentTransform == null ? 0 : parentTransform.angle); }
        }
        // Setting the parent keeps the world position and rotation.
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 keptPosition = position;
                Quaternion keptRotation = rotation;
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
                position = keptPosition;
                rotation = keptRotation;
            }
        }
        public void Rotate(Vector3 axis, float degrees) { localAngle += axis.z * degrees; }
        public void RotateAround(Vector3 point, Vector3 axis, float degrees)
        {
            position = point + Turn(position - point, axis.z * degrees);
            localAngle += axis.z * degrees;
        }
        // Moves along the object's own axes, or the world's.
        public void Translate(Vector3 translation, Space relativeTo = Space.Self) { position = position + (relativeTo == Space.World ? translation : Turn(translation, angle)); }
        /// <summary>
        /// Only a direct child with exactly that name is found, while Unity's Find also accepts a
        /// path such as a/b.
        /// </summary>
        public Transform Find(string childName) { return children.Find(c => c.name == childName); }

        static Vector3 Turn(Vector3 v, float degrees)
        {
            double a = degrees * Math.PI / 180;
            return new Vector3((float)(v.x * Math.Cos(a) - v.y * Math.Sin(a)), (float)(v.x * Math.Sin(a) + v.y * Math.Cos(a)), v.z);
        }
    }
}
