// Stand-in for the Unity engine (not the real one): the scene, its frame and the scene loads. The
// player program registers the scenes and feeds the input; the scripts run as Unity would run them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static bool quit;
        internal static readonly List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static string sceneToLoad;
        static HashSet<(CircleCollider2D, CircleCollider2D)> touching = new HashSet<(CircleCollider2D, CircleCollider2D)>();

        public static void Reset()
        {
            foreach (GameObject o in objects) o.destroyed = true;
            objects.Clear();
            invokes.Clear();
            doomed.Clear();
            touching.Clear();
            sceneToLoad = null;
            quit = false;
            Time.time = 0;
        }

        // Takes an object built by the player out of the scene, so that it serves as a prefab.
        public static GameObject Prefab(GameObject original)
        {
            objects.Remove(original);
            foreach (Transform child in original.transform.children) Prefab(child.gameObject);
            return original;
        }

        internal static GameObject Spawn(GameObject original)
        {
            GameObject copy = Clone(original, null);
            // Every enabled behaviour of the copy is awoken at once, even on inactive children;
            // Unity awakens nothing on an object that is inactive in the hierarchy until it
            // becomes active.
            foreach (MonoBehaviour b in Behaviours(copy, true)) Awake(b);
            return copy;
        }

        static GameObject Clone(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(parent == null ? original.name + "(Clone)" : original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localAngle = original.transform.localAngle;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component c in original.components)
            {
                if (c is Transform) continue;
                Component k = (Component)c.Copy();
                k.gameObject = copy;
                if (k is MonoBehaviour b) b.awoken = b.started = false;
                copy.components.Add(k);
            }
            foreach (Transform child in original.transform.children) Clone(child.gameObject, copy.transform);
            return copy;
        }

        public static void LoadScene(string name)
        {
            foreach (GameObject o in objects.ToArray())
            {
                Transform root = o.transform;
                while (root.parent != null) root = root.parent;
                if (!root.gameObject.keep) { o.destroyed = true; objects.Remove(o); }
            }
            invokes.RemoveAll(call => call.target.gameObject.destroyed);
            touching.Clear();
            Application.loadedLevelName = name;
            scenes[name]();
        }

        // The enabled behaviours of an object that is active with its parents.
        static MonoBehaviour[] Behaviours(GameObject o, bool awakening = false)
        {
            if (!awakening && !o.activeInHierarchy) return new MonoBehaviour[0];
            return o.components.OfType<MonoBehaviour>().Where(b => b.enabled).ToArray();
        }

        static void Awake(MonoBehaviour b)
        {
            b.awoken = true;
            b.Send("Awake");
        }

        public static void SendAll(string method, object argument = null)
        {
            foreach (GameObject o in objects.ToArray())
                foreach (MonoBehaviour b in Behaviours(o)) if (b.started) b.Send(method, argument);
        }

        public static void Frame()
        {
            Time.time += Time.deltaTime;
            for (int i = 0; i < objects.Count; i++)
                foreach (MonoBehaviour b in Behaviours(objects[i])) if (!b.awoken) Awake(b);
            for (int i = 0; i < objects.Count; i++)
                foreach (MonoBehaviour b in Behaviours(objects[i]))
                    if (!b.started) { b.started = true; b.Send("Start"); }
            SendAll("Update");
            foreach (var call in invokes.Where(c => c.due <= Time.time).ToArray())
            {
                invokes.Remove(call);
                if (!call.target.gone) call.target.Send(call.method);
            }
            Collide();
            SendAll("OnGUI");
            GUI.clicked = null;
            SendAll("OnPostRender");
            foreach (GameObject o in doomed) Remove(o);
            doomed.Clear();
            Input.pressed = Input.released = Input.escape = false;
            if (sceneToLoad != null)
            {
                string name = sceneToLoad;
                sceneToLoad = null;
                LoadScene(name);
            }
        }

        // OnTriggerEnter2D to both objects of each pair of enabled circles that began to overlap. As in
        // Unity's 2D physics, a circle belongs to the Rigidbody2D on it or on its nearest parent: two
        // circles with no body, or of the same body, never touch.
        static void Collide()
        {
            List<CircleCollider2D> circles = objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<CircleCollider2D>()).Where(c => c != null && c.enabled).ToList();
            var now = new HashSet<(CircleCollider2D, CircleCollider2D)>();
            for (int i = 0; i < circles.Count; i++)
                for (int j = i + 1; j < circles.Count; j++)
                {
                    CircleCollider2D a = circles[i], b = circles[j];
                    if (Body(a.transform) == Body(b.transform)) continue;
                    Vector3 apart = a.transform.position - b.transform.position;
                    if (apart.magnitude >= a.radius * a.transform.lossyScale + b.radius * b.transform.lossyScale) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    // No trigger flag is checked, so any two overlapping circles of different
                    // bodies get OnTriggerEnter2D here; Unity sends it only when at least one of
                    // the two colliders is a trigger.
                    foreach (MonoBehaviour m in Behaviours(a.gameObject)) m.Send("OnTriggerEnter2D", b);
                    foreach (MonoBehaviour m in Behaviours(b.gameObject)) m.Send("OnTriggerEnter2D", a);
                }
            touching = now;
        }

        static Rigidbody2D Body(Transform t)
        {
            while (t != null && t.GetComponent<Rigidbody2D>() == null) t = t.parent;
            return t == null ? null : t.GetComponent<Rigidbody2D>();
        }

        static void Remove(GameObject o)
        {
            o.destroyed = true;
            objects.Remove(o);
            foreach (Transform child in o.transform.children) Remove(child.gameObject);
        }
    }
}
